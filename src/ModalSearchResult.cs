/*
 * Shows one player found by a search and lets the user send a comrade request, open details or
 * close. Processing waits until m_UserSummary is set, builds the SearchResultData returned by
 * GetReturnValue, fills the player panel and decides whether the apply button is usable. The click
 * handlers record the choice in that data and close the modal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ModalSearchResult : WaitOpenUIModal
{
    SimpleStateMachine m_StateMashine = new SimpleStateMachine();

	public UIModalPassingDataForSearchR m_PassingData;

    public MLUIPlayerFriendParam m_PlaerFriendParam;

    public UIButton m_DetailBtn;

    public UIButton m_ApplyBtn;

    [HideInInspector]
    public NR_parts_user_summary m_UserSummary;
    [HideInInspector]
    public int m_UserFriendStatus;
    [HideInInspector]
    public Panel_Search.SearchTakeOverData m_Tod;

	UIModalManager m_ModalManager;
    
	UIModalPassingDataForSearchR.SearchResultData m_ResultData;

    public MLReqCompSendFriend m_ReqSendFriend;

    readonly string MAX_FRIEND = "これ以上戦友を増やすことができません。";

    readonly string ALREADY_FRIEND = "該当のプレイヤーは既に戦友です。";

    readonly string SEND_FRIEND = "戦友申請を送信しました。";

    bool m_bEnable = true;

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
        // 待機
		bool bWait = true;
		while( bWait )
		{
			// This waits on m_UserSummary itself rather than a passing-data flag, so the caller
			// must assign it for the modal to proceed.
			if( null != m_UserSummary ) { bWait = false; }
			yield return null;
		}

        m_ResultData = new UIModalPassingDataForSearchR.SearchResultData();

		m_ResultData.m_UserSummary = m_UserSummary;
		m_ResultData.m_UserFriendStatus = m_UserFriendStatus;
        // m_Tod is optional; when present its m_bApply is copied into the result.
        if (null != m_Tod)
        {
            m_ResultData.m_bApply = m_Tod.m_bApply;
        }

        m_StateMashine.Goto(_wait);

        m_bEnable = true;
		m_PlaerFriendParam.Setting( m_UserSummary );
        // マネージャー
		m_ModalManager = GameObject.Find("Modal Manager").GetComponent<UIModalManager>();
        // Apply is disabled when the friend status is 1 or 2, when the player is already a
        // comrade, or when m_Tod records a request already applied.
        if (m_UserFriendStatus == 1 || 
            m_UserFriendStatus == 2 ||
            AppUtility.IsFriendByUserId(m_UserSummary.user_id) == true)
        {
            m_ApplyBtn.isEnabled = false;
        }
        else if (null != m_Tod)
        {
            if (true == m_Tod.m_bApply)
            {
                m_ApplyBtn.isEnabled = false;
            }
        }
        else
        {
            m_ApplyBtn.isEnabled = true;
        }

    }
    #endregion

    public UIModalPassingDataForSearchR.SearchResultData GetReturnValue() { return m_ResultData; }

    public void OnBeFriendClick()
    {
        // Both checks are repeated at click time and show a caution alert instead of sending.
        if(AppUtility.IsFriendByUserId(m_UserSummary.user_id))
        {
            m_ModalManager.GetComponent<UIModalGeneralPurpose>().Alert(ALREADY_FRIEND, () => { }, UIModalGeneralPurposeFlags.Caution);
            return;
        }
        if (AppUtility.IsLimitFriend())
        {
            m_ModalManager.GetComponent<UIModalGeneralPurpose>().Alert(MAX_FRIEND, () => { }, UIModalGeneralPurposeFlags.Caution);
            return;
        }
        // The request goes from the signed-in user to the shown player; m_bEnable is set and the
        // modal closed only in the completion callback.
        m_ReqSendFriend.Request(Global.param.user.user_param.user_id, m_UserSummary.user_id, (resComp) =>
        {
            m_ResultData.m_bEnable = true;
            // ウインドウを閉じる
			GetComponent<UIModal>().Close();
        },null);
    }
    public void OnNoSendClick()
    {
        m_ResultData.m_bEnable = false;
        // ウインドウを閉じる
		GetComponent<UIModal>().Close();
    }
    public void OnDetailClick()
    {
        m_ResultData.m_bStatus = true;
        // ウインドウを閉じる
		GetComponent<UIModal>().Close();
    }
}
