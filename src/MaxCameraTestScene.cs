/*
 * Camera test scene: on awake it looks up the scene object named test_cam0826, and on start it
 * plays that object's default legacy animation.
 */
using UnityEngine;

/// <summary>
/// カメラテストのシーン.
/// </summary>
public class MaxCameraTestScene : MLSceneBase
{
	public GameObject m_cam_motion = null;			//!< カメラモーション.

	// 初期化.
	protected override void _awake()
	{		
		m_cam_motion = GameObject.Find("test_cam0826");
	}

	// 開始.
	protected override void _start()
	{
		m_cam_motion.animation.Play();
	}

	// 更新.
	protected override void _update(float i_DeltaTime)
	{
	}

	// 破棄.
	protected override void _destroy()
	{
	}

	// 描画直後.
	protected override void _post_render()
	{
	}

	//  GUI描画.
	private void OnGUI()
	{
	}
}
