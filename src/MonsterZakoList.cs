/*
 * Shows regular enemy rows in a grid: AddItem spawns rows wired to onClickItem, and Reposition
 * lays them out. A click stores the chosen enemy record in select and enables the detail button.
 * ClearItem destroys the rows and disables the button but leaves select unchanged.
 */
using UniLinq;
using UnityEngine;
using System.Collections.Generic;

public class MonsterZakoList : MLMonoBehaviour
{
	public UIScrollView m_scrollview;
	public UIButton m_bt_detail;

	[Space(10),SerializeField]
	public MLUIMonsterZakoListItem m_item_prefab;

	private List<MLUIMonsterZakoListItem> m_list = new List<MLUIMonsterZakoListItem>();

	public NR_parts_mst_enemy select{get; private set;}

	/// <summary>
	/// Makes square cells, four per row; with a cellHeight of 100 the width is 400 and the grid
	/// moves left by 200 - 50 = 150, so the cell centres sit from -150 to 150.
	/// </summary>
	protected override void _Start()
	{
		UIGrid grid = GetComponent<UIGrid>();
		grid.arrangement = UIGrid.Arrangement.Horizontal;
		grid.cellWidth = grid.cellHeight;
		grid.maxPerLine = 4;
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
		MLUIMonsterZakoListItem item = go.GetComponent<MLUIMonsterZakoListItem>();
		item.SetItem(enemy_data, loader, onClickItem);
		m_list.Add(item);
	}
	
	public void Reposition()
	{
		UIGrid grid = GetComponent<UIGrid>();
		grid.Reposition();
		m_scrollview.ResetPosition();
	}
	
	private void onClickItem(NR_parts_mst_enemy mst_enemy)
	{
		select = mst_enemy;
		setButton(true);
	}
	
	private void setButton(bool is_select)
	{
		m_bt_detail.isEnabled = is_select;
	}
}
