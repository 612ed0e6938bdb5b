/*
 * Base for equipment main panels that adds item-detail viewing: ViewDeteile opens the detail modal
 * for an item and can keep its ModalItemDetailBase, which SetDetaileSlotData then fills slot by
 * slot.
 */
using UnityEngine;

public class EquipMainUiBase : PartyViewUiBase {
	/// <summary>Party panels behind the status, skill and equipment buttons (MLPartyPanelManager.Panel_Kind).</summary>
	public enum ButtonsOrder
	{
		Status = (int)MLPartyPanelManager.Panel_Kind.AvatarStatusViewUi,
		Skill = (int)MLPartyPanelManager.Panel_Kind.AvatarSkillUi,
		Weapon = (int)MLPartyPanelManager.Panel_Kind.AnimalSetUpTopUi,
		Armor = (int)MLPartyPanelManager.Panel_Kind.AvatarSetUpTopUi,
	}

	/// <summary>Party panels the set-up screens open (MLPartyPanelManager.Panel_Kind).</summary>
	public enum UI_LIST
	{
		UI_LIST_WEAPON = (int)MLPartyPanelManager.Panel_Kind.AvatarEquipChangeUi,
		UI_LIST_VOICE_DECIDE = (int)MLPartyPanelManager.Panel_Kind.AvatarVoiceChangeUi,
		UI_LIST_VOICE_DECIDE2 = (int)MLPartyPanelManager.Panel_Kind.AnimalVoiceChangeUi,
	}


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

	protected void ViewDeteile(object itemId, bool isBaseDeteile = false)
	{
		// Falls back to the shared detail modal from PartyDataUtil when none was assigned in the
		// inspector, and keeps it for later calls.
		if(null == modalManagerForItemDetail)
		{
			modalManagerForItemDetail = PartyDataUtil.Instance.DetailModalInstance;
		}
		UIModal modal = modalManagerForItemDetail.SetUserItem(itemId ,null);
		// Only a base-part view keeps the modal's ModalItemDetailBase; a plain view leaves detaile
		// as it was, so SetDetaileSlotData works on the last base-part modal.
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
