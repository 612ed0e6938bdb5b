/*
 * Builds a scrolling list of production-line rows from one prefab. Each row stores its line number
 * in its local z position, and the grid's custom sort orders rows by that value. Callers clear the
 * list, add develop or dismantle rows, then call Reposition to lay the rows out and reset the
 * scroll view.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UniLinq;

public class GarageLineList : MLMonoBehaviour
{
    public UIScrollView m_scrollview;
    [Header("Prefab")]
    public GameObject m_item_prefab;

    /// <summary>
    /// Rows created by the Add methods, kept so ClearItem can destroy them.
    /// </summary>
    private List<GameObject> m_list = new List<GameObject>();

    [HideInInspector]
    override protected void _Start()
    {
        UIGrid grid = GetComponent<UIGrid>();
        // The grid sorts rows by local z, which the Add methods set to the line number.
        grid.onCustomSort = SortByLocalPositionZ;
    }

    public void ClearItem()
    {
        m_list.Do(e =>
        {
            // DestroyImmediate removes each row at once rather than at the end of the frame.
            DestroyImmediate(e);
        });
        m_list.Clear();
    }

    public void AddDevelop(int line_no, bool is_lock, NR_parts_user_develop user_develop, Action<MLUIGarageLineListItem.BTN_TYPE, int> action)
    {
        GameObject item = NGUITools.AddChild(gameObject, m_item_prefab);
        item.transform.localPosition = new Vector3(0, 0, line_no);

        MLUIGarageLineListItem list_item = item.GetComponent<MLUIGarageLineListItem>();
        list_item.SetDevelop( line_no, is_lock, user_develop, action );
        m_list.Add(item);
    }
    public void AddDismantle(int line_no, bool is_lock, NR_parts_user_dismantle user_dismantle, Action<MLUIGarageLineListItem.BTN_TYPE, int> action)
    {
        GameObject item = NGUITools.AddChild(gameObject, m_item_prefab);
        item.transform.localPosition = new Vector3(0, 0, line_no);

        MLUIGarageLineListItem list_item = item.GetComponent<MLUIGarageLineListItem>();
        list_item.SetDismantle(line_no, is_lock, user_dismantle, action);
        m_list.Add(item);
    }
    public void Reposition()
    {
        UIGrid grid = this.GetComponent<UIGrid>();
        grid.Reposition();
        m_scrollview.ResetPosition();
    }
    public int SortByLocalPositionZ(Transform a, Transform b)
    {
        var va = a.localPosition;
        // Ascending z, so lower line numbers come first.
        return va.z.CompareTo(b.localPosition.z);
    }
    
}
