/*
 * Sends a friend request for one friend id through the state machine from MLReqCompBase and routes
 * the server result to the caller's callbacks. Request stores the ids and callbacks, shows the
 * loading indicator and moves the state machine to _requestComrade. That state starts the network
 * request on its first call and polls it on later calls. Error codes 203 and 202 go to their own
 * callbacks, which default to caution modals. A clean response updates the user's friend list and
 * shows a completion alert before the success callback runs, and any other error goes to
 * m_ErrorCB. The state then moves to _wait.
 */
using UnityEngine;

public class MLReqCompSendFriend : MLReqCompBase
{
	public UIModalManager			m_ModalManger;		// モーダルマネージャー

	private System.Action<MLReqCompSendFriend>		m_CallBack;

	private System.Action<MLReqCompSendFriend>		m_FriendLimitErrorCB;
	private System.Action<MLReqCompSendFriend>		m_AleadyErrorCB;
	private System.Action<MLReqCompSendFriend>		m_ErrorCB;

	private long									m_UserId;
	private long									m_FriendId;

	private NReq_friend_send_friend_request			m_ReqSendFriend;							// 友達申請リクエスト
	private NReq_friend_send_friend_request.ResponseData m_ResSendFriend						= null;	// 友達申請データ

	// Const
	private readonly string							CTX_ERROR_FRIEND_LIMIT			= "友達が一杯です"; // 友達の数が一杯の場合のエラー文
	private readonly string							CTX_ERROR_ALREADY_REQUEST		= "既に申請済みです"; // すでに申請している場合のエラー文


	// レスポンスデータ
	public NReq_friend_send_friend_request.ResponseData Response
	{
		get { return m_ResSendFriend; }
	}

	// 初期化が走る前に一回動きます
	void Awake()
	{
		// If the inspector field is not set, looks up the scene object named "Modal Manager".
		// Every alert in this class goes through it.
		if( null == m_ModalManger ) m_ModalManger = GameObject.Find("Modal Manager").GetComponent<UIModalManager>();
	}

	// 親処理が行うリクエスト
	public void Request(
		long i_UserId,
		long i_FriendId,
		System.Action<MLReqCompSendFriend> i_CallBack = null,
		System.Action<MLReqCompSendFriend> i_FriendLimitErrorCB = null,
		System.Action<MLReqCompSendFriend> i_AleadyErrorCB = null,
		System.Action<MLReqCompSendFriend> i_ErrorCB = null
		)
	{
		MLLoading.Show();

		m_UserId						= i_UserId;
		m_FriendId						= i_FriendId;

		m_CallBack						= i_CallBack;

		m_FriendLimitErrorCB			= i_FriendLimitErrorCB;
		m_AleadyErrorCB					= i_AleadyErrorCB;
		m_ErrorCB						= i_ErrorCB;

		m_StateMachine.Goto( _requestComrade );

		// Only the two specific error callbacks get defaults. A null m_CallBack or m_ErrorCB means
		// that outcome reaches no caller code.
		if( null == m_FriendLimitErrorCB )
		{
			m_FriendLimitErrorCB	= _errorLimitFriend;
		}

		if( null == m_AleadyErrorCB )
		{
			m_AleadyErrorCB			= _errorAlreadyFriend;
		}

	}



	// 友達申請用データのリクエスト
	private void _requestComrade( bool i_bFirst )
	{
		// i_bFirst is true on the first call after Goto, which starts the request exactly once.
		// Later calls do nothing until isDone reports the response.
		if( i_bFirst )
		{
			m_ReqSendFriend = new NReq_friend_send_friend_request();
			m_ReqSendFriend.start( m_FriendId, null );
		}
		else if( m_ReqSendFriend.isDone() )
		{
			m_ResSendFriend = m_ReqSendFriend.getResponseData();

			// フレンドの申請できる限界数を超えています
			if( 203 == m_ResSendFriend.header.error_code )
			{
				// Codes 203 and 202 are tested before the general ErrorCheck, so they reach their
				// own handlers instead of m_ErrorCB. Both mark the request as failed.
				m_bIsDone = true;
				m_bError = true;

				if( null != m_FriendLimitErrorCB )
				{
					m_FriendLimitErrorCB( this );
				}
			}
			// 友達申請がタイミングによりかぶっている場合のエラー
			else if( 202 == m_ResSendFriend.header.error_code )
			{
				m_bIsDone = true;
				m_bError = true;

				if( null != m_AleadyErrorCB )
				{
					m_AleadyErrorCB( this );
				}
			}
			// 異常がなければ
			else if( !ErrorCheck.ResponceErrorCheck( m_ResSendFriend.header ) )
			{
				// フレンド情報をセットする
				Global.param.user.SetUserFriendList( m_ResSendFriend.user_friend );

				//------------
				// 成功時は完了モーダルを表示する
				m_ModalManger.GetComponent< UIModalGeneralPurpose >().Alert( TextGet.GetText( StringTableKeys.KEY.comrade_search_modal_request_done ),
				() => {

					// The success callback runs only after the player closes the completion alert,
					// not as soon as the response arrives.
					if( null != m_CallBack )
					{
						m_CallBack( this );
					}

				});
			}
			// それ以外のエラー処理
			else if( null != m_ErrorCB )
			{
				// Reached only when ResponceErrorCheck reports a problem that is neither 203 nor
				// 202.
				m_ErrorCB( this );
			}

			// Runs for every outcome, so m_bIsDone is set on success too. m_bError is set only in
			// the 202 and 203 branches.
			m_bIsDone = true;

			MLLoading.Hide();

			m_StateMachine.Goto( _wait );
		}



	}



	// クリア
	private void _clearCallBack()
	{
		// Clears all four callbacks, including the defaults Request installed. A later Request
		// assigns them again.
		m_CallBack					= null;

		m_FriendLimitErrorCB		= null;
		m_AleadyErrorCB				= null;
		m_ErrorCB					= null;
	}






	//------------------------------------------------------------
	//------------------------------------------------------------
	// エラー処理

	// 友達が一杯な状態のエラー
	private void _errorLimitFriend( MLReqCompSendFriend i_This )
	{
		// Shows a caution alert with no close action. The i_This argument is not read.
		m_ModalManger.GetComponent< UIModalGeneralPurpose >().Alert( CTX_ERROR_FRIEND_LIMIT,
		null,
		UIModalGeneralPurposeFlags.Caution );
	}

	// 申請中の場合のエラー
	private void _errorAlreadyFriend( MLReqCompSendFriend i_This )
	{
		m_ModalManger.GetComponent< UIModalGeneralPurpose >().Alert( CTX_ERROR_ALREADY_REQUEST,
		null,
		UIModalGeneralPurposeFlags.Caution );
	}


}
