/*
 * Hosts the negotiation list. On show it hides the header and footer and initializes
 * ComradeNegoList in Approval state with any take-over data. _endRady is called only from the
 * list's completion callback, while shutting ends readiness at once. Back returns to the top panel
 * with the footer shown.
 */
using UnityEngine;

public class Panel_ComradeNego : ML_UIPanelBase {
	private SimpleStateMachine		m_StateMachine	= null;

	public MLPanelManagerWithHF		m_PanelManager	= null;
	public UIModalManager			m_ModalManager	= null;

	public ComradeNegoList			m_ComradeNegoList = null;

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

		// The cast gives null when m_ExData is absent or of another type, and the list is
		// initialized with that null.
		ComradeNegoList.ComradeNegoTakeOverData tod = m_ExData as ComradeNegoList.ComradeNegoTakeOverData;

		if ( null != m_ComradeNegoList )
		{
			// When m_ComradeNegoList is unset, nothing here calls _endRady for the show.
			m_ComradeNegoList.Initialize( ComradeNegoList.List_State.Approval, tod, () => {
				_endRady();
			});
		}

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

}
