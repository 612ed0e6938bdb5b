/*
 * Hosts the friend list. StartPanel moves the state machine to _beforeShowPanel, which hides the
 * header and footer and fills the list. When there is neither master data nor a request component,
 * it builds the list from take-over data or dummy entries and shows a placeholder count. Otherwise
 * it requests the friend list and switches between the main and empty views by result count.
 * _endRady marks setup as finished, either at once or in the request callback.
 */
using UnityEngine;

public class Panel_ComradeList : ML_UIPanelBase {
	/// <summary>
	/// Created in Awake and ticked in Update; each state goes back to _wait after one run.
	/// </summary>
	private SimpleStateMachine		m_StateMachine	= null;

	public MLPanelManagerWithHF		m_PanelManager	= null;
	public UIModalManager			m_ModalManager	= null;

	public ComradeList				m_ComradeList	= null;
	public GameObject				m_MainObject	= null;
	public GameObject				m_EmptyObject	= null;
	public UILabel					m_TxComradeNum	= null;	//ユーザーのコンラド数

	//ユーザー一覧
	public MLReqCompGetFriend		m_ReqGetFriend	= null;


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

		//ダミーデータ作成用

		//コンラドのデータを更新
		if ( null == Global.param.master && m_ReqGetFriend == null )
		{
			m_MainObject.SetActive ( true );
			m_EmptyObject.SetActive ( false );

			//コンラドリスト作成
			if ( null != m_ComradeList ){
				// A null response makes ComradeList fall back to take-over data or, failing that,
				// dummy entries.
				m_ComradeList.Initialize ( null, m_ExData as MLUIListTool.ListTakeOverData );
			}

			//コンラド数
			if ( null != m_TxComradeNum ){
				if ( null != Global.param.user.user_detail ){
					m_TxComradeNum.text = "888" + "/" + Global.param.user.user_detail.friend_max.ToString();
				}
				else{
					m_TxComradeNum.text = "888/888";
				}
			}

			_endRady();
			m_StateMachine.Goto( _wait );
			return ;
		}

		// The request is asynchronous: the state machine returns to _wait at once, while _endRady
		// waits for the callback.
		m_ReqGetFriend.Request( ( MLReqCompGetFriend resComp ) => 
				{
					// A response with no friend records shows the empty view and skips list setup.
					if ( 0 >= resComp.Response.user_friend.Length ){
						//コンラドのいないビュー
						m_MainObject.SetActive ( false );
						m_EmptyObject.SetActive ( true );
					}
					else{
						//メインビュー
						m_MainObject.SetActive ( true );
						m_EmptyObject.SetActive ( false );
						//コンラドリスト作成
						if ( null != m_ComradeList ){
							m_ComradeList.Initialize ( resComp.Response,
							 							m_ExData as MLUIListTool.ListTakeOverData );
						}

						//コンラド数
						if ( null != m_TxComradeNum ){
							// The count comes from the global friend list, not from this response.
							m_TxComradeNum.text = Global.param.user.user_friend_list.Count.ToString() + "/" + Global.param.user.user_detail.friend_max.ToString();
						}
					}

					_endRady();
				});
		m_StateMachine.Goto( _wait );
	}

	protected void	_beforeShutPanel ( bool i_bFirst )
	{
		_endRady();
		m_StateMachine.Goto( _wait );
	}

	////////////////////////////////////////////////////////
	//外部から参照
	////////////////////////////////////////////////////////
	public override void	StartPanel(){
		// Schedules the show setup before the base class starts the panel.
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
		// Back returns to the top panel, which needs the footer shown again.
		m_PanelManager.PanelChangeByIndex ( (int)ComradeScene.Panel_Kind.ComradeTop, false );
		m_PanelManager.HideHeader();
		m_PanelManager.ShowFooter();

	}


}
