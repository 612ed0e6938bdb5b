/*
 * Menu panel for moving account data between devices. One button opens a modal that requests and
 * shows a new transfer code and password. The other opens the code entry modal and reacts to the
 * int it returns. Back goes to the support panel.
 */
using UnityEngine;
using System;

public class DataTakeOverUi : ML_UIPanelBase
{
	public ML_PanelManager m_PanelManager;
	public UIModalManager myModal;
	public UIModalGeneralPurpose generalModal;
	public UIModal codeIssueModal;
	public UIModal codeInputModal;
	protected SimpleStateMachine m_StateMachine;


	private void Awake()
	{
		if( m_StateMachine == null )
		{
			m_StateMachine = new SimpleStateMachine();
		}
		
		m_StateMachine.Goto( _wait );
	}


	private void Update()
	{
		if( m_StateMachine != null )
		{
			m_StateMachine.Update();
		}
	}


	[HideInInspector]
	public override void StartPanel()
	{
		m_StateMachine.Goto( _beforeShowPanel );
		
		base.StartPanel();
	}


	[HideInInspector]
	public override void ShutPanel()
	{
		m_StateMachine.Goto( _beforeShutPanel );
		
		base.ShutPanel();
	}


	protected void _beforeShowPanel( bool i_bFirst )
	{
		Init();
		_endRady();
		m_StateMachine.Goto( _wait );
	}


	protected void _beforeShutPanel( bool i_bFirst )
	{
		_endRady();
		m_StateMachine.Goto( _wait );
	}


	public void Init()
	{
	}


	/// <summary>
	/// 引き継ぎコード発行.
	/// </summary>
	public void OutputCode()
	{
		// The modal starts its own server request inside Args, so opening it is enough to issue
		// the code.
		myModal.Open<UICodeIssueModal>(codeIssueModal).Args(true);
	}


	/// <summary>
	/// 引き継ぎコード入力.
	/// </summary>
	public void InputCode()
	{
		// The callback value doubles as a string table key for the alert text; values other than
		// 485 and 486 show nothing.
		myModal.Open<ModalTakeOverNgui> (codeInputModal).Args (0).Callback((int e) => {
			if(e.Equals(485)) {
				// 正常に、ユーザー情報の引き継ぎが完了した場合
				generalModal.Alert (TextGet.GetText((StringTableKeys.KEY)e), delegate {
					// Runs only after the alert is dismissed: local user data is cleared and the
					// game restarts from the title scene.
					Global.param.user.Clean();
					Global.commParam.bForceStartPush = true;
					MLSceneManager.ChangeScene("TitleScene");
				});
			} else if(e.Equals(486)) {
				// 指定したトランジションコードもしくはパスワードが間違っています
				generalModal.Alert (TextGet.GetText((StringTableKeys.KEY)e), null, UIModalGeneralPurposeFlags.Big);
			}
		});
	}


	public void Back()
	{
		m_PanelManager.PanelChangeByIndex((int)MLMenuPanelManager.Panel_Kind.SupportUi, false);
	}
}
