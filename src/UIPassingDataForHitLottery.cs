/*
 * Passing data for the hit-lottery modal. Args stores the message, writes it straight to
 * m_TxMessage and returns this for chaining.
 */
using UnityEngine;

public class UIPassingDataForHitLottery : UIModalPassingData
{
    public UILabel m_TxMessage;

    public ModalHitLottery m_ModalHitLottery;

    private string m_Message = string.Empty;

    public UIPassingDataForHitLottery Args(string i_Message)
    {
        m_Message = i_Message;
        m_TxMessage.text = m_Message;

        return this;
    }
}
