/*
 * Lets the player pick a development category, stores it as m_scene.m_param.develop_type, and
 * moves on to the top panel, which sends it with the start request.
 */
using System;
using UnityEngine;

public class Panel_GarageDevelopType : Panel_GarageBase
{
	public UIButton[] m_button;

	public UILabel m_tx_msg;

	protected void _beforeShowPanel(bool i_bFirst)
	{
		this.m_tx_msg.text = TextGet.GetText(StringTableKeys.KEY.develop_select_category);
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

	public void onBack()
	{
		base.m_scene.panelManager.PanelChangeByIndex((int)MLGaragePanelManager.Panel_Kind.DevelopLine);
	}

	public void onClick()
	{
		int[] array = new int[]
		{
			1,
			2,
			3
		};
		UIButton current = UIButton.current;
		for (int i = 0; i < this.m_button.Length; i++)
		{
			// Buttons are matched by name to the one pressed, and the matching index picks 1, 2 or
			// 3. With no match, develop_type keeps its earlier value, yet the panel still
			// switches.
			if (this.m_button[i].name == current.name)
			{
				base.m_scene.m_param.develop_type = array[i];
				break;
			}
		}
		base.m_scene.panelManager.PanelChangeByIndex((int)MLGaragePanelManager.Panel_Kind.DevelopTop);
	}
}
