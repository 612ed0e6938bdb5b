/*
 * Scene whose flow runs on a SimpleStateMachine: _start creates the machine at _sceneInit and
 * _update advances it every frame. Init shows the panel controller, then the chain moves through
 * the wait and begin states into _sceneUpdate, which takes no further step.
 */
using UnityEngine;
using pumpkin.display;

public class MyPageTestScene : MLSceneBase 
{
	public ML_NguiMovieClip m_MovieClip;
	public ML_UIPanelControler			m_PanelCont;
	/// <summary>
	/// Null until _start, so _update depends on _start having run first.
	/// </summary>
	private SimpleStateMachine m_StateMachine = null;

	#region 別スレ管理
	public MLUIOdaijinManager			m_OdaijinManager		= null;
	
	#endregion

	#region MonoBehaviour

	protected override void _awake()
	{
	}
	
	
	protected override void _start()
	{
		// ステートマシン
		m_StateMachine = new SimpleStateMachine();
		// Entry state; every later state is reached by a Goto from the previous one.
		m_StateMachine.Goto( _sceneInit );
	}
	
	
	protected override void _update( float i_DeltaTime )
	{
		// ステートマシン更新
		m_StateMachine.Update();
	}
	
	
	protected override void _destroy()
	{
		
	}
	
	
	protected override void _post_render()
	{
		
	}
	
	#endregion
	
	#region 
	public void _BeforeShow() {}
	public void _BeforeHide() {}
	public void _AfterShow() {}
	public void _AfterHide() {}
	#endregion

	/// ------------------------------------------------------------------------------------------
	///  ステート
	/// ------------------------------------------------------------------------------------------
	// 初期化
	private void _sceneInit(bool i_IsFirst)
	{
		// UI
		m_PanelCont.Show();

		// Showing the panel happens once, in this state, before the scene moves on.
		m_StateMachine.Goto(_sceneinitWait);
	}
	// 初期化（待ち）
	private void _sceneinitWait(bool i_IsFirst)
	{
		m_StateMachine.Goto(_sceneBegin);
	}
	// シーンプレイ
	private void _sceneBegin(bool i_IsFirst)
	{
		m_StateMachine.Goto(_sceneUpdate);
	}
	// シーンアップデート
	private void _sceneUpdate(bool i_IsFirst)
	{
		
	}
	// シーン終了前
	private void _sceneEndBefore(bool i_IsFirst)
	{
		
	}
	// シーン変更
	private void _sceneChange(bool i_IsFirst)
	{
		
	}

}
