/*
 * Yes/No modal for a user summary: Processing waits for the passing data's m_bWait to clear, then
 * fills the player panel, and the buttons record the answer and close the modal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ModalCancelRequest : WaitOpenUIModal
{
    SimpleStateMachine m_StateMashine = new SimpleStateMachine();

	public UIModalPassingDataForCancel m_PassingData;
    
    public MLUIPlayerFriendParam m_PlaerFriendParam;

    [HideInInspector]
    public NR_parts_user_summary m_UserSummary;
    [HideInInspector]
    public NR_parts_user_friend m_UserFriend;

	UIModalManager m_ModalManager;
    
    bool m_bEnable = true;
	
	/// <summary>
	/// True after Yes, false after No; reset to true each time Processing finishes waiting.
	/// </summary>
	public bool GetReturnValue() { return m_bEnable; }

	//************************************************************
	// 
	// ステートマシーン
	// 
	//************************************************************
	void _wait(bool i_bFirst) {}
	void Update()
	{
		m_StateMashine.Update();
	}
    #region [ステートマシーン]
    protected override IEnumerator Processing()
    {
		m_StateMashine.Goto( _wait );
        // 待機
		bool bWait = true;
		// Polls once per frame; Args on the passing data sets m_UserSummary before clearing
		// m_bWait, so Setting has a summary.
		while( bWait )
		{
			if( !m_PassingData.m_bWait ) { bWait = false; }
			yield return null;
		}
        m_bEnable = true;
		m_PlaerFriendParam.Setting( m_UserSummary );
        // マネージャー
		m_ModalManager = GameObject.Find("Modal Manager").GetComponent<UIModalManager>();
    }
	#endregion

    public void OnYesClick()
    {
        m_bEnable = true;
		// 閉じる
        GetComponent<UIModal>().Close();
    }
    public void OnNoClick()
    {
        m_bEnable = false;
		// 閉じる
		GetComponent<UIModal>().Close();
    }

}
