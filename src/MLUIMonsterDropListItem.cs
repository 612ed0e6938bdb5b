/*
 * Fills one drop-list row from a name, an icon sprite name and a rarity, as ModalMonsterDrop does
 * for each row it spawns.
 */
using UnityEngine;

public class MLUIMonsterDropListItem: MonoBehaviour
{
	public UISprite m_sp_icon;
	public UISprite m_sp_rarity;
	public UILabel m_tx_item_name;

	[HideInInspector]
	public void SetParam(string i_name, string i_icon, int i_rarity)
	{
        m_sp_icon.spriteName = i_icon != string.Empty ? i_icon : "iconBlank";
        // A rarity of 0 or less hides the badge.
        if(i_rarity > 0)
		{
			m_sp_rarity.enabled = true;
			m_sp_rarity.spriteName = AppUtility.GetRarityImageName(i_rarity);
		}
		else
		{
			m_sp_rarity.enabled = false;
		}
		m_tx_item_name.text = i_name;
	}
}
