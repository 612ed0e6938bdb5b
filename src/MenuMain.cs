/*
 * Drives the menu scene's startup. On start it resets the fade and enters _sceneInit, which begins
 * a fade-in and moves to _sceneBegin once fading ends. That state shows the menu top panel on its
 * first call. It moves to the idle _sceneUpdate once the panel manager reports that panel's order
 * complete.
 */
using UnityEngine;

public class MenuMain : MLSceneBase
{
	[SerializeField]
	private MLMenuPanelManager			m_PanelManager;		public MLMenuPanelManager panelManager{ get{ return m_PanelManager;}}
	[SerializeField]
	private UIModalManager			m_ModalManager;		public UIModalManager modalManager { get{ return m_ModalManager; } }
	private SimpleStateMachineWaitCnt	m_StateMachine;


	protected override void _awake()
	{
	}

	protected override void _start()
	{
		FadeObject.FadeReset();

		m_StateMachine = new SimpleStateMachineWaitCnt();
		m_StateMachine.Goto( _sceneInit );
	}

	protected override void _update( float i_DeltaTime )
	{
		m_StateMachine.Update();
	}

	protected override void _destroy()
	{
	}



	private void _wait( bool i_IsFirst )
	{
	}


	private void _sceneInit( bool i_IsFirst )
	{
		// The first call after Goto starts the fade; later calls only poll until it finishes.
		if( i_IsFirst )
		{
			FadeObject.FadeInStart();
			m_StateMachine.SetWantCnt(1);
		}
		else
		{
			if( !FadeObject.IsFading()	)
			{
				m_StateMachine.Goto( _sceneBegin );
			}
		}
	}


	private void _sceneBegin( bool i_IsFirst )
	{
		if( i_IsFirst )
		{
			m_PanelManager.ShowPanel((int)MLMenuPanelManager.Panel_Kind.MenuTopUi);
		}
		else
		{
			if( m_PanelManager.IsOderCompByIndex((int)MLMenuPanelManager.Panel_Kind.MenuTopUi) )
			{
				m_StateMachine.Goto( _sceneUpdate );
			}
		}
	}

	private void _sceneUpdate(bool i_IsFirst)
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

}	// MenuMain
