/*
 * Builds a scrolling grid of target entries from prefabs and keeps the one last tapped, enabling
 * the detail button once something is selected. Callers clear, add items, then call Reposition so
 * the grid and scroll view are laid out again.
 */
using UnityEngine;
using UniLinq;

public class MonsterTargetList : MLMonoBehaviour
{
    public UIScrollView m_scrollview;
    [Space(10)]
    public UnityEngine.GameObject m_item_prefab;		// 1アイテム( prefab )

    public UIButton m_bt_detail;
    public UILabel m_tx_none;

    public NR_parts_mst_target select{ get; private set; }

	[HideInInspector]
	public System.Collections.Generic.List<UnityEngine.GameObject> m_list = new System.Collections.Generic.List<UnityEngine.GameObject>();

    protected override void _Start()
	{
	}

	public void ClearItem()
	{
	    // Destroy would wait until the frame ends, so a Reposition later in the same frame would
	    // still lay out the old items; DestroyImmediate removes them at once.
	    m_list.Do( item => GameObject.DestroyImmediate(item) );
		m_list.Clear();
		setButton( false );
		m_tx_none.text = "ターゲットはありません";
	}
	
	public void AddItem( NR_parts_mst_target mst_target, NR_parts_user_target user_target )
	{
		GameObject item = NGUITools.AddChild( this.gameObject, m_item_prefab );
        MLUIMonsterTargetListItem body = item.GetComponent<MLUIMonsterTargetListItem>();
        body.SetParam( mst_target, user_target, onClickItem );

		this.m_list.Add( item );

		m_tx_none.text = string.Empty;
	}

	public void Reposition()
	{	// 整列を行う.
		UIGrid grid = GetComponent<UIGrid>();
		grid.Reposition();
		
		// GridがScrollViewのアンカーとして登録しているので、Gridを整列させた後、ResetPosition()を呼び出す.
		this.m_scrollview.ResetPosition();
	}

    void onClickItem( NR_parts_mst_target mst_target )
    {
		this.select = mst_target;
		setButton( true );
    }

	void setButton( bool is_select )
	{
        m_bt_detail.isEnabled = is_select;
	}
}
