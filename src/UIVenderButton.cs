/*
 * Price button for one goods slot, shown either as on sale with its price or as unavailable.
 * Setting picks the look from the price and the player's gold, and state reports which look was
 * chosen.
 */
using UnityEngine;

public class UIVenderButton : MonoBehaviour
{
    public enum ButtonState
    {
        onSell,
        Unavailable,
    }
    ButtonState m_Stata;

    public ButtonState state { get { return m_Stata; } }

    public UIButton m_BtnOnsell;
    public UIButton m_BtnUnavailable;
    public UILabel m_TxPrice;
    public UILabel m_TxUnavailable;

    public void Setting(int i_Price = -1, long i_PlayerGold = 0)
    {
        // Unavailable when the price is negative (an empty slot passes -1) or higher than the
        // gold. Price 500 with 300 gold is unavailable; price 300 with 300 gold is on sale.
        if (0 > i_Price || i_Price > i_PlayerGold)
        {
            m_TxPrice.text = string.Empty;
            _unavailableButton();
        }
        else
        {
            m_TxPrice.text = i_Price.ToString();
            _onSellButton();
        }
    }

    private void _onSellButton()
    {
        m_BtnOnsell.gameObject.SetActive(true);
        m_BtnUnavailable.gameObject.SetActive(false);
        m_TxPrice.gameObject.SetActive(true);
        m_TxUnavailable.gameObject.SetActive(false);

        m_Stata = ButtonState.onSell;
    }

    private void _unavailableButton()
    {
        m_BtnOnsell.gameObject.SetActive(false);
        m_BtnUnavailable.gameObject.SetActive(true);
        m_TxPrice.gameObject.SetActive(false);
        m_TxUnavailable.gameObject.SetActive(true);

        m_Stata = ButtonState.Unavailable;
    }

    public void SetBtnEnable(bool i_bEnable)
    {
        // Only the on-sale button is toggled; the unavailable button is left as it is.
        m_BtnOnsell.enabled = i_bEnable;
    }
}
