/// <summary>
/// Args writes the user summary and friend into ModalCancelRequest and clears m_bWait to release
/// its wait; Return re-arms m_bWait and returns the modal's answer.
/// </summary>
public class UIModalPassingDataForCancel : UIModalPassingData<bool>
{
	public ModalCancelRequest m_CancelRequest;

	public bool m_bWait=true;

	public UIModalPassingDataForCancel Args( NR_parts_user_summary i_UserSummary, NR_parts_user_friend i_UserFriend )
	{
		m_CancelRequest.m_UserSummary = i_UserSummary;
		m_CancelRequest.m_UserFriend = i_UserFriend;

		m_bWait = false;

		return this;
	}

	public override bool Return()
	{
		m_bWait = true;

		return m_CancelRequest.GetReturnValue();
	}
}
