/*
 * Shows battle rewards. Args merges dropped and dug items per item id and adds one prefab row per
 * non-zero count under the scroll view's first child. It then repositions the grid, resets the
 * scroll, and writes the gold, exp and rental labels.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleModalResultItem : UIModalPassingData
{
	public UIScrollView m_scrollview;
	[Space(5)]
	public UILabel m_tx_gold;
	public UILabel m_tx_exp;
	public UILabel m_tx_rental;
	[Header("Prefab")]
	public GameObject m_tool_prefab;

	private class DropItem
	{
		public string m_item_id;
		public int m_normal_num;
		public int m_dig_num;
		public DropItem(string item_id, int normal_num, int dig_num)
		{
			m_item_id = item_id;
			m_normal_num = normal_num;
			m_dig_num = dig_num;
		}
	}

	// 道具一覧.
	public BattleModalResultItem Args(NR_parts_drop_item[] drop_items, NR_parts_item[] dig_items, int add_gold, int add_exp, int rental_gold)
	{
		// Rows are parented to the scroll view's first child, which must carry the UIGrid used
		// below.
		GameObject grid_go = m_scrollview.transform.GetChild(0).gameObject;

		List<DropItem> list = createGetItemList(drop_items, dig_items);
		foreach(DropItem e in list)
		{
			// Each DropItem has only one non-zero count, so an id that was both dropped and dug
			// shows as two separate rows.
			if(e.m_normal_num>0)
			{
				addItem(grid_go, e.m_item_id, e.m_normal_num, false);
			}
			if(e.m_dig_num>0)
			{
				addItem(grid_go, e.m_item_id, e.m_dig_num, true);
			}
		}
		
		grid_go.GetComponent<UIGrid>().Reposition();
		m_scrollview.ResetPosition();

		setHeader(add_gold, add_exp, rental_gold);

		return this;
	}
	
	// 閉じる.
	public void onClose()
	{
		modal.Close();
	}

	// 獲得品一覧の作成 
	private List<DropItem> createGetItemList(NR_parts_drop_item[] drop_items, NR_parts_item[] dog_items)
	{
		List<DropItem> list = new List<DropItem>();

		// 道具
		if(drop_items!=null)
		{
			// Sums item_num per item_id. For example, two drops of the same id with 1 and 2 items
			// become one row of 3.
			Dictionary<string, int> dict = new Dictionary<string, int>();
			foreach(NR_parts_drop_item e in drop_items)
			{
				if(dict.ContainsKey(e.item_id))
				{
					dict[e.item_id] += e.item_num;
				}
				else
				{
					dict.Add(e.item_id, e.item_num);
				}
			}
			foreach(KeyValuePair<string, int> e in dict )
			{
				list.Add(new DropItem(e.Key, e.Value, 0));
			}
		}
		
		// 掘起品
		if(dog_items!=null)
		{
			Dictionary<string, int> dict = new Dictionary<string, int>();
			foreach(NR_parts_item e in dog_items)
			{
				if(dict.ContainsKey(e.item_id))
				{
					dict[e.item_id] += e.item_num;
				}
				else
				{
					dict.Add(e.item_id, e.item_num);
				}
			}
			foreach(KeyValuePair<string, int> e in dict )
			{
				list.Add(new DropItem(e.Key, 0, e.Value));
			}
		}
		return list;
	}

	private void addItem(GameObject container, string item_id, int num, bool is_dog)
	{
		GameObject obj = NGUITools.AddChild(container, m_tool_prefab);
		MLUIBattleToolListItem script = obj.GetComponent<MLUIBattleToolListItem>();
		
		// The last argument marks dug items; InvalidButton is then called on every row.
		script.SetItemById(item_id, num, true, is_dog);
		script.InvalidButton();
	}
	
	private void setHeader(int gold, int exp, int rental)
	{
		m_tx_gold.text = gold.ToString() + "G";
		m_tx_exp.text = exp.ToString();
		// Rental is shown negated, so 150 displays as "-150G". Zero or negative values are shown
		// unchanged.
		if(rental>0)
		{
			rental *= -1;
		}
		m_tx_rental.text = rental.ToString() + "G";
	}
	

}
