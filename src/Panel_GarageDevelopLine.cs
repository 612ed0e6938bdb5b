/*
 * Shows the list of development lines and routes a tapped line to its next step. The first show
 * fetches the user's development lines from the server, stores them in Global.param.user and
 * builds the rows. Later shows rebuild the rows from that stored data without a request. The
 * tapped line number is written to m_scene.m_param.line_no, which the top and working panels read.
 * A tapped row either opens the type panel, reopens the working panel, or collects the result and
 * opens the finish panel.
 */
using System;
using UnityEngine;

public class Panel_GarageDevelopLine : Panel_GarageBase
{
	public GarageLineList m_item_list;

	public UILabel m_tx_msg;

	/// <summary>
	/// Cleared only after a successful fetch, so an error response leaves it true and the next show
	/// sends the request again.
	/// </summary>
	[HideInInspector]
	public bool is_communicate
	{
		get;
		set;
	}

	private void Start()
	{
		this.is_communicate = true;
		this.m_tx_msg.text = TextGet.GetText(StringTableKeys.KEY.develop_select_line);
	}

	/// <summary>
	/// Acts only on the first call after entering this state. On an error response neither _endRady
	/// nor the switch to _wait runs, so nothing more happens until the panel is shown again.
	/// </summary>
	protected void _beforeShowPanel(bool i_bFirst)
	{
		if (i_bFirst)
		{
			base.m_scene.HideChara();
			if (this.is_communicate)
			{
				NReq_garagedevelop_get_develop nReq_garagedevelop_get_develop = new NReq_garagedevelop_get_develop();
				nReq_garagedevelop_get_develop.start(delegate(NReq_garagedevelop_get_develop.ResponseData res)
				{
					// The blocker is started after start() returns and ended first in the
					// callback, on success and on error alike.
					InteractionBlocker.End();
					if (!ErrorCheck.ResponceErrorCheck(res.header, true))
					{
						this.is_communicate = false;
						Global.param.user.SetUserDevelopList(res.user_develop);
						this.setList();
						base._endRady();
						this.m_StateMachine.Goto(new Action<bool>(this._wait));
					}
				});
				InteractionBlocker.Start();
			}
			else
			{
				this.setList();
				base._endRady();
				this.m_StateMachine.Goto(new Action<bool>(this._wait));
			}
		}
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

	private void setList()
	{
		this.m_item_list.ClearItem();
		// develop_max sets how many rows get stored line data. A missing user_detail gives 0, so
		// every row is added by the second loop.
		int num = (Global.param.user.user_detail != null) ? Global.param.user.user_detail.develop_max : 0;
		bool flag = false;
		int num2 = 0;
		while (num2 < num)
		{
			// Rows 0 to develop_max-1 are added with false and the stored data for that line
			// number.
			NR_parts_user_develop userDevelopDataByNo = Global.param.user.GetUserDevelopDataByNo(num2, false);
			this.m_item_list.AddDevelop(num2, flag, userDevelopDataByNo, new Action<MLUIGarageLineListItem.BTN_TYPE, int>(this.onClickItem));
			num2++;
		}
		flag = true;
		// Fills the rest up to ten rows with true and no data; with develop_max 3, rows 3 to 9 are
		// added this way. If develop_max is 10 or more, this loop adds nothing.
		for (num2 = num; num2 < 10; num2++)
		{
			this.m_item_list.AddDevelop(num2, flag, null, new Action<MLUIGarageLineListItem.BTN_TYPE, int>(this.onClickItem));
		}
		this.m_item_list.Reposition();
	}

	private void onClickItem(MLUIGarageLineListItem.BTN_TYPE type, int line_no)
	{
		// Stored before branching because Receive sends this value, and the working and top panels
		// read it.
		base.m_scene.m_param.line_no = line_no;
		MLUIGarageLineListItem.BTN_TYPE btn_TYPE = type;
		if (btn_TYPE != MLUIGarageLineListItem.BTN_TYPE.DEVELOP)
		{
			if (btn_TYPE != MLUIGarageLineListItem.BTN_TYPE.RECEIVE)
			{
				if (btn_TYPE == MLUIGarageLineListItem.BTN_TYPE.CHECK)
				{
					// CHECK reopens the working panel for a running line; is_start_working false
					// makes its _effect play the loop clip instead of the start clip.
					base.m_scene.panelManager.HidePanel(base.gameObject);
					((Panel_GarageDevelopWorking)base.m_scene.panelManager.GetPanel((int)MLGaragePanelManager.Panel_Kind.DevelopWorking)).ShowWait();
					base.m_scene.m_param.is_start_working = false;
				}
			}
			else
			{
				this.Receive(line_no);
			}
		}
		else
		{
			base.m_scene.panelManager.PanelChangeByIndex((int)MLGaragePanelManager.Panel_Kind.DevelopType);
		}
	}

	private void Receive(int line_no)
	{
		NReq_garagedevelop_receive_develop nReq_garagedevelop_receive_develop = new NReq_garagedevelop_receive_develop();
		// On success every user list the response carries is replaced, then the result's item_id
		// is handed to the finish panel through m_ExData before it is shown.
		nReq_garagedevelop_receive_develop.start(base.m_scene.m_param.line_no, delegate(NReq_garagedevelop_receive_develop.ResponseData res)
		{
			InteractionBlocker.End();
			if (!ErrorCheck.ResponceErrorCheck(res.header, true))
			{
				Global.param.user.SetUserDevelopList(res.user_develop);
				Global.param.user.SetUserGetItemList(res.user_get_item);
				Global.param.user.SetUserCharacterWeaponList(res.user_character_weapon, true);
				Global.param.user.SetUserCharacterArmorList(res.user_character_armor, true);
				Global.param.user.SetUserTankBaseList(res.user_tank_base, true);
				Global.param.user.SetUserTankPartsList(res.user_tank_parts, true);
				Global.param.user.SetUserTankOtherList(res.user_tank_other, true);
				Global.param.user.SetUserTankShellList(res.user_tank_shell, true);
				Global.param.user.SetUserToolList(res.user_tool, true);
				Global.param.user.SetUserTankList(res.user_tank, false);
				Global.param.user.SetUserTankDecalList(res.user_tank_decal, true);
				base.m_scene.panelManager.HidePanel(base.gameObject);
				Panel_GarageBase panel_GarageBase = (Panel_GarageBase)base.m_scene.panelManager.GetPanel((int)MLGaragePanelManager.Panel_Kind.DevelopFinish);
				panel_GarageBase.m_ExData = res.item_id;
				panel_GarageBase.ShowWait();
			}
		});
		InteractionBlocker.Start();
	}
}
