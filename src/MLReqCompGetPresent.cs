/*
 * Fetches one page of presents of a given kind. Request records the kind and offset, blocks input,
 * shows loading and sends the inherited state machine to _requestComrade. That state sends the
 * request on its first tick and polls isDone on each later tick. A clean response fires the
 * callback once and releases loading and the input block; an error response only moves to _wait.
 */
using System;

public class MLReqCompGetPresent : MLReqCompBase {

	#region Private
	private Action<MLReqCompGetPresent> m_CallBack;
    private NReq_presents_get_present	m_ReqGetPresent;
    private NReq_presents_get_present.ResponseData m_ResGetPresent;
	private int m_KindType;
	private int m_Offset;
	#endregion

	#region Public
	private string m_UserId = string.Empty;
	#endregion

	public void Request(
		int i_KindType,
		int i_Offset,
		Action<MLReqCompGetPresent> i_CallBack = null
		)
	{
		m_KindType = i_KindType;
		m_Offset = i_Offset;

		InteractionBlocker.Start();
		MLLoading.Show(false);
		
		// コールバックTo変数
		m_CallBack = i_CallBack;
		
		// リクエスト開始
		m_StateMachine.Goto( _requestComrade );
		
		// リクエスト結果初期化
        m_ResGetPresent = null;

	}
	
	void _requestComrade(bool i_bFirst)
	{
		if (i_bFirst)
		{
			m_ReqGetPresent = new NReq_presents_get_present();
			// The kind and offset are copied from Request, so Request must run before this state
			// starts.
			m_ReqGetPresent.start( m_KindType, m_Offset, null );
		}
		else
		{
			if (m_ReqGetPresent.isDone())
			{
				m_ResGetPresent = m_ReqGetPresent.getResponseData();
				if(ErrorCheck.ResponceErrorCheck(m_ResGetPresent.header, true)) 
				{
					m_StateMachine.Goto(_wait);
				}
				else
				{
					// CallBack
					if (m_CallBack != null) {
						m_CallBack(this);
						// As with the mail request, completion is flagged only inside the callback
						// branch, and the callback is cleared so a later tick cannot fire it
						// twice.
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

    public NReq_presents_get_present.ResponseData ResponseData {
        get { return m_ResGetPresent; }
        private set { }
    }

}
