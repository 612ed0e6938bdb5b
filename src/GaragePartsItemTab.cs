/*
 * Manages a row of NGUI toggle tabs that select an item category, translating between category ids
 * and tab positions through m_table_prio_list. Setting sel switches on the tab for a category. A
 * user tab change maps the tab's position back to a category and reports it through the action
 * callback, and Reset clears the selection to -1. The onChange handler is attached while the
 * component is enabled and detached when it is disabled.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UniLinq;

public class GaragePartsItemTab : MonoBehaviour
{
    #region SERIALIZE

    public UIToggle[] m_tg_tab; //!< ボタン配列

    #endregion  // SERIALIZE

    #region MEMBER
    int m_sel;                  //!< 選択中のボタン
    Action<int> m_action;       //!< 押下時のアクション

    // NOTE 内部的に使用するリスト.定義の順に並び替えることでリストの並び順を制御する.
    Dictionary<int, int> m_table_prio_list = new Dictionary<int, int>()
    {
        {1, 0}, // 武器SS
        {3, 1}, // 戦車ベース
        {2, 2}, // アーマー
        {4, 3}, // 戦車パーツ
        {5, 4}, // エンジン
        {6, 5}, // 戦車の武器
    };
    #endregion  // MEMBER

    #region PROPERTY
    public int sel { 
        get { return m_sel; }
        set { 
            m_sel = value;
            // -1 means no selection and touches no toggle; any other value must be a key of
            // m_table_prio_list or the lookup throws KeyNotFoundException. For example, category 3
            // switches on tab index 1.
            if( m_sel != -1 ){
                var index = m_table_prio_list[m_sel];
                m_tg_tab[index].value = true;
            }
        }
    }
 
    public Action<int> action {
        set{ m_action = value; }
    }
    #endregion  // PROPERTY

    #region UNITY_FUNCTION

    void OnEnable()
    {
        m_tg_tab.Do((e) => {
            if (NGUIEventDelegate.IsValid(e.onChange) == false) {
                NGUIEventDelegate.Add(e.onChange, onChange);
            }
        });
    }

    void OnDisable()
    {
        m_tg_tab.Do((e) => {
            if (NGUIEventDelegate.IsValid(e.onChange)) {
                NGUIEventDelegate.Remove(e.onChange, onChange);
            }
        });
    }
    #endregion  // UNITY_FUNCTION

    #region FUNCTION
    public void Reset()
    {
        // Assumes every tab shares the group of the first tab, so clearing that group's active
        // toggle clears the row.
        int group_no = m_tg_tab[0].group;
        UIToggle active_tg = UIToggle.GetActiveToggle(group_no);

        if (active_tg != null) {
            active_tg.value = false;
        }

        sel = -1;
    }

    public void BtnEnable(int category, bool isEnabled)
    {
        var index = m_table_prio_list[category];
        var btn = m_tg_tab[index].GetComponent<UIButton>();
        btn.isEnabled = isEnabled;
    }

    #endregion  // FUNCTION


    public void onChange()
    {
        UIToggle current_tab = UIToggle.current;
        if (!current_tab.value) return;    // 非アクティブなトグルは関数内で除外する

        for (int i = 0; i < m_tg_tab.Length; ++i)
        {
            if (m_tg_tab[i].name == current_tab.name)
            {
                // 0～SET_MAX-1以外の段数は作られない前提
                m_sel = m_table_prio_list.Where(e => e.Value == i).FirstOrDefault().Key;
                break;
            }
        }

        if (m_action != null)
        {
            m_action(m_sel);
        }
    }
}
