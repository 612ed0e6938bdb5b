/*
 * Opens the mail detail modal with its arguments. Args copies the page values and the list entry
 * onto the modal and writes the mail body, using empty text when the body is null. It then sets
 * bArgsComp, which the modal's Processing waits for. Return forwards the modal's result record.
 */
using UnityEngine;

public class UIModalOpenReceiverForlMailDetail : UIModalPassingData<ModalMailDetail.MailDetailData>
{
	public ModalMailDetail m_MailDetail;
	public UILabel m_TxMail;
	public bool bArgsComp = false;

	public UIModalOpenReceiverForlMailDetail Args(MailBoxList.MailListData i_MailListData, int i_NowPage, int i_PageLimit)
	{
		m_MailDetail.m_NowPage = i_NowPage;
		m_MailDetail.m_PageLimit = i_PageLimit;

		m_MailDetail.m_MailData = i_MailListData;
		// The body is read from the entry's m_UserMailDetail, which must be non-null.
		string bodyText = string.Empty;

		if (m_MailDetail.m_MailData.m_UserMailDetail.body != null)
		{
			bodyText = m_MailDetail.m_MailData.m_UserMailDetail.body;
		}
		m_TxMail.text = bodyText;

		bArgsComp = true;
		return this;
	}

	public override ModalMailDetail.MailDetailData Return()
	{
		return m_MailDetail.GetReturnValue();
	}
}
