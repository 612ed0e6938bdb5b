/*
 * Panel that ticks a SimpleStateMachine from Update and keeps it parked in _wait. Showing or
 * shutting the panel first switches the machine to a before-state. That before-state calls
 * _endRady and puts the machine back in _wait, so each show or shut resets it to the same idle
 * state.
 */
using UnityEngine;

public class Panel_Test : ML_UIPanelBase {
	SimpleStateMachine m_StateMachine;
	
	void Awake(){
		m_StateMachine = new SimpleStateMachine();
		m_StateMachine.Goto(_wait);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	void Update () {
		m_StateMachine.Update();
	}

	void OnDestroy(){

	}

	protected void _beforeShowPanel(bool i_bFirst){
			_endRady();
			m_StateMachine.Goto(_wait);
	}

	protected void _beforeShutPanel(bool i_bFirst){
		_endRady();
		m_StateMachine.Goto(_wait);
	}

	/////////////////////////////
	[HideInInspector]
	public void AfertHide(){

	}
	
	/////////////////////
	[HideInInspector]
	public override void StartPanel(){
		m_StateMachine.Goto(_beforeShowPanel);
		base.StartPanel();
	}
	[HideInInspector]
	public override void ShutPanel(){
		m_StateMachine.Goto(_beforeShutPanel);
		base.ShutPanel();
	}
}
