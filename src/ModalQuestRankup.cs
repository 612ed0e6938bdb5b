using UnityEngine;

public class ModalQuestRankup : UIModalPassingData
{
	public UILabel m_tx_prev;
	public UILabel m_tx_next;
	public UILabel m_tx_msg;
	public UIScrollView m_scrollview;
	public GameObject m_obj_top;
	public UIButton m_bt_ok;

	//----------------------------------------------------------------
	//----------------------------------------------------------------

	private void reposition()
	{
		// Lays out the first child's grid, then resets the scroll position so it starts at the
		// top, then gives the top object a collider to catch touches.
		Transform trf = m_scrollview.transform.GetChild(0);
		UIGrid grid = trf.GetComponent<UIGrid>();
		grid.Reposition();
		m_scrollview.ResetPosition();

		NGUITools.AddWidgetCollider(m_obj_top);
	}
}
