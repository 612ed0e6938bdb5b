/*
 * Mail box list built on the paged list base, where each entry is a MailListData wrapping one
 * server mail record. Initialize fills the list from a mail response, or from 25 generated entries
 * when none is given, then creates one item per page slot. OnPageChange fetches the page at its
 * offset from the server and rebuilds m_ListData from that reply. Detail viewing and bulk deletion
 * run as states of m_StateMachine, which Update drives each frame, and both return to _wait once
 * their request is done.
 */
using UnityEngine;
using System.Collections.Generic;
using UniLinq;
using System;

public class MailBoxList : MLUIListTool {

	#region Target

	public class MailListData : ListDataBase {
		public int m_ListId;
		public NR_parts_user_mail m_UserMail;
		public NR_parts_user_mail m_UserMailDetail;

		public bool m_IsNew;

		public override void Destory() {
			m_UserMail = null;
			base.Destory();
		}
		
		/// <summary>
		/// 新着は当日に送られてきたメールを示します.
		/// 最終ログイン時間と送信日時を秒単位まで比較して判定するとリスト表示が遅いので
		/// 年/月/日 のみ比較します.
		/// </summary>
		public bool ChackNewMark (string i_LastDate, string i_NewDate) {
			m_IsNew = false;

			DateTime lastDate = DateTime.Parse (i_LastDate);
			DateTime today = DateTime.Parse (i_NewDate);
			DateTime sendDate = DateTime.Parse (m_UserMail.send_date);

			// A mail is marked new only when it was sent on the current day and the last login
			// falls on an earlier calendar day, compared by year, then month, then day. A login
			// earlier the same day leaves it not new. Unparsable strings make DateTime.Parse
			// throw.
			if (sendDate.Year == today.Year && sendDate.Month == today.Month && sendDate.Day == today.Day) {
				if (lastDate.Year < today.Year) {
					m_IsNew = true;
				} else if (lastDate.Year == today.Year && lastDate.Month < today.Month) {
					m_IsNew = true;
				} else if (lastDate.Year == today.Year && lastDate.Month == today.Month && lastDate.Day < today.Day) {
					m_IsNew = true;
				}
			}

			return m_IsNew;
		}
	}
	#endregion // Target

	private SimpleStateMachine m_StateMachine = new SimpleStateMachine();

	//メールデータの一覧を受け取る
	private NReq_mail_get_mail.ResponseData m_ResGetMail;
	private int m_TotalMail = 0;

	//デリート
	private NReq_mail_delete_mail m_ReqMailDelete;
	private NReq_mail_delete_mail.ResponseData m_ResMailDelete;

	private NReq_mail_get_mail_detail m_ReqMailDetail;
	private NReq_mail_get_mail_detail.ResponseData m_ResMailDetail;

	private NReq_mail_delete_collect_mail m_ReqMailDeleteAll;
	private NReq_mail_delete_collect_mail.ResponseData m_ResMailDeleteAll;

	private int m_CurrentId = -1;
	//最終ログイン時間(年/月/日)
	private string m_LastDate = string.Empty;
	//当日(年/月/日)
	private string m_NewData = string.Empty;

	//メール数表示
	private int m_CurrentMailId = 0;
	private UILabel m_MailNumber = null;

	public MLReqCompGetMail m_ReqGetMail;
	public GameObject m_MailObject;
	public GameObject m_GeneralObject;
	public GameObject m_NoMailObject;

	public UIModalManager m_ModalManager;

	public UIModal m_ModalMailDetail;

	void Awake()
	{
		m_StateMachine.Goto(_wait);
	}

	void Update()
	{
		if (m_StateMachine != null) {
			m_StateMachine.Update ();
		}
	}

	void _wait (bool i_bFirst)
	{
		//待機
	}

	/// <summary>
	/// Called by name through the NGUIEventDelegate attached in UpdateList, with the item's
	/// m_ListId, which equals its index in m_ListData. The nested blocker started here is ended in
	/// _getMailDetail once the detail arrives.
	/// </summary>
	[HideInInspector]
	public void _openMailDetail (int i_id)
	{
		InteractionBlocker.StartForNested (InteractionBlocker.Type.Default);

		m_CurrentId = i_id;
		m_StateMachine.Goto (_getMailDetail);
	}

	/// <summary>
	/// メールボックスのデータを受け取る
	/// </summary>
	/// <param name="i_ResGetMail">メールのデータ</param>
	/// <param name="i_PageMax">表示数</param>
	public void Initialize (UILabel i_MailNumber, int i_PageMax, NReq_mail_get_mail.ResponseData i_ResGetMail = null) {
		m_MailNumber = i_MailNumber;

		bool isCheck = true;

		if (i_ResGetMail != null) {
			isCheck = false;
		}


		// Without a response both date strings get the same value, and with equal dates
		// ChackNewMark never marks a mail new.
		if (!isCheck) {
			m_LastDate = i_ResGetMail.last_date;
			m_NewData = i_ResGetMail.new_date;
		} else {
			m_LastDate = "2015-03-12 00:00:00";
			m_NewData = "2015-03-12 00:00:00";
		}

		m_DisplayAtPage = i_PageMax;
		_createListData (i_ResGetMail);

		DeleteAllMaterials ();
		CreateMaterials (m_DisplayAtPage);

		// m_TotalMail must be set before _updatePager, because the overridden _getMaxPage reads
		// it. Without a response it equals the number of created items.
		if (!isCheck) {
			m_TotalMail = i_ResGetMail.total;
		} else {
			//ダミー
			m_TotalMail = m_Materials.Count;
		}

		_updatePager ();
		UpdateList ();
	}
		
	/// <summary>
	/// メールリストを更新します
	/// </summary>
	public override void UpdateList () {
		if (m_Materials == null) {
			return;
		}
		m_Materials.Do ((material, index) => {
			// Items index m_ListData from 0, not from m_StartIndex. Slots beyond its count are
			// hidden.
			if (index < m_ListData.Count) {
				material.SetActive (true);
				var mailParts = material.GetComponent<MLUIMailBoxParts> ();
				if (null != mailParts) {
					mailParts.m_ListId = index;
					var data = m_ListData [index] as MailListData;
					if (data != null) {
						mailParts.Setting (data.m_UserMail, data.m_IsNew);
					}
					var eventDel = new NGUIEventDelegate (this, "_openMailDetail");
					mailParts.SetDelegate (eventDel);
				}
			} else {
				material.SetActive (false);
			}
		});
		GetComponent<UIGrid> ().Reposition ();

		_refleshMailLayout ();
	}

	/// <summary>
	/// ページを変更し、対応したデータをサーバーから取得します
	/// </summary>
	public override void OnPageChange (int i_Page) {
		// The offset uses m_Pager.now, so the pager must already hold the new page. The list and
		// pager are rebuilt only in the response callback.
		m_ReqGetMail.Request (
			_getOffset(m_Pager.now, m_DisplayAtPage),
			(reqComp) => {
				_createListDataByUserMail (reqComp.ResponseData.user_mail);
				_updatePager ();
				UpdateList ();
			}
		);
	}

	public void OnAllDeleteClick () {
		if (null == m_ModalManager) {
			m_ModalManager = GameObject.Find ("Modal Manager").GetComponent<UIModalManager>();
		}

		//全削除ダイアログ
		m_ModalManager.GetComponent<UIModalGeneralPurpose> ().Confirm(
			"未読メールと保護されたメール\n以外全て削除します。\n一度削除されたメールは元に戻せませんが\n本当によろしいですか？",
			(ans)=>{
				if (ans) {
					//全てのボタン操作や画面遷移を受け付けなくする
					InteractionBlocker.Start ();
					MLLoading.Show (false);
					m_StateMachine.Goto (_deleteAllMail);
				}
			},
			UIModalGeneralPurposeFlags.Big
		);
	}

	void _refleshMailLayout () {
		bool isMailNone = (0 >= m_ListData.Count);
		m_MailObject.SetActive (!isMailNone);
		m_NoMailObject.SetActive (isMailNone);
	}

	/// <summary>
	/// メールの内容を取得します
	/// </summary>
	/// <param name="i_bFirst">   If set to <c>true</c> i bool first.</param>
	void _getMailDetail (bool i_bFirst) {
		// When i_bFirst is set, the detail request is sent. On later calls the state polls until
		// the request is done.
		if (i_bFirst) {
			var targetData = m_ListData [m_CurrentId] as MailListData;
			m_ReqMailDetail = new NReq_mail_get_mail_detail ();
			m_ReqMailDetail.start (targetData.m_UserMail.user_mail_id);
		
		} else if (m_ReqMailDetail.isDone ()) {
			m_ResMailDetail = m_ReqMailDetail.getResponseData ();
			var targetData = m_ListData [m_CurrentId] as MailListData;
			targetData.m_UserMailDetail = m_ResMailDetail.user_mail;
			targetData.m_ListId = m_CurrentId;

			InteractionBlocker.EndForNested (InteractionBlocker.Type.Default);

			// The modal receives the entry, the page offset and the page size. In its callback, a
			// list change replaces the entries with the returned mails, and a non-zero total
			// refreshes the count label. Otherwise the returned entry goes back into the slot its
			// m_ListId names, which was set to m_CurrentId just above.
			m_ModalManager.Open<UIModalOpenReceiverForlMailDetail> (
				m_ModalMailDetail
			)
			.Args (
				targetData,
				_getOffset(m_Pager.now, m_DisplayAtPage),
				m_DisplayAtPage
			)
			.Callback (data => {
				//リスト情報の更新がかかる時
				if (data.m_bListDataUpdate) {
					_createListDataByUserMail (data.m_UserMails);
					//メールのカウント数表示用
					if (data.m_MailTotal != 0) {
						m_TotalMail = data.m_MailTotal;
						Panel_MailBox.UpdateMailNumber (m_MailNumber, m_TotalMail);
					}
					_updatePager ();
					UpdateList ();

				} else {
					m_ListData [data.m_MailListData.m_ListId] = data.m_MailListData;
					_updatePager ();
					UpdateList ();
				}
			});

			m_StateMachine.Goto (_wait);
		}
	}

	/// <summary>
	/// 空のメールデータ(インスペクタ動作確認用)
	/// </summary>
	void _createListData (NReq_mail_get_mail.ResponseData i_ResMailData) {
		m_ListData = new List<ListDataBase> ();

		if (i_ResMailData != null) {
			_createListDataByUserMail (i_ResMailData.user_mail);
		} else {
			// Without a response, 25 entries with generated mail records are built, and
			// ChackNewMark is not run for them.
			Enumerable.Range (0, 25).Do (index => {
				var data = new MailListData ();
				data.m_UserMail = DummyDataUtility.CreateUserMail ();
				data.m_ListId = index;
				m_ListData.Add (data);
			});
		}
	}

	/// <summary>
	/// リストデータにサーバーから受け取ったデータを用いて表示用の情報をtake over
	/// </summary>
	void _createListDataByUserMail (NR_parts_user_mail[] i_UserMails) {
		if (m_ListData != null) {
			// The existing list is cleared in place. Each entry's m_ListId is its position in the
			// array, and the new mark uses the dates stored by Initialize.
			m_ListData.Clear ();
		} else {
			m_ListData = new List<ListDataBase> ();
		}

		Enumerable.Range (0, i_UserMails.Length).Do (index => {
			var data = new MailListData ();
			data.m_UserMail = i_UserMails [index];
			data.ChackNewMark (m_LastDate, m_NewData);
			data.m_ListId = index;
			m_ListData.Add (data);
		});
	}

	/// <summary>
	/// メールボックスのカラを開けるAPI 
	/// </summary>
	void _deleteAllMail (bool i_bFirst) {
		if (i_bFirst) {
			// Builds a bracketed, comma-separated id list from the entries now in m_ListData: ids
			// 4, 7 and 9 give "[4,7,9]", and an empty list gives "[]".
			string deleteId = "[";
			m_ListData.Do ((mailData, index) => {
				var data = mailData as MailListData;
				if (data != null) {
					//最後の部分の,の削除
					if (index >= m_ListData.Count - 1) {
						deleteId += data.m_UserMail.user_mail_id.ToString();
					} else {
						deleteId += data.m_UserMail.user_mail_id.ToString() + ",";
					}
				}
			});

			deleteId += "]";

			m_ReqMailDeleteAll = new NReq_mail_delete_collect_mail ();
			m_ReqMailDeleteAll.start (deleteId);

		} else if (m_ReqMailDeleteAll.isDone ()) {
			InteractionBlocker.End ();
			MLLoading.Hide (false);
			//全てのデータを削除したデータを取る
			m_ResMailDeleteAll = m_ReqMailDeleteAll.getResponseData ();
			m_TotalMail = m_ResMailDeleteAll.total;

			Panel_MailBox.UpdateMailNumber (m_MailNumber, m_TotalMail);

			// The list is rebuilt from the response right away, but the pager and items refresh
			// only when the completion alert is dismissed.
			_createListDataByUserMail (m_ResMailDeleteAll.user_mail);

			//削除完了ダイアログ
			_allDeleteComp ();
			m_StateMachine.Goto (_wait);
		}
	}

	void _allDeleteComp () {
		m_ModalManager.GetComponent<UIModalGeneralPurpose> ().Alert (
			"未読メールと保護されたメール\n以外全て削除しました。",
			() => {
				_updatePager ();
				UpdateList ();
			}
		);
	}

	/// <summary>
	/// データから算出する最大のページ数を取得します
	/// </summary>
	protected override int _getMaxPage () {
		// Unlike the base version there is no floor of one: a total of 23 at 10 per page gives 3
		// pages, and a total of 0 gives 0.
		int maxPage = m_TotalMail / m_DisplayAtPage;
		int ordinary = m_TotalMail % m_DisplayAtPage;
		if (0 < ordinary) {
			maxPage++;
		}

		return maxPage;
	}

	int _getOffset (int i_Page, int i_ParPage) {
		// Page index times page size: page 2 at 10 per page gives offset 20.
		return (i_Page * i_ParPage);
	}
}
