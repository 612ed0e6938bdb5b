/*
 * Holds the three material frames of a development and sends the start request. Each frame index
 * pairs m_sel_items with m_sel_nums. The select panel reads the frame named by m_item_frame and
 * writes it through SetSelectItem. Showing the panel redraws the frames, the cost and the OK
 * button. Confirming in the check modal moves to _communicate, which sends the line, type, frames
 * and cost, and on success opens the working panel with its start clip and clears the frames.
 */
using System;
using UnityEngine;

public class Panel_GarageDevelopTop : Panel_GarageBase
{
	private const int ITEM_MAX = 3;

	public UIModalManager m_ModalManager;

	public UILabel m_tx_msg;

	public UILabel m_tx_need_gold;

	public UILabel m_tx_hold_gold;

	public UIButton m_bt_ok;

	[Space(5f)]
	public GaragePartsItem[] m_parts_item = new GaragePartsItem[3];

	/// <summary>
	/// Null marks an empty frame; its count in m_sel_nums is then not drawn by updateItem and is
	/// sent as 0.
	/// </summary>
	[HideInInspector]
	public UserItemParam[] m_sel_items;

	[HideInInspector]
	public int[] m_sel_nums;

	/// <summary>
	/// Index 0 to 2 of the frame the select panel edits; set by the onClickItem handlers before the
	/// panel switch.
	/// </summary>
	[HideInInspector]
	public int m_item_frame;

	private int m_gold;

	public UserItemParam activetItem()
	{
		return this.m_sel_items[this.m_item_frame];
	}

	public int activetNum()
	{
		return this.m_sel_nums[this.m_item_frame];
	}

	private void Awake()
	{
		this.m_sel_items = new UserItemParam[3];
		this.m_sel_nums = new int[3];
		this.m_StateMachine = new SimpleStateMachine();
		this.m_StateMachine.Goto(new Action<bool>(this._wait));
	}

	private void Start()
	{
		this.m_tx_msg.text = TextGet.GetText(StringTableKeys.KEY.develop_material_mixing);
		// Start clears every frame to null with a count of 1.
		this.resetSelect();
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
		// The gold label and frames are refreshed on every show, so selections made on the select
		// panel appear when this panel returns.
		AppUtility.SetGoldToLabel(this.m_tx_hold_gold);
		this.updateItem();
		this.m_StateMachine.Goto(new Action<bool>(this._beforeShowPanel));
        base.StartPanel();
	}

	[HideInInspector]
	public override void ShutPanel()
	{
		this.m_StateMachine.Goto(new Action<bool>(this._beforeShutPanel));
        base.ShutPanel();
	}

	[HideInInspector]
	public void SetSelectItem(UserItemParam item, int num)
	{
		this.m_sel_items[this.m_item_frame] = item;
		this.m_sel_nums[this.m_item_frame] = num;
	}

	private void _communicate(bool i_bFirst)
	{
		if (i_bFirst)
		{
			NReq_garagedevelop_exec_develop nReq_garagedevelop_exec_develop = new NReq_garagedevelop_exec_develop();
			// Empty frames are sent as an empty id and a count of 0; m_gold is the cost last
			// computed by updateItem.
			nReq_garagedevelop_exec_develop.start(base.m_scene.m_param.line_no, base.m_scene.m_param.develop_type, (this.m_sel_items[0] != null) ? this.m_sel_items[0].mst_id : string.Empty, (this.m_sel_items[0] != null) ? this.m_sel_nums[0] : 0, (this.m_sel_items[1] != null) ? this.m_sel_items[1].mst_id : string.Empty, (this.m_sel_items[1] != null) ? this.m_sel_nums[1] : 0, (this.m_sel_items[2] != null) ? this.m_sel_items[2].mst_id : string.Empty, (this.m_sel_items[2] != null) ? this.m_sel_nums[2] : 0, this.m_gold, delegate(NReq_garagedevelop_exec_develop.ResponseData res)
			{
				InteractionBlocker.End();
				// On an error the state stays here with the frames kept; later calls have i_bFirst
				// false, so nothing is resent.
				if (!ErrorCheck.ResponceErrorCheck(res.header, true))
				{
					Global.param.user.SetUserDevelopList(res.user_develop);
					Global.param.user.SetUserParam(res.user_param);
					Global.param.user.SetUserToolList(res.user_tool, true);
					base.m_scene.panelManager.HidePanel(base.gameObject);
					((Panel_GarageDevelopWorking)base.m_scene.panelManager.GetPanel((int)MLGaragePanelManager.Panel_Kind.DevelopWorking)).ShowWait();
					// True makes the working panel's _effect play the start clip.
					base.m_scene.m_param.is_start_working = true;
					this.resetSelect();
				}
			});
			InteractionBlocker.Start();
		}
	}

	private void resetSelect()
	{
		for (int i = 0; i < 3; i++)
		{
			this.m_sel_items[i] = null;
			this.m_sel_nums[i] = 1;
		}
	}

	public void updateItem()
	{
		bool flag = false;
		for (int i = 0; i < 3; i++)
		{
			if (this.m_sel_items[i] != null)
			{
				this.m_parts_item[i].SetItem(this.m_sel_items[i].item_property_user);
				this.m_parts_item[i].m_tx_num.text = this.m_sel_nums[i].ToString();
				flag = true;
			}
			else
			{
				this.m_parts_item[i].SetItem((NR_parts_user_tool)null);
			}
		}
		// The cost is 500 when any frame is filled, otherwise 0.
		this.m_gold = ((!flag) ? 0 : 500);
		AppUtility.SetCostToLabel(this.m_tx_need_gold, (long)this.m_gold, true);
		// OK needs at least one filled frame and enough gold: with one frame filled and 300 gold,
		// the cost of 500 leaves it disabled.
		this.m_bt_ok.isEnabled = (Global.param.user.user_param.gold >= this.m_gold && flag);
	}

	public void onBack()
	{
		// Leaving to the type panel drops all chosen materials.
		this.resetSelect();
		base.m_scene.panelManager.PanelChangeByIndex((int)MLGaragePanelManager.Panel_Kind.DevelopType);
	}

	public void onClickOk()
	{
		// The modal is passed a fixed 500, which matches m_gold whenever OK is enabled.
		this.m_ModalManager.Open<GarageModalDevelopCheck>(base.m_scene.m_mo_develop_check).Arge(this.m_sel_items, this.m_sel_nums, 500).Callback(delegate(bool f)
		{
			if (f)
			{
				this.m_StateMachine.Goto(new Action<bool>(this._communicate));
			}
		});
	}

	public void onClickItem_0()
	{
		this.m_item_frame = 0;
		base.m_scene.panelManager.PanelChangeByIndex((int)MLGaragePanelManager.Panel_Kind.DevelopSelectItem);
	}

	public void onClickItem_1()
	{
		this.m_item_frame = 1;
		base.m_scene.panelManager.PanelChangeByIndex((int)MLGaragePanelManager.Panel_Kind.DevelopSelectItem);
	}

	public void onClickItem_2()
	{
		this.m_item_frame = 2;
		base.m_scene.panelManager.PanelChangeByIndex((int)MLGaragePanelManager.Panel_Kind.DevelopSelectItem);
	}
}
