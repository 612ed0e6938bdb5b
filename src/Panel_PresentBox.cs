/*
 * Drives the present box panel through a SimpleStateMachine whose show and shut steps are queued
 * by StartPanel and ShutPanel. When the show step gets i_bFirst true, it makes the present UI
 * visible, requests the present list with zero arguments and fills the list in the response
 * callback before marking the panel ready. Without a request component the panel is marked ready
 * at once. The back button routes to the panel MypageTopUtility picks and passes along its
 * response.
 */
using UnityEngine;
using System.Collections.Generic;

// プレゼント画面
public class Panel_PresentBox : ML_UIPanelBase
{
	SimpleStateMachine m_StateMachine;
	public GameObject m_Container;
	public GameObject m_Original;
	public List<GameObject> m_Materials;
	public PresentBoxList m_PresentBoxList;
	public MLPanelManagerWithHF m_PanelManager;

	public MLReqCompGetPresent m_ReqGetPresent;
	public GameObject m_PresentUI;

	public readonly int PRESENT_DISP_PAR_PAGE = 50;

	private void Awake()
	{
		// リクエストコンポーネント
		if( null == m_ReqGetPresent ){
			m_ReqGetPresent = this.GetComponent<MLReqCompGetPresent>();
		}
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
	// パブリック処理
	//===========================================================================

	// パネル起動時処理
	protected void _beforeShowPanel( bool i_bFirst )
	{
		// 初めて表示
		if( i_bFirst )
		{
			if( null != m_ReqGetPresent ){
				
				if( null != m_PresentUI ){
					m_PresentUI.gameObject.SetActive( true );
				}
				
				// Readiness waits for the response; the state machine still goes idle below
				// straight away.
				m_ReqGetPresent.Request( 0, 0, ( MLReqCompGetPresent reqComponent) =>
				{
					m_PresentBoxList.Iintialize( reqComponent.ResponseData, 0 );
					_endRady();
				} );
			}
			else
			{
				_endRady();
				m_StateMachine.Goto( _wait );
			}
		}
		
		// Runs on every call, so the step leaves the state machine idle whether or not i_bFirst is
		// set.
		m_StateMachine.Goto( _wait );
	}

	// パネル破棄時処理
	protected void _beforeShutPanel( bool i_bFirst )
	{
		_endRady();

		m_StateMachine.Goto( _wait );
	}

	////////////////////////////////////////////
	/// UIButtonMessage
	////////////////////////////////////////////
	public override void StartPanel()
	{
		m_StateMachine.Goto( _beforeShowPanel );
		base.StartPanel();

	}

	public override void ShutPanel()
	{
		m_StateMachine.Goto( _beforeShutPanel );
		base.ShutPanel();

	}


	public void OnBackClick()
	{
		MypageTopUtility.ExecMyPageTop(
			( NReq_mypage_top.ResponseData res, int next ) =>
			{
				if( next != -1 ){
					// The target panel receives the mypage response as its extra data before the
					// switch.
					var panel = m_PanelManager.GetPanel( next );
					panel.m_ExData = res;
					
					// またいでのパネル遷移
					if( next == (int)MLPanel.SEARCH_INVENTRY ){
						m_PanelManager.PanelChangeByIndex( next, m_PanelManager.GetHeaderFooterList(), null, false );
					}
					else if( next == (int)MLPanel.COOP_ENTRY || next == (int)MLPanel.MATCH3_ENTRY ){
						m_PanelManager.HideHeader();
						m_PanelManager.HideFooter();
						m_PanelManager.PanelChangeByIndex( next, false );
					}
					else{
						m_PanelManager.PanelChangeByIndex( next, false );
					}
				}
			}
		);
	}


}
