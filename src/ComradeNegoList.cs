/*
 * Shows a paged list of friend requests in one of two modes: requests received and awaiting
 * approval, and requests the user has sent. It also runs the accept, reject and cancel actions on
 * each row. Each mode fetches its list from the server, and _createListData pairs every friend
 * record with its user summary into that mode's list. _updateDisplay then clamps the page, and
 * _initListDisp points m_ListData at the active list and redraws the row parts through UpdateList.
 * Row buttons call back with the absolute list index, and after a successful action the server's
 * returned list replaces the shown one at the current page. Network calls are wrapped in nested
 * InteractionBlocker and MLLoading calls that are started and ended in pairs, and the detail
 * button packs both lists, the mode and the page into take-over data that Initialize accepts to
 * refetch and restore that page.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UniLinq;

/// <summary>
/// 戦友交渉リストクラス
/// </summary>
public class ComradeNegoList : MLUIListTool 
{
	//! リスト表示に表示する個数の設定用
	private const int LIST_DISPLAY_AT_PAGE = 4;
	/// <summary>
	/// Alert texts for the request flows: the accept handler shows the first two for server error
	/// codes 203 and 201, and the reject and cancel handlers show their completion texts once the
	/// list has been redrawn.
	/// </summary>
	private readonly string CTX_FRIEND_LIMIT_WARNING = "戦友の上限に達しています。";
	private readonly string CTX_FRIENDS_ARE_ALREADY_FRIENDS = "既に戦友になっています。";
	private readonly string OVER_FLOW_FRIENDSIDE = "相手の戦友数が一杯です。";
	private readonly string OVER_FLOW_SELF = "自分の戦友数が一杯です。\n\nプレイヤーをさらに追加する場合は、\n戦友数を減らし、再度承認してください。";
	private readonly string REJECT_REQUEST_COMP ="選択したプレイヤーの\n戦友依頼を拒否しました。";
	private readonly string APPROVAL_REQUEST_COMP =  "戦友を承認しました。";
	private readonly string CANCEL_REQUEST_COMP = "選択プレイヤーの戦友申請を\n取り消しました。";


	#region プロパティ

	//! 戦友申請承認リクエスト
	private NReq_friend_get_friend_requests m_ReqGetFriendApproval;

	//! 戦友申請のリクエスト
	private NReq_friend_get_my_friend_requests m_ReqGetFriendRequest;

	//! 承認リクエスト
	private NReq_friend_accept_friend_request m_ReqFriendAcceptResuest;

	//! 戦友申請のキャンセル
	private NReq_friend_cancel_friend_request m_ReqFriendCancelResuest;

	//! 戦友申請の拒否
	private NReq_friend_decline_friend_request m_ReqFriendDeclineResuest;

	//! 戦友一覧リスト
	private List<ListDataBase> m_ApprovalDataList;

	//! 戦友申請リスト
	private List<ListDataBase> m_RequestDataList;

	//! 状態設定
	public List_State m_State = List_State.Approval;
	#endregion


	#region UI部品参照

	//! 承認申請ボタン
	public UIToggle m_BtnApprovel;

	//! 戦友申請ボタン
	public UIToggle m_BtnRequest;

	//! 拒否ダイアログ
	public UIModalPassingDataForReject m_RejectRequest;

	//! 申請取り消しダイアログ
	public UIModalPassingDataForCancel m_CancelRequest;

	//! パネルマネージャー
	public MLPanelManagerWithHF m_PanelManager;

	//! データなしメッセージ
	public UILabel m_TxNoDisp;

	//! モーダルマネージャー
	public UIModalManager m_ModalManager;

	#endregion

	#region 戻るボタン

	//! アクティブなインデックス
	private int m_ActiveIndex = -1;

	#endregion

	/// <summary>
	/// ステートマシン
	/// </summary>
	private SimpleStateMachine m_StateMashine = new SimpleStateMachine();

	/// <summary>
	/// Searches the scene for a panel manager when none is assigned, because _onDetailClick needs
	/// one; the state machine is parked in _wait, which does nothing.
	/// </summary>
	void Start()
	{
		if (null == m_PanelManager) m_PanelManager = GameObject.FindObjectOfType<MLPanelManagerWithHF>();
		m_StateMashine.Goto(_wait);
	}

	void Update()
	{
		m_StateMashine.Update();
	}

	//! common用のステート

	public void _wait(bool i_bFirst)
	{
		// なにもしない
	}

	#region モーダル操作用コールバック

	/// <summary>
	/// 戦友リクエスト拒否のコールバック
	/// </summary>
	/// <param name="i_id">パーツのインデックス</param>
	[HideInInspector]
	public void _onRejectClick(int i_id)
	{
		// i_id is the absolute index into m_ListData that UpdateList put on the row, so it
		// addresses the same record on any page until the list is rebuilt.
		ComradeNegoListData data = _getListDataByIndex(i_id);

		// The confirm modal receives the row's summary and friend record; nothing is sent unless
		// it closes with true.
		this.m_ModalManager.GetComponent<UIModalManager>()
			.Open(m_RejectRequest)
				.Args(data.m_UserSummary, data.m_UserFriend)
				.Callback((bool b)=> 
		  {
				if(b)
				{
					//拒否リクエスト送信
					InteractionBlocker.StartForNested(InteractionBlocker.Type.Default);
					MLLoading.ShowForNested(MLLoading.Type.Default, false);

					// For received requests the other player's id is in user_id, the same key
					// _createListData used to find their summary.
					m_ReqFriendDeclineResuest = new NReq_friend_decline_friend_request();
					m_ReqFriendDeclineResuest.start(data.m_UserFriend.user_id,(NReq_friend_decline_friend_request.ResponseData res)=>
				    {
					   InteractionBlocker.EndForNested(InteractionBlocker.Type.Default);
					   MLLoading.HideForNested(MLLoading.Type.Default, false);
					   // A true result from ResponceErrorCheck means an error and stops here; the
					   // blocker was already ended above, so the screen is unlocked either way.
					   if(!ErrorCheck.ResponceErrorCheck(res.header))
					   {
							// The returned friend list is stored globally and also rebuilds this
							// list at the current page, which _updateDisplay clamps if the removed
							// row emptied the last page; a second blocker covers the redraw and
							// the completion alert follows it.
							Global.param.user.SetUserFriendList(res.user_friend);
							InteractionBlocker.StartForNested(InteractionBlocker.Type.Default);
							MLLoading.ShowForNested(MLLoading.Type.Default, false);
							// 結果画面表示
							_updateDisplay(res.user_friend,res.user_summary,m_Pager.now, ()=>
					   		{
								 InteractionBlocker.EndForNested(InteractionBlocker.Type.Default);
								 MLLoading.HideForNested(MLLoading.Type.Default, false); 
								 this.m_ModalManager.GetComponent<UIModalGeneralPurpose>()
				     				.Alert(REJECT_REQUEST_COMP);
					   		});
					    }
					});
				}
		  });
	}
	/// <summary>
	/// 申請者からの戦友申請のキャンセル
	/// </summary>
	/// <param name="i_id">パーツインデックス</param>
	[HideInInspector]
	public void _onCancelClick(int i_id)
	{
		ComradeNegoListData data = _getListDataByIndex(i_id);

		this.m_ModalManager.GetComponent<UIModalManager>()
			.Open(m_CancelRequest)
				.Args(data.m_UserSummary, data.m_UserFriend)
				.Callback((bool b)=> 
		  {
			    	if(b)
					{
						//取り消しリクエスト送信
						InteractionBlocker.StartForNested(InteractionBlocker.Type.Default);
						MLLoading.ShowForNested(MLLoading.Type.Default, false);

						m_ReqFriendCancelResuest = new NReq_friend_cancel_friend_request();
						// Sent requests name the other player in friend_user_id, unlike received
						// ones, matching the Request branch of _createListData.
						m_ReqFriendCancelResuest.start(data.m_UserFriend.friend_user_id,(NReq_friend_cancel_friend_request.ResponseData res)=>
						   {
								InteractionBlocker.EndForNested(InteractionBlocker.Type.Default);
								MLLoading.HideForNested(MLLoading.Type.Default, false);
								if(!ErrorCheck.ResponceErrorCheck(res.header))
								{
									Global.param.user.SetUserFriendList(res.user_friend);
									InteractionBlocker.StartForNested(InteractionBlocker.Type.Default);
									MLLoading.ShowForNested(MLLoading.Type.Default, false);
									_updateDisplay(res.user_friend,res.user_summary,m_Pager.now, ()=>
									   {
										 InteractionBlocker.EndForNested(InteractionBlocker.Type.Default);
										 MLLoading.HideForNested(MLLoading.Type.Default, false); 
											 this.m_ModalManager.GetComponent<UIModalGeneralPurpose>()
					       						 .Alert(CANCEL_REQUEST_COMP);
									});
								}
						});
					}
				});
	}
	/// <summary>
	/// 戦友承認時のコールバック
	/// </summary>
	/// <param name="i_id">パーツインデックス</param>
	[HideInInspector]
	public void _onApprovalClick(int i_id)
	{
		//承認リクエスト
		InteractionBlocker.StartForNested(InteractionBlocker.Type.Default);
		// Accepting has no confirmation modal: the screen is blocked, the row is looked up and the
		// request is sent at once.
		MLLoading.ShowForNested(MLLoading.Type.Default, false);
		ComradeNegoListData data = _getListDataByIndex(i_id);
		m_ReqFriendAcceptResuest = new NReq_friend_accept_friend_request();
		m_ReqFriendAcceptResuest.start(data.m_UserFriend.user_id , (NReq_friend_accept_friend_request.ResponseData res)=>
		   {
				InteractionBlocker.EndForNested(InteractionBlocker.Type.Default);
				MLLoading.HideForNested(MLLoading.Type.Default, false);

				bool bIsError = false;
				// Codes 203 and 201 get their own alerts and set bIsError, which short-circuits
				// the check below so ResponceErrorCheck is not run for them; any other code goes
				// through ResponceErrorCheck.
				if(res.header.error_code == 203) // 戦友の上限
				{
					this.m_ModalManager.GetComponent<UIModalGeneralPurpose>()
						.Alert(CTX_FRIEND_LIMIT_WARNING);
					bIsError = true;
				}
				else if(res.header.error_code == 201) // 既に戦友
				{
					this.m_ModalManager.GetComponent<UIModalGeneralPurpose>()
						.Alert(CTX_FRIENDS_ARE_ALREADY_FRIENDS);
					bIsError = true;
				}

				if(false == bIsError&&(!ErrorCheck.ResponceErrorCheck(res.header)))
				{
					// On success the list is refreshed only after the completion alert is closed:
					// new_user_friend goes into the global user data, while user_friend and
					// user_summary rebuild this list at the current page.
					this.m_ModalManager.GetComponent<UIModalGeneralPurpose>()
						.Alert(
							TextGet.GetText(StringTableKeys.KEY.comrade_approve_modal_done),
							()=>
							{
								Global.param.user.SetUserFriendList(res.new_user_friend);
								_updateDisplay(res.user_friend, res.user_summary, m_Pager.now);

							});
				}

		});
	}
	/// <summary>
	/// 戦友詳細ボタンのコールバック
	/// </summary>
	/// <param name="i_id">パーツのインデックス</param>
	[HideInInspector]
	public void _onDetailClick(int i_id)
	{
		// 詳細を表示する
		ComradeNegoListData data = (m_ListData[i_id] as ComradeNegoListData);
		// The status panel gets the row's records and a NoButton state, plus take-over data; its
		// lists, mode and page are what _initializeTakeOver restores.
		Panel_HumanStatus panel = m_PanelManager.GetPanel((int)ComradeScene.Panel_Kind.StatusHuman) as Panel_HumanStatus;
		panel.m_UserSummary = data.m_UserSummary;
		panel.m_UserFriend = data.m_UserFriend;
		panel.m_State = ML_UIStatusPanelBase.SceneState.NoButton;

		ComradeNegoTakeOverData TakeOverData = new ComradeNegoTakeOverData();
		TakeOverData.m_ApprovalDataList	= m_ApprovalDataList;
		TakeOverData.m_RequestDataList = m_RequestDataList;
		TakeOverData.m_State = m_State;
		TakeOverData.m_Id = i_id;
		TakeOverData.m_nowPage = m_Pager.now;
		TakeOverData.m_TargetData = data;

		panel.m_ExData = TakeOverData;
		m_PanelManager.PanelChangeByIndex((int)ComradeScene.Panel_Kind.StatusHuman, false);
	}

	#endregion

	#region インターフェース

	/// <summary>
	/// 初期化
	/// </summary>
	public void Initialize(List_State i_ListState = List_State.Approval,ComradeNegoTakeOverData i_Tod = null,Action i_InitEndCB = null)
	{
		// Both lists start empty so later Count checks never meet null before a response arrives.
		m_ApprovalDataList = new List<ListDataBase>();
		m_RequestDataList = new List<ListDataBase>();
		
		// ページあたりの表示アイテム数を設定
		m_DisplayAtPage = LIST_DISPLAY_AT_PAGE;

		// リストの初期状態
		m_State = i_ListState;

		// Row parts are rebuilt for one page's worth, four, on every call, before deciding whether
		// to restore or fetch.
		DeleteAllMaterials();
		// 個々のパーツを生成
		CreateMaterials(m_DisplayAtPage);
		// 引き継ぎがあるときは引き継ぎを行い以下のシーケンスをスキップ
		if(null != i_Tod)
		{
			// With take-over data, the lists, mode and page come from it and a fresh fetch is made
			// for that page instead of page 0.
			_initializeTakeOver(i_Tod,i_InitEndCB);
			return;
		}

		// リストのデータを生成（一時的にダミーを入れる）
		if(null != Global.param.master)
		{
			// リストのリクエスト
			_requestListData(0,()=>
 			{
				// 終了時のコールバック
				if(null != i_InitEndCB) i_InitEndCB.Invoke();
			});
		}
		else
		{
			// Without master data, 25 dummy summaries with no friend record fill only the approval
			// list; _initListDisp then points m_ListData at the active list, so this empty list is
			// replaced, and Request mode shows nothing.
			m_ListData = new List<ListDataBase>();
			Enumerable.Range(0,25).Do((index)=> 
			{
					ComradeNegoListData data = new ComradeNegoListData();
					data.m_UserSummary = DummyDataUtility.CreateUserSummary();
					m_ApprovalDataList.Add(data);
			});
			
			// 表示位置のリセット
			_initListDisp(0,i_InitEndCB);
		}
	}

	/// <summary>
	/// 引継ぎデータでの初期化
	/// </summary>
	/// <param name="i_Tod">引継ぎデータ</param>
	/// <param name="i_EndCallBack">終了時のコールバック</param>
	private void _initializeTakeOver(ComradeNegoTakeOverData i_Tod,Action i_EndCallBack = null)
	{
		if(null != i_Tod)
		{
			// Both lists are taken as given; only the active mode's list is rebuilt when the
			// response arrives, so the other keeps the handed-over contents.
			m_ApprovalDataList = i_Tod.m_ApprovalDataList;
			m_RequestDataList = i_Tod.m_RequestDataList;
			m_State = i_Tod.m_State;
			// リクエストして引継いでいるページをもって表示する
			_requestListData(i_Tod.m_nowPage,i_EndCallBack);
		}
	}

	/// <summary>
	/// リストデータのリクエスト
	/// </summary>
	/// <param name="i_NowPage">今のページ</param>
	/// <param name="i_EndCallBack">終了時のコールバック</param>
	private void _requestListData(int i_NowPage,Action i_EndCallBack = null)
	{
		// 状態によってリクエストの切り替えを行う
		if(List_State.Approval == m_State)
		{
			// The mode decides which endpoint is called; on an error response the request helpers
			// skip their callback, so i_EndCallBack does not run.
			_requestGetFriendApproval((NReq_friend_get_friend_requests.ResponseData res)=>
			{
				_updateDisplay(res.user_friend,res.user_summary,i_NowPage,i_EndCallBack);
			});
		}
		else if(List_State.Request == m_State)
		{
			// リクエストを送って処理を行う
			_requestGetFriendRequest((NReq_friend_get_my_friend_requests.ResponseData res)=>
			{
                _updateDisplay(res.user_friend,res.user_summary,i_NowPage,i_EndCallBack);
			});
		}
	}

	/// <summary>
	/// 表示を更新する
	/// <param name="i_userFriend">戦友情報の配列</param>
	/// <param name="i_UserSummary">ユーザーサマリー配列</param>
	/// <param name="i_NowPage">今のページ</param>
	/// <param name="i_EndCallback">終了時のコールバック</param>
	/// </summary>
	private void _updateDisplay(NR_parts_user_friend[] i_userFriend,NR_parts_user_summary[] i_UserSummary ,int i_NowPage,Action i_EndCallBack = null)
	{
		// リストデータを取得する
		_createListData(i_userFriend,i_UserSummary);

		// Only the active mode's list counts toward the page clamp.
		int LimitItemIndex = 0;
		if(List_State.Approval == m_State) LimitItemIndex = m_ApprovalDataList.Count;
		else LimitItemIndex = m_RequestDataList.Count;


		if(0 >= LimitItemIndex)
		{
			// 0なら今のページを0にする
			i_NowPage = 0;
		}
		else
		{					
			// The page count is rounded up so a partial last page is kept: 9 items at 4 per page
			// gives 3.
			int MaxPageNum = (LimitItemIndex + m_DisplayAtPage - 1) / m_DisplayAtPage;
			if(0 >= MaxPageNum) MaxPageNum = 1;
			// A page past the end is moved to the last one: 5 rows at 4 per page gives 2 pages, so
			// a requested page 2 becomes 1; an empty list always shows page 0.
			if(i_NowPage >= MaxPageNum) i_NowPage = MaxPageNum -1;
		}

		// リストの表示の更新
		_initListDisp(i_NowPage,i_EndCallBack);
	}
	
	/// <summary>
	/// リストの表示を更新する
	/// </summary>
	/// <param name="i_NowPage">今のページ</param>
	/// <param name="i_EndCallBack">終了時のコールバック</param>
	private void _initListDisp(int i_NowPage,Action i_EndCallBack = null)
	{
		// _changeList switches m_ListData to the active list and resets the pager to 0, so the
		// requested page must be assigned after it and before UpdateList draws the rows.
		_updateButton();
		_changeList();
		// 現在のページ番号をセット
		m_Pager.now = i_NowPage;
		UpdateList();
		m_ScrollView.ResetPosition();
		if(null != i_EndCallBack) i_EndCallBack.Invoke();
	}
	
	/// <summary>
	/// リストデータの生成
	/// <param name="i_UserFriends">UserFriend情報</param>
	/// <param name="i_UserSummarys">UserSummary情報</param>
	/// </summary>
	private void _createListData(NR_parts_user_friend[] i_UserFriends,NR_parts_user_summary[] i_UserSummarys)
	{
		// Summaries are keyed by user_id; Dictionary.Add throws on a duplicate id, and the indexer
		// below throws if a friend record has no matching summary.
		Dictionary<long,NR_parts_user_summary> dictUserSummary = new Dictionary<long,NR_parts_user_summary>();

		// UserNameを探しやすいよう、辞書型に入れ替える
		i_UserSummarys.Do((summary)=> 
		{
			dictUserSummary.Add(summary.user_id,summary);
		});

		// 承認か要求状態によって入れ物を変える
		List<ListDataBase> targetListData = null;
		// A new list is created instead of clearing the old one, so lists already handed out, such
		// as those in take-over data, keep their contents.
		if(m_State == List_State.Approval){ m_ApprovalDataList = new List<ListDataBase>();  targetListData = m_ApprovalDataList; }
		else{ m_RequestDataList = new List<ListDataBase>();  targetListData = m_RequestDataList; }
		
		// ユーザー数分のデータを作る
		i_UserFriends.Do((useFriend)=> 
		{
			ComradeNegoListData data = new ComradeNegoListData();
			data.m_UserFriend = useFriend;
			// Received requests name the other player in user_id and sent requests in
			// friend_user_id, so the summary key depends on the mode.
			if(m_State == List_State.Approval){ data.m_UserSummary = dictUserSummary[useFriend.user_id]; }
			else if(m_State == List_State.Request){ data.m_UserSummary = dictUserSummary[useFriend.friend_user_id]; }
			targetListData.Add(data);
		});
	}
	   
	/// <summary>
    /// リストを更新する
    /// </summary>
    public override void UpdateList()
    {
		if(null == m_ListData) return;

        // マテリアルにデータを反映
        m_Materials.Do((material, index) => 
		{
			// Slots beyond the number shown on this page are deactivated.
			if(index < _getDisplayNum())
			{
				material.SetActive(true);
				// m_ListId must be set before SetDelegate, which copies it into the delegate's
				// first parameter; with a start index of 4, slot 1 passes index 5 to the handlers.
				MLUIComradeNegoParts parts = material.GetComponent<MLUIComradeNegoParts>();
				if(null != parts)
				{
					// ボタン判定用インデックスに開始インデックスを足したインデックスを設定
					parts.m_ListId = index + m_StartIndex;
					// 情報を渡してマテリアルにリストデータを反映
					ComradeNegoListData data = (m_ListData[index + m_StartIndex] as ComradeNegoListData);
					if(null != data) parts.Setting(data.m_UserSummary,data.m_UserFriend,m_State);
					
					// パーツへコールバックを設定する
					NGUIEventDelegate ApprovalDelegate = new NGUIEventDelegate(this,"_onApprovalClick");
					NGUIEventDelegate RejectDelegate = new NGUIEventDelegate(this,"_onRejectClick");
					NGUIEventDelegate CancelDelegate = new NGUIEventDelegate(this,"_onCancelClick");
					NGUIEventDelegate DetailDelegate = new NGUIEventDelegate(this,"_onDetailClick");
					parts.SetDelegate(ApprovalDelegate,MLUIComradeNegoParts.Btn_Kind.Yes);
					parts.SetDelegate(RejectDelegate,MLUIComradeNegoParts.Btn_Kind.Reject);
					parts.SetDelegate(CancelDelegate,MLUIComradeNegoParts.Btn_Kind.Cancel);
					parts.SetDelegate(DetailDelegate,MLUIComradeNegoParts.Btn_Kind.Detail);
				}

			}
			else
			{
				material.SetActive(false);
			}
		});
				
		// データなしメッセージ
		if(List_State.Approval == m_State)
		{
			// The no-data label is shown with a mode-specific text when the active list is empty
			// and hidden otherwise.
			if(0 >= m_ApprovalDataList.Count) _settingTxNoDisp(m_State);
			else m_TxNoDisp.gameObject.SetActive(false);
		}
		else if(List_State.Request == m_State)
		{
			if(0 >= m_RequestDataList.Count) _settingTxNoDisp(m_State);
			else m_TxNoDisp.gameObject.SetActive(false);
		}

		// グリッドの再配置をさせる
		gameObject.GetComponent<UIGrid>().Reposition();
    }

	/// <summary>
	/// 承認申請ボタンのコールバック
	/// </summary>
	public void _onApprovelClick()
	{

		// 既に表示されている状態なら通さない
		if(List_State.Approval == m_State) return;
		// The mode must change before _requestListData, which picks the endpoint from m_State; the
		// list is fetched from page 0.
		m_State = List_State.Approval;
		
		InteractionBlocker.StartForNested(InteractionBlocker.Type.Default);
		MLLoading.ShowForNested(MLLoading.Type.Default, false);
		// この状態になったときにリストのリクエストで初期に戻す
		// The request keeps its own nested blocker until the response arrives.
		_requestListData(0);
		InteractionBlocker.EndForNested(InteractionBlocker.Type.Default);
		MLLoading.HideForNested(MLLoading.Type.Default, false);
	}

	/// <summary>
	/// 戦友申請ボタンのコールバック
	/// </summary>
	public void _onRequestClick()
	{
		// 既に表示されている状態なら通さない
		if(List_State.Request == m_State) return;
		// Same order as the approval tab: the mode is set first so the request endpoint is chosen.
		m_State = List_State.Request;

		InteractionBlocker.StartForNested(InteractionBlocker.Type.Default);
		MLLoading.ShowForNested(MLLoading.Type.Default, false);
		// この状態になったときにリストのリクエストで初期に戻す
		// The request keeps its own nested blocker until the response arrives.
		_requestListData(0);
		InteractionBlocker.EndForNested(InteractionBlocker.Type.Default);
		MLLoading.HideForNested(MLLoading.Type.Default, false);
	}
	
	/// <summary>
	/// 各ボタンの状態の更新
	/// </summary>
	private void _updateButton()
	{
		// The two tabs mirror m_State so exactly one is on.
		if(List_State.Approval == m_State){ m_BtnApprovel.value = true; m_BtnRequest.value = false;}
		else{ m_BtnApprovel.value = false; m_BtnRequest.value = true;}
	}


	/// <summary>
	/// リストデータの中身を状態に合わせて更新する
	/// </summary>
	private void _updateListData()
	{
		// m_ListData is pointed at the active list itself, so UpdateList and the row handlers
		// index the same list object that _createListData last created.
		if(List_State.Approval == m_State) m_ListData = m_ApprovalDataList;

		else m_ListData = m_RequestDataList;
	}

	/// <summary>
	/// データリストの切り替え
	/// </summary>
	private void _changeList()
	{
		_updateListData();
		// Start and end indices are zeroed together with the page before _updatePager recomputes
		// paging for the new list.
		m_StartIndex = 0;
		m_EndIndex = 0;
        // 今のページをもどして、ページングを更新する
		m_Pager.now = 0;
		_updatePager();
	}

	/// <summary>
	/// インデックスをもとに戦友リストデータを返す
	/// </summary>
	/// <param name="i_Index">インデックス</param>
	/// <returns>戦友情報データ</returns>
	private ComradeNegoListData _getListDataByIndex(int i_Index)
	{
		// The as cast gives null for an element of another ListDataBase type, and an index outside
		// the list throws.
		ComradeNegoListData data = (m_ListData[i_Index] as ComradeNegoListData);
		return data;
	}
	
	/// <summary>
	/// 戦友申請一覧リクエストのリクエスト
	/// </summary>
	/// <param name="i_EndCallBack">終了時のコールバック</param>
	private void _requestGetFriendRequest(Action<NReq_friend_get_my_friend_requests.ResponseData> i_EndCallBack)
	{
		InteractionBlocker.StartForNested(InteractionBlocker.Type.Default);
		MLLoading.ShowForNested(MLLoading.Type.Default, false);
		
		//リクエスト送信
		m_ReqGetFriendRequest = new NReq_friend_get_my_friend_requests();
		m_ReqGetFriendRequest.start((NReq_friend_get_my_friend_requests.ResponseData res)=> 
		{
			// The blocker is ended before the error check, so it is released whether or not
			// i_EndCallBack runs; the callback runs only for a response without error.
			InteractionBlocker.EndForNested(InteractionBlocker.Type.Default);
			MLLoading.HideForNested(MLLoading.Type.Default, false);

			if(!ErrorCheck.ResponceErrorCheck(res.header))
			{
                i_EndCallBack.Invoke(res);
			}
		});
	}
	
	/// <summary>
	/// 戦友申請承認一覧のリクエスト
	/// <param name="i_EndCallBack">終了時のコールバック</param>
	/// </summary>
	private void _requestGetFriendApproval(Action<NReq_friend_get_friend_requests.ResponseData> i_EndCallBack)
	{
		InteractionBlocker.StartForNested(InteractionBlocker.Type.Default);
		MLLoading.ShowForNested(MLLoading.Type.Default, false);
		
		//リクエスト送信
		m_ReqGetFriendApproval = new NReq_friend_get_friend_requests();
		m_ReqGetFriendApproval.start((NReq_friend_get_friend_requests.ResponseData res)=>
		{
			// Same pattern as _requestGetFriendRequest, for the received-requests endpoint.
			InteractionBlocker.EndForNested(InteractionBlocker.Type.Default);
			MLLoading.HideForNested(MLLoading.Type.Default, false);

			if(!ErrorCheck.ResponceErrorCheck(res.header))
			{
                i_EndCallBack.Invoke(res);
			}
		});
	}

	/// <summary>
	/// データなし時のメッセージ表示処理
	/// </summary>
	/// <param name="i_ListState">リストのステート</param>
	private void _settingTxNoDisp(List_State i_ListState)
	{
		// リストに合わせて表示
		if(i_ListState == List_State.Approval)
		{
			// Reached from UpdateList only when the active list is empty; the label is shown and
			// its text set by mode.
			m_TxNoDisp.gameObject.SetActive(true);
			m_TxNoDisp.text = "承認待ちのプレイヤーはいません";
		}
		else
		{						
			m_TxNoDisp.gameObject.SetActive(true);
			m_TxNoDisp.text = "申請中のプレイヤーはいません";
		}
	}

	#endregion

	#region ネストクラス成形

	//! リストの状態
	public enum List_State
	{
		Approval,		// 承認待ち
		Request,		// 申請中

	}
	
	/// <summary>
	/// 引き継ぎクラス
	/// 必要なデータに応じて追加を行う
	/// </summary>
	public class ComradeNegoTakeOverData : ListTakeOverData
	{
		public List_State m_State;
		public List<ListDataBase> m_ApprovalDataList;
		public List<ListDataBase> m_RequestDataList;
	}

	/// <summary>
	/// 戦友リストデータのクラス
	/// </summary>
	public class ComradeNegoListData : ListDataBase
	{
		public NR_parts_user_friend m_UserFriend;
		public NR_parts_user_summary m_UserSummary;

		/// <summary>
		/// Drops both record references before the base cleanup.
		/// </summary>
		public override void Destory()
		{
			m_UserFriend = null;
			m_UserSummary = null;
			base.Destory();
		}
	}
	#endregion

}
