/*
 * Confirmation modal for starting development. It shows the message, the gold cost, and up to
 * three required items with their counts, then returns true on OK or false on cancel.
 */
using UnityEngine;

public class GarageModalDevelopCheck : UIModalPassingData<bool> {
    public UILabel m_tx_msg;
    public UILabel m_tx_gold;
    public GaragePartsItem[] m_parts_item = new GaragePartsItem[3];

    /// <summary>
    /// items may hold at most three entries, one per slot; nums is read at the same index only
    /// where the item is non-null.
    /// </summary>
    public GarageModalDevelopCheck Arge(UserItemParam[] items, int[] nums, int gold)
    {
        m_tx_msg.text = TextGet.GetText(StringTableKeys.KEY.develop_start_confirm);
        m_tx_gold.text = gold.ToString();

        int i;
        for( i=0; i<items.Length; ++i )
        {
            if (items[i] != null)
            {
                m_parts_item[i].SetItem(items[i].item_property_user);
                m_parts_item[i].m_tx_num.text = nums[i].ToString();
            }
            else
            {
                // A null entry clears its slot but leaves the slot visible.
                m_parts_item[i].SetItem(null as NR_parts_user_tool);
            }
        }
        // Continues from items.Length and hides every unused slot; with two items, only slot 2 is
        // hidden.
        for( ; i<3; ++i )
        {
            m_parts_item[i].gameObject.SetActive(false);
        }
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
