/*
 * Scene whose lifecycle overrides do nothing. Its only output is a label, drawn every OnGUI call,
 * showing the name of the loaded level.
 */
using UnityEngine ;

/// <summary>
/// こいつをアタッチしたカメラがあると、OpenGLエラー回避できます
/// </summary>
public class DummyScene : MLSceneBase
{
	protected override void _awake()
	{
	}

	protected override void _start()
	{
	}

	protected override void _update(float i_DeltaTime)
	{
	}

	protected override void _destroy()
	{
	}

	protected override void _post_render()
	{
	}

	private void OnGUI()
	{
		GUILayout.Label( Application.loadedLevelName ) ;
	}
}
