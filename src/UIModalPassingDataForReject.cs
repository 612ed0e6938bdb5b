/// <summary>
/// Args passes the user summary and friend to ModalRejectRequest and clears m_bWait so its
/// Processing stops waiting; Return sets m_bWait back to true and returns the Yes/No answer.
/// </summary>
public class UIModalPassingDataForReject : UIModalPassingData<bool>
{
	public ModalRejectRequest m_RejectRequest;

	public bool m_bWait=true;

	/// <summary>
	/// 引数
	/// </summary>
	public UIModalPassingDataForReject Args( NR_parts_user_summary i_UserSummary, NR_parts_user_friend i_UserFriend )
	{
		m_RejectRequest.m_UserSummary = i_UserSummary;
		m_RejectRequest.m_UserFriend = i_UserFriend;

		m_bWait = false;

		return this;
	}

	/// <summary>
	/// 返却値モーダル
	/// </summary>
	public override bool Return()
	{
		m_bWait = true;

		return m_RejectRequest.GetReturnValue();
	}
}
