/*
 * Runs the garage top menu. Showing the panel brings up the character model and clears the message
 * window. Each menu toggle, when switched on, sends a line through the adv manager, and the line's
 * completion callback changes to the matching panel. The develop and dismantle line panels get
 * is_communicate set after the change, and the enhance panel is put on the equipment tab. onBack
 * leaves for the my page scene.
 */
using UnityEngine;

public class Panel_GarageTop : Panel_GarageBase
{
	public MLAdvManager mlAdvManager;
	
	private void Start()
	{
		mlAdvManager.Initialize ();
	}

	protected void _beforeShowPanel(bool i_bFirst)
	{
		// モデル表示を出現
		m_scene.ShowChara();

		mlAdvManager.m_AdvWindowController.ClearMessage();

		this._endRady();
		this.m_StateMachine.Goto(_wait);
	}

	protected void _beforeShutPanel(bool i_bFirst)
	{
		this._endRady();
		this.m_StateMachine.Goto(_wait);
	}

	[HideInInspector]
	public override void StartPanel()
	{
		m_StateMachine.Goto(_beforeShowPanel);

		base.StartPanel();
	}

	[HideInInspector]
	public override void ShutPanel()
	{
		m_StateMachine.Goto(_beforeShutPanel);

		base.ShutPanel();
	}

	public void AfterShow()
	{
		mlAdvManager.SendLines(MLConstantEnum.SERIF.GARAGE_INTO_TOP, string.Empty, null, true, false, false, true);
	}

	/// <summary>
	/// Gives the toggle state of the button being clicked, or false when that button has no
	/// UIToggle; it reads UIButton.current, so it only has a meaning during a button event.
	/// </summary>
	private bool _chackBtnValue()
	{
		var tg = UIButton.current.GetComponent<UIToggle>();
		if( null != tg )
		{
			
			if( true == tg.value )
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		else
		{
			return false;

		}
	}

	public void onBack()
	{
		mlAdvManager.SendLines(MLConstantEnum.SERIF.GARAGE_GO_MYPAGE_BTN, string.Empty, ()=> {
			MLSceneManager.ChangeScene("MyPageScene");
			// The flag is set in the same callback, just after the scene change is requested.
			Global.commParam.bGoFacilities = true;
		}, true, false, true, true);
	}

	public void OnClickTalk(UIToggle toggle)
	{
		// Each menu handler acts only when its toggle turns on; a change to off does nothing.
		if (toggle.value == true) {
			mlAdvManager.SendLines(MLConstantEnum.SERIF.GARAGE_MENU_TALKING, string.Empty, null, true, false, false, true);
		}
	}

	public void OnClickDevelop(UIToggle toggle)
	{
		if (toggle.value == true) {
			mlAdvManager.SendLines (MLConstantEnum.SERIF.GARAGE_MENU_DEVELOP_BTN, string.Empty, () => {
				// The panel change waits for the line's completion callback, and is_communicate is
				// set on the panel it returns.
				Panel_GarageDevelopLine panel = (Panel_GarageDevelopLine)m_scene.panelManager.PanelChangeByIndex((int)MLGaragePanelManager.Panel_Kind.DevelopLine);
				panel.is_communicate = true;
			}, true, false, true, true);
		}
	}

	public void OnClickEnhance(UIToggle toggle)
	{
		if (toggle.value == true) {
			mlAdvManager.SendLines (MLConstantEnum.SERIF.GARAGE_MENU_ENHANCE, string.Empty, () => {
				Panel_GarageEnhanceTop panel = (Panel_GarageEnhanceTop)m_scene.panelManager.PanelChangeByIndex((int)MLGaragePanelManager.Panel_Kind.EnhanceTop);
				// The enhance screen opens on the equipment tab every time it is reached from
				// here.
				panel.tab = Panel_GarageEnhanceTop.TAB.EQUIP;
			}, true, false, true, true);
		}
	}
	
	public void OnClickPorting(UIToggle toggle)
	{
		if (toggle.value == true) {
			mlAdvManager.SendLines (MLConstantEnum.SERIF.GARAGE_MENU_GRAFT_BTN, string.Empty, () => {
				// The porting top panel is opened with no extra setup.
				m_scene.panelManager.PanelChangeByIndex((int)MLGaragePanelManager.Panel_Kind.PortingTop);
			}, true, false, true, true);
		}
	}
	
	public void OnClickDismantle(UIToggle toggle)
	{
		if (toggle.value == true) {
			mlAdvManager.SendLines (MLConstantEnum.SERIF.GARAGE_MENU_DISMANTLE_BTN, string.Empty, () => {
				Panel_GarageDismantleLine panel = (Panel_GarageDismantleLine)m_scene.panelManager.PanelChangeByIndex((int)MLGaragePanelManager.Panel_Kind.DismantleLine);
				panel.is_communicate = true;
			}, true, false, true, true);
		}
	}
}
