/*
 * Message board with two scrolling texts, green for prompts and orange for a selected item, and
 * two static centre labels. The scrolling Set and Start methods call Reset first, which hides all
 * four texts and stops both scrollers, and they record the kind shown in m_BoardState. The centre
 * methods stop both scrollers and show one centre label without changing m_BoardState. Initialize
 * only hides the texts.
 */
using UnityEngine;

public class UIVenderInfoBoard : MonoBehaviour
{
    /* member フィールド*/
    public enum BoardState
    {
        Neutral,
        Selected,
        ThankYou,
        Congrats,
    }
    BoardState m_BoardState;

    public UIScrollTextExtends m_ScrollTextGreen;
    public UIScrollTextExtends m_ScrollTextOrange;

    public UILabel m_TxGreen;
    public UILabel m_TxOrange;

    /* methods メソッド */

    /* Initialization & Destroy */
    public void Initialize()
    {
        _unVisibleCenterText();
    }

    public void Reset()
    {
        _unVisibleCenterText();
        _allResetAndStop();
    }

    /* methods パブリックメソッド「初期化以外に」*/
    public void SetTextToGreen(string i_Str, bool i_AutoStart = true)
    {
        // An empty string is ignored and leaves the board as it was.
        if (string.Empty == i_Str) { return; }

		// Reset hides all four texts, so only the green scroller is visible after this.
		Reset();
        m_ScrollTextGreen.GetComponent<UILabel>().alpha = 1.0f;
        m_ScrollTextGreen.ChangeText(i_Str, i_AutoStart);
        m_BoardState = BoardState.Neutral;
    }

    public void SetTextToOrenge(string i_Str, bool i_AutoStart = true)
    {
        if (string.Empty == i_Str) { return; }
		
        Reset();
        m_ScrollTextOrange.GetComponent<UILabel>().alpha = 1.0f;
        m_ScrollTextOrange.ChangeText(i_Str, i_AutoStart);
        m_BoardState = BoardState.Selected;
    }

    public void StartGreen()
    {
        Reset();
        m_ScrollTextGreen.StartMove();
        m_BoardState = BoardState.Neutral;
    }

    public void StartOrange()
    {
        Reset();
        m_ScrollTextOrange.StartMove();
        m_BoardState = BoardState.Selected;
    }

    private void _allResetAndStop()
    {
        m_ScrollTextGreen.ResetAndStop();
        m_ScrollTextOrange.ResetAndStop();
    }

    //ごみ箱画像のかぶせる用テキスト

    public BoardState State { get { return m_BoardState; } }

    public void SetTextCenterGreen(string i_Str)
    {
        // Without a green centre label nothing changes.
        if (null == m_TxGreen){ return; }

        m_TxGreen.text = i_Str;

        StartCenterGreen();
    }

    public void SetTextCenterOrange(string i_Str)
    {
        if (null == m_TxOrange) { return; }

        m_TxOrange.text = i_Str;

        StartCenterOrange();
    }

    public void StartCenterGreen()
    {
        if (null == m_TxGreen) { return; }

        // Stops both scrollers in place without changing their label alpha.
        _allResetAndStop();

        m_TxGreen.alpha = 1.0f;
        m_TxOrange.alpha = 0.0f;
    }

    public void StartCenterOrange()
    {
        if (null == m_TxOrange) { return; }

        _allResetAndStop();

        m_TxGreen.alpha = 0.0f;
        m_TxOrange.alpha = 1.0f;
    }

    private void _unVisibleCenterText()
    {
        // Hides by alpha only; every object stays active.
        m_TxGreen.alpha = 0.0f;
        m_TxOrange.alpha = 0.0f;
        m_ScrollTextGreen.GetComponent<UILabel>().alpha = 0;
        m_ScrollTextOrange.GetComponent<UILabel>().alpha = 0;
    }
}
