/*
 * Switches between three status tabs. Start makes every panel transparent. Initialize fills every
 * tab through the virtual hooks, syncs the toggles and shows the current tab, and the click
 * handlers swap panels after that.
 */
using UnityEngine;
using System.Collections.Generic;
using UniLinq;

public class UIStatusTabManagerBase : MonoBehaviour
{
	/// <summary>
	/// These values are also indexes into m_PanelConts and m_ToggleList, so both lists must be
	/// ordered Status, Equip, Skill.
	/// </summary>
	public enum TabKind{
		Status = 0,
		Equip = 1,
		Skill = 2
	}
	
	public TabKind m_TabState;
	
	public List<ML_UIPanelControler> m_PanelConts = new List<ML_UIPanelControler>();
	
	public List<UIToggle> m_ToggleList = new List<UIToggle>();
	public UIToggle m_ToggleStatus;
	public UIToggle m_ToggleEquip;
	public UIToggle m_ToggleSkill;
	// Use this for initialization
	void Awake ()
	{
	
	}
	
	// Use this for initialization
	void Start ()
	{
        m_PanelConts.ForEach((ML_UIPanelControler panel) =>
        {
            panel.GetComponent<UIPanel>().alpha = 0;
        });
	}
	
	public void Initialize()
	{
		StatusInitialize();
		EquipInitialize();
		SkillInitialize();
		
		// Only the toggle whose index equals m_TabState is turned on; with Skill (2), toggles 0
		// and 1 go off.
		m_ToggleList.Do((UIToggle toggle, int index) => {
			var tabKind = (int)m_TabState;
			if(tabKind == index)
			{
				toggle.value = true;
			}
			else
			{
				toggle.value = false;
			}
		});
        m_PanelConts[(int)m_TabState].QuickShow();
	}
	
	protected virtual void StatusInitialize()
	{
	}
	
	protected virtual void EquipInitialize()
	{
	}
	
	protected virtual void SkillInitialize()
	{
	}

	public void OnStatusClick()
	{
		_changePanel(TabKind.Status);
	}
	
	public void OnEquipClick()
	{
		_changePanel(TabKind.Equip);
	}
	
	public void OnSkillClick()
	{
		_changePanel(TabKind.Skill);
	}
	
	private void _changePanel(TabKind i_TabKind)
	{
		// Clicking the open tab does nothing. Otherwise, going from Equip to Skill hides panel 1
		// at once and shows panel 2 with Show.
		if(i_TabKind == m_TabState)
		{
			return;
		}
		m_PanelConts[(int)m_TabState].QuickHide();
		m_PanelConts[(int)i_TabKind].Show();
		m_TabState = i_TabKind;
	}
}
