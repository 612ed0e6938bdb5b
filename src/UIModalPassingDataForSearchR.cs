/*
 * Carries the search result into ModalSearchResult through Args and returns its SearchResultData
 * from Return. Panel_Search reads that data to decide whether to open the status panel.
 */
using UnityEngine;

public class UIModalPassingDataForSearchR : UIModalPassingData<UIModalPassingDataForSearchR.SearchResultData>
{
	//モーダルにこのデータを入力していること
	public ModalSearchResult		m_SearchResult = null;

    public UIModalPassingDataForSearchR Args (NR_parts_user_summary		    i_UserSummary
		                                     ,int                           i_UserFriendStatus
											 ,Panel_Search.SearchTakeOverData		i_Tod	    = null
											)
    {
        m_SearchResult.m_UserSummary            = i_UserSummary;
        m_SearchResult.m_UserFriendStatus       = i_UserFriendStatus;
        // Null for a fresh search; set when the modal is reopened after a trip to the status
        // panel.
        m_SearchResult.m_Tod                    = i_Tod;

        return this;
    }

    public override UIModalPassingDataForSearchR.SearchResultData Return()
    {
        return m_SearchResult.GetReturnValue();
    }

	/// <summary>
	/// Result read by Panel_Search; only m_bStatus leads to a panel change there, and the summary
	/// and status are copied into new take-over data.
	/// </summary>
	public class SearchResultData
	{
		public bool                     m_bEnable;            //メニュー画面への移動
        public bool                     m_bStatus;            //ステータス画面への移動
        public bool                     m_bApply;             //申請したかどうか

        //ステータス画面へ渡すデータ
		public NR_parts_user_summary    m_UserSummary;
        /// <summary>
        /// Copied into SearchTakeOverData when the status panel is opened.
        /// </summary>
        public int                      m_UserFriendStatus;
    }
}
