/*
 * Searches for a player by ID. On show it clears the input and shows the user's own player id. If
 * take-over data came back from the status panel, it reopens the result modal with that data.
 * OnSearchClick sends the typed text and shows an alert when no match is returned, or otherwise
 * opens the result modal. Status 2 shows an alert instead of the modal. The modal can send the
 * user on to the status panel with new take-over data, and that data later brings the user back
 * here.
 */
using UnityEngine;

public class Panel_Search : ML_UIPanelBase {
	private SimpleStateMachine				m_StateMachine	= null;

	public UIModalPassingDataForSearchR		m_SearchResultModal	= null;
	public MLPanelManagerWithHF				m_PanelManager	= null;
	public UIModalManager					m_ModalManager	= null;

	//パネルの表示状態
	public UILabel							m_TxPlayerId	= null;
	public UIInput							m_TxInputId		= null;

	//検索画面から表示するステータス情報
	public class SearchTakeOverData
	{
		/// <summary>
		/// Set true for data built by the result modal callback.
		/// </summary>
		public bool				m_bEnalbe;
		/// <summary>
		/// Carries whether an application was made in the modal, so that state survives the trip to
		/// the status panel and back.
		/// </summary>
		public bool				m_bApply;
		public NR_parts_user_summary	m_UserSummary;
		public int						m_UserFriendStasu;
	}

    //ユーザー検索
    NReq_friend_search_user.ResponseData    m_ResSearchUser = null;
    NReq_friend_search_user                 m_ReqSearchUser = null;

    //通信エラー・フィルダーなし情報
    readonly string                         SEARCH_FEILD    = "該当するIDのプレイヤーが\n見つかりませんでした。";

	void Awake(){
		//ステートマシン初期化
		m_StateMachine	= new SimpleStateMachine();
		m_StateMachine.Goto(_wait);
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		m_StateMachine.Update();
	}

	void OnDestroy()
	{
	}

	protected void	_beforeShowPanel ( bool i_bFirst )
	{
		//ヘッダー、フッター非表示
		m_PanelManager.HideHeader();
		m_PanelManager.HideFooter();

        //検索入力欄の変更
        m_TxInputId.label.text = string.Empty;

		//プレイヤーIDのテキストを変更
		if ( null != Global.param.user ){
            m_TxPlayerId.text = Global.param.user.user.player_id.ToString();
        }

		//外部データがあれば再開
		if ( null != m_ExData)
		{
			SearchTakeOverData tod = m_ExData as SearchTakeOverData;

			// Cleared before reopening, so a later show does not reopen the modal a second time.
			m_ExData = null;

			_createSearchResultModal( tod.m_UserSummary, tod.m_UserFriendStasu, tod );
		}

		_endRady();
		m_StateMachine.Goto( _wait );
	}

	protected void	_beforeShutPanel ( bool i_bFirst )
	{
		_endRady();
		m_StateMachine.Goto( _wait );
	}

	////////////////////////////////////////////////////////
	//実データ関数
	////////////////////////////////////////////////////////
	void _createSearchResultModal ( NR_parts_user_summary i_UserSummay,  int i_UserFriendStatus, SearchTakeOverData i_Tod )
	{
		//申請済みの場合の動き
		if ( i_UserFriendStatus == 2 )
		{
			(m_ModalManager as Component).GetComponent<UIModalGeneralPurpose>().Alert (
							  TextGet.GetText (StringTableKeys.KEY.comrade_search_modal_registered), 
		                      () => 
							  {
								m_TxInputId.label.text = string.Empty;
							  },
							  UIModalCallbackTiming.Default,
							  UIModalGeneralPurposeFlags.Default,
							  (string)null );
		}
		//まだフレンドになっていない場合の動き
		else
		{
			// i_Tod is null for a fresh search and set when resuming, letting the modal restore
			// its earlier state.
			m_ModalManager.Open ( m_SearchResultModal ).Args ( i_UserSummay, i_UserFriendStatus , i_Tod).Callback ( ( UIModalPassingDataForSearchR.SearchResultData data ) =>
			{
				// m_bEnable takes no action here; m_bStatus builds new take-over data and opens
				// the status panel in Request state.
				if ( data.m_bEnable ) {}
				else if ( data.m_bStatus ){
					//パネル切り替え
					Panel_HumanStatus panel = m_PanelManager.GetPanel((int)ComradeScene.Panel_Kind.StatusHuman) as Panel_HumanStatus;
					SearchTakeOverData tod = new SearchTakeOverData();
					tod.m_UserSummary		= data.m_UserSummary;
					tod.m_UserFriendStasu	= data.m_UserFriendStatus;
					tod.m_bEnalbe			= true;
					tod.m_bApply			= data.m_bApply;		//モーダルでの申請状態をｔｏｄに格納する

					panel.m_ExData			= tod;
					panel.m_UserSummary		= data.m_UserSummary;
					panel.m_State			= ML_UIStatusPanelBase.SceneState.Request;
					m_PanelManager.PanelChangeByIndex ( (int)ComradeScene.Panel_Kind.StatusHuman, false );
				}

				// Runs for every modal result, so the input is cleared however the modal closes.
				m_TxInputId.label.text = string.Empty;
			});
		}
	}


	////////////////////////////////////////////////////////
	//外部から参照
	////////////////////////////////////////////////////////
	public override void	StartPanel(){
		m_StateMachine.Goto( _beforeShowPanel );
		base.StartPanel ();
	}

	public override void ShutPanel(){
		m_StateMachine.Goto( _beforeShutPanel );
		base.ShutPanel ();
	}

	/////////////////////////
	//ボタンイベント
	/////////////////////////
	public void OnBackClick()
	{
		m_PanelManager.PanelChangeByIndex ( (int)ComradeScene.Panel_Kind.ComradeTop, false );
		m_PanelManager.HideHeader();
		m_PanelManager.ShowFooter();

	}

	public void OnSearchClick()
	{
		//ローディング
		MLLoading.Show		( false );
		InteractionBlocker.Start();

        //通信
		m_ReqSearchUser = new NReq_friend_search_user();

		m_ReqSearchUser.start( m_TxInputId.label.text, ( NReq_friend_search_user.ResponseData res ) => 
        {
			//ローディング終了
			MLLoading.Hide( false ) ;
			InteractionBlocker.End();

			//通信エラーチェック検索
			if ( false == ErrorCheck.ResponceErrorCheck( res.header, true ))
			{
				//データが存在しない場合はモーダルダイアログ
				if ( null == res.user_summary || null == res.searched_user_status )
				{
					(m_ModalManager as Component).GetComponent<UIModalGeneralPurpose>().Alert(
						SEARCH_FEILD, (System.Action)null, UIModalGeneralPurposeFlags.Caution, (string)null );
				}
				//正常にプレイヤーが見つかった場合
				else
				{
					// The nullable status is turned into an int for the modal; 2 leads to the
					// registered alert in _createSearchResultModal.
					int UserFriendStatus = -1;

					if ( null == res.searched_user_status ) { UserFriendStatus = 0; }
					else { UserFriendStatus = (int)res.searched_user_status; }

					// A fresh search has no take-over data.
					_createSearchResultModal( res.user_summary, UserFriendStatus, null ) ;
				}

			}

        } );
	}
}
