/*
 * Shows a single item in a garage list cell: icon, rarity badge, name, and optional count,
 * enhancement, new and lock markers. Each SetItem overload turns its item type into a name, an
 * icon name from MLIcon, a rarity, a count and an enhancement value, then passes them to SetParam,
 * the one method that writes the widgets. A count of -1 hides the number, and the optional labels
 * and sprites are null-checked, so a prefab can leave them out.
 */
using UnityEngine;
using UniLinq;

public class GaragePartsItem : MLMonoBehaviour
{
	public UISprite m_sp_icon;
	public UISprite m_sp_rarity;
	public UILabel m_tx_name;

	[Header("Option")]
	public UILabel m_tx_item_enhance;
	public UILabel m_tx_num;

	public UISprite m_sp_new;

	public UISprite m_sp_lock;

	/// <summary>
	/// The new marker shows only when the caller passes is_new and AppUtility.IsNewItem also agrees
	/// for this master ID; enhancement is always 0 here.
	/// </summary>
	public void SetItemId( string mst_item_id, int num, bool is_new)
	{
		bool is_show_new = false;
		if( is_new)
		{
			is_show_new = AppUtility.IsNewItem( mst_item_id);
		}
		IItemPropertyMaster property = AppUtility.GetIItemPropertyMaster(mst_item_id);
		SetParam( property.GetNameForDisplay(), property.icon, property.rarity, num,0, is_show_new);
	}

	/// <summary>
	/// Dispatches on the runtime type to the typed overloads. Null shows the placeholder name with
	/// a blank icon and no rarity; an unlisted type leaves the cell unchanged.
	/// </summary>
	public void SetItem( object item)
	{
		if( item == null)
		{
			SetParam( "未選択", string.Empty, 0, -1, 0 );
		}
		else if(item is UserItemParam)
		{
			UserItemParam mst = (UserItemParam)item;
			SetParam( mst.name, mst.icon, mst.rarity, mst.num, mst.enhance_num);
		}
		else if( item is NR_parts_user_character_weapon)
		{
			SetItem((NR_parts_user_character_weapon)item);
		}
		else if( item is NR_parts_user_character_armor)
		{
			SetItem((NR_parts_user_character_armor)item);
		}
		else if( item is NR_parts_user_tool)
		{
			SetItem((NR_parts_user_tool)item);
		}
		else if( item is NR_parts_user_tank_base)
		{
			SetItem((NR_parts_user_tank_base)item);
		}
		else if( item is NR_parts_user_tank_parts)
		{
			SetItem((NR_parts_user_tank_parts)item);
		}
		else if( item is NR_parts_user_tank_other)
		{
			SetItem((NR_parts_user_tank_other)item);
		}
		else if( item is NR_parts_user_tank_shell)
		{
			SetItem((NR_parts_user_tank_shell)item);
		}
	}

	/// <summary>
	/// Equipment-type items pass num -1, which blanks the count, and show their enhancement level
	/// instead.
	/// </summary>
	public void SetItem( NR_parts_user_character_weapon user_item)
	{
		SetParam( user_item.GetNameForDisplay(), MLIcon.GetCharaWeaponIcon( user_item.type, user_item.kind), user_item.rarity, -1, user_item.enhance_num);
	}

	public void SetItem( NR_parts_user_character_armor user_item)
	{
		SetParam( user_item.GetNameForDisplay(), MLIcon.GetCharaArmorIcon(user_item.type), user_item.rarity, -1, user_item.enhance_num);
	}

	/// <summary>
	/// Only this typed overload handles null itself, falling back to the same placeholder as the
	/// object overload.
	/// </summary>
	public void SetItem( NR_parts_user_tool user_item)
	{
		if( user_item != null)
		{
			SetParam( user_item.GetNameForDisplay(), MLIcon.GetToolIcon(user_item.type, user_item.kind), user_item.rarity, user_item.num);
		}
		else
		{
			SetParam(  "未選択", string.Empty, 0, -1, 0 );
		}
	}

	/// <summary>
	/// Stackable items show their count and leave enhancement at the default 0.
	/// </summary>
	public void SetItem( NR_parts_user_tank_shell user_item)
	{
		SetParam( user_item.GetNameForDisplay(), MLIcon.GetTankShellIcon(), user_item.rarity, user_item.num);
	}

	public void SetItem( NR_parts_user_tank_other user_item)
	{
		SetParam( user_item.GetNameForDisplay(), MLIcon.GetTankOtherIcon(), user_item.rarity, user_item.num);
	}

	public void SetItem( NR_parts_user_tank_parts user_item)
	{
		SetParam( user_item.GetNameForDisplay(), MLIcon.GetTankPartsIcon(user_item.kind, false), user_item.rarity, -1, user_item.enhance_num);
	}

	public void SetItem( NR_parts_user_tank_base user_item)
	{
		SetParam( user_item.GetNameForDisplay(), MLIcon.GetTankBaseIcon(user_item.type), user_item.rarity, -1, user_item.enhance_num);
	}

	/// <summary>
	/// An empty icon name falls back to the "iconBlank" sprite. A rarity of 0 or below hides the
	/// badge, a negative num blanks the count, and show_new defaults to hidden.
	/// </summary>
	public void SetParam(string name, string icon_name, int rarity, int num = -1, int enhance_num = 0, bool show_new = false)
	{
		if (icon_name != string.Empty) 
		{
			m_sp_icon.spriteName = icon_name;
		}
		else 
		{
			m_sp_icon.spriteName = "iconBlank";		
		}

		if( rarity > 0 )
		{
			m_sp_rarity.enabled = true;
			m_sp_rarity.spriteName = AppUtility.GetRarityImageName(rarity);
		}
		else
		{
			m_sp_rarity.enabled = false;
		}

		m_tx_name.text = name;

		if( m_tx_num != null)
		{
			if( num >= 0)
			{
				m_tx_num.text = num.ToString();
			}
			else
			{
				m_tx_num.text = string.Empty;
			}
		}

		if( m_tx_item_enhance != null)
		{
			m_tx_item_enhance.text = AppUtility.GetEnhanceNumText(enhance_num);
		}

		if( m_sp_new != null)
		{
			m_sp_new.enabled = show_new;
		}
	}

	/// <summary>
	/// Writes "need/hold", so need 3 and hold 5 shows "3/5", overwriting any count SetParam wrote.
	/// </summary>
	public void SetHoldAndNeedNum( int hold, int need)
	{
		if( m_tx_num != null)
		{
			m_tx_num.text = need + "/" + hold; 
		}
	}

	public void SetLock( bool f)
	{
		if( m_sp_lock != null)
		{
			m_sp_lock.enabled = f;
		}
	}

	/// <summary>
	/// Sets every child UIWidget's color to gray or plain white, so any custom tint set elsewhere
	/// on those widgets is lost when this is called.
	/// </summary>
	public void DarkColor( bool f)
	{
		this.gameObject.ChildrenAll().Do(e => 
		                                 {
			var w = e.GetComponent<UIWidget>();
			if( w != null)
			{
				w.color = f ? Color.gray : Color.white;
			}
		});
	}
}
