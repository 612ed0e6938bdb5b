/*
 * Porting screen that holds the source and destination item choices, shows them, prices the
 * operation and starts it. m_frame records which side the player is choosing before the selection
 * panel opens; that panel reads it and the other side's item, and calls SetSelectItem when an item
 * is clicked. StartPanel refreshes the display and cost via updateItem each time the panel is
 * shown. The cost comes from the source rarity, doubled per earlier porting and capped, and
 * confirming in the modal copies both items and the cost into the scene parameters and switches to
 * the waiting panel.
 */
using UnityEngine;

/// <summary>移植画面</summary>
public class Panel_GaragePortingTop : Panel_GarageBase
{
	public enum FRAME
	{
		FROM,		// 移植元
		TO,			// 移植先
		MAX
	};
	/// <summary>
	/// Base porting cost by source rarity 1 to 5, applied in updateCost.
	/// </summary>
	private const int COST_C  = 500;
	private const int COST_UC = 1000;
	private const int COST_R  = 3000;
	private const int COST_SR = 5000;
	private const int COST_UR = 10000;
    /// <summary>
    /// Upper bound on the doubled cost.
    /// </summary>
    private const int PORTING_PRICE_MAX = 999999;

	public UIModalManager		m_ModalManager;

	[Space(5)]
	public GaragePartsItem		m_parts_item_from;
	public GaragePartsItem		m_parts_item_to;

	public UILabel				m_tx_msg;
	public UILabel				m_tx_warning;
	public UILabel				m_tx_need_gold;
	public UILabel				m_tx_hold_gold;
	public UIButton				m_bt_ok;
	public UIToggle				m_tg_tab;

	[HideInInspector]
	public UserItemParam		m_sel_item_from;
	[HideInInspector]
	public UserItemParam		m_sel_item_to;
	[HideInInspector]
	public FRAME				m_frame;

	/// <summary>
	/// Cost last computed by updateCost; used both for the OK button check and the value sent on
	/// confirm.
	/// </summary>
	private int					m_gold;

	// --------------------------------------------
	// MonoBehaviour Functions

	/// <summary>初期化処理</summary>
	void Awake()
	{
		// The state machine is created here so Update and the StartPanel and ShutPanel transitions
		// have one to drive.
		m_StateMachine = new SimpleStateMachine();
		m_StateMachine.Goto(_wait);
	}
	
	/// <summary>開始処理</summary>
	void Start() 
	{
		m_tx_msg.text = TextGet.GetText (StringTableKeys.KEY.graft_select_items);
		m_tx_warning.text = TextGet.GetText (StringTableKeys.KEY.graft_select_note);
		resetSelect ();
	}

	/// <summary>通常Update処理</summary>
	void Update()
	{
		// Update
		m_StateMachine.Update();
	}

	/// <summary>シーン終了時の処理</summary>
	void OnDestroy()
	{
	}

	/// <summary>アニメ開始前処理</summary>
	protected void _beforeShowPanel(bool i_bFirst)
	{
		// トグルの状態リセット
		m_tg_tab.value = true;

		// キャラクターは削除
		m_scene.HideChara();

		// レイアウトリサイズ待ち
		_endRady();

		// アニメーション関連は終了
		m_StateMachine.Goto(_wait);
	}

	/// <summary>終了アニメ開始前処理</summary>
	protected void _beforeShutPanel(bool i_bFirst)
	{
		// レイアウトリサイズ待ち
		_endRady();

		// アニメーション関連は終了
		m_StateMachine.Goto(_wait);
	}

	/// <summary>パネルスタート(外部から参照する用)</summary>
	[HideInInspector]
	public override void StartPanel()
	{
		AppUtility.SetGoldToLabel( m_tx_hold_gold );

		// Runs before the show transition so a selection made on the selection panel is displayed
		// and priced.
		updateItem ();
		// ここで自分のステートを変える
		m_StateMachine.Goto(_beforeShowPanel);

		// 基底処理呼び出し
		base.StartPanel();
	}

	/// <summary>パネル終了(外部から参照する用)</summary>
	[HideInInspector]
	public override void ShutPanel()
	{
		// ここで自分のステートを変える
		m_StateMachine.Goto(_beforeShutPanel);

		// 基底処理呼び出し
		base.ShutPanel();
	}

	[HideInInspector]
	public void SetSelectItem(UserItemParam item)
	{
		// m_frame was set by onClickItemFrom or onClickItemTo before the selection panel opened.
		if (m_frame == FRAME.FROM)
		{
			m_sel_item_from = item;
		}
		else
		{
			m_sel_item_to = item;
			// 移植元と種類が合わなければリセット
			bool isReset = false;
			// A new destination that differs from the source in table type, or in type for
			// character gear or kind for tank parts, clears the source; the destination is kept.
			if (m_sel_item_from != null)
			{
				if (m_sel_item_from.table_type != m_sel_item_to.table_type)
				{
					isReset = true;
				}
				else
				{
					switch ((MLConstantEnum.TABLE_TYPE)m_sel_item_from.table_type)
					{
					case MLConstantEnum.TABLE_TYPE.CHARACTER_ARMOR:
						if (m_sel_item_from.type != m_sel_item_to.type)
						{
							isReset = true;
						}
						break;
					case MLConstantEnum.TABLE_TYPE.CHARACTER_WEAPON:
						if (m_sel_item_from.type != m_sel_item_to.type)
						{
							isReset = true;
						}
						break;
					case MLConstantEnum.TABLE_TYPE.TANK_PARTS:
						if (m_sel_item_from.kind != m_sel_item_to.kind)
						{
							isReset = true;
						}
						break;
					}
				}
				if (isReset)
				{
					m_sel_item_from = null;
				}
			}
		}
	}

	public void updateItem()
	{
		bool actFlg = true;
		var user_param = Global.param.user.user_param;

		m_parts_item_from.SetItem (m_sel_item_from != null ? m_sel_item_from.item_property_user : null);
		m_parts_item_to.SetItem (m_sel_item_to != null ? m_sel_item_to.item_property_user : null);
		if (m_sel_item_from == null || m_sel_item_to == null)
		{
			actFlg = false;
		}
		// updateCost must run before the button check because it sets m_gold.
		updateCost ();
		// OK is enabled only when both items are chosen and the held gold is at least the cost.
		m_bt_ok.isEnabled = user_param.gold < m_gold ? false : actFlg;
	}
	
	/// <summary>セレクト状態のリセット</summary>
	private void resetSelect()
	{
		m_sel_item_from = null;
		m_sel_item_to = null;
	}
	
	/// <summary>コストの更新</summary>
	private void updateCost()
	{
		if (m_sel_item_from != null)
		{
			// Rarities outside 1 to 5 leave m_gold at its previous value.
			switch (m_sel_item_from.rarity)
			{
			case 1:
				m_gold = COST_C;
				break;
			case 2:
				m_gold = COST_UC;
				break;
			case 3:
				m_gold = COST_R;
				break;
			case 4:
				m_gold = COST_SR;
				break;
			case 5:
				m_gold = COST_UR;
				break;
			}
			// Each earlier porting doubles the cost: rarity 3 ported twice gives 3000 to 6000 to
			// 12000; rarity 5 reaches 1,280,000 on the seventh doubling and is clamped to 999999.
			for (int i = m_sel_item_from.porting_count; i > 0; --i)
			{
                m_gold *= 2;
                if (m_gold >= PORTING_PRICE_MAX)
                {
                    m_gold = PORTING_PRICE_MAX;
                    break;
                }
			}
		}
		else
		{
			m_gold = 0;
		}
		AppUtility.SetCostToLabel (m_tx_need_gold, m_gold, true);
	}

	public void onBack()
	{
		resetSelect ();
		m_scene.panelManager.PanelChangeByIndex((int)Def.SCENE_MENU_SUBPANEL.Garage_top);
	}
	
	public void onClickOk()
	{
		// モーダルウインドウ表示
		m_ModalManager.Open<GarageModalPortingCheck>( m_scene.m_mo_porting_check)
			.Args(m_sel_item_from, m_sel_item_to, m_gold)
			.Callback((bool f)=>
			{
				// The items and cost are copied into the scene parameters before resetSelect
				// clears them.
				if (f == true)
				{
					// ゲーム通信シーンに遷移
					m_scene.m_param.sel_item = m_sel_item_from;
					m_scene.m_param.sel_item2 = m_sel_item_to;
					m_scene.m_param.gold = m_gold;
					resetSelect();
					m_scene.panelManager.HidePanel(this.gameObject);
					((Panel_GarageBase)m_scene.panelManager.GetPanel( (int)Def.SCENE_MENU_SUBPANEL.trade_porting_wait)).ShowWait();
				}
			});
	}

	public void onClickItemFrom()
	{
		// Set before switching so the selection panel's createItemInfo reads the right side.
		m_frame = FRAME.FROM;
		m_scene.panelManager.PanelChangeByIndex((int)Def.SCENE_MENU_SUBPANEL.trade_selected_porting);
	}

	public void onClickItemTo()
	{
		m_frame = FRAME.TO;
		m_scene.panelManager.PanelChangeByIndex((int)Def.SCENE_MENU_SUBPANEL.trade_selected_porting);
	}
	
	public void onTab()
	{
		var detail = (Panel_GaragePortingDetail)m_scene.panelManager.PanelChangeByIndex((int)Def.SCENE_MENU_SUBPANEL.trade_detail);
		detail.SetItem (m_sel_item_from, m_sel_item_to);
	}
}
