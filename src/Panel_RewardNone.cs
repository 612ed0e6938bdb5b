/*
 * Shows the panel used when there is no reward to collect. Each show or shut goes through the
 * per-frame state machine, which clears the adventure message window on show, marks the panel
 * ready and returns to `_wait`. `AfterShow` then has the adventure manager play the reward-none
 * lines.
 */
using System;
using UnityEngine;

public class Panel_RewardNone : ML_UIPanelBase
{
	private SimpleStateMachine m_StateMachine;

	public MLAdvManager mlAdvManager;

	private void Awake()
	{
		this.m_StateMachine = new SimpleStateMachine();
		this.m_StateMachine.Goto(new Action<bool>(this._wait));
	}

	private void Start()
	{
		this.mlAdvManager.Initialize();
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
		this.mlAdvManager.m_AdvWindowController.ClearMessage();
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

	public void AfterShow()
	{
		// No completion callback is given, so this panel starts no further state once the lines
		// end.
		this.mlAdvManager.SendLines(MLConstantEnum.SERIF.OFFICE_REWARD_NONE, string.Empty, (Action)null, true, false, false, true);
	}
}
