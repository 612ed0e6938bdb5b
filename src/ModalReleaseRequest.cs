/*
 * Asks whether to release a comrade: after the passing data stops waiting it shows m_UserSummary,
 * and Yes sends a delete request for m_UserFriend's friend id while No closes at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ModalReleaseRequest : WaitOpenUIModal
{
    public MLReqCompDeleteFriend m_ReleaseComrade;

	public UIModalPassingDataForRelease m_PassingData;

    public MLUIPlayerFriendParam m_PlaerFriendParam;

    [HideInInspector]
    public NR_parts_user_summary m_UserSummary;
    [HideInInspector]
    public NR_parts_user_friend m_UserFriend;

	UIModalManager m_ModalManager;
    
    bool m_bEnable = true;

    protected override IEnumerator Processing()
    {
		{	// モーダル画面が起動してきます。
			bool bWait = true;
			while( bWait )
			{
				if( false == m_PassingData.bWait )	{ bWait = false; };
				yield return null;
			}
        }

        m_bEnable = true;
		m_PlaerFriendParam.Setting( m_UserSummary );
        // マネージャー
		m_ModalManager = GameObject.Find("Modal Manager").GetComponent<UIModalManager>();
    }

	public bool GetReturnValue() { return m_bEnable; }

    public void OnYesClick()
    {
        // The modal closes only in the request's completion callback, so on Yes it stays open
        // until the request reports completion.
        m_ReleaseComrade.Request(AppUtility.GetFriendId(m_UserFriend), (res) =>
        {
            m_bEnable = true;
            GetComponent<UIModal>().Close();
        });
    }
    public void OnNoClick()
    {
        m_bEnable = false;
        GetComponent<UIModal>().Close();
    }
}
