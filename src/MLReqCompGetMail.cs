/*
 * Fetches one page of mail from the server. Request stores the offset and callback, blocks input,
 * shows the loading indicator and switches the inherited state machine to _requestComrade. That
 * state starts the request on its first tick and polls it on later ticks. On a clean response it
 * calls the callback once, hides loading and unblocks input; on an error response it only moves to
 * _wait.
 */
using System;

public class MLReqCompGetMail : MLReqCompBase {

	#region Private
	private Action<MLReqCompGetMail> m_CallBack;
    private NReq_mail_get_mail	m_ReqGetMail;
    private NReq_mail_get_mail.ResponseData m_ResGetMail;
	private int m_Offset;
	#endregion

	#region Public
	private string m_UserId = string.Empty;
	#endregion

	public void Request(
		int i_Offset,
		Action<MLReqCompGetMail> i_CallBack = null
		)
	{
		m_Offset = i_Offset;

		InteractionBlocker.Start();
		MLLoading.Show(false);
		
		// コールバックTo変数
		m_CallBack = i_CallBack;
		
		// リクエスト開始
		m_StateMachine.Goto( _requestComrade );
		
		// リクエスト結果初期化
        m_ResGetMail = null;

	}
	
	void _requestComrade(bool i_bFirst)
	{
		if (i_bFirst)
		{
			m_ReqGetMail = new NReq_mail_get_mail();
			// Only the offset varies per call; the date argument is a fixed literal.
			m_ReqGetMail.start( m_Offset, "2015-03-12 00:00:00", null );
		}
		else
		{
			if (m_ReqGetMail.isDone())
			{
				m_ResGetMail = m_ReqGetMail.getResponseData();
				if(ErrorCheck.ResponceErrorCheck(m_ResGetMail.header, true)) 
				{
					m_StateMachine.Goto(_wait);
				}
				else
				{
					// CallBack
					if (m_CallBack != null) {
						m_CallBack(this);
						// m_bIsDone is set only when a callback was supplied, so a request made
						// without one leaves the flag unchanged.
						m_bIsDone = true;
						m_CallBack = null;
					}
					
					MLLoading.Hide(false);
					InteractionBlocker.End();
					
					m_StateMachine.Goto(_wait);
				}
			}
		}
	}

    public NReq_mail_get_mail.ResponseData ResponseData {
        get { return m_ResGetMail; }
        private set { }
    }
}
