/*
 * Drives the world map panel. Each show requests map data and, unless the response header reports
 * an error, builds the area buttons, initializes the world map tutorial when a tutorial is running
 * and marks the panel ready. Going back asks MypageTopUtility for the next panel, hides header and
 * footer for the two entry panels and switches to it.
 */
using UnityEngine;

public class Panel_WorldMap : ML_UIPanelBase
{
	SimpleStateMachine m_StateMachine;
	public MLPanelManagerWithHF m_PanelManager;

	public AreaBtnList m_AreaBtnList;
	public Tutorial_Worldmap m_TutorialWorldmap;
	
	NReq_map_get_map m_ReqGetMap;

	public SimpleFadeObject m_SimpleFadeObject;


	private void Awake()
	{
		m_StateMachine = new SimpleStateMachine();
		m_StateMachine.Goto( _wait );
	}

	private void Start()
	{
		MLTutorialGUI.BTN_Reset();

	}

	private void Update()
	{
		m_StateMachine.Update();
	}

	private void OnDestroy()
	{
	}

	//===========================================================================
	// パブリック処理
	//===========================================================================

	// パネル起動時処理
	protected void _beforeShowPanel( bool i_bFirst )
	{
		m_ReqGetMap = new NReq_map_get_map();
		m_ReqGetMap.start( ( NReq_map_get_map.ResponseData res ) => {
			
			// エラーを検知
			if( ErrorCheck.ResponceErrorCheck( res.header, true ) )
			{
				// なにもしない
			}
			else
			{
				m_AreaBtnList.Initialize( res, () => {
											
					if( MLTutorialManager.bTutorial ){
						m_TutorialWorldmap.Initialzie( m_AreaBtnList );
					}
					_endRady();
					
				}, m_SimpleFadeObject );
			}
		} );
		
		
		m_SimpleFadeObject.QuickIn();
		
		// Registers _goBack as the footer's control room action; OnBackClick cancels it with
		// BtnReplaceCancel before leaving.
		m_PanelManager.m_Footer.BtnReplaceOperation( Panel_Footer.SCENE.ControlRoom, _goBack );
		m_StateMachine.Goto( _wait );
	}

	// パネル破棄時処理
	protected void _beforeShutPanel( bool i_bFirst )
	{
		_endRady();

		m_StateMachine.Goto( _wait );
	}

	// パネル表示終了時処理
	[HideInInspector]
	public void AfertHide()
	{
	}

	public void AfterShow()
	{
		if( MLTutorialManager.bTutorial ){
			// Tells the world map tutorial that the panel has finished showing.
			m_TutorialWorldmap.bAfterOpenPanel = true;
		}
	}

	////////////////////////////////////////////
	/// UIButtonMessage
	////////////////////////////////////////////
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

	// チェックボタンが切り替わった時にコールされます
	[HideInInspector]
	private bool _chackBtnValue()
	{
		// Reads the toggle on the button that raised the current event; the result is false when
		// that object has no UIToggle.
		var button = UIButton.current.GetComponent< UIToggle >();

		if( null != button )
		{
			if( button.value ){
				return true;
			}
			else{
				return false;
			}
		}
		
		return false;
	}
	
	public void OnBackClick(){
		m_PanelManager.m_Footer.BtnReplaceCancel();
		_goBack();
	}
	private void _goBack(){
		MypageTopUtility.ExecMyPageTop(
			( NReq_mypage_top.ResponseData res, int next ) =>
			{
				if( next != -1 ){
					var panel = m_PanelManager.GetPanel( next );
					panel.m_ExData = res;
					// またいでのパネル遷移
					if( next == (int)MLPanel.SEARCH_INVENTRY ){
					}
					else if( next == (int)MLPanel.COOP_ENTRY || next == (int)MLPanel.MATCH3_ENTRY ){
						m_PanelManager.HideHeader();
						m_PanelManager.HideFooter();
					}
					
					// Every target switches the same way here; only the entry panels hide the
					// header and footer first.
					m_PanelManager.PanelChangeByIndex( next, false );
				}
			}
		);
	}
	private void _fadeEnd(){
	
	}
}
