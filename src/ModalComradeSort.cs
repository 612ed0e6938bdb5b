/*
 * Sort-order modal for the comrade list. Processing waits for the passing data, copies its sort
 * and alignment indices, corrects them and checks the matching toggles. OnSortClick reads the
 * chosen toggles back, OnCloseClick marks the result as cancelled, and GetReturnValue hands the
 * data to the caller.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UniLinq;

public class ModalComradeSort : WaitOpenUIModal
{
    ComradeSortData m_ComradeSortData;

	public UIModalPassingDataForComrSort m_PassingData;

	UIModalManager m_ModalManager;
    public List<UIButton> m_SortBtn = new List<UIButton>();
    public List<UIButton> m_AlignmentBtn = new List<UIButton>();

	/// <summary>
	/// Result returned to the caller: indices into Sort_Kind and Alignment_Kind, and m_bEnable
	/// false when the modal was dismissed without choosing.
	/// </summary>
	public class ComradeSortData
	{
		public int m_SortSelect=0;
		public int m_AlignmentSelect=0;
		public bool m_bEnable=true;
	}
    public enum Alignment_Kind : int
    {
        Ascending = 0,
        Descending,
        MAX,
    }
    public enum Sort_Kind : int
    {
        SignUp = 0,
        Login,
        Rank,
        Level,
        MAX,
    }
    // Use this for initialization
    protected override IEnumerator Processing()
    {
        // 待機
        bool bWait = true;
        while (bWait)
        {
            if (!m_PassingData.m_bWait) { bWait = false; }
            yield return null;
        }
        // マネージャー
		m_ModalManager = GameObject.Find("Modal Manager").GetComponent<UIModalManager>();
        m_ComradeSortData = new ComradeSortData();
        m_ComradeSortData.m_SortSelect = m_PassingData.m_SortBtnSelect;
        m_ComradeSortData.m_AlignmentSelect = m_PassingData.m_AlignmentBtnSelect;


		// ソートの値のセットを強制書き換え
		if( 0 > m_ComradeSortData.m_SortSelect )
		{
			m_ComradeSortData.m_SortSelect = 0;
		}
		else if( (int)Sort_Kind.MAX <= m_ComradeSortData.m_SortSelect )
		{
			m_ComradeSortData.m_SortSelect=0;
		}
		// 並び替えの値のセットを強制書き換え
		if( 0 > m_ComradeSortData.m_AlignmentSelect )
		{
			m_ComradeSortData.m_AlignmentSelect = 0;
		}
		else if( (int)Alignment_Kind.MAX <= m_ComradeSortData.m_AlignmentSelect )
		{
			m_ComradeSortData.m_AlignmentSelect = 0;
		}

		// ソートボタンの初期化
		m_SortBtn.Do( (btn, index) =>
		{
			if( index == m_ComradeSortData.m_SortSelect )
			{
				btn.GetComponent<UIToggle>().value = true;
			}
			else
			{
				btn.GetComponent<UIToggle>().value = false;
			}
		});

		// 並び替えボタンの初期化
		m_AlignmentBtn.Do( (btn, index) =>
		{
			if( index == m_ComradeSortData.m_AlignmentSelect )
			{
				btn.GetComponent<UIToggle>().value = true;
			}
			else
			{
				btn.GetComponent<UIToggle>().value = false;
			}
		});

    }
    //
    // 戦友ソートボタン(OnChange)実行
    //
    public void OnSortClick(UIToggle i_Toggle)
    {
        m_ComradeSortData.m_bEnable = true;

		m_SortBtn.Do( (btn, index) =>
		{
			// The sort index comes from the button whose toggle name matches the one that fired,
			// while alignment is taken from whichever alignment toggle is on.
			if( btn.GetComponent<UIToggle>().name == i_Toggle.name )
			{
				m_ComradeSortData.m_SortSelect = index;
			}
		});

		m_AlignmentBtn.Do( ( btn, index) =>
		{
			if( btn.GetComponent<UIToggle>().value )
			{
				m_ComradeSortData.m_AlignmentSelect = index;
			}
		});

        // ウインドウを閉じる
        GetComponent<UIModal>().Close();
    }

    //
    // 戦友ソートの閉じるボタン(OnClick)実行
    //
    public void OnCloseClick()
    {
        m_ComradeSortData.m_bEnable = false;

        // ウインドウを閉じる
		GetComponent<UIModal>().Close();
    }

    [HideInInspector]
    public ComradeSortData GetReturnValue()
    {
        return m_ComradeSortData;
    }

}
