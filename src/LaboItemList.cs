/*
 * A two-column grid of character and tank cards for the lab screen. Callers clear the list, add
 * cards with AddChara or AddTank, then call Reposition to lay them out and reset the scroll.
 * Clicking a card stores its id in select and enables the OK and status buttons. In repair mode, a
 * tank click turns OK back off when the user's gold is below the repair cost. m_list holds the
 * spawned card objects so that ClearItem can destroy them.
 */
using UnityEngine;
using System.Collections.Generic;
using UniLinq;

public class LaboItemList : MLMonoBehaviour
{
	public UIScrollView 			m_scrollview;
	public UIButton					m_bt_ok;
	public UIButton					m_bt_status;
	[Header("Prefab")]
	public CharaStateElement		m_chara_prefab;
	public TankStateElement			m_tank_prefab;
	
	private long					m_select;
	public long select
	{
		get { return m_select; }
		set { m_select = value; }
	}

    /// <summary>
    /// Set by the caller and read only by onClickTank, to decide whether the gold check applies.
    /// </summary>
    public bool is_repair { private get; set; }
	/// <summary>
	/// Card objects from AddChara and AddTank, in the order added; ClearItem destroys them and
	/// empties the list.
	/// </summary>
	private List<GameObject>		m_list = new List<GameObject>();
	
	protected override void _Start()
	{
		UIGrid grid = GetComponent<UIGrid>();
		grid.arrangement = UIGrid.Arrangement.Horizontal;
		grid.cellWidth = 302;
		grid.maxPerLine = 2;
		grid.pivot = UIWidget.Pivot.TopLeft;

		// Centres the grid: 302*2=604 wide, so cent = 302 - 151 = 151 and the list shifts 151
		// units left.
		int all_width = (int)grid.cellWidth*grid.maxPerLine;
		int cent = all_width/2 - (int)grid.cellWidth/2;
		transform.localPosition = new Vector3(-cent,0);
	}
	
	/// <summary>
	/// Destroys every card at once and disables OK and status, because no card remains selected.
	/// </summary>
	public void ClearItem()
	{
		m_list.Do(e =>
		          {
			DestroyImmediate(e);
		});
		m_list.Clear();
		setButton(false);
	}
	
	public void AddChara(NR_parts_user_character chara, bool show_lp, bool enable_btn = true)
	{
		// The new card reports clicks to onClickChara and is unplaced until Reposition runs.
		GameObject go = NGUITools.AddChild(gameObject, m_chara_prefab.gameObject);
		CharaStateElement state = go.GetComponent<CharaStateElement>();
		state.SetParam(chara, show_lp);
		state.isEnable = enable_btn;
		state.SetCallback(onClickChara);
		m_list.Add(go);
	}
	
	public void AddTank(NR_parts_user_tank user_tank, bool show_lp, bool enable_btn = true)
	{
		GameObject go = NGUITools.AddChild(gameObject, m_tank_prefab.gameObject);
		TankStateElement state = go.GetComponent<TankStateElement>();
		state.SetParam(user_tank,null, show_lp);
		state.isEnable = enable_btn;
		state.SetCallback(onClickTank);
		m_list.Add(go);
	}
	
	public void Reposition()
	{
		UIGrid grid = GetComponent<UIGrid>();
		grid.Reposition();
		m_scrollview.ResetPosition();
	}

	[HideInInspector]
	public void onClickChara(CharaStateElement element)
	{
		// Character and tank ids share m_select, so it holds the id of whichever card was clicked
		// last.
		m_select = element.chara.user_character_id;
		setButton(true);
	}

	public void onClickTank(TankStateElement element)
	{
		m_select = element.tank.user_tank_id;
		setButton(true);
        // Repair cost is three times the tank's current max SP. For example, max SP 40 costs 120
        // gold, so a user with 100 gold can select the tank but OK stays disabled.
        if (is_repair && Global.param.user.user_param.gold < getCost(element.tank))
        {
            m_bt_ok.isEnabled = false;
        }
	}

	public int GetCount()
	{
		return m_list.Count;
	}

	private void setButton(bool is_select)
	{
		m_bt_ok.isEnabled = is_select;
		m_bt_status.isEnabled = is_select;
	}
	
	/// <summary>
	/// Uses the same formula as the gold in LaboModalRepairCheck (sp_max * 3), so this check
	/// matches the amount the modal sends.
	/// </summary>
	private int getCost(NR_parts_user_tank tank)
	{
		Battle2AI.AIFightEngine.CHARADATA_AI work = TankDataUtil.Instance.GetWorkStatus(tank.user_tank_id);
		int sp_max = MLMaxHpSp._createTankData(tank.user_tank_id).current_max_sp;	
		int cost = sp_max * 3;
		return cost;
	}
}
