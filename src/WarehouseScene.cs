/*
 * Drives the warehouse scene through a state machine ticked from _update. It waits for user data,
 * shows the boot panel and starts the music, then loads avatar and tank user data once the panel
 * reports done. After that it fades in and idles in _sceneUpdate. The end states only step on to
 * the idle _wait state.
 */
using UnityEngine;


public class WarehouseScene : MLSceneBase
{
	[SerializeField]
	private	ML_PanelManager		m_PanelManager				= null;

	[SerializeField]
	public	UIModalManager		m_ModalManager				= null;

	[SerializeField]
	public	UIBgManager			m_BgManager					= null;

	private	SimpleStateMachineWaitCnt	m_StateMachine		= null;

	private long m_user_tool_id;

	//=========================================================================.
	public	ML_PanelManager		panelManager
	{
		get{ return m_PanelManager; }
	}
	
	public	UIModalManager		modalManager
	{
		get{ return m_ModalManager; }
	}
	
	public	UIBgManager			bgManager
	{
		get{ return m_BgManager; }
	}

	public long user_tool_id {
		get{ return m_user_tool_id; }
		set{ m_user_tool_id = value; }
	}

	//=========================================================================
	// 
	//-------------------------------------------------------------------------
	protected override void _awake()
	{
	}
	
	protected override void _start()
	{
		// Resets the fade before the state machine starts; the fade-in itself begins in
		// _sceneinitWait.
		FadeObject.FadeReset( false );
		
		m_StateMachine = new SimpleStateMachineWaitCnt();
		m_StateMachine.Goto( _sceneInit );
	}
	
	protected override void _update(float i_DeltaTime)
	{
		m_StateMachine.Update();
	}
	
	protected override void _destroy()
	{
	}
	
	//=========================================================================
	// 
	//-------------------------------------------------------------------------
	private void _wait( bool i_IsFirst )
	{
	}
	
	private void _sceneInit( bool i_IsFirst )
	{
		MLLoading.Show();

		// Returns while the user is still null, so this state reruns each frame with the loading
		// indicator shown until the user arrives.
		if (Global.param.user.user == null) return;

		MLLoading.Hide();

		m_StateMachine.Goto(_startBootPanel);
	}
	
	// 所持アイテム一覧を作成してPanel表示 スタート.
	//-------------------------------------------------------------------------
	private void _startBootPanel( bool i_IsFirst )
	{
		if (i_IsFirst) {
			m_PanelManager.ShowQuickPanel (m_PanelManager.m_BootNumber);
			AudioManager.PlayMusic("bgm_005");
		}
		else if( m_PanelManager.IsOderCompByIndex( m_PanelManager.m_BootNumber ) )
		{
			// Runs on a later frame, once the panel manager reports the boot panel's order as
			// complete.
			AvatarDataUtil.Instance.LoadAllUserData();
			TankDataUtil.Instance.LoadAllUserData();
			m_StateMachine.Goto( _sceneinitWait );
		}
	}
	
	private void _sceneinitWait( bool i_IsFirst )
	{
		if( i_IsFirst == true )
		{
			FadeObject.FadeInStart();
			m_StateMachine.SetWantCnt( 1 );
		}
		else if( FadeObject.IsFading() == false )
		{
			// Moves on only after the fade-in has finished.
			m_StateMachine.Goto( _sceneBegin );
		}
	}
	
	private void _sceneBegin( bool i_IsFirst )
	{
		m_StateMachine.Goto( _sceneUpdate );
	}
	
	private void _sceneUpdate( bool i_IsFirst )
	{
	}
	
	private void _sceneEndBefore( bool i_IsFirst )
	{
		m_StateMachine.Goto( _sceneChange );
	}
	
	private void _sceneChange( bool i_IsFirst )
	{
		m_StateMachine.Goto( _wait );
	}
}
