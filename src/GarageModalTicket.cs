/*
 * Modal asking whether to finish a development or dismantle line instantly. It shows the amount
 * needed and the amount held, then returns true on OK or false on cancel.
 */
using UnityEngine;
using System;

public class GarageModalTicket : UIModalPassingData<bool> {
    public enum TYPE
    {
        DEVELOP,
        DISMANTLE,
    }

    public UILabel m_tx_need_mt;
    public UILabel m_tx_hold_mt;
    public UILabel m_tx_msg;

    public GarageModalTicket Args( TYPE type, int hold_mt, int need_mt )
    {
        string msg;
        // Any type other than DEVELOP gets the dismantle text.
        if (type == TYPE.DEVELOP)
        {
            msg = TextGet.GetText(StringTableKeys.KEY.develop_instant_finish);
        }
        else
        {
            msg = TextGet.GetText(StringTableKeys.KEY.decompose_instant_finish);
        }
        // need_mt fills the first format placeholder in the looked-up text and also appears in its
        // own label.
        m_tx_msg.text = String.Format(msg, need_mt);
        m_tx_need_mt.text = need_mt.ToString();
        m_tx_hold_mt.text = hold_mt.ToString();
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
