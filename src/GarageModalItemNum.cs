/*
 * Modal for choosing how many of one held item to use, with plus and minus buttons and a slider.
 * The count stays between 1 and the held number. Every change updates the labels and the return
 * value, so OK returns the current count and cancel returns 0.
 */
using UnityEngine;
using System;

public class GarageModalItemNum : UIModalPassingData<int> {
    const int MIN_NUM = 1;

    public GaragePartsItem m_parts_item;
    public UILabel m_tx_item_num;
    public UILabel m_tx_prev;
    public UILabel m_tx_next;
    public UISlider m_sl_bar;

    private int m_max;
    private int m_num;

    public GarageModalItemNum Args(UserItemParam item, int num)
    {
        m_num = num;
        // With only one held, the range is zero and updateBar keeps the slider at its start.
        m_max = item.num;
        m_parts_item.SetItem(item.item_property_user);
        // The previous label keeps the starting count, while the next label follows each change.
        m_tx_prev.text = m_num.ToString();
        updateBar();
        updateText();
        return this;
    }

    public void onClickAdd()
    {
        // Clamped at the held number, and at 1 when subtracting; the bar and text refresh even
        // when the count does not move.
        if( m_num < m_max )
            m_num++;
        updateBar();
        updateText();
    }
    public void onClickSub()
    {
        if (m_num > MIN_NUM)
            m_num--;
        updateBar();
        updateText();
    }

    public void onValue()
    {
        // Slider to count: with 5 held and a value of 0.5, 1 + round(4 × 0.5) gives 3.
        m_num = 1 + (int)Math.Round((m_max-MIN_NUM) * m_sl_bar.value);
        updateText();
    }

    private void updateBar()
    {
        // The inverse mapping, count to slider: a count of 3 out of 5 gives 2/4 = 0.5.
        m_sl_bar.value = (m_max > MIN_NUM) ? (float)(m_num-MIN_NUM) / (float)(m_max-MIN_NUM) : 0f;
    }
    private void updateText()
    {
        m_tx_next.text = m_num.ToString();
        m_tx_item_num.text = m_num.ToString() + "/" + m_max.ToString();
        // Keeping returnValue in step here lets CloseOk return without setting it.
        returnValue = m_num;
    }

    public void CloseOk()
    {
        modal.Close();
    }
    public void CloseCancel()
    {
        returnValue = 0;
        modal.Close();
    }

}
