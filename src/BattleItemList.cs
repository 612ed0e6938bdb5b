/*
 * Builds a scrollable battle selection list of skills, tools, shells and weapons, and records
 * which entry the player picked. Callers clear it with ClearItem, add entries through AddItem or
 * the typed Add methods, then call SetNoneMsg and Reposition. Each add instantiates a prefab as a
 * child of this object and tracks it in m_list. Each entry's click callback stores its parameter
 * in m_passing_data, shows the entry's detail text and enables or disables the use button.
 */
using UnityEngine;
using System.Collections.Generic;
using UniLinq;


//==============================
// アイテムのリストの親
//==============================

public class BattleItemList : MLMonoBehaviour
{
	public UIScrollView m_scrollview;

	public UIButton m_bt_use;

	public UILabel m_tx_item_detail;

	public UILabel m_tx_none;

	//==============================
	[Header("Prefab")]
	//==============================

	public MLUIBattleToolListItem m_tool_prefab;

	public MLUIBattleSkillListItem m_skill_prefab;
	public MLUIBattleSkillListItem m_skill2_prefab;

	public MLUIBattleWeaponListItem m_weapon_prefab;

	//==============================
	// 選択結果
	//==============================

	[HideInInspector]
	public PassingData m_passing_data = new PassingData();

	/// <summary>
	/// Holds the selection made by the entry callbacks, with one field per entry kind. Each
	/// callback writes only its own field, so fields set by earlier clicks keep their values until
	/// Reset runs from ClearItem.
	/// </summary>
	public class PassingData
	{
		public MetalActiveSkillParam		m_metal_skill_param;
		public BattleSkillParam				m_battle_skill_param;
		public BattleToolParam				m_battle_tool_param;
		public NR_parts_user_tool			m_user_tool;
		public MetalTankShellParam			m_metal_shell_param;
		public BattleTankShellParam			m_battle_shell_param;
		public UIBattleWeaponParam			m_weapon_param;

		public PassingData()
		{
			Reset();
		}
		public void Reset()
		{
			m_metal_skill_param = null;
			m_battle_skill_param = null;
			m_battle_tool_param = null;
			m_user_tool = null;
			m_metal_shell_param = null;
			m_battle_shell_param = null;
			m_weapon_param = null;
		}
	}

	//==============================
	// リスト
	//==============================
	List<GameObject> m_list = new List<GameObject>();

	//==============================
	// 項目クリア
	//==============================

	public void ClearItem()
	{
		// DestroyImmediate removes the children at once rather than at frame end, so a Reposition
		// later in the same frame lays out only the new entries.
		m_list.Do( e => DestroyImmediate(e) );
		m_list.Clear();

		m_passing_data.Reset();
		// The use button stays disabled and the detail text stays blank until an entry callback
		// reports a selection.
		setButton(false);
		setItemMsg( string.Empty );
	}


	//==============================
	// 項目追加
	//==============================

	public void AddItem( object param, bool is_enable = true, bool hide_bullet = false )
	{
		// Dispatches on the runtime type of param; any other type, including null, adds nothing,
		// and hide_bullet is passed on only for weapons.
		if( param is MetalActiveSkillParam ) AddSkill( param as MetalActiveSkillParam, is_enable );
		else if( param is BattleSkillParam ) AddSkill( param as BattleSkillParam, is_enable );
		else if( param is BattleToolParam ) AddTool( param as BattleToolParam, is_enable );
		else if( param is NR_parts_user_tool ) AddTool( param as NR_parts_user_tool, is_enable );
		else if( param is BattleTankShellParam ) AddShell( param as BattleTankShellParam, is_enable );
		else if( param is UIBattleWeaponParam ) AddWeapon( param as UIBattleWeaponParam, is_enable, hide_bullet );
	}

	// メタルスキル
	public void AddSkill( MetalActiveSkillParam param, bool is_enable )
	{
		// Metal skills use m_skill2_prefab, while the BattleSkillParam overload uses
		// m_skill_prefab; both prefabs carry an MLUIBattleSkillListItem.
		GameObject go = NGUITools.AddChild( this.gameObject, m_skill2_prefab.gameObject );
		MLUIBattleSkillListItem script = go.GetComponent<MLUIBattleSkillListItem>();

		// The callback's msg becomes the detail text and f decides whether the use button is
		// enabled, so the entry script controls whether the selection can be used.
		script.SetItem( param, is_enable, (string msg, bool f)=>
		{
			m_passing_data.m_metal_skill_param = param;
			setItemMsg(msg);
			setButton(f);
		});

		m_list.Add( go );
	}

	// スキル
	public void AddSkill( BattleSkillParam param, bool is_enable )
	{
		GameObject go = NGUITools.AddChild( this.gameObject, m_skill_prefab.gameObject );
		MLUIBattleSkillListItem script = go.GetComponent<MLUIBattleSkillListItem>();

		script.SetItem( param, is_enable, (string msg, bool f)=>
		{
			m_passing_data.m_battle_skill_param = param;
			setItemMsg(msg);
			setButton(f);
		});
		
		m_list.Add( go );
	}

	// 所持アイテム
	public void AddTool( BattleToolParam param, bool is_enable )
	{
		GameObject go = NGUITools.AddChild( this.gameObject, m_tool_prefab.gameObject );
		MLUIBattleToolListItem script = go.GetComponent<MLUIBattleToolListItem>();

		script.SetItem( param, is_enable, (string msg, bool f)=>
		{
			m_passing_data.m_battle_tool_param = param;
			setItemMsg(msg);
			setButton(f);
		});
		
		m_list.Add( go );
	}

	// ショップアイテム
	public void AddTool( NR_parts_user_tool user_item, bool is_enable )
	{
		GameObject go = NGUITools.AddChild( this.gameObject, m_tool_prefab.gameObject );
		MLUIBattleToolListItem script = go.GetComponent<MLUIBattleToolListItem>();

		script.SetItem( user_item, is_enable, (string msg, bool f)=>
		               {
			m_passing_data.m_user_tool = user_item;
			setItemMsg(msg);
			setButton(f);
		});
		m_list.Add( go );
	}

	// 弾
	public void AddShell( BattleTankShellParam param, bool is_enable )
	{
		// Shells reuse m_tool_prefab and its script, as both AddTool overloads do; only the
		// parameter type and the stored field differ.
		GameObject go = NGUITools.AddChild( this.gameObject, m_tool_prefab.gameObject );
		MLUIBattleToolListItem script = go.GetComponent<MLUIBattleToolListItem>();

		script.SetItem( param, is_enable, (string msg, bool f)=>
		{
			m_passing_data.m_battle_shell_param = param;
			setItemMsg(msg);
			setButton(f);
		});
		
		m_list.Add( go );
	}

	//==============================
	// 武装
	//==============================
	public void AddWeapon( UIBattleWeaponParam param, bool is_enable, bool hide_bullet )
	{
		GameObject go = NGUITools.AddChild( this.gameObject, m_weapon_prefab.gameObject );
		MLUIBattleWeaponListItem script = go.GetComponent<MLUIBattleWeaponListItem>();

		// The weapon entry is the only one that receives hide_bullet, forwarded from AddItem.
		script.SetItem( param, is_enable, hide_bullet, (string msg, bool f)=>
		{
			m_passing_data.m_weapon_param = param;
			setItemMsg(msg);
			setButton(f);
		});
		
		m_list.Add( go );
	}

	//==============================
	// 並び替え
	//==============================

	public void Reposition()
	{
		// Requires a UIGrid on this same GameObject, which is also where the entries are parented;
		// the scroll view is reset only after the grid has placed them.
		UIGrid grid = GetComponent<UIGrid>();
		grid.Reposition();
		m_scrollview.ResetPosition();
	}

	//==============================
	// なしメッセージ設定
	//==============================

	public void SetNoneMsg( string msg )
	{
		// m_tx_none is optional. Because the check reads m_list.Count, call this after the entries
		// are added; with entries present the text is cleared instead.
		if( m_tx_none != null )
		{
			if( m_list.Count == 0 )
			{
				m_tx_none.text = msg;
			}
			else
			{
				m_tx_none.text = string.Empty;
			}
		}
	}

	//==============================
	// 使用ボタン
	//==============================

	void setButton( bool is_select )
	{
		m_bt_use.isEnabled = is_select;
	}

	//==============================
	// アイテム詳細設定
	//==============================

	void setItemMsg( string msg )
	{
		m_tx_item_detail.text = msg;
	}
}
