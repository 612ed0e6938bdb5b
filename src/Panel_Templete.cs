using UnityEngine;

/// <summary>
/// Template panel: the state machine starts in _wait on Awake, before Start.
/// </summary>
public class Panel_Templete : ML_UIPanelBase
{
	private SimpleStateMachine m_StateMachine;

	// パネル開始前
	void Awake()
	{
		m_StateMachine = new SimpleStateMachine();
		m_StateMachine.Goto (_wait);
	}

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {

	}

	void OnDestroy()
	{
	}

	void _wait(bool i_bFirst)
	{

	}
	
	protected void _beforeRun(bool i_bFirst)
	{
	}

	protected void _afterRun(bool i_bFirst)
	{

	}

	protected void _beforeStop(bool i_bFirst)
	{

	}

	protected void _afterStop(bool i_bFirst)
	{

	}
}
