/*
 * Passes a user summary and friend record into a ModalReleaseRequest and returns its bool result;
 * bWait is false from Args until Return and true otherwise.
 */
using UnityEngine;

public class UIModalPassingDataForRelease : UIModalPassingData<bool>
{
	public ModalReleaseRequest	m_ReleaseRequest= null;

	private bool				m_bWait = true;

	public bool					bWait
	{
		set { m_bWait = value; }
		get { return m_bWait; }
	}

	public UIModalPassingDataForRelease Args ( NR_parts_user_summary		i_UserSummary
											 , NR_parts_user_friend		i_UserFriend
											 )
	{
		m_ReleaseRequest.m_UserSummary	= i_UserSummary;
		m_ReleaseRequest.m_UserFriend		= i_UserFriend;

		m_bWait				= false;

		return this;
	}

	public override bool Return (){
		m_bWait = true;
		return m_ReleaseRequest.GetReturnValue();
	}

}
