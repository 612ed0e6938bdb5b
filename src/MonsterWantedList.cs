/*
 * Shows wanted-monster rows in a grid: AddItem spawns rows wired to onClickItem, and Reposition
 * lays them out. A click stores the chosen record in select and enables the detail button.
 * ClearItem destroys the rows and disables the button but leaves select as it was.
 */
using UniLinq;
using UnityEngine;
using System.Collections.Generic;

public class MonsterWantedList : MLMonoBehaviour
{
	public UIScrollView m_scrollview;
	public UIButton m_bt_detail;

	[Space(10),SerializeField]
	public MLUIMonsterWantedListItem m_item_prefab;

	private List<MLUIMonsterWantedListItem> m_list = new List<MLUIMonsterWantedListItem>();

	public NR_parts_mst_wanted select{get; private set;}
	
	/// <summary>
	/// Forces two 260-wide columns and moves the grid left by half the content width minus half a
	/// cell, 520 / 2 - 130 = 130, so the two cell centres sit at -130 and 130.
	/// </summary>
	protected override void _Start()
	{
		UIGrid grid = GetComponent<UIGrid>();
		grid.arrangement = UIGrid.Arrangement.Horizontal;
		grid.cellWidth = 260;
		grid.maxPerLine = 2;
		grid.pivot = UIWidget.Pivot.TopLeft;
		int width = (int)grid.cellWidth * grid.maxPerLine;
		int space = width / 2 - (int)grid.cellWidth / 2;
		transform.localPosition = new Vector3(-space, 0);
	}

	public void ClearItem()
	{
		m_list.Do(item =>
		{
			DestroyImmediate(item.gameObject);
		});

		m_list.Clear();
		
		setButton(false);
	}

	public void AddItem(HunterOfficeEnemyData enemy_data, HunterOfficeTexLoader loader)
	{
		GameObject go = NGUITools.AddChild(gameObject, m_item_prefab.gameObject);
		MLUIMonsterWantedListItem item = go.GetComponent<MLUIMonsterWantedListItem>();
		item.SetItem(enemy_data, loader, onClickItem);
		m_list.Add(item);
	}

	public void Reposition()
	{
		UIGrid grid = GetComponent<UIGrid>();
		grid.Reposition();
		m_scrollview.ResetPosition();
	}

	public int GetCount()
	{
		return m_list.Count;
	}

	private void onClickItem(NR_parts_mst_wanted mst_wanted)
	{
		select = mst_wanted;
		setButton(true);
	}

	private void setButton(bool is_select)
	{
		m_bt_detail.isEnabled = is_select;
	}
}
