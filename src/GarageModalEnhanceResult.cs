/*
 * Result modal that shows a message inside a scroll view and passes back no value.
 */
using UnityEngine;

public class GarageModalEnhanceResult : UIModalPassingData {

    public UILabel m_tx_msg;
    public UIScrollView m_scrollview;
    public GameObject m_obj_top;

    public GarageModalEnhanceResult Args(string msg)
    {
        m_tx_msg.text = msg;
        reposition();
        return this;
    }

    private void reposition()
    {
        // The grid is expected to be the scroll view's first child.
        Transform child = m_scrollview.transform.GetChild(0);
        UIGrid grid = child.GetComponent<UIGrid>();
        grid.Reposition();
        m_scrollview.ResetPosition();
        // Adds a collider that fits m_obj_top's widgets, so that area can receive input.
        NGUITools.AddWidgetCollider(m_obj_top);
    }
}
