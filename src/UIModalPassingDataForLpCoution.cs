/*
 * Holds a message for ModalLpCoution; Args stores it and sets the completion flag the modal polls
 * before showing it.
 */
using UnityEngine;

public class UIModalPassingDataForLpCoution : UIModalPassingData 
{
	private string m_Message = string.Empty;
	private bool m_bComp = false;

	public string Message
	{
		get { return m_Message; }
	}

	public bool bComp
	{
		get { return m_bComp; }
	}

	public UIModalPassingDataForLpCoution Args(string i_Message)
	{
		m_Message = i_Message;
		m_bComp = true;
		return this;
	}
}
