/*
 * Confirmation modal for a skill enhancement. It shows one item and its gold cost with a G suffix,
 * then returns true on OK or false on cancel.
 */
using UnityEngine;

public class GarageModalEnhanceSkillCheck : UIModalPassingData<bool> {
    public GaragePartsItem m_parts_item;
    public UILabel m_tx_msg;
    public UILabel m_tx_gold;

    public GarageModalEnhanceSkillCheck Args(UserItemParam item, int gold)
    {
        m_tx_msg.text = TextGet.GetText(StringTableKeys.KEY.skill_enhancement_start_confirm);
        m_tx_gold.text = gold.ToString() + "G";
        m_parts_item.SetItem(item.item_property_user);
        // Returns itself so the caller can chain the call.
        return this;
    }

    public void CloseOk()
    {
        returnValue = true;
        modal.Close();
    }
    public void CloseCancel()
    {
        returnValue = false;
        modal.Close();
    }

}
