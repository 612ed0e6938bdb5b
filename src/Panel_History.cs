/*
 * A helper history panel that shows how many times the player was hired and won, the player's
 * name, rank and appeal comment, and a list of history entries. Without master data it fills in
 * placeholder text and, if a list is assigned, shows an empty list and marks ready. Otherwise it
 * sends a history request, and the response callback fills everything and marks the panel ready.
 * The comment button opens an input modal and refreshes the comment label only when that modal is
 * confirmed.
 */
using UnityEngine;

using Linq = UniLinq.Enumerable;

public class Panel_History : ML_UIPanelBase
{
	private SimpleStateMachine 	m_StateMachine;
	/// <summary>
	/// パネル設定クラス
	/// </summary>
	public MLPanelManagerWithHF	m_PanelManager;
	/// <summary>
	/// モーダル設定クラス
	/// </summary>
	public UIModalManager		m_ModalManager;
	/// <summary>
	/// 傭兵履歴のリスト
	/// </summary>
	public HistoryList			m_HistoryList;

	/// <summary>
	/// 雇われの回数ラベル
	/// </summary>
	public UILabel		m_TxEmployNumber;
	/// <summary>
	/// 勝利回数ラベル
	/// </summary>
	public UILabel		m_TxVictoryNumber;
	/// <summary>
	/// プレイヤー名ラベル
	/// </summary>
	public UILabel		m_TxPlayerName;
	/// <summary>
	/// ランク数値ラベル
	/// </summary>
	public UILabel		m_RankNumber;
	/// <summary>
	/// アピールコメントラベル
	/// </summary>
	public UILabel		m_TxComment;

	/// <summary>
	/// コメント入力モーダルフォームのxml
	/// </summary>
	public UIModalPassingDataForCommentInput	m_CommentInput;

	/// <summary>
	/// 傭兵履歴リクエストクラス
	/// </summary>
	public NReq_salon_get_employ_history m_ReqGetHistory;

	// テキスト系
	public readonly string CTX_EMPLOY_NUMBER = "{0}回";
	/// <summary>
	/// Both formats put the count in front of the counter suffix, so 5 is shown as "5回".
	/// </summary>
	public readonly string CTX_VICTORY_NUMBER = "{0}回";

	void Awake()
	{
		m_StateMachine = new SimpleStateMachine();
		m_StateMachine.Goto( _wait );
	}

	void Start()
	{
	}
	
	void Update()
	{
		m_StateMachine.Update();
	}

	void OnDestroy()
	{
	}

	/// <summary>
	/// パネル表示前処理
	/// </summary>
	/// <param name="i_bFirst"></param>
	protected void _beforeShowPanel(bool i_bFirst)
	{
		if(Global.param.master == null){
			// Placeholder values for running without master data.
			m_TxEmployNumber.text = "8888888888回";
			m_TxVictoryNumber.text = "8888888888回";
			m_TxPlayerName.text = "プレイや名です";
			m_RankNumber.text = "888";
			m_TxComment.text = "コメントですよ～";
			
			// When m_HistoryList is null, this does not return, and the request below is still
			// sent.
			if (null != m_HistoryList) {
				m_HistoryList.Initialize(null);
				_endRady();
				m_StateMachine.Goto( _wait );
				return;
			}
		}

		m_ReqGetHistory = new NReq_salon_get_employ_history();
		m_ReqGetHistory.start ( ( NReq_salon_get_employ_history.ResponseData res ) => {
			// The labels and _endRady run only when the error check reports no error. On an error
			// this callback does nothing.
			if( !ErrorCheck.ResponceErrorCheck(res.header, true) ){
				// 雇われ回数更新
				string strEmCount = res.employed_count.ToString();
				// A count converted to an empty string is shown as "0".
				if( string.Empty == strEmCount ){
					strEmCount = 0.ToString();
				}
				// 勝利回数更新
				string strWinCount = res.helped_win_count.ToString();
				if( string.Empty == strWinCount ){
					strWinCount = 0.ToString();
				}

				// 更新処理
				m_TxEmployNumber.text	= string.Format( CTX_EMPLOY_NUMBER, strEmCount );
				m_TxVictoryNumber.text	= string.Format( CTX_VICTORY_NUMBER, strWinCount );
				// The name, rank and comment come from AppUtility, not from this response.
				AppUtility.SetPlayerNameToLabel( m_TxPlayerName );
				AppUtility.SetHrToLabel( m_RankNumber );
				AppUtility.SetAppealCommentToLabel( m_TxComment );

				if (null != m_HistoryList) {
					m_HistoryList.Initialize(res);
				}
				_endRady();
			}});

		// Goes back to _wait without waiting, because the callback above finishes the show.
		m_StateMachine.Goto( _wait );
	}

	/// <summary>
	/// 出る前の処理
	/// </summary>
	/// <param name="i_bFirst"></param>
	protected void _beforeShutPanel(bool i_bFirst)
	{
		// レスポンス受ける前に捨てる可能性
		_endRady ();
		m_StateMachine.Goto( _wait );
	}

	public void AfterHide()
	{
	}

	public override void StartPanel()
	{
		m_StateMachine.Goto(_beforeShowPanel);
		
		base.StartPanel();
	}
	
	public override void ShutPanel()
	{
		m_StateMachine.Goto(_beforeShutPanel);
		
		base.ShutPanel();
	}

	/// <summary>
	/// 戻るボタンクリック
	/// </summary>
	public void OnBackClick()
	{
		// 戻る
		m_PanelManager.PanelChangeByIndex( (int)SalonScene.Panel_Kind.SalonTop, false );
		m_PanelManager.ShowHeader();
		m_PanelManager.ShowFooter();
	}

	/// <summary>
	/// コメント編集ボタンクリック
	/// </summary>
	public void OnCommentClick()
	{
		m_ModalManager.Open<UIModalPassingDataForCommentInput>(m_CommentInput).Args().Callback((ModalCommentInput.CommentInpuData data) => {
			// The label is refreshed only when the comment input modal reports that it was
			// confirmed.
			if (data.m_bEnable) {
				AppUtility.SetAppealCommentToLabel( m_TxComment );
			}
		});
	}
}
