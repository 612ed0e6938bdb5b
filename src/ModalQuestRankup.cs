/*
 * Fills a hunter rank-up dialog with the old and new rank numbers. Its message has one localized
 * line for each category the unlock data lists. It then lays out the scroll view's grid and
 * refreshes the collider on the top object.
 */
using UnityEngine;

public class ModalQuestRankup : UIModalPassingData
{
	public UILabel m_tx_prev;
	public UILabel m_tx_next;
	public UILabel m_tx_msg;
	public UIScrollView m_scrollview;
	public GameObject m_obj_top;
	public UIButton m_bt_ok;

	//----------------------------------------------------------------
	//----------------------------------------------------------------

	/// <summary>
	/// Shows the old and new hunter rank, and one line for each kind of thing the new rank opened.
	/// </summary>
	public ModalQuestRankup Args(int prev_hr, int next_hr, NR_parts_unlock_id_list unlock)
	{
		m_tx_prev.text = prev_hr.ToString();
		m_tx_next.text = next_hr.ToString();

		var lines = new System.Collections.Generic.List<string>();
		// A null unlock leaves the message empty. Lines keep a fixed order; for example, an unlock
		// with only map and quest lists gives two lines, map first.
		if (unlock != null)
		{
			if (!string.IsNullOrEmpty(unlock.map_id_list)) lines.Add(TextGet.GetText(StringTableKeys.KEY.hunter_rank_up_modal_open_map_point));
			if (!string.IsNullOrEmpty(unlock.dungeon_detail_id_list)) lines.Add(TextGet.GetText(StringTableKeys.KEY.hunter_rank_up_modal_open_dungeon));
			if (!string.IsNullOrEmpty(unlock.quest_id_list)) lines.Add(TextGet.GetText(StringTableKeys.KEY.hunter_rank_up_modal_new_quest));
			if (!string.IsNullOrEmpty(unlock.develop_id_list)) lines.Add(TextGet.GetText(StringTableKeys.KEY.hunter_rank_up_modal_develop_new_item));
			if (!string.IsNullOrEmpty(unlock.shop_item_id_list)) lines.Add(TextGet.GetText(StringTableKeys.KEY.hunter_rank_up_modal_shop_new_item));
			if (unlock.rental_tank != null && unlock.rental_tank.Length > 0) lines.Add(TextGet.GetText(StringTableKeys.KEY.hunter_rank_up_modal_rantal_tank));
			if (unlock.friend_max.HasValue) lines.Add(TextGet.GetText(StringTableKeys.KEY.hunter_rank_up_modal_friend));
		}
		m_tx_msg.text = string.Join("\n", lines.ToArray());
		reposition();

		return this;
	}

	private void reposition()
	{
		// The grid is the scroll view's first child; it is repositioned before ResetPosition so
		// the scroll bounds use the new layout.
		Transform trf = m_scrollview.transform.GetChild(0);
		UIGrid grid = trf.GetComponent<UIGrid>();
		grid.Reposition();
		m_scrollview.ResetPosition();

		// NGUITools.AddWidgetCollider fits the collider to the widgets as they are laid out now.
		NGUITools.AddWidgetCollider(m_obj_top);
	}
}
