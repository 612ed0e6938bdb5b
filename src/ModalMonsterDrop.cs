/*
 * Lists a monster's five drop slots, from the ur field down to the c field, as rows under the
 * scroll view's first child grid, then lays them out; Args returns the modal for chaining.
 */
using UnityEngine;

public class ModalMonsterDrop : UIModalPassingData
{
	public UIScrollView m_scrollview;

	[Space(10),SerializeField]
	public MLUIMonsterDropListItem m_item_prefab;
	
	public ModalMonsterDrop Args(NR_parts_user_enemy user_enemy)
	{
		// リストのグリッドを取得
		GameObject grid = m_scrollview.transform.GetChild(0).gameObject;
		
		string[] target = {
			user_enemy.ur_item_id,
			user_enemy.sr_item_id,
			user_enemy.r_item_id,
			user_enemy.uc_item_id,
			user_enemy.c_item_id,
		};
		
		foreach (string id in target)
		{
			GameObject go = NGUITools.AddChild(grid, m_item_prefab.gameObject);
			MLUIMonsterDropListItem item = go.GetComponent<MLUIMonsterDropListItem>();
			// A null or empty slot still gets a row, shown with a placeholder name, the blank icon
			// and no rarity badge.
			if (!string.IsNullOrEmpty(id))
			{
				IItemPropertyMaster master = AppUtility.GetIItemPropertyMaster(id);
				item.SetParam(master.name, master.icon, master.rarity);
			}
			else
			{
				item.SetParam("？？？？？", string.Empty, 0);
			}
		}
		
		UIGrid comp_grid = grid.GetComponent<UIGrid>();
		comp_grid.Reposition();
		m_scrollview.ResetPosition();
		
		return this;
	}

}
