/*
 * Base component for a paged list shown through an NGUI grid. m_ListData holds the data entries,
 * and m_Materials holds the prefab instances created under this object's UIGrid. The create, add
 * and delete methods build or tear down those instances, and each fires m_UpdateCompCB when done.
 * _updatePager recomputes the page count and clamps the current page, then derives the
 * m_StartIndex to m_EndIndex window that subclasses read inside UpdateList.
 */
using UnityEngine;
using System.Collections.Generic;
using UniLinq;
using System;

/// <summary>
/// リストを表示するための基盤
/// (今はNGUIのScrollViewに対応済み)
/// </summary>
public class MLUIListTool : MonoBehaviour
{
	#region Takeover
	public class ListTakeOverData {
		public bool m_bEnable = true;
		public bool m_bDelete;

		public int m_Id;

		public ListDataBase m_TargetData;

		public List<ListDataBase> m_ListData;

		public int m_nowPage;
	}
	#endregion // Takeover

	public class ListDataBase {
		public virtual void Destory () {
		}
	}

	public UIScrollView m_ScrollView;

	public List<ListDataBase> m_ListData;

	//生成するプレファブのデータ(アニメーション)
	public List<GameObject> m_Materials;

	//ページ送り用の機能
	public ML_UIPageChange m_Pager;
	
	//プレファブの取得
	public GameObject m_Prefab;

	public Action m_UpdateCompCB;

	public int m_DisplayAtPage = 10;

	public object m_InitData;

	// ページングのための数字
	protected int m_StartIndex;
	protected int m_EndIndex;

	public virtual void CharaInitilizeForSplitList (SummaryStatusParam i_SummaryStatusParam = null) {

	}

	public virtual void TankInitilizeForSplitList (SummaryStatusParam i_SummaryStatusParam = null) {

	}

	public virtual void UpdateList () {

	}

	//プレファブの追加
	public virtual void AddMaterials (int i_Range) {
		var createMaterials = ML_NguiUtility.CreateScrollItem (
			gameObject.GetComponent<UIGrid> (),
			m_Prefab,
			i_Range
			).ToList ();

		createMaterials.Do (val => {
			m_Materials.Add (val);
		});

		if (m_UpdateCompCB != null) {
			m_UpdateCompCB ();
		}
	}

	//プレファブの作成
	public virtual void CreateMaterials (int i_Range) {
		// When items already exist, DeleteAllMaterials also fires m_UpdateCompCB, so in that case
		// the callback runs twice here.
		DeleteAllMaterials ();

		m_Materials = ML_NguiUtility.CreateScrollItem (
			gameObject.GetComponent<UIGrid> (),
			m_Prefab,
			i_Range).ToList ();

		if (m_UpdateCompCB != null) {
			m_UpdateCompCB ();
		}
	}

	/// <summary>
	/// プレファブの削除
	/// </summary>
	public void DeleteAllMaterials () {
		if (m_Materials == null) {
			return;
		}
		m_Materials.Do ((go, index) => {
			var parts = go.GetComponent<MLUIListPartsBase> ();
			parts.Delete ();
		});

		m_Materials = null;

		if (m_UpdateCompCB != null) {
			m_UpdateCompCB ();
		}
	}

	public void DeleteMaterial (int i_Index) {
		if (m_Materials == null) {
			return;
		}

		var parts = m_Materials [i_Index].GetComponent<MLUIListPartsBase> ();
		parts.Delete ();
		// The view item and the data entry at the same index are both removed, so the two lists
		// stay aligned. An index outside either list throws.
		m_Materials.RemoveAt (i_Index);

		m_ListData [i_Index].Destory ();
		m_ListData.RemoveAt (i_Index);

		if (m_UpdateCompCB != null) {
			m_UpdateCompCB ();
		}
	}

	public virtual void OnPageChange (int i_Index) {
		if (m_ListData == null || m_Materials == null) {
			return;
		}
		m_StartIndex = _getStartIndex ();
		m_EndIndex = _getEndIndex ();

		UpdateList ();

		if (null != m_ScrollView) {
			m_ScrollView.ResetPosition ();
		}
	}

	//ページ番号を最初にする
	protected void _initPager () {
		m_Pager.now = 0;
		m_Pager.max = 1;
	}

	//ページの更新
	protected void _updatePager () {
		m_Pager.max = _getMaxPage ();
		if (m_Pager.now > m_Pager.max) {
			m_Pager.now = m_Pager.max;
		}

		// Start must be set before end, because _getEndIndex reads m_StartIndex.
		m_StartIndex = _getStartIndex ();
		m_EndIndex = _getEndIndex ();
	}

	protected virtual int _getMaxPage () {
		// Ceiling division with a floor of one: 25 entries at 10 per page gives 2 plus a remainder
		// of 5, so 3 pages; an empty list still gives 1.
		int maxPage = m_ListData.Count / m_DisplayAtPage;
		int ordinary = m_ListData.Count % m_DisplayAtPage;
		if (0 < ordinary) {
			maxPage++;
		}
		if (0 >= maxPage) {
			maxPage = 1;
		}

		return maxPage;
	}
	
	protected int _getStartIndex () {
		int index = m_Pager.now * m_DisplayAtPage;
		return index;
	}

	protected int _getEndIndex () {
		// Last index on the page, clamped to the final entry: a start of 20 with 10 per page and
		// 25 entries gives 29, which is clamped to 24. An empty list yields -1, so _getDisplayNum
		// returns 0.
		int index = (m_StartIndex + m_DisplayAtPage) - 1;
		if (index >= m_ListData.Count - 1) {
			index = m_ListData.Count - 1;
		}
		return index;
	}

	protected int _getDisplayNum () {
		return m_EndIndex - m_StartIndex + 1;
	}
}
