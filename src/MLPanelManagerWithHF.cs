/*
 * Shows and hides a header and footer panel for a screen, and hands both out as a list. Each show
 * or hide call first reads the panel's UIPanel alpha and does nothing if the panel is already
 * fully at the target. Otherwise it sets the inherited completion callback and starts or shuts the
 * panel; the Quick variants also set m_bForceQuick. The busy and visibility queries let callers
 * poll for completion.
 */
using System.Collections.Generic;
using UnityEngine;

public class MLPanelManagerWithHF : ML_PanelManager
{
	public Panel_Header m_Header;

	public Panel_Footer m_Footer;

	public void ShowHeader()
	{
		// The call is skipped only when alpha is exactly 1, so a panel partway through a fade,
		// such as at 0.5, still gets StartPanel again.
		if (!(m_Header.GetComponent<UIPanel>().alpha == 1f))
		{
			m_Header.m_compAction = _showOderComp;
			m_Header.StartPanel();
		}
	}

	public void ShowQuickHeader()
	{
		if (!(m_Header.GetComponent<UIPanel>().alpha == 1f))
		{
			// m_bForceQuick is set only inside the guard, so a skipped call leaves the flag as it
			// was.
			m_bForceQuick = true;
			m_Header.m_compAction = _showOderComp;
			m_Header.StartPanel();
		}
	}

	public void HideHeader()
	{
		// The hide is skipped only at exactly 0 alpha; any other value reassigns the callback and
		// shuts the panel.
		if (!(m_Header.GetComponent<UIPanel>().alpha == 0f))
		{
			m_Header.m_compAction = _hideOderComp;
			m_Header.ShutPanel();
		}
	}

	public void HideQuickHeader()
	{
		if (!(m_Header.GetComponent<UIPanel>().alpha == 0f))
		{
			m_bForceQuick = true;
			m_Header.m_compAction = _hideOderComp;
			m_Header.ShutPanel();
		}
	}

	public void ShowFooter()
	{
		if (!(m_Footer.GetComponent<UIPanel>().alpha == 1f))
		{
			m_Footer.m_compAction = _showOderComp;
			m_Footer.StartPanel();
		}
	}

	public void ShowQuickFooter()
	{
		if (!(m_Footer.GetComponent<UIPanel>().alpha == 1f))
		{
			m_bForceQuick = true;
			m_Footer.m_compAction = _showOderComp;
			m_Footer.StartPanel();
		}
	}

	public void HideFooter()
	{
		if (!(m_Footer.GetComponent<UIPanel>().alpha == 0f))
		{
			m_Footer.m_compAction = _hideOderComp;
			m_Footer.ShutPanel();
		}
	}

	public void HideQuickFooter()
	{
		if (!(m_Footer.GetComponent<UIPanel>().alpha == 0f))
		{
			m_bForceQuick = true;
			m_Footer.m_compAction = _hideOderComp;
			m_Footer.ShutPanel();
		}
	}

	[HideInInspector]
	public bool IsHeaderOderComp()
	{
		// The footer counts as done only when its own m_bBusy and that of the ML_UIPanelControler
		// on the same GameObject are both clear.
		ML_UIPanelControler component = m_Header.gameObject.GetComponent<ML_UIPanelControler>();
		if (!m_Header.m_bBusy && !component.m_bBusy)
		{
			return true;
		}
		return false;
	}

	[HideInInspector]
	public bool IsFooterOderComp()
	{
		ML_UIPanelControler component = m_Footer.gameObject.GetComponent<ML_UIPanelControler>();
		if (!m_Footer.m_bBusy && !component.m_bBusy)
		{
			return true;
		}
		return false;
	}

	[HideInInspector]
	public bool IsShowHeader()
	{
		// This uses >= 1 while the show guards use == 1; both treat an alpha of exactly 1 as
		// shown.
		if (1f <= m_Header.GetComponent<UIPanel>().alpha)
		{
			return true;
		}
		return false;
	}

	[HideInInspector]
	public bool IsShowFooter()
	{
		if (1f <= m_Footer.GetComponent<UIPanel>().alpha)
		{
			return true;
		}
		return false;
	}

	[HideInInspector]
	public void SetFotterSceneState(Panel_Footer.SCENE i_SceneState)
	{
		m_Footer.SetSceneState(i_SceneState);
	}

	[HideInInspector]
	public List<ML_UIPanelBase> GetHeaderFooterList()
	{
		// A new list is built on each call, header first and then footer, so changing it does not
		// touch the fields.
		List<ML_UIPanelBase> list = new List<ML_UIPanelBase>();
		list.Add(m_Header);
		list.Add(m_Footer);
		return list;
	}
}
