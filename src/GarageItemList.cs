/*
 * Builds a scrolling list of the player's items, which can be split by equipment-type header bars,
 * and tracks the selected item. Callers add bars with AddEqType, using GetEqTypeString and
 * GetKindCount for each header's name and count, then add items with AddItem, then call
 * Reposition. Item rows report clicks to onClickItem. A select command stores the item, enables
 * the confirm buttons and picks which of the two confirm buttons is visible; any other command
 * opens the item detail modal. ClearItem destroys every row and bar and puts the buttons back into
 * the disabled, first-button state.
 */
using System; 

using System.Collections.Generic;
using UniLinq;
using UnityEngine;

/// @file GarageItemList.cs
/// @brief パーツ選択、強化用の素材選択用

//====================================================================
//====================================================================
public class GarageItemList : MLMonoBehaviour
{
    public UIScrollView m_scrollview;
    public UIButton     m_bt_ok;
    [Header("Option")]
    public UIButton     m_bt_ok2;

    [Header("Prefab")]
    public MLUIGarageItemListItem   m_item_prefab;
    public MLUIGarageEquipTypeBar   m_eqtype_prefab;

    /// <summary>
    /// Set only when a row is selected; ClearItem does not reset it, so it keeps the last
    /// selection.
    /// </summary>
    UserItemParam       m_sel_item;     // 選択中のアイテム
    public UserItemParam sel_item { get { return m_sel_item; } }

    //========================================================================
    //========================================================================
    // フィールド

    // 子リスト
    List<GameObject>    m_list = new List<GameObject>();

    //========================================================================
    //========================================================================
    /// 初期化
    protected override void _Start()
    {
    }

    //========================================================================
    //========================================================================
    ///	リセット
    public void ClearItem()
    {
        m_list.Do<GameObject>(e => GameObject.DestroyImmediate(e));
        m_list.Clear ();

        // Disabling first and then showing the first confirm button again means a cleared list
        // offers no active confirm.
        setButton( false );
        changeButton( false );
    }

    //========================================================================
    //========================================================================
    /// アイテム情報を表示する
    public void AddItem( UserItemParam item )
    {
        GameObject list_item = NGUITools.AddChild( gameObject, m_item_prefab.gameObject );
        MLUIGarageItemListItem li = list_item.GetComponent<MLUIGarageItemListItem>();
        li.SetActiveEquipIcon( true );
        // The row calls onClickItem with a command and its item, which is how a selection reaches
        // this list.
        li.SetItem( item, onClickItem );

        m_list.Add( list_item );
    }

    //========================================================================
    //========================================================================
    /// 装備アイテム名を表示させる
    public void AddEqType( string parts_name, int num )
    {
        GameObject eqtype_item = NGUITools.AddChild( gameObject, m_eqtype_prefab.gameObject );
        MLUIGarageEquipTypeBar eq = eqtype_item.GetComponent<MLUIGarageEquipTypeBar>();
        eq.SetParam( parts_name, num );

        // Header bars share the row list, so ClearItem removes them too and GetCount includes
        // them.
        m_list.Add( eqtype_item );
    }

    //========================================================================
    //========================================================================
    /// リポジション
    public void Reposition()
    {
        // リポジション
        UIGrid grid = GetComponent<UIGrid>();
        grid.Reposition();
        m_scrollview.ResetPosition();
    }

    //========================================================================
    //========================================================================
    /// アイテム選択
    [HideInInspector]
    public void onClickItem( MLUIGarageItemListItem.CMD cmd, UserItemParam item )
    {
        if ( cmd == MLUIGarageItemListItem.CMD.SELECT ) {
            m_sel_item = item;
            setButton( true );
            // The second confirm button replaces the first for items of rarity 4 or higher or with
            // fewer than two held. For example, rarity 3 with 5 held keeps the first button, and
            // rarity 3 with 1 held swaps to the second.
            bool ok2 = ( item.rarity >= 4 || item.num < 2 );
            changeButton( ok2 );
        } else {
            // 詳細画面もってくる
            UIModalItemDetailPack itemDetailPack = FindObjectOfType<UIModalItemDetailPack>();

            // アイテム情報登録
            itemDetailPack.SetUserItem( item.item_property_user, null );
        }
    }

    //========================================================================
    //========================================================================
    /// ボタン状態変更
    void setButton( bool is_select )
    {
        m_bt_ok.isEnabled = is_select;
        // 決定ボタン2
        if( m_bt_ok2 != null ) {
            m_bt_ok2.isEnabled = is_select;
        }
    }
    void changeButton( bool is_ok2 )
    {
        // 決定ボタン2
        if( m_bt_ok2 != null ) {
            // With no second button assigned, the first button's visibility is never changed, so
            // the list also works with a single button.
            m_bt_ok.gameObject.SetActive( !is_ok2 );
            m_bt_ok2.gameObject.SetActive( is_ok2 );
        }
    }

    //========================================================================
    //========================================================================
    /// 装備種別ごと名称取ってくる
    public string GetEqTypeString( UserItemParam item )
    {
        // The price check runs first, so any item with a nonzero mt_price gets this label whatever
        // its table type.
        if( item.item_property_user.mt_price != 0 ) return TextGet.GetText(StringTableKeys.KEY.ITEM_MT);
        if( item.table_type == (int)MLConstantEnum.TABLE_TYPE.CHARACTER_WEAPON ) return TextGet.GetText( StringTableKeys.KEY.ITEM_TYPE_WEAPON ); //武器
        if( item.table_type == (int)MLConstantEnum.TABLE_TYPE.CHARACTER_ARMOR ) return MLTextUtility.GetCharaArmorTypeText( item.type ); //防具
        if( item.table_type == (int)MLConstantEnum.TABLE_TYPE.TOOL ) return MLTextUtility.GetToolKindText( item.kind ); //ツール
        if( item.table_type == (int)MLConstantEnum.TABLE_TYPE.TANK_BASE ) return MLTextUtility.GetTankBaseTypeText( item.type ); //タンク機体
        // Tank parts are any table type whose enum value lies between TANK_PARTS and TANK_OTHER,
        // both included.
        if( item.table_type >= (int)MLConstantEnum.TABLE_TYPE.TANK_PARTS && item.table_type <= (int)MLConstantEnum.TABLE_TYPE.TANK_OTHER ) return MLTextUtility.GetTankPartsTypeText( item.type, item.kind ); // タンクパーツ
        return "?";
    }

    //========================================================================
    //========================================================================
    /// アイテム数取ってくる
    public int GetCount()
    {
        // Counts header bars as well as item rows.
        return m_list.Count;
    }

    //========================================================================
    //========================================================================
    /// 種類ごとの数取ってくる
    public int GetKindCount( UserItemParam item, List<UserItemParam> list )
    {
        int ret = 0;
        // Priced items are grouped only by category and by being priced; type and kind are
        // ignored.
        if ( item.item_property_user.mt_price > 0 ) {
            ret = list
                .Where( e => e.category == item.category )
                .Where( e => e.item_property_user.mt_price > 0 )
                .Count();
            return ret;
        }
        ret = list
            .Where ( e => e.category == item.category )
            .Where( e => e.item_property_user.mt_price <= 0 )
            .Where( e => e.table_type == item.table_type )
            .Where( e => e.type == item.type )
            .Where( e => item.table_type == (int)MLConstantEnum.TABLE_TYPE.CHARACTER_WEAPON || e.kind == item.kind )
            .Count();
        return ret;
    }
}
