/*
 * Builds, sorts and pages the list of friend entries (comrades) and pushes each page into reusable
 * row objects. Initialize fills m_ListData in one of three ways: from a friend response, pairing
 * each friend record with the summary of the other user; from take-over data when coming back from
 * the status panel; or with 25 dummy summaries. It then sorts, updates the pager and draws. While
 * drawing, UpdateList gathers a comma-separated list of ids of visible, not-yet-checked friend
 * records and sends them in one user-check request. Clicking a row saves the page, index and list
 * into take-over data and switches to the human status panel.
 */
using UnityEngine;
using System.Collections.Generic;
using UniLinq;

public class ComradeList : MLUIListTool {

	//////////////////////////////////////////////
	//外部参照用情報
	//////////////////////////////////////////////
	const int DISPLAY_AT_PAGE = 5;

	/// <summary>
	/// Found with FindObjectOfType in Awake when not set in the inspector; used to fetch the status
	/// panel and to switch panels.
	/// </summary>
	public MLPanelManagerWithHF		m_PanelManager	= null;
	public UILabel					m_TxSortKind	= null;
	public UIModalPassingDataForComrSort	m_SortModal	= null;
	public UIModalManager			m_ModalManager	= null;

	/// <summary>
	/// Resolved in Start, after Awake has ensured m_PanelManager; it receives the take-over data
	/// when a row is clicked.
	/// </summary>
	private Panel_HumanStatus		m_PanelHumanStatus = null;

	//ソート判定用情報
	private int						m_SortNumber;
	// 0:登録順 1:ログイン順 2:HR順 3.レベル順
	private int						m_DisplayOder;
	//0:昇順 1:降順

	//ソート判定テキスト
	private readonly string			CTX_SORT_SIGNUP	= "登録順";
	private readonly string			CTX_SORT_LOGIN	= "ログイン順";
	private readonly string			CTX_SORT_RANK	= "ランク順";
	private readonly string			CTX_SORT_LEVEL	= "レベル順";

	////////////////////////////////////////////////
	//コンラドリストデータ
	////////////////////////////////////////////////
	public class ComradeListData : MLUIListTool.ListDataBase
	{
		/// <summary>
		/// Friend relation record; null for dummy entries.
		/// </summary>
		public NR_parts_user_friend				m_UserFriend;
        /// <summary>
        /// Summary of the other user in the relation, looked up through m_UserSummaryDict; null
        /// when that user has no summary.
        /// </summary>
        public NR_parts_user_summary	        m_UserSummary;
        public bool								m_bIsChekc = false;	//チェックＩＤ作成時の判定

		/// <summary>
		/// Drops both references before the base cleanup.
		/// </summary>
		public override void Destory ()
		{
            m_UserFriend	    = null;
			m_UserSummary	    = null;

			base.Destory ();
		}
	}

    //ユーザーサマリーのディクショナリ
    Dictionary<long, NR_parts_user_summary>  m_UserSummaryDict = null;

	//ユーザーチェック情報
	static NReq_user_check.callbackIsDone		userCheckCallback = null;
	/// <summary>
	/// Only ever put in _wait here; Update ticks it every frame.
	/// </summary>
	SimpleStateMachine						m_StateMashine = new SimpleStateMachine();


	void Awake()
	{
		//ここでパラメータを初期化する
		if ( null == m_PanelManager )
		{
			m_PanelManager = GameObject.FindObjectOfType<MLPanelManagerWithHF>();
		}
	}


	void Start () {
		if ( null == m_PanelHumanStatus )
		{
			// Requires m_PanelManager to be non-null, which Awake arranges when a manager exists
			// in the scene.
			m_PanelHumanStatus = m_PanelManager.GetPanel((int)ComradeScene.Panel_Kind.StatusHuman) as Panel_HumanStatus;
		}

		m_StateMashine.Goto( _wait );

	}


	void Update () {
		m_StateMashine.Update();
	}

	public void _wait ( bool i_bFirst ){}

	////////////////////////////////////////////////////////
	//ボタン関数
	////////////////////////////////////////////////////////
	//詳細画面へ飛ぶ
	[HideInInspector]
	public void _onDetailClick ( int i_id ){
		// i_id is an absolute index into m_ListData (UpdateList sets m_ListId to page index +
		// m_StartIndex), not a position on the current page.
		ComradeListData data = m_ListData[i_id] as ComradeListData;

		if ( null != data )
		{
			//委譲データを作成して詳細画面へ
			ListTakeOverData tod = new ListTakeOverData();
			// Saved so that returning from the status panel can restore the same page.
			tod.m_nowPage		= m_Pager.now;

			tod.m_Id			= i_id;
			tod.m_TargetData	= data;
			// The list is shared by reference, so the status panel and the return path work on
			// this same list without refetching.
			tod.m_ListData		= m_ListData;

			m_PanelHumanStatus.m_ExData			= tod;
			m_PanelHumanStatus.m_State			= ML_UIStatusPanelBase.SceneState.Release;
			m_PanelHumanStatus.m_UserSummary	= data.m_UserSummary;
			m_PanelHumanStatus.m_UserFriend		= data.m_UserFriend;

			m_PanelManager.PanelChangeByIndex ( (int)ComradeScene.Panel_Kind.StatusHuman, false );
		}
	}

	////////////////////////////////////////////////////////
	//コンラドコンポーネント初期化処理
	////////////////////////////////////////////////////////
	public void Initialize ( NReq_friend_get_friend.ResponseData i_ResGetFriend = null, ListTakeOverData i_Tod = null )
	{
		// Must be set before CreateMaterials below, which builds this many row objects.
		m_DisplayAtPage = DISPLAY_AT_PAGE;

		//開始時に先に作成する
		if ( null != i_ResGetFriend )
		{
            //ユーザー詳細情報の取得
            _setDictUserSummary ( i_ResGetFriend.user_summary );

			//フレンド情報を格納していく
			m_ListData = new List<ListDataBase>();

			// A relation may name the current user in either user_id or friend_user_id; the
			// summary is always taken for the other side. Example: current user 10, record
			// (user_id 10, friend_user_id 42) gives summary 42; record (user_id 42, friend_user_id
			// 10) also gives summary 42.
			i_ResGetFriend.user_friend.Do( ( NR_parts_user_friend userFriend ) => 
					{
						ComradeListData data 	= new ComradeListData();
						data.m_UserFriend	= userFriend;
						if ( Global.param.user.user_detail.user_id == userFriend.user_id )
						{
							data.m_UserSummary = _getUserSummaryByUserId ( userFriend.friend_user_id );
						}
						else
						{
							data.m_UserSummary = _getUserSummaryByUserId ( userFriend.user_id );
						}

						m_ListData.Add ( data );
					});
		}
		else if ( null != i_Tod ){
			// Return from another panel: reuses the saved list and page instead of rebuilding.
			_initializeByTakeOverData ( i_Tod );
		}
		else
		{
			// No response and no take-over data: 25 entries with dummy summaries and no friend
			// record.
			m_ListData = new List<ListDataBase>();

			//二度手間禁止
			Enumerable.Range(0,25).Do ( ( int index ) =>{
                //フレンドリスト
                ComradeListData data = new ComradeListData();
                data.m_UserSummary = DummyDataUtility.CreateUserSummary();
                m_ListData.Add ( data );
            });
		}


		//リストを作る
		DeleteAllMaterials();
		// Rows are recreated for the page size; sorting and the pager must run before UpdateList
		// so the first page shows sorted data.
		CreateMaterials ( m_DisplayAtPage );

		_sortOderUpdate();
		_updatePager();
		
		UpdateList();
	}

	//画面遷移を挟んだ通常時
	void _initializeByTakeOverData ( MLUIListTool.ListTakeOverData i_Tod )
	{
		// Same list object that _onDetailClick stored, so m_Id still points at the clicked entry.
		m_ListData = i_Tod.m_ListData;

		//削除された場合、候補から削除しておく
		if ( i_Tod.m_bDelete ){
			// Removed before re-sorting, while m_Id still matches the entry's position.
			m_ListData.RemoveAt( i_Tod.m_Id );
		}

		_sortOderUpdate();

		_updatePager();

		//戻ったページが、存在するかどうかを遡って確認する
		if ( m_Pager.max < i_Tod.m_nowPage )
		{
			// If the saved page no longer exists, for example after deleting the only entry on the
			// last page, the last remaining page is shown instead.
			m_Pager.now = m_Pager.max;
		}
		else
		{
			m_Pager.now = i_Tod.m_nowPage;
		}

		UpdateList();
	}

	////////////////////////////////////////////////////////
	//コンラドリスト表示更新
	////////////////////////////////////////////////////////

	//共通処理を追加
	public override void	UpdateList()
	{
		// Nothing to draw before Initialize has built the list.
		if ( null == m_ListData )
		{
			return ;
		}

		//承認チェック
		string checkId	= string.Empty;

		// Row objects past _getDisplayNum() are deactivated, so a short last page leaves its
		// trailing rows hidden.
		m_Materials.Do ( ( material, index ) => {
			//ここで色々入れていく
			if ( index < _getDisplayNum())
			{
				material.SetActive( true );
				MLUIComradeListParts parts = material.GetComponent<MLUIComradeListParts>();
				if ( null != parts )
				{
					// Stores the absolute list index that _onDetailClick receives.
					parts.m_ListId = index + m_StartIndex;

					//見た目を作る
					ComradeListData listData = m_ListData[index + m_StartIndex] as ComradeListData;

					if ( null != listData ){
						parts.Setting( listData.m_UserSummary, listData.m_UserFriend, listData.m_bIsChekc );
					} 

					//ボタン処理を作る
					NGUIEventDelegate commandDelegate = new NGUIEventDelegate( this, "_onDetailClick" );
					parts.SetDelegate ( commandDelegate );

					//承認チェック
					if ( false == listData.m_bIsChekc )
					{
						// The accumulated string is passed so _getCheckId knows whether to prefix
						// a comma; only the new part is returned and appended.
						checkId		+= _getCheckId ( checkId, listData.m_UserFriend );
						// Set whether or not an id was added, so each entry is considered only
						// once even when pages change or the list is re-sorted.
						listData.m_bIsChekc	= true;	//チェックしたことにしておく
					}
				}
			}
			else
			{
				material.SetActive ( false );
			}
		});

		// Re-lays out the grid after rows were shown or hidden.
		GetComponent<UIGrid>().Reposition();

		//判定
		_requestCheck ( checkId );
	}

	/// <summary>
	/// Returns an empty string for a null record or one whose is_check is above 0; otherwise it
	/// returns the user_friend_id, with a leading comma when ids were already collected. Example:
	/// ids 7 then 9 give "7" then ",9", so the total is "7,9".
	/// </summary>
	string _getCheckId ( string i_CheckId, NR_parts_user_friend i_UserFriend )
	{
		if ( null == i_UserFriend )
		{
			return string.Empty;
		}

		string checkId	= string.Empty;

		//既に確認済み
		if ( 0 >= i_UserFriend.is_check )
		{
			if ( string.Empty == i_CheckId )
			{
				long id = i_UserFriend.user_friend_id;
				checkId = id.ToString();
			}
			else
			{
				checkId = "," + i_UserFriend.user_friend_id.ToString();
			}
		}

		return checkId;
	}

	//承認確認済みチェック
	void _requestCheck ( string i_CheckId )
	{
		// No request is sent when no unchecked entry was visible.
		if ( string.Empty == i_CheckId )
		{
			return ;
		}

        //無反応処理
        InteractionBlocker.StartForNested(InteractionBlocker.Type.Default);

        //ローディング
        MLLoading.ShowForNested(MLLoading.Type.Default, false ) ;


		NReq_user_check req = new NReq_user_check ();

		// Only the ninth argument carries data: the comma-separated friend ids.
		req.start( string.Empty,
					string.Empty,
					string.Empty,
					string.Empty,
					string.Empty,
					string.Empty,
					string.Empty,
					string.Empty,
					i_CheckId ,
			( NReq_user_check.ResponseData res ) =>
			{
                //無反応処理
                InteractionBlocker.EndForNested(InteractionBlocker.Type.Default);

                //ローディング
                MLLoading.HideForNested(MLLoading.Type.Default, false ) ;
			} );
	}

	//////////////////////////////////////////////
	//XPソート攻略関連
	//////////////////////////////////////////////
	//ソートモーダルを表示する
	public void OnSortClick()
	{
		// Opens the sort modal with the current key and direction; on confirm (m_bEnable) it
		// stores the choices, re-sorts and redraws, while leaving the page as it is.
		m_ModalManager.Open( m_SortModal ). Args ( m_SortNumber, m_DisplayOder ).Callback ( ( ModalComradeSort.ComradeSortData data ) =>
		{
			if ( data.m_bEnable ){
				m_SortNumber	= data.m_SortSelect;
				m_DisplayOder	= data.m_AlignmentSelect;
				_sortOderUpdate();
				UpdateList();
			}
		});
	}

	//選択番号によりソートを行う
	void _sortOderUpdate(){
		if ( null == m_ListData ){
			return ;
		}

		// Values other than 0 to 3 leave the order and label unchanged, although the reverse below
		// still applies.
		switch ( m_SortNumber )
		{
		case 0:
			m_ListData.Sort ( _comradeSortBySingUp );
			m_TxSortKind.text	= CTX_SORT_SIGNUP;
			break;
		case 1:
			m_ListData.Sort ( _comradeSortByLoginTime );
			m_TxSortKind.text	= CTX_SORT_LOGIN;
			break;
		case 2:
			m_ListData.Sort ( _comradeSortByRank );
			m_TxSortKind.text	= CTX_SORT_RANK;
			break;
		case 3:
			m_ListData.Sort ( _comradeSortByLevel );
			m_TxSortKind.text	= CTX_SORT_LEVEL;
			break;
		}

		//表示オーダーにより昇順降順を変更する
		if ( 1 == m_DisplayOder )
		{
			// Every comparer sorts ascending, so reversing afterwards gives descending order;
			// List.Sort is not stable, so entries with equal keys may change relative order.
			m_ListData.Reverse();
		}
	}

	//ログイン順
	int _comradeSortByLoginTime ( ListDataBase A, ListDataBase B )
	{
		//読み込んだ文字から情報を作る
		System.DateTime dateA = System.DateTime.Parse ( _comradeListData(A).m_UserSummary.login_date);
		System.DateTime dateB = System.DateTime.Parse ( _comradeListData(B).m_UserSummary.login_date );

		//返す値
		if ( dateA > dateB ){ return 1; }
		else if ( dateA < dateB ){ return -1;}
		return 0;
	}

	//登録順
	int _comradeSortBySingUp ( ListDataBase A, ListDataBase B )
	{
		// Orders by user_id ascending, which the label presents as registration order.
		int returnValue = (int)(_comradeListData( A ).m_UserSummary.user_id - _comradeListData( B ).m_UserSummary.user_id); 

		return returnValue;
	}

	int _comradeSortByRank ( ListDataBase A, ListDataBase B ){

		// Ascending by hr.
		return _comradeListData(A).m_UserSummary.hr - _comradeListData(B).m_UserSummary.hr; 
	}

	int _comradeSortByLevel ( ListDataBase A, ListDataBase B ){

		// Ascending by level.
		return _comradeListData(A).m_UserSummary.level - _comradeListData(B).m_UserSummary.level; 
	}

	//データの型を直接返す
	ComradeListData	_comradeListData ( MLUIListTool.ListDataBase A ){
		// Returns null when the entry is not a ComradeListData.
		return A as ComradeListData;
	}


    //ユーザーサマリーのディクショナリ
    void _setDictUserSummary(NR_parts_user_summary[] i_UserSummarys)
    {
        if (null == i_UserSummarys){
            return ;
        }

        // Rebuilt on every call; Dictionary.Add throws if two summaries share a user_id.
        m_UserSummaryDict = new Dictionary<long, NR_parts_user_summary>();

        i_UserSummarys.Do ( (NR_parts_user_summary summary) =>
        {
            m_UserSummaryDict.Add ( summary.user_id, summary );
        } ); 
    }

    //ユーザーサマリーの取得
    NR_parts_user_summary _getUserSummaryByUserId(long i_UserId){
        // Returns null when no response has been loaded or the id is unknown, which leaves the
        // entry's summary null.
        if ( null == m_UserSummaryDict ){
            return null;
        }

        if (m_UserSummaryDict.ContainsKey(i_UserId)){
            return m_UserSummaryDict[i_UserId];
        }
        else
        {
            return null;
        }

    }

}
