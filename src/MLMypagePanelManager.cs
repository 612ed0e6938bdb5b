/*
 * Shows and hides a page's header and footer panels and reports their state. Each show or hide
 * call hands the panel one of the inherited completion callbacks and then starts or shuts it. The
 * Quick variants first set the inherited m_bForceQuick flag. Callers can poll IsHeaderOderComp or
 * IsFooterOderComp until both busy flags clear, and they can read IsShowHeader or IsShowFooter for
 * full visibility.
 */
using UnityEngine;

public class MLMypagePanelManager : ML_PanelManager
{
	public enum Panel_Kind
	{
		ControlRoom,
		Facilities,
		MailBox,
		PresentBox
	}

	private Panel_Kind m_PanelState;

	public Panel_Header m_Header;

	public Panel_Footer m_Footer;

	public void ShowHeader()
	{
		// The callback is assigned before StartPanel, so the panel already holds it by the time it
		// can complete.
		m_Header.m_compAction = _showOderComp;
		m_Header.StartPanel();
	}

	public void ShowQuickHeader()
	{
		// No visibility check is made here, so calling this on a header that is already shown
		// still calls StartPanel.
		m_bForceQuick = true;
		m_Header.m_compAction = _showOderComp;
		m_Header.StartPanel();
	}

	public void HideHeader()
	{
		m_Header.m_compAction = _hideOderComp;
		m_Header.ShutPanel();
	}

	public void HideQuickHeader()
	{
		m_bForceQuick = true;
		m_Header.m_compAction = _hideOderComp;
		m_Header.ShutPanel();
	}

	public void ShowFooter()
	{
		m_Footer.m_compAction = _showOderComp;
		m_Footer.StartPanel();
	}

	public void ShowQuickFooter()
	{
		m_bForceQuick = true;
		m_Footer.m_compAction = _showOderComp;
		m_Footer.StartPanel();
	}

	public void HideFooter()
	{
		m_Footer.m_compAction = _hideOderComp;
		m_Footer.ShutPanel();
	}

	public void HideQuickFooter()
	{
		m_bForceQuick = true;
		m_Footer.m_compAction = _hideOderComp;
		m_Footer.ShutPanel();
	}

	[HideInInspector]
	public bool IsHeaderOderComp()
	{
		// Completion needs both flags clear: the panel's own m_bBusy and that of the
		// ML_UIPanelControler on the same GameObject.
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
		// The header counts as shown only at full alpha, so a panel partway through fading, such
		// as at alpha 0.5, reports false.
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
		// Forwards the scene state straight to the footer panel.
		m_Footer.SetSceneState(i_SceneState);
	}
}
