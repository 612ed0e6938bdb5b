/*
 * Controls the monster info panel of the hunter office. It uses the same Goto/Update state machine
 * as the other office panels to show the character and clear messages on show. Its two buttons
 * hide the character and then switch to either the wanted list or the Zako list through the panel
 * manager. Before those panels load, it sets flags on them so they rebuild their lists.
 */
using System;
using UnityEngine;

public class Panel_MonsterTop : ML_UIPanelBase
{
	public HunterOfficeScene m_scene;
	public MLHOfficePanelManager m_PanelManager;
	public MLAdvManager mlAdvManager;
	private SimpleStateMachine m_StateMachine;

	private void Awake()
	{
		this.m_StateMachine = new SimpleStateMachine();
		this.m_StateMachine.Goto(new System.Action<bool>(this._wait));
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
		this.m_scene.ShowChara();
		// Clears whatever message an earlier panel left before AfterShow plays this panel's line.
		this.mlAdvManager.m_AdvWindowController.ClearMessage();
		this._endRady();
		this.m_StateMachine.Goto(new System.Action<bool>(this._wait));
	}

	protected void _beforeShutPanel(bool i_bFirst)
	{
		this._endRady();
		this.m_StateMachine.Goto(new System.Action<bool>(this._wait));
	}

	[HideInInspector]
	public override void StartPanel()
	{
		this.m_StateMachine.Goto(new System.Action<bool>(this._beforeShowPanel));
		base.StartPanel();
	}

	[HideInInspector]
	public override void ShutPanel()
	{
		this.m_StateMachine.Goto(new System.Action<bool>(this._beforeShutPanel));
		base.ShutPanel();
	}

	public void AfterShow()
	{
		string senderName = string.Empty;
		this.mlAdvManager.SendLines(MLConstantEnum.SERIF.OFFICE_MENU_INFO, senderName, null, true, false, false, true);
	}

	public void onWanted()
	{
		this.m_scene.HideChara();
		// Type 1 selects the first tab of the wanted panel; setting m_is_reload makes its _create
		// step rebuild the list from page 0.
		Panel_MonsterWanted panel_MonsterWanted = (Panel_MonsterWanted)this.m_PanelManager.PanelChangeByIndex((int)MLHOfficePanelManager.Panel_Kind.MonstarWanted);
		panel_MonsterWanted.m_is_reload = true;
		panel_MonsterWanted.m_type = 1;
	}

	public void onZako()
	{
		this.m_scene.HideChara();
		Panel_MonsterZako panel_MonsterZako = (Panel_MonsterZako)this.m_PanelManager.PanelChangeByIndex((int)MLHOfficePanelManager.Panel_Kind.MonstarZako);
		panel_MonsterZako.is_reload = true;
	}
}
