/*
 * Shows the item chosen for dismantling with its gold cost and material list, and starts the
 * dismantle on the chosen line. The select panel sets m_sel_item, and StartPanel recomputes the
 * cost and materials from it. The OK button opens a confirmation modal, and accepting it moves the
 * state machine to _communicate. That step sends the line, item and gold to the server, applies
 * the returned user data, opens the working panel as a fresh start and clears the selection.
 */
using System.Linq;
using UnityEngine;


public class Panel_GarageDismantleTop : Panel_GarageBase
{
	public UIModalManager m_ModalManager;

	[Space (5)]
	public GaragePartsItem	m_parts_item;
	public UILabel			m_tx_msg;
	public UILabel			m_tx_need_gold;
	public UILabel			m_tx_hold_gold;
	public UIButton			m_bt_ok;
	[Space (5)]
	public GarageDismantleItemList	m_item_list;

	/// <summary>
	/// Null means nothing is chosen; it is cleared on Start, on back and after a successful
	/// dismantle request.
	/// </summary>
	UserItemParam		m_sel_item = null;

	/// <summary>
	/// Gold cost computed in updateItem and sent unchanged in the dismantle request.
	/// </summary>
	int					m_gold;

	void Awake()
	{
		m_StateMachine = new SimpleStateMachine();
		m_StateMachine.Goto(this._wait);
	}
	
	void Start()
	{
		m_tx_msg.text = TextGet.GetText(StringTableKeys.KEY.decompose_select_item);
		resetSelect();
	}
	
	void Update()
	{
		m_StateMachine.Update();
	}
	void OnDestroy()
	{
	}

	protected void _beforeShowPanel( bool i_bFirst )
	{
		this._endRady();
		m_StateMachine.Goto(this._wait);
	}
	protected void _beforeShutPanel( bool i_bFirst )
	{
		this._endRady();
		m_StateMachine.Goto(this._wait);
	}
	
	[HideInInspector] public override void StartPanel()
	{
		AppUtility.SetGoldToLabel(m_tx_hold_gold);
		// Cost, labels and materials are rebuilt from m_sel_item each time the panel starts.
		updateItem();
		
		this.m_StateMachine.Goto(this._beforeShowPanel);
		base.StartPanel();
	}
	
	[HideInInspector] public override void ShutPanel()
	{
		this.m_StateMachine.Goto(this._beforeShutPanel);
		base.ShutPanel();
	}

	[HideInInspector] public void SetUserItemParam(UserItemParam param)
	{
		m_sel_item = param;
	}


	
	void _communicate( bool i_bFirst)
	{
		if( i_bFirst )
		{
			int table_type;
			table_type = m_sel_item.table_type;
			
			//通信.
			var request = new NReq_garagedismantle_exec_dismantle();
			request.start(m_scene.m_param.line_no, table_type, m_sel_item.user_item_id, m_gold, 
			              (NReq_garagedismantle_exec_dismantle.ResponseData res) =>
			{
				InteractionBlocker.End();
				if ( ErrorCheck.ResponceErrorCheck(res.header,true))
				{
					return;
				}

				//分解ライン更新
				Global.param.user.SetUserDismantleList(res.user_dismantle);
			
				Global.param.user.SetUserParam(res.user_param);
				
				Global.param.user.SetUserToolList(res.user_tool, true);
				Global.param.user.SetUserCharacterWeaponList(res.user_character_weapon, false);
				Global.param.user.SetUserCharacterArmorList(res.user_character_armor, false);
				Global.param.user.SetUserTankBaseList(res.user_tank_base, false);
				Global.param.user.SetUserTankPartsList(res.user_tank_parts, false);
				Global.param.user.SetUserTankOtherList(res.user_tank_other, false);

				//分解処理で自動装備解除をしてしまうので、同期をとる.
				if( res.user_tank != null )
				{
					// The list is cleared first so tanks missing from the response do not stay in
					// it; this happens only when the response carries tank data.
					Global.param.user.user_tank_list.Clear();
					Global.param.user.SetUserTankList(res.user_tank,false);
				}
				Global.param.user.SetUserTeamList(res.user_team,false);

				m_scene.panelManager.HidePanel(this.gameObject);
				((Panel_GarageDismantleWorking)m_scene.panelManager.GetPanel(Defines.ePanelIndex_GarageDismantlWorking)).ShowWait();
				// Makes the working panel play its start animation rather than the loop.
				m_scene.m_param.is_start_working = true;

				resetSelect();
			});
			InteractionBlocker.Start();
		}
	}
	
	
	
	void resetSelect()
	{
		m_sel_item = null;
	}
	public void updateItem()
	{
		
		//アイテム情報更新
		if( m_sel_item != null )
		{
			m_parts_item.SetItem(m_sel_item.item_property_user);
			// Cost is 5% of the price, rounded to two decimals, then up to a whole number, plus
			// 100: price 1234 gives 61.7, then 62, so 162 gold.
			double price_work = (double)m_sel_item.price * 0.05f;
			double price_aft = System.Math.Round(price_work,2);
			m_gold = (int)System.Math.Ceiling(price_aft) + 100;
		}
		else
		{
			m_parts_item.SetParam("未選択", string.Empty, 0, -1, 0, false);
			m_gold = 0;
		}
		
		//素材リスト更新.
		setMaterialList();
		
		AppUtility.SetCostToLabel(m_tx_need_gold,m_gold,true);
		
		//決定ボタン
		m_bt_ok.isEnabled = (Global.param.user.user_param.gold >= m_gold)&&(m_sel_item != null);
	}
	
	
	void setMaterialList()
	{
		m_item_list.ClearItem();

		//素材リストを作る.
		if( m_sel_item != null )
		{
			NR_parts_mst_dismantle mst_data = null;
			
			//mst_idからdismantle_item_idを引く.
			var split_array = m_sel_item.mst_id.Split('_');
			// This uses the same key rule as the select panel, cutting ids with more than two
			// underscore segments to their first two. With no matching master entry, null is
			// passed to AddDismantle.
			var key = (split_array.Length <= 2) ? m_sel_item.mst_id : string.Join("_", split_array, 0, 2);
			foreach(var m in Global.param.master.mst_dismantle_list)
			{
				if(m.Value.dismantle_item_id == key)
				{
					mst_data = m.Value;
					break;
				}
			}

			m_item_list.AddDismantle(mst_data);
			m_item_list.Reposition();
		}
	}
	
	public void onBack()
	{
		resetSelect();
		
		m_scene.panelManager.PanelChangeByIndex( Defines.ePanelIndex_GarageDismantleLine );
	}


	//決定ボタン
	public void onClickOk()
	{
		m_ModalManager.Open<GarageModalDismantleCheck>(m_scene.m_mo_dismantle_check).Args( m_sel_item, m_gold ).Callback((bool f)=>{
			if(f)
				m_StateMachine.Goto(this._communicate);
		});
	}
	public void onClickItem()
	{
		m_scene.panelManager.PanelChangeByIndex( Defines.ePanelIndex_GarageDismantleSelect );
	}

}
