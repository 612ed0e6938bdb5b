/*
 * Shows a panel with no content logic of its own. Its show and shut hooks only mark the panel
 * ready and put the per-frame state machine back into its wait state.
 */
using System;
using UnityEngine;

public class Panel_TargetInfo : ML_UIPanelBase
{
	private SimpleStateMachine m_StateMachine;

	private void Awake()
	{
		// Starts in `_wait`, the same idle state both hooks return to.
		this.m_StateMachine = new SimpleStateMachine();
		this.m_StateMachine.Goto(new Action<bool>(this._wait));
	}

	private void Start()
	{
	}

	private void Update()
	{
		this.m_StateMachine.Update();
	}

	private void OnDestroy()
	{
	}

	protected void _beforeShowPanel(bool i_bFirst)
	{
		base._endRady();
		this.m_StateMachine.Goto(new Action<bool>(this._wait));
	}

	protected void _beforeShutPanel(bool i_bFirst)
	{
		base._endRady();
		this.m_StateMachine.Goto(new Action<bool>(this._wait));
	}

	[HideInInspector]
	public override void StartPanel()
	{
		this.m_StateMachine.Goto(new Action<bool>(this._beforeShowPanel));
		base.StartPanel();
	}

	[HideInInspector]
	public override void ShutPanel()
	{
		this.m_StateMachine.Goto(new Action<bool>(this._beforeShutPanel));
		base.ShutPanel();
	}
}
