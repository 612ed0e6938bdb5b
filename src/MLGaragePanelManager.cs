/*
 * Changes garage panels and keeps the header and footer in step with where the user is going. Any
 * index equal to the top panel starts the header and footer, and any other index shuts them,
 * before the base manager's two-argument PanelChangeByIndex switches panels. PanelChangePrev and
 * PanelChangeTop both use this same path.
 */
using UnityEngine;

public class MLGaragePanelManager : ML_PanelManager
{
	/// <summary>
	/// Members are cast to int and passed as panel indices, so their order has to match the indices
	/// the manager uses for its panels.
	/// </summary>
	public enum Panel_Kind
	{
		Top,

		DevelopLine,
		DevelopType,
		DevelopTop,
		DevelopSelectItem,
		DevelopWorking,
		DevelopFinish,

		EnhanceTop,
		EnhanceSelectItem,
		EnhanceFinishItem,
		EnhanceFinishSkill,

		PortingTop,
		PortingDetail,
		PortingSelectItem,
		PortingFinish,

		DismantleLine,
		DismantleTop,
		DismantleSelectItem,
		DismantleWorking,
		DismantleFinish
	}

	public Panel_Header m_Header;
	public Panel_Footer m_Footer;

	public ML_UIPanelBase PanelChangeByIndex(int i_NextPanelIndex)
	{
		// ヘッダーフッターの表示
		if (i_NextPanelIndex == (int)Panel_Kind.Top)
		{
			this.ShowHeaderFooder();
		}
		else
		{
			this.HideHeaderFooder();
		}

		return this.PanelChangeByIndex(i_NextPanelIndex, false);
	}

	public void PanelChangePrev()
	{
		this.PanelChangeByIndex(this.m_PreviousIndex);
	}

	public void PanelChangeTop()
	{
		this.PanelChangeByIndex((int)Panel_Kind.Top);
	}

	public void ShowHeaderFooder()
	{
		// The completion action is set before StartPanel or ShutPanel is called, so the show or
		// hide handler is attached to the transition it belongs to.
		m_Header.m_compAction = _showOderComp;
		m_Header.StartPanel();
		m_Footer.m_compAction = _showOderComp;
		m_Footer.StartPanel();
	}

	public void HideHeaderFooder()
	{
		m_Header.m_compAction = _hideOderComp;
		m_Header.ShutPanel();
		m_Footer.m_compAction = _hideOderComp;
		m_Footer.ShutPanel();
	}

	[HideInInspector]
	public void SetFotterSceneState(Panel_Footer.SCENE i_SceneState)
	{
		m_Footer.SetSceneState(i_SceneState);
	}

}
