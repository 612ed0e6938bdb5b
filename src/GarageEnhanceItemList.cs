/*
 * Lists the materials a strengthening step needs, one row per tool id, each with its held and
 * required counts, and greys out rows the player can't use. AddItem looks the tool up among the
 * player's owned tools through getUserTool and falls back to master data when none is held. Rows
 * are tracked for ClearItem and laid out by Reposition. Unlike the dismantle list, this list uses
 * the blank label with no null check, so the label must be assigned.
 */
using System.Collections.Generic;
using UniLinq;
using UnityEngine;

/// @file GarageEnhanceItemList.cs
/// @brief パーツ選択、強化用の素材選択用

//====================================================================
//====================================================================
public class GarageEnhanceItemList : MLMonoBehaviour
{
    public UIScrollView m_scrollview;
    public UILabel m_tx_blank;

    [Header("Prefab")]
    public GameObject	m_item_prefab;

    //========================================================================
    //========================================================================
    // フィールド

    // 子リスト
    List<GameObject> m_list = new List<GameObject>();

    //========================================================================
    //========================================================================
    /// 初期化
    protected override void _Start()
    {
        m_tx_blank.text = "未選択";
    }

    //========================================================================
    //========================================================================
    ///	リセット
    public void ClearItem()
    {
        m_list.Do<GameObject>(item => GameObject.DestroyImmediate(item));
        m_list.Clear ();

        m_tx_blank.enabled = true;
    }

    //========================================================================
    //========================================================================
    /// ツールごとの情報をセット
    public void AddItem (string tool_id, int need_num)
    {
        GameObject list_item = NGUITools.AddChild( gameObject, m_item_prefab );
        GaragePartsItem item = list_item.GetComponent<GaragePartsItem>();
		NR_parts_user_tool tool = getUserTool( tool_id );

        // Not owning the tool always greys the row and shows a held count of zero.
        if ( tool == null ) { // グレー
            item.DarkColor( true );
			NR_parts_mst_tool mst_tool = Global.param.master.GetMstToolData( tool_id, false );
			// A tool whose master entry is flagged visible but that the player has never obtained
			// is shown masked, with no icon and rarity 0. Otherwise its real name, icon and rarity
			// come from master data.
			if( mst_tool.is_visible == true && Global.param.user.GetUserGetItemDataByItemId( tool_id, false ) == null ) {//まだ非表示
				item.SetParam( "?????", string.Empty, 0, -1, 0, false );
			} else {
				item.SetParam( mst_tool.GetNameForDisplay(), MLIcon.GetToolIcon(mst_tool.type, mst_tool.kind), mst_tool.rarity, -1, 0, false );
			}
            item.SetHoldAndNeedNum( 0, need_num );
            item.SetLock( false );
        } else {
            // An owned tool still greys out when it is protected or when too few are held, for
            // example 2 held of 3 needed. Protection also turns on the lock mark.
            if ( tool.is_protect > 0 || tool.num < need_num ) item.DarkColor( true ); // グレー

            item.SetParam( tool.GetNameForDisplay(), MLIcon.GetToolIcon(tool.type, tool.kind), tool.rarity, -1, 0, false );
            item.SetHoldAndNeedNum( tool.num, need_num );
            item.SetLock( tool.is_protect > 0 ? true : false );
        }

		m_list.Add( list_item );

        m_tx_blank.enabled = false;
    }

    //========================================================================
    //========================================================================
    ///	リポジション
    public void Reposition()
    {
        // リポジション
        UIGrid grid = GetComponent<UIGrid>();
        grid.Reposition();
        m_scrollview.ResetPosition();
    }

    //========================================================================
    /// 指定したツールのユーザーデータを取ってくる
	private NR_parts_user_tool getUserTool( string tool_id )
    {
        foreach ( KeyValuePair<long, NR_parts_user_tool> data in Global.param.user.user_tool_list ) {
			// Returns the first owned entry with this id and a positive count, so a stack at zero
			// counts as not owned.
			if ( data.Value.tool_id == tool_id && data.Value.num > 0 ) {
                return data.Value;
            }
        }
        return null;
    }
}
