/*
 * Modal data whose Args sets the message label text, but only when a label is assigned.
 */
using UnityEngine;

public class UIModalPassingDataForAppQuit : UIModalPassingData
{
	public UIModalPassingDataForAppQuit Args(string i_Message)
	{
		if (null != m_TxMessage)
			m_TxMessage.text = i_Message;
		return this;
	}
	public UILabel m_TxMessage;
}
