/*
 * Fills the shared item-detail modal for a tool item from its master record and adds a kind label.
 * The user-owned overload forwards to the master path, passing along the item's protect flag.
 */
using UnityEngine;

public class ModalDetailMaterial : ModalItemDetailBase
{
	[Space(10.0f)]
	public UILabel m_tx_kind;

	
    public ModalDetailMaterial()
    {
    }

    [HideInInspector]
	public void SetItem(NR_parts_user_tool user_item)
	{
		SetItem(user_item.master_data, user_item.is_protect);
	}

	[HideInInspector]
	public void SetItem(NR_parts_mst_tool mst_item, int is_protect = 0)
	{
		m_item_detail       = mst_item.description;
		m_is_disposable     = mst_item.is_disposable;
		string tool_icon  = MLIcon.GetToolIcon(mst_item.type, mst_item.kind);
		setItemInfo(mst_item.GetNameForDisplay(), tool_icon, mst_item.rarity, is_protect);
		setMT(mst_item.item_id);
		setItemDetail(m_item_detail);
		m_tx_kind.text = MLTextUtility.GetToolKindText(mst_item.kind);
	}
}
