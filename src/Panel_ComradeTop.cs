/*
 * Entry panel of the comrade scene. On show it keeps the footer visible and, when
 * TGSManager.IsTGS() is true, disables the list, search and negotiation buttons. The buttons
 * switch to the list, search or negotiation panel and hide the header and footer. Back leaves the
 * scene for MyPageScene or MenuScene depending on a global flag.
 */
using UnityEngine;

public class Panel_ComradeTop : ML_UIPanelBase {
	private SimpleStateMachine		m_StateMachine	= null;

	public MLPanelManagerWithHF		m_PanelManager	= null;
	public UIModalManager			m_ModalManager	= null;

	public UIButton					m_BtnComrade	= null;
	public UIButton					m_BtnSratch		= null;
	public UIButton					m_BtnNego		= null;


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
		m_PanelManager.ShowFooter();

		// TGS期間中はコンラド機能ボタンを押せないように
		if (TGSManager.IsTGS()){
			if (null != m_BtnComrade){
				m_BtnComrade.isEnabled = false;
			}
			if (null != m_BtnSratch){
				m_BtnSratch.isEnabled = false;
			}
			if (null != m_BtnNego){
				m_BtnNego.isEnabled = false;
			}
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
	//外部から参照
	////////////////////////////////////////////////////////
	public override void	StartPanel(){
		// Same pattern as the other panels: queue the show setup, then let the base start the
		// panel.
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
		// The global flag decides which scene the back button returns to.
		if( Global.commParam.bGoMyPageUseComrade ){
			MLSceneManager.ChangeScene("MyPageScene") ;
		}else{
			MLSceneManager.ChangeScene("MenuScene") ;
		}
	}

	public void OnListClick()
	{
		// The destination panels show the footer again when their own back button returns here.
		m_PanelManager.PanelChangeByIndex ( (int)ComradeScene.Panel_Kind.ComradeList, false );
		m_PanelManager.HideHeader();
		m_PanelManager.HideFooter();

	}

	public void OnSearchClick()
	{
		m_PanelManager.PanelChangeByIndex ( (int)ComradeScene.Panel_Kind.Search, false );
		m_PanelManager.HideHeader();
		m_PanelManager.HideFooter();

	}

	public void OnConsentClick()
	{
		m_PanelManager.PanelChangeByIndex ( (int)ComradeScene.Panel_Kind.ComradeNego, false );
		m_PanelManager.HideHeader();
		m_PanelManager.HideFooter();
	}

}
