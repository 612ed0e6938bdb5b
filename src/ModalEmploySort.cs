/*
 * A sort dialog with two groups of toggles: one for the sort key (Sort_Kind) and one for ascending
 * or descending order. Once Args clears the wait flag, it copies the requested 1-based selections
 * into a new EmploySoetData, puts out-of-range values back to 1, and turns on the matching
 * toggles. On confirm it reads the chosen toggles back into that object. GetReturnValue hands the
 * object to the caller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;

using Linq = UniLinq.Enumerable;

/// <summary>
/// 傭兵並び順モーダル処理
/// </summary>
public class ModalEmploySort : WaitOpenUIModal
{
	public enum Sort_Kind
	{
		Login = 0,	//!< ログイン順
		Level,		//!< Lv順
		HP,			//!< HP順
		Attack,		//!< 攻撃順
		Guard,		//!< 防御順
		Hit,		//!< 命中順
		Action,		//!< 行動順
		Avoid,		//!< 回避順
		Combat,		//!< 戦闘ランク順
		Drive,		//!< 運転ランク順
		Sense,		//!< 感覚ランク順
		Luck,		//!< 幸運ランク順
		MAX,
	}

	public enum Alignment_Kind
	{
		Ascending = 1,	//!< 昇順
		Descending,		//!< 降順
		MAX,
	}

	/// <summary>
	/// Both selections are 1-based. For example, m_SortSelect 2 means Sort_Kind.Level and
	/// m_AlignmentOder 1 means Ascending.
	/// </summary>
	public class EmploySoetData
	{
		public int		m_SortSelect;
		public int		m_AlignmentOder;
		public bool		m_bEnable = true;
	}

	public UIModalPassingDataForEmploySort m_PassingData;
	public List<UIButton>	m_SortBtn		= new List<UIButton>();
	public List<UIButton>	m_AlignmentBtn	= new List<UIButton>();

	private UIModalManager	m_ModalManager;

	/// <summary>
	/// This is null until Processing finishes waiting, so GetReturnValue returns null if it is
	/// called earlier.
	/// </summary>
	private EmploySoetData	m_EmploySortData;

	protected override IEnumerator Processing ()
	{
		bool bWait = true;
		while( bWait ){
			if( !m_PassingData.m_bWait ){
				bWait = false;
			}
			yield return null;
		}

		m_ModalManager = GameObject.Find ("Modal Manager").GetComponent<UIModalManager> ();

		m_EmploySortData = new EmploySoetData ();
		m_EmploySortData.m_SortSelect = m_PassingData.m_SortBtnSelect;
		m_EmploySortData.m_AlignmentOder = m_PassingData.m_AlignmentBtnSelect;

		// The sort index is 1-based. Zero and anything past the button count fall back to 1,
		// which is Sort_Kind index 0 (Login) after the -1 below.
		if( 1 > m_EmploySortData.m_SortSelect ){
			m_EmploySortData.m_SortSelect = 1;
		}else if( m_SortBtn.Count < m_EmploySortData.m_SortSelect ){
			m_EmploySortData.m_SortSelect = 1;
		}

		// Values below 1 or not below the compared count become 1, which is Ascending.
		if( 1 > m_EmploySortData.m_AlignmentOder ){
			m_EmploySortData.m_AlignmentOder = 1;
		}else if( m_SortBtn.Count <= m_EmploySortData.m_AlignmentOder ){
			m_EmploySortData.m_AlignmentOder = 1;
		}

		m_SortBtn.Do( (UIButton btn, int index) => {
			// This converts the 1-based selection to the 0-based toggle index.
			int nSelect = m_EmploySortData.m_SortSelect-1;
			if( index == nSelect ){
				btn.GetComponent<UIToggle>().value = true;
			}else{
				btn.GetComponent<UIToggle>().value = false;
			}
		});
		m_AlignmentBtn.Do( (UIButton btn, int index) => {
			int nSelect = m_EmploySortData.m_AlignmentOder-1;
			if( index == nSelect ){
				btn.GetComponent<UIToggle>().value = true;
			}else{
				btn.GetComponent<UIToggle>().value = false;
			}
		});
	}

	public void OnSortClick( UIToggle i_Toggle )
	{
		m_EmploySortData.m_bEnable = true;

		m_SortBtn.Do( (UIButton btn, int index) => {
			// The clicked sort toggle is matched by GameObject name, so each sort toggle needs a
			// unique name.
			if( btn.GetComponent<UIToggle>().name == i_Toggle.name ){
				m_EmploySortData.m_SortSelect = index+1;
			}
		});
		m_AlignmentBtn.Do( (UIButton btn, int index) => {
			// The order is read from whichever alignment toggle is currently on. If none is on,
			// the value set in Processing is kept.
			if( btn.GetComponent<UIToggle>().value ){
				m_EmploySortData.m_AlignmentOder = index+1;
			}
		});

		GetComponent<UIModal>().Close();
	}

	public void OnCloseClick()
	{
		m_EmploySortData.m_bEnable = false;
		GetComponent<UIModal>().Close();
	}

	[HideInInspector]
	public EmploySoetData GetReturnValue()
	{
		return( m_EmploySortData );
	}
}
