/*
 * Drives the shortcut tray's open and close animations, coordinating the toggle buttons, the
 * ShortCutList, the blocker panel and an MLTweenPlayer. m_bAction gates the click handlers: it is
 * cleared when an animation starts and set again in the tween's completion callback, so clicks
 * during an animation are ignored. Opening enables the list's buttons only after the tween ends,
 * while closing disables them first and hides the blocker after the reverse tween.
 */
using UnityEngine;

/// <summary>
/// ショートカットトレイを管理するクラス
/// </summary>
public class MLShortCutTrayManager : MonoBehaviour
{
    #region メンバ変数
    public MLShortCutBlocker m_Blocker;
    public ShortCutList m_ShortCutList;
    public MLTweenPlayer m_ShortCutTween;
    public UIButton m_LeftBtn;
    public UIButton m_RightBtn;

    private bool m_bInitialize = false;
    private bool m_bAction = false;
    #endregion

    #region メソッド
    /// <summary>
    /// Builds the list items, scrolls the list back to its start and hides the blocker. i_Enable
    /// decides whether open and close clicks are accepted.
    /// </summary>
    public void Initilaize(bool i_Enable = true)
    {
        if (this.m_bInitialize) { return; }
        this.m_ShortCutList.Initialize();

        this.m_ShortCutList.ResetPosition();
        this.m_Blocker.Hide();
        this.m_bAction = i_Enable;
    }

    public void EnableAction() 
    {
        this.m_bAction = true;
    }
    public void DisableAction() 
    {
        this.m_bAction = false;
    }

    /// <summary>
    /// ショートカット開始
    /// </summary>
    private void _start() 
    {
        // The right toggle is forced on and disabled so it cannot change while the tray opens. The
        // completion callback turns it off and re-enables it.
        m_RightBtn.GetComponent<UIToggle>().value = true;
        m_RightBtn.GetComponent<UIToggle>().enabled = false;

        this.m_ShortCutList.ScrollEnable(false);
        m_Blocker.Show();
        this.m_ShortCutTween.PlayForward(()=> 
        {
            this.m_ShortCutList.ScrollEnable(true);
            this.m_ShortCutList.ScrollBtnAction(true);
            this.m_RightBtn.GetComponent<UIToggle>().value = false;
            this.m_RightBtn.GetComponent<UIToggle>().enabled = true;
            this.m_bAction = true;
        });
        this.m_bAction = false;
    }

    /// <summary>
    /// ショートカット終了
    /// </summary>
    private void _end() 
    {
        m_LeftBtn.GetComponent<UIToggle>().value = true;
        m_LeftBtn.GetComponent<UIToggle>().enabled = false;

        this.m_ShortCutList.ScrollEnable(false);
        // List buttons are disabled before the reverse tween so that no shortcut can fire while
        // the tray closes.
        this.m_ShortCutList.ScrollBtnAction(false);
        this.m_ShortCutTween.PlayReverse(() =>
        {
            this.m_ShortCutList.ScrollEnable(true);
            this.m_ShortCutList.ResetPosition();
            this.m_Blocker.Hide();
            m_LeftBtn.GetComponent<UIToggle>().value = false;
            m_RightBtn.GetComponent<UIToggle>().value = false;
            m_LeftBtn.GetComponent<UIToggle>().value = false;
            m_LeftBtn.GetComponent<UIToggle>().enabled = true;
            this.m_bAction = true;
        });
        this.m_bAction = false;
    }
    #region イベントメソッド

    /// <summary>
    /// ショートカット開始イベント
    /// </summary>
    public void OnStartCkick() { if (false == this.m_bAction){ return; } AudioManager.PlaySE("se_047");this._start(); }
    
    /// <summary>
    /// ショートカット終了イベント
    /// </summary>
    public void OnEndClick() { if (false == this.m_bAction) { return; } AudioManager.PlaySE("se_048");this._end(); }

    /// <summary>
    /// 位置をリセットする
    /// </summary>
    public void ResetPosition() { this.m_ShortCutList.ResetPosition(); }

    #endregion

    #endregion
}
