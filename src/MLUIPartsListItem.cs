/*
 * Displays one owned item in a selectable list and reports clicks to a callback as SELECT or
 * DETAIL, together with the item. SetParam stores the item and callback and then refreshes the
 * widgets through UpdateParam, which can be called again after the item changes. The toggle
 * helpers let the owner group, enable and set the selection toggle.
 */
using UnityEngine;

public class MLUIPartsListItem : MLMonoBehaviour
{
	//=======================================================================
	public	UISprite		m_sp_icon		;
	public	UISprite		m_sp_rarity		;
	public	UILabel			m_tx_item_name	;
	public	UILabel			m_tx_item_enhance;
	public	UILabel			m_tx_item_num	;
	public	UIButton		m_bt_item		;
	public	UIToggle		m_tg_item		;
	public	UIButton		m_bt_detail		;
	public	UISprite		m_sp_check		;//チェック
	public	UISprite		m_sp_lock		;//ロック中
	public	UISprite		m_sp_new		; //新アイテム
	//=======================================================================
	// MonoBehaviour
	//-----------------------------------------------------------------------
	
	public enum CMD : int
	{
		SELECT	= 0,
		DETAIL	= 1,
	}
	UserItemParam m_item = null;
	public UserItemParam item {
		get {return m_item;}
	}
	System.Action<CMD,UserItemParam> m_action;
	[HideInInspector]
	public void SetParam( UserItemParam item , System.Action<CMD,UserItemParam> action )
	{
		m_action = action;
		m_item = item;
		UpdateParam();
	}
	[HideInInspector]
	public void UpdateParam()
	{
		m_sp_icon.spriteName		= m_item.icon;
		// A rarity of 0 or below hides the rarity frame instead of looking up an image.
		if ( item.rarity > 0 )
		{
			m_sp_rarity.enabled = true;
			m_sp_rarity.spriteName = AppUtility.GetRarityImageName( m_item.rarity );
		}
		else
		{
			m_sp_rarity.enabled = false;
		}
		m_tx_item_name.text			= m_item.name;
		m_tx_item_enhance.text		= AppUtility.GetEnhanceNumText( m_item.enhance_num );
		m_tx_item_num.text			= m_item.num.ToString();
		// The count label is hidden when the count is 0 or less.
		m_tx_item_num.enabled		= ( m_item.num >= 1 );
		ShowLock(m_item.is_protect != 0);
		m_sp_new.enabled            = m_item.is_new;

		// A protected item shows the lock and has its check mark cleared; an unprotected item
		// leaves the check mark as it was.
		if (m_item.is_protect != 0){
			ShowCheck(false);
		}

	}
	
	[HideInInspector]
	public void ShowCheck( bool f )
	{
		m_sp_check.enabled = f;
	}
	[HideInInspector]
	public void ShowLock( bool f )
	{
		m_sp_lock.enabled = f;
	}
	[HideInInspector]
	public void ToggleGroup( int no )
	{
		m_tg_item.group = no;
	}
	
	[HideInInspector]
	public void EnableToggle( bool f )
	{
		m_tg_item.enabled = f;
	}
	
	
	[HideInInspector]
	public void SetToggle( bool f )
	{
		// The flag is raised only for this assignment so that a toggle can be switched off even
		// when it is the only one on, and is then put back.
		m_tg_item.optionCanBeNone = true;//一旦オールオフにできるようにする
		m_tg_item.value = f;
		m_tg_item.optionCanBeNone = false;
	}
	[HideInInspector]
	public bool GetToggle()
	{
		return m_tg_item.value;
	}
	public void ClickItem()
	{
		if ( m_action != null ){
			m_action( CMD.SELECT, m_item );
		}
	}
	public void ClickDetail()
	{
		if ( m_action != null ){
			m_action( CMD.DETAIL, m_item );
		}
	}
}
