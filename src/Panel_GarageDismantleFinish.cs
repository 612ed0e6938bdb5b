/*
 * Shows the items gained from dismantling. ShowWait takes a JSON item list from m_ExData, fills
 * the item list and plays the end clip. Once that clip stops, the panel is switched in. AfterShow
 * then starts the closing lines and only after that enables the receive button, which returns to
 * the dismantle line panel.
 */
using System;
using UnityEngine;
public class Panel_GarageDismantleFinish : Panel_GarageBase
{
	public UIModalManager m_ModalManager;

	public MLAdvManager mlAdvManager;

	public MLUIMovieClipGarage m_MovieClip;

	public GarageDismantleItemList m_item_list;

	public UIButton m_bt_receive;

	
	private void Start()
	{
		this.mlAdvManager.Initialize();
	}

	protected void _beforeShowPanel(bool i_bFirst)
	{
		this.m_bt_receive.isEnabled = false;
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
		this.m_StateMachine.Goto(new Action<bool>(this._talk));
	}

	[HideInInspector]
	public override void ShowWait()
	{
		// m_ExData is cleared after use, so a later ShowWait without new data keeps the previous
		// list.
		if (this.m_ExData != null)
		{
			this.setItemList((string)this.m_ExData);
			this.m_ExData = null;
		}
		this.m_StateMachine.Goto(new Action<bool>(this._effect));
	}

	private void _effect(bool i_bFirst)
	{
		if (i_bFirst)
		{
			// A clip already on screen jumps to its end label; otherwise the clip is loaded and
			// started at that label.
			if (this.m_MovieClip.IsShow())
			{
				this.m_MovieClip.GotoAndPlay("end");
			}
			else
			{
				this.m_MovieClip.Play("s_mc_breakUp", "end", delegate
				{
				});
			}
		}
		else if (this.m_MovieClip.IsShow() && !this.m_MovieClip.IsPlay())
		{
			base.m_scene.panelManager.PanelChangeByGameObject(base.gameObject, false);
			this.m_StateMachine.Goto(new Action<bool>(this._wait));
		}
	}

	private void _talk(bool i_bFirst)
	{
		this.mlAdvManager.SendLines(MLConstantEnum.SERIF.GARAGE_DISMANTLE_END, string.Empty, null, true, false, false, true);
		// The button stays disabled from _beforeShowPanel until here, so it cannot be pressed
		// before the lines start.
		this.m_bt_receive.isEnabled = true;
		this.m_StateMachine.Goto(new Action<bool>(this._wait));
	}

	private void setItemList(string item_json)
	{
		JSONObject jSONObject = new JSONObject(item_json, -2, false, false);
		this.m_item_list.ClearItem();
		// Each element needs string fields item_id and num; int.Parse throws if num is not an
		// integer string.
		foreach (JSONObject current in jSONObject.list)
		{
			string item_id = current.GetField("item_id").str;
			int num = int.Parse(current.GetField("num").str);
			this.m_item_list.AddItemId(item_id, num, true);
		}
		this.m_item_list.Reposition();
	}

	public void onClick()
	{
		// The button is disabled again and the clip hidden before leaving, so the next show starts
		// from the same state.
		this.m_bt_receive.isEnabled = false;
		this.m_MovieClip.Hide();
		base.m_scene.panelManager.PanelChangeByIndex((int)MLGaragePanelManager.Panel_Kind.DismantleLine);
	}
}
