/*
 * Runs the operator selection panel. On show it reads extra data to pick the back panel, panel
 * manager, tool id and the operator the drum list starts on, initializes the detail panel and
 * advice manager, rebuilds the drum list and starts a voice load. A second state polls until both
 * the drum list and the voice load are done, then sends the selection line and marks the panel
 * ready. Decide opens the selection modal, and a confirmed pick either completes the tutorial step
 * or returns to the back panel.
 */
using UnityEngine;

// バトルシーンから渡されるデータ
public class Panel_OperSelect : ML_UIPanelBase {

	SimpleStateMachine m_StateMachine;
	
	public Tutorial_OperSelect m_TutorialPanel;
	public ML_PanelManager m_PanelManager;

	public OperSelectModalController m_SelectModalCont;	// 選択モーダル制御コンポーネント
	public MLAdvManager				 m_AdvManager;		// アドバイスマネージャー
	public UIOperDrumScrollManager	 m_OperDrumScrollManager;	// ドラムロールオペレーターリスト

	public GameObject m_BackPanel = null;
	public GameObject m_OperSelectDetailPanel = null;

	public DecideBtnActiveController m_DicideBtnCont;

	private bool m_bVoiceLoad = false;			// ボイスロードが終了しているかどうか
	private bool m_bTutorialInitialize = false;	// 初期化したかどうか

	private long m_UserToolId = -1;				// バトルを呼んだ、ツールの世代ID

	public class OperSelectExData
	{
		public ML_PanelManager	m_PanelManager;
		public GameObject m_BackPanel;
		public long m_UserToolId = -1;
	}

	private void Awake()
	{
		m_StateMachine = new SimpleStateMachine();
		m_StateMachine.Goto( _wait );
	}
	
	private void Start()
	{
		
	}
	
	private void Update()
	{
		m_StateMachine.Update();
	}
	
	private void OnDestroy()
	{
	}
	
	//===========================================================================
	// パネル起動処理
	//===========================================================================
	protected void _beforeShowPanel( bool i_bFirst )
	{
		bool ExData = false;
		m_UserToolId = -1;
		// Extra data is either OperSelectExData carrying navigation targets and a tool id, or an
		// operator master record set by Panel_OperSelectDetail.OnBackClick.
		if( null != m_ExData && m_ExData is OperSelectExData )
		{
			var exData		= m_ExData as OperSelectExData;
			if( null != exData.m_BackPanel ){
				m_BackPanel = exData.m_BackPanel;
			}
			if( null != exData.m_PanelManager ){
				m_PanelManager = exData.m_PanelManager;
			}
			m_UserToolId = exData.m_UserToolId;
			ExData = true;
		}

		// Reset before the load starts so _waitDrumInit cannot pass on a flag left from an earlier
		// show.
		m_bVoiceLoad = false;
		// 詳細パネル初期化
		m_OperSelectDetailPanel.GetComponent<Panel_OperSelectDetail>().Initialize( m_PanelManager, m_BackPanel, this.gameObject, m_UserToolId );

		if( null != m_AdvManager ){
			m_AdvManager.Initialize();
		}

		// ドラムリストの開放
		m_OperDrumScrollManager.Destroy();

		// ドラムリスト初期化
		string operId = string.Empty;
		if( ExData ){
			// With OperSelectExData the list centers on the user's current operator; with an
			// operator record it centers on that operator, so returning from detail keeps the
			// choice.
			operId = Global.param.user.user_detail.operator_id;
		}
		else if( null != m_ExData )
		{
			var oper = m_ExData as NR_parts_mst_operator;
			operId = oper.operator_id;
		}
		else
		{
			// 初めてのプレイヤーの場合
			if( MLTutorialManager.bMainTutorial )
			{
				// During the main tutorial with no extra data, the decide button's state is frozen
				// and the list starts on a fixed operator id.
				m_DicideBtnCont.Avtive = false;
				operId = "oprid_00001";
			}
		}

		m_OperDrumScrollManager.Initialize( Global.param.master.mst_operator_list, operId );
		
		// ボイスロード
		AppUtility.LoadVoiceBySerifTiming(
			MLConstantEnum.SERIF.MYPAGE_TOP ,
			Global.param.user.user_detail.operator_id,
			() => {
				m_bVoiceLoad = true;
			}
		);

		m_StateMachine.Goto( _waitDrumInit );
	}

	protected void _waitDrumInit( bool i_bFirst ){
	
		if( m_OperDrumScrollManager.bEndInit && m_bVoiceLoad )
		{
			// The flag is set only in AfterShow, so the tutorial panel is initialized on each show
			// until AfterShow has run once.
			if( MLTutorialManager.bMainTutorial && !m_bTutorialInitialize )
			{
				m_TutorialPanel.Initialzie( m_BackPanel );
			}
			
			m_AdvManager.SendLines( MLConstantEnum.SERIF.SELECT_OPR, m_OperDrumScrollManager.GetCenterOperId(),
									null, true, false, false, true );

			_endRady();
			m_StateMachine.Goto( _wait );
		}
	}


	// パネル破棄時処理
    protected void _beforeShutPanel( bool i_bFirst )
    {
		_endRady();
		m_StateMachine.Goto( _wait );
    }
	
	
	//===========================================================================
	// パネル表示後
	//===========================================================================
	// IN直後
	public void AfterShow(){
		
		// チュートリアル中
		if( MLTutorialManager.bMainTutorial && !m_bTutorialInitialize )
		{
			// チュートリアル開始
			m_TutorialPanel.ShowPanel();
			
			m_bTutorialInitialize = true;
		}
	}

	[HideInInspector]
	public override void StartPanel()
	{
		m_StateMachine.Goto( _beforeShowPanel );
		base.StartPanel();
	}
	
	[HideInInspector]
	public override void ShutPanel()
	{
		m_StateMachine.Goto( _beforeShutPanel );
		base.ShutPanel();
	}

	////////////////////////////////////////////////////////////////////////////
	// 
	// Click時couroutine
	// 
	////////////////////////////////////////////////////////////////////////////
	public void OnDecideClick(){
		
		// The tool id is passed on so that, when it is set, the modal plays the outgoing
		// operator's line before the incoming one.
		m_SelectModalCont.Open( m_OperDrumScrollManager.GetCenterOperId(),
							( bool res ) =>
							{
								if( res )
								{
									if( MLTutorialManager.bMainTutorial ){
										m_TutorialPanel.CompleteOperatorSelect();
									}
									else{
										m_PanelManager.PanelChangeByGameObject( m_BackPanel, false );
									}
								}
							}, m_UserToolId
		);
	}
	
	public void OnDetailClcik(){
	
		// Hands the centered operator's master record and the tutorial panel to the detail panel
		// before switching to it.
		NR_parts_mst_operator mstoper = Global.param.master.GetMstOperatorData( m_OperDrumScrollManager.GetCenterOperId(), true );
		
		Panel_OperSelectDetail.ExDataSet exData = new Panel_OperSelectDetail.ExDataSet();
		exData.m_MstOper = mstoper;
		exData.m_TutorialOperSelect = m_TutorialPanel;
		
		m_OperSelectDetailPanel.GetComponent<Panel_OperSelectDetail>().m_ExData = exData;
		
		m_PanelManager.PanelChangeByGameObject( m_OperSelectDetailPanel, false );
		
	}
	
	public void OnBackClick(){
		
		if( MLTutorialManager.bMainTutorial ){
			return;
		}
		m_PanelManager.PanelChangeByGameObject( m_BackPanel, false );
	}

}
