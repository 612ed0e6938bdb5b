 /*
  * Drives the mail box panel with a SimpleStateMachine: StartPanel and ShutPanel queue the show or
  * shut step, and Update drives it. When the show step gets i_bFirst true, it requests the mail
  * list from page 0, writes the count over the limit to a label and fills the list, marking the
  * panel ready in the response callback. The back button asks MypageTopUtility for the next panel
  * and switches to it, handling header and footer by that panel's index.
  */
 using UnityEngine;

// お知らせ画面
public class Panel_MailBox : ML_UIPanelBase
{
	public const int MAIL_MAX = 999;	// 最大値(取得可能日数)
	public const int MAIL_LIST_PAR_PAGE = 50;	// 一ページのアイテム数

	SimpleStateMachine m_StateMachine;
	public GameObject m_Container;
	public GameObject m_Original;
	public UILabel m_MailNumber;
	public MailBoxList m_MailMoxList;
	public MLPanelManagerWithHF m_PanelManager;
	public MLReqCompGetMail m_ReqGetMail;

	private void Awake()
	{
		// リクエストコンポーネント
		if( null == m_ReqGetMail )
			m_ReqGetMail = this.GetComponent<MLReqCompGetMail>();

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
			if( null != m_ReqGetMail )
			{
				
				m_ReqGetMail.Request( 0, ( MLReqCompGetMail reqComponent) =>
				{
					// Example: a total of 12 shows as "12/999".
					m_MailNumber.text = reqComponent.ResponseData.total.ToString() + "/" + MAIL_MAX;
					m_MailMoxList.Initialize( m_MailNumber, MAIL_LIST_PAR_PAGE, reqComponent.ResponseData );

					_endRady();
				} );
				// Goes idle right away; readiness comes later from the response callback, not from
				// this step.
				m_StateMachine.Goto( _wait );
			}
			else
			{
				m_MailNumber.text = "88/999";
				m_MailMoxList.Initialize(  m_MailNumber, MAIL_LIST_PAR_PAGE, null );

				_endRady();
				m_StateMachine.Goto( _wait );
			}
		}
	}

	// パネル破棄時処理
	protected void _beforeShutPanel( bool i_bFirst )
	{
		_endRady();

		m_StateMachine.Goto( _wait );
	}

	public void ChangePage( int i_Page )
	{
		ML_UIPageChange change = gameObject.GetComponent<ML_UIPageChange>();
	}

	public static void UpdateMailNumber( UILabel i_Labell, int i_MailNumber )
	{
		i_Labell.text = i_MailNumber.ToString() + "/" + MAIL_MAX;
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

	public void OnBackClick()
	{
		MypageTopUtility.ExecMyPageTop(
			( NReq_mypage_top.ResponseData res, int next ) =>
			{
				if( next != -1 )
				{
					// Stored before the switch; the target panel also receives the mypage response
					// as its extra data.
					m_PanelManager.m_BootNumber = next;
					var panel = m_PanelManager.GetPanel( next );
					panel.m_ExData = res;

					// またいでのパネル遷移
					if( next == (int)MLPanel.SEARCH_INVENTRY )
					{
						// Only this target gets the header and footer list passed along; the co-op
						// and match entries hide both bars first.
						m_PanelManager.PanelChangeByIndex( next, m_PanelManager.GetHeaderFooterList(), null, false );
					}
					else
					if( next == (int)MLPanel.COOP_ENTRY || next == (int)MLPanel.MATCH3_ENTRY )
					{
						m_PanelManager.HideHeader();
						m_PanelManager.HideFooter();
						m_PanelManager.PanelChangeByIndex( next, false );
					}
					else
					{
						m_PanelManager.PanelChangeByIndex( next, false );
					}
				}
			}
		);
	}


}
