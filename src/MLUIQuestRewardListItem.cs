/*
 * Fills one reward row by looking up the item's master record from its id, then showing the icon,
 * rarity badge, name, count and new marker.
 */
using UnityEngine;

public class MLUIQuestRewardListItem : MLMonoBehaviour
{
	public UISprite m_sp_icon;
	public UISprite m_sp_rarity;
	public UILabel m_tx_name;
	public UILabel m_tx_num;
	public UISprite m_sp_new;

	public void SetItem(string item_id, int num, bool is_new)
	{
		IItemPropertyMaster master = AppUtility.GetIItemPropertyMaster(item_id);
		m_sp_icon.spriteName = master.icon;
		// A rarity of 0 or less hides the badge.
		if(master.rarity > 0)
		{
			m_sp_rarity.enabled = true;
			m_sp_rarity.spriteName = AppUtility.GetRarityImageName(master.rarity);
		}
		else
		{
			m_sp_rarity.enabled = false;
		}
		m_tx_name.text = master.name;
		m_tx_num.text = num.ToString();
		m_sp_new.enabled = is_new;
	}
}
