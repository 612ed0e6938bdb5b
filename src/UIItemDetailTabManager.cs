/*
 * Switches between the status, skill and slot panels, whose order in m_PanelConts matches TAB.
 * Start hides every panel, takes the last toggle that is on as the current tab, and shows that
 * tab's panel at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UniLinq;

public class UIItemDetailTabManager : MLMonoBehaviour
{
	public enum TAB
	{
		STATUS,
		SKILL,
		SLOT,
	};
	public TAB m_tab;

	public List<ML_UIPanelControler> m_PanelConts = new List<ML_UIPanelControler>();

	public List<UIToggle> m_tg_tab = new List<UIToggle>();

	protected override void _Start()
	{
		m_PanelConts.Do((panel) => {
			panel.GetComponent<UIPanel>().alpha = 0;
		});
		m_tg_tab.Do((toggle, index) => {
			if (toggle.value) {
				m_tab = (TAB)index;
			}
		});
		m_PanelConts[(int)m_tab].QuickShow();
	}

	public void onClickStatus()
	{
		_changePanel(TAB.STATUS);
	}
	public void onClickSkill()
	{
		_changePanel(TAB.SKILL);
	}
	public void onClickSlot(){
		_changePanel(TAB.SLOT);
	}
	
	private void _changePanel(TAB tab)
	{
		// Choosing the current tab again does nothing.
		if (tab == m_tab) {
			return;
		}
		
		m_PanelConts[(int)m_tab].QuickHide();
		m_PanelConts[(int)tab].Show();
		m_tab = tab;
	}
}
