/*
 * Carries helper-log figures to ModalHelperLog. Given a notice, Args takes the friend and hunter
 * help counts and the points gained by parsing their string forms, and takes the current helper
 * points from the user params. With a null notice, all four figures are 8888. Either path clears
 * m_bWait, which releases the modal's wait.
 */
using UnityEngine;

public class UIModalPassingDataForHelperLog : UIModalPassingData 
{
	public ModalHelperLog m_HelperLog;

	public long[] m_dataArray;
	public NR_parts_helper_notice m_HelperNotice;

	public int m_FriendHelpNum;
	public int m_HunterHelpNum;
	public int m_GetHunterPoint;
	public long m_Hpt;
	
	public bool m_bWait = true;

	public UIModalPassingDataForHelperLog Args(NR_parts_helper_notice i_HelperNotice,NR_parts_user_param i_UserParam)
	{
		if (i_HelperNotice != null)
		{
			m_HelperNotice = i_HelperNotice;

			m_FriendHelpNum = int.Parse(i_HelperNotice.friend_help_num.ToString());
			m_HunterHelpNum = int.Parse(i_HelperNotice.hunter_help_num.ToString());

			// An empty string form counts as zero points gained; any other text must parse as an
			// int.
			if (string.Empty == i_HelperNotice.get_helper_point.ToString())
			{
				m_GetHunterPoint = 0;
			}
			else
			{
				m_GetHunterPoint = int.Parse(i_HelperNotice.get_helper_point.ToString());
			}

			// The user params are read only when a notice is given, and must then be non-null.
			m_Hpt = i_UserParam.hpt;
		}
		else
		{
			m_FriendHelpNum = 8888;
			m_HunterHelpNum = 8888;
			m_GetHunterPoint = 8888;
			m_Hpt = 8888;

			m_dataArray = new long[]
			{
				8888,
				8888,
				8888,
				8888
			};
		}

		m_bWait = false;
		return this;
	}
}
