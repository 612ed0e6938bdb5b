/*
 * Mail detail modal. Processing waits for the receiver's Args, then shows the present button only
 * for mail with item JSON and a status below 2. It reflects protection in the lock toggle and
 * delete button, clears the new flag and creates the result record. Delete, receive and lock
 * clicks start the blocker and loading screen, then move the state machine to a request state.
 * That state sends its request on the first call and polls on later ones. When done it applies the
 * response, releases blocker and loading, and returns to _wait.
 */
using UnityEngine;
using System.Collections;

public class ModalMailDetail : WaitOpenUIModal
{
	/// <summary>
	/// Returned on close: the possibly updated list entry and, after a delete, the new total, the
	/// refreshed mail array and a flag asking the list to rebuild.
	/// </summary>
	public class MailDetailData
	{
		public int m_MailTotal;
		public MailBoxList.MailListData m_MailListData;
		public bool m_bListDataUpdate;
		public NR_parts_user_mail[] m_UserMails;
	}

	public UIButton m_BtnOK;
	public UIButton m_BtnPresent;
	public UIButton m_BtnLock;
	public UIButton m_BtnDelete;

	public UIModalOpenReceiverForlMailDetail m_ModalPassingData;
	private UIModalManager	m_ModalManager;

	public MailBoxList.MailListData m_MailData;

	public int m_NowPage;
	public int m_PageLimit;

	public MailDetailData m_ResultData;

	public UIScrollView m_ScrollView;

	private bool m_bProtect = false;

	/// <summary>
	/// Built with the instance and sent to _wait in Awake, so Update has a state to tick before
	/// Processing runs.
	/// </summary>
	SimpleStateMachine m_StateMachine = new SimpleStateMachine();

	private void _wait(bool i_bFirst) { }

	private void Awake()
	{
		m_StateMachine.Goto(_wait);
	}

	void Update()
	{
		if (m_StateMachine != null)
			m_StateMachine.Update();
	}

	protected override IEnumerator Processing()
	{

		bool bWait = true;

		while (bWait)
		{
			if (m_ModalPassingData.bArgsComp )
				bWait = false;

			yield return null;
		}


		m_ModalManager = GameObject.Find("Modal Manager").GetComponent<UIModalManager>();

		var mailData = m_MailData.m_UserMailDetail;

		bool isPresent = false;
		// Mail with items but status 2 keeps the OK button instead of the present button.
		if (mailData.item_json != null && string.Empty != mailData.item_json && mailData.status < 2)
		{
			isPresent = true;
		}

		_setBtn( isPresent );

		bool isLock = false;
		if (mailData.is_protect >= 1)
		{
			isLock = true;
		}
		m_BtnLock.GetComponent<UIToggle>().value = isLock;
		_setDeleteBtn( isLock );

		m_MailData.m_IsNew = false;

		// The result exists only from here on, and the request states write into it, so those
		// states depend on Processing having finished.
		m_ResultData = new MailDetailData();
		m_ResultData.m_MailListData = m_MailData;

		if (m_ScrollView != null)
		{
			m_ScrollView.ResetPosition();
		}
	}

	public MailDetailData GetReturnValue()
	{
		return m_ResultData;
	}
	
	public void OnDeleteBtnClick()
	{
		var modalMng = m_ModalManager.gameObject.GetComponent<UIModalGeneralPurpose>();

		modalMng.Confirm(
			"このメールを削除します\nよろしいですか？",
			(e) =>
			{
				// Only a confirmed dialog starts the delete; cancelling leaves the state machine
				// idle.
				if (e)
				{
					InteractionBlocker.Start();
					MLLoading.Show();
					m_StateMachine.Goto(_getMailDelete);
				}
			},
			UIModalGeneralPurposeFlags.Caution);
	}

	public void OnOkBtnClick()
	{
		GetComponent<UIModal>().Close();
	}

	public void OnReceiveClick()
	{
		InteractionBlocker.Start();
		MLLoading.Show();
		m_StateMachine.Goto(_receiveItem);
	}

	void _receiveOK()
	{
		_setBtn(false);
	}

	void _receiveNG()
	{

	}

	public void LockChange()
	{
		InteractionBlocker.Start();
		MLLoading.Show();
		// The direction comes from the list record m_UserMail: is_protect 1 or more sends an
		// unprotect request, 0 sends a protect request.
		if (m_MailData.m_UserMail.is_protect >= 1)
		{
			m_StateMachine.Goto(_unprotectMail);
		}
		else
		{
			m_StateMachine.Goto(_protectMail);
		}
	}

	/// <summary>
	/// True swaps OK for the present button; false shows OK alone.
	/// </summary>
	void _setBtn(bool i_bool)
	{
		if (i_bool)
		{
			m_BtnOK.gameObject.SetActive(false);
			m_BtnPresent.gameObject.SetActive(true);
			
		}
		else
		{
			m_BtnOK.gameObject.SetActive(true);
			m_BtnPresent.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Delete is enabled only for unprotected mail.
	/// </summary>
	void _setDeleteBtn( bool i_bProtected)
	{
		if (!i_bProtected)
		{
			m_BtnDelete.isEnabled = true;
		}
		else
		{
			m_BtnDelete.isEnabled = false;
		}
	}


	#region Request

	//--------------------------------------------------
	// メールの削除リクエスト
	//--------------------------------------------------
	
	private NReq_mail_delete_mail m_ReqMailDelete;
	private NReq_mail_delete_mail.ResponseData m_ResMailDelete;

	/// <summary>
	/// The delete request uses the list record's mail id, while the receive and protect requests
	/// use the detail record's id.
	/// </summary>
	void _getMailDelete(bool i_bFirst)
	{
		if (i_bFirst)
		{
			m_ReqMailDelete = new NReq_mail_delete_mail();
			m_ReqMailDelete.start(
				m_MailData.m_UserMail.user_mail_id, null);
		}
		else
		{
			if (m_ReqMailDelete.isDone())
			{
				// The blocker and loading screen are released before closing, and the result
				// carries the server's new total and mail array for the caller.
				InteractionBlocker.End();
				MLLoading.Hide();
				m_ResMailDelete = m_ReqMailDelete.getResponseData();
				m_ResultData.m_MailTotal = m_ResMailDelete.total;
				m_ResultData.m_bListDataUpdate = true;
				m_ResultData.m_UserMails = m_ResMailDelete.user_mail;

				GetComponent<UIModal>().Close();
				// Returns to idle so later ticks stop polling the finished request.
				m_StateMachine.Goto(_wait);
			}
		}
	}


	//--------------------------------------------------
	// メールの報酬受け取りリクエスト
	//--------------------------------------------------

	private NReq_mail_receive_mail m_ReqReceiveItem;
	private NReq_mail_receive_mail.ResponseData m_ResReceiveItem;

	private void _receiveItem(bool i_bFirst)
	{
		if (i_bFirst)
		{
			m_ReqReceiveItem = new NReq_mail_receive_mail();
			m_ReqReceiveItem.start( 
				m_MailData.m_UserMailDetail.user_mail_id,null);
		}
		else
		{
			if (m_ReqReceiveItem.isDone())
			{
				m_ResReceiveItem = m_ReqReceiveItem.getResponseData();
				// Only the list record is replaced by the response; the detail record read in
				// Processing stays as it was.
				m_MailData.m_UserMail = m_ResReceiveItem.user_mail;
				m_ResultData.m_MailListData = m_MailData;
				InteractionBlocker.End();
				MLLoading.Hide();
				// The alert's callback hides the present button through _receiveOK.
				_receiveComplete();
				m_StateMachine.Goto(_wait);
			}
		}
	}

	void _receiveComplete()
	{
		var modalMng = m_ModalManager.gameObject.GetComponent<UIModalGeneralPurpose>();

		string dispText = string.Empty;
		System.Action callBack = null;

		// The alert text comes from the string table, not from the response.
		dispText = TextGet.GetText(StringTableKeys.KEY.presentbox_modal_get_single);
		callBack = _receiveOK;

		modalMng.Alert(dispText,
		               callBack
		               , UIModalGeneralPurposeFlags.Default);
	}

	private NReq_mail_protect_mail m_ReqProtectMail;
	private NReq_mail_protect_mail.ResponseData m_ResProtectMail;

	private void _protectMail(bool i_bFirst)
	{

		if (i_bFirst)
		{
			m_ReqProtectMail = new NReq_mail_protect_mail();
			m_ReqProtectMail.start(
				m_MailData.m_UserMailDetail.user_mail_id,null);
		}
		else
		{
			if (m_ReqProtectMail.isDone())
			{
				m_ResProtectMail = m_ReqProtectMail.getResponseData();
				m_MailData.m_UserMail = m_ResProtectMail.user_mail;
				m_ResultData.m_MailListData = m_MailData;
				InteractionBlocker.End();
				MLLoading.Hide();
				// Both protect and unprotect end here, and the UI state is derived from the
				// response rather than from the direction requested.
				_protectedMail();
				m_StateMachine.Goto(_wait);
			}
		}
	}

	private NReq_mail_unprotect_mail m_ReqUnprotectMail;
	private NReq_mail_unprotect_mail.ResponseData m_ResUnprotectMail;

	private void _unprotectMail(bool i_bFirst)
	{
		if (i_bFirst)
		{
			m_ReqUnprotectMail = new NReq_mail_unprotect_mail();
			m_ReqUnprotectMail.start(
				m_MailData.m_UserMailDetail.user_mail_id, null);
		}
		else
		{
			if (m_ReqUnprotectMail.isDone())
			{
				m_ResUnprotectMail = m_ReqUnprotectMail.getResponseData();
				m_MailData.m_UserMail = m_ResUnprotectMail.user_mail;
				m_ResultData.m_MailListData = m_MailData;
				InteractionBlocker.End();
				MLLoading.Hide();
				_protectedMail();
				m_StateMachine.Goto(_wait);
			}
		}
	}

	
	void _protectedMail()
	{
		bool protect = false;
		// Reads is_protect from the response-updated m_UserMail, so the delete button and the
		// alert follow the server's value.
		if (m_MailData.m_UserMail.is_protect >= 1)
		{
			protect = true;
		}
		_setDeleteBtn(protect);

		if (protect)
		{
			m_ModalManager.GetComponent<UIModalGeneralPurpose>().
				Alert( "メールを保護しました\n\nまとめて削除で\n削除されなくなります" , null , UIModalGeneralPurposeFlags.Big);
		}
		else
		{
			m_ModalManager.GetComponent<UIModalGeneralPurpose>().
				Alert( "メールの保護を解除しました" , null , UIModalCallbackTiming.Default );
		}
	}

	#endregion
}
