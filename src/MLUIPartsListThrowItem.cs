/*
 * Fills an item row straight from loose values rather than from a stored item, with no click
 * handling.
 */
using UnityEngine;

public class MLUIPartsListThrowItem : MLMonoBehaviour
{
	//=======================================================================
	public	UISprite		m_sp_icon		;
	public	UISprite		m_sp_rarity		;
	public	UILabel			m_tx_item_name	;
	public	UILabel			m_tx_item_enhance;
	public	UILabel			m_tx_item_num	;
	//=======================================================================

	[HideInInspector]
	public void SetParam( string name, string icon, int rarity, int enhance_num, int num )
	{
		// An empty icon name falls back to the iconBlank sprite.
		if ( icon != string.Empty )
		{
			m_sp_icon.spriteName		= icon;
		}
		else
		{
			m_sp_icon.spriteName		= "iconBlank";
		}
		if ( rarity > 0 )
		{
			m_sp_rarity.spriteName = AppUtility.GetRarityImageName( rarity );
			m_sp_rarity.enabled = true;
		}
		else
		{
			m_sp_rarity.enabled = false;
		}
		m_tx_item_name.text			= name;
		m_tx_item_enhance.text		= AppUtility.GetEnhanceNumText( enhance_num );
		m_tx_item_num.text			= num.ToString() + "個";
		// The count, shown with the 個 suffix, is visible only for 2 or more, e.g. 1 hides it and 3
		// shows "3個".
		m_tx_item_num.enabled		= (num >= 2);
	}
}
