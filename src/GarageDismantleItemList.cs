/*
 * Shows the tools that one dismantle record lists as a scrolling grid of item rows, plus a blank
 * label when no rows are shown. AddDismantle turns the record's five id and count slots into rows
 * through AddItemId, and every row is kept in one list so ClearItem can destroy them all. Callers
 * run Reposition after adding rows so the grid and scroll view fit them. The blank label is
 * optional here, and each use of it is null-checked.
 */
using System.Collections.Generic;
using UniLinq;
using UnityEngine;

/// @file GarageDismantleItemList.cs
/// @brief 装備解体で得られるツールの表示用

//====================================================================
//====================================================================
public class GarageDismantleItemList : MLMonoBehaviour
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
		if ( m_tx_blank != null ) {
			m_tx_blank.text = "未選択";
		}
	}

	//========================================================================
	//========================================================================
	///	リセット
	public void ClearItem()
	{
		// DestroyImmediate removes the rows now, not at the end of the frame as Destroy would, so
		// a Reposition in the same frame lays out only rows added after this clear.
		m_list.Do<GameObject>(item => GameObject.DestroyImmediate(item));
		m_list.Clear ();

		if ( m_tx_blank != null ) {
			m_tx_blank.enabled = true;
		}
	}

	//------------------------------------------------------------------------
	//------------------------------------------------------------------------
	/// 装備解体用のツール情報をセット
	public void AddDismantle (NR_parts_mst_dismantle dismantle)
	{
		if ( dismantle == null )
			return;

		// The five numbered slots become two parallel arrays, so slot i's id pairs with slot i's
		// count; for example, ids set only in slots 1 and 3 give two rows, with counts item_num_1
		// and item_num_3.
		var tools = new string[]{ dismantle.item_id_1, dismantle.item_id_2, dismantle.item_id_3, dismantle.item_id_4, dismantle.item_id_5 };
		var toolNums = new int[]{ dismantle.item_num_1, dismantle.item_num_2, dismantle.item_num_3, dismantle.item_num_4, dismantle.item_num_5 };
		for ( int i = 0; i < tools.Length; i++ ) {
			if ( string.IsNullOrEmpty(tools[i]) == false ) {
				// Rows built from a dismantle record are never marked as new.
				AddItemId ( tools[i], toolNums[i], false );
			}
		}

		if ( m_tx_blank != null ) {
			m_tx_blank.enabled = false;
		}
	}

	//------------------------------------------------------------------------
	//------------------------------------------------------------------------
	/// トークンID入れる
	public void AddItemId( string mst_key_id, int num, bool is_new ) 
	{
		GameObject list_item = NGUITools.AddChild( gameObject, m_item_prefab );
		GaragePartsItem chk = list_item.GetComponent<GaragePartsItem>();

		// Row setup assumes the prefab carries a GaragePartsItem component.
		chk.SetItemId( mst_key_id, num, is_new );

		m_list.Add( list_item );
	}

	//========================================================================
	//========================================================================
	///	リポジション
	public void Reposition()
	{
		// リポジション
		UIGrid grid = GetComponent<UIGrid>();
		// The grid lays out the current children before the scroll view resets, so the reset works
		// from the final layout.
		grid.Reposition();
		m_scrollview.ResetPosition();
	}
}
