/*
 * Header bar showing an equipment type name with a count beside it.
 */
using UnityEngine;

public class MLUIGarageEquipTypeBar : MLMonoBehaviour
{
    public UILabel m_tx_eqtype;
    public UILabel m_tx_num;

    public void SetParam(string eqtype, int num)
    {
        m_tx_eqtype.text = eqtype;
        m_tx_num.text = num.ToString();
    }
}
