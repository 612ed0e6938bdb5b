using UnityEngine;

/// <summary>
/// Base for equipment main screens. It opens the item-detail modal and feeds slot data into it.
/// </summary>
public class EquipMainUiBase : PartyViewUiBase {

	public PartyPanalViewData myViewData;
	public UIModalItemDetailPack modalManagerForItemDetail;
	protected ModalItemDetailBase detaile;

	public virtual void ViewStatus()
	{
		dummyToggle.value = true;
	}
	public virtual void ViewSkils()
	{
		dummyToggle.value = true;
	}

	/// <summary>
	/// The detail modal manager falls back to the shared instance when none is assigned. detaile is
	/// only refreshed when isBaseDeteile is true, so SetDetaileSlotData needs an earlier
	/// base-detail call.
	/// </summary>
	protected void ViewDeteile(object itemId, bool isBaseDeteile = false)
	{
		if(null == modalManagerForItemDetail)
		{
			modalManagerForItemDetail = PartyDataUtil.Instance.DetailModalInstance;
		}
		UIModal modal = modalManagerForItemDetail.SetUserItem(itemId ,null);
		if(isBaseDeteile)
		{
			detaile = modal.GetComponent<ModalItemDetailBase>();
		}
	}
	
	public void SetDetaileSlotData(int slot, NR_parts_user_tank_parts data)
	{
		detaile.SetSlotTankParts(slot, data);
	}
}
