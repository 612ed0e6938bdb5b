/*
 * Confirmation modal for grafting one item onto another. It shows both items, the message and the
 * gold cost, then returns true on OK or false on cancel.
 */
using UnityEngine;

public class GarageModalPortingCheck : UIModalPassingData<bool> {
    public GaragePartsItem m_item_from;
    public GaragePartsItem m_item_to;
    public UILabel m_tx_msg;
    public UILabel m_tx_gold;

    /// <summary>
    /// Both items must be non-null, because the code reads item_property_user from each one.
    /// </summary>
    public GarageModalPortingCheck Args(UserItemParam item_from, UserItemParam item_to, int gold)
    {
        m_tx_msg.text = TextGet.GetText(StringTableKeys.KEY.graft_start_confirm);
        m_tx_gold.text = gold.ToString();
        m_item_from.SetItem(item_from.item_property_user);
        m_item_to.SetItem(item_to.item_property_user);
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
