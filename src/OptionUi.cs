/*
 * Wraps OptionInnerUi in a menu panel. Showing the panel loads the settings into the inner UI
 * through Init, and Back saves them before returning to the menu top panel. The SimpleStateMachine
 * follows the same _wait, show and shut pattern as the other menu panels.
 */
using UnityEngine;

/// <summary>
/// Plain holder that groups a SoundData with a NoticeData.
/// </summary>
public class OptionData
{
    public SoundData soundData;
    public NoticeData noticeData;

}

/// <summary>
/// オプションUIクラス.
/// </summary>
public class OptionUi : ML_UIPanelBase
{
    public ML_PanelManager      m_PanelManager;

    public OptionInnerUi optionInnerUi;

    /// <summary>
    /// ステートマシン.
    /// </summary>
    protected SimpleStateMachine m_StateMachine;

    private void Awake()
    {
        if (m_StateMachine == null)
        {
            m_StateMachine = new SimpleStateMachine();
        }
        m_StateMachine.Goto(_wait);
    }

    private void Update()
    {
        if (m_StateMachine != null)
        {
            m_StateMachine.Update();
        }
    }

    /// <summary>
    /// 画面を表示する時に呼ばれます.
    /// </summary>
    [HideInInspector]
    public override void StartPanel()
    {
        m_StateMachine.Goto(_beforeShowPanel);

        base.StartPanel();
    }

    /// <summary>
    /// 画面を非表示にする時に呼ばれます.
    /// </summary>
    [HideInInspector]
    public override void ShutPanel()
    {
        m_StateMachine.Goto(_beforeShutPanel);

        base.ShutPanel();
    }

    protected void _beforeShowPanel(bool i_bFirst)
    {
        Init();
        _endRady();
        m_StateMachine.Goto(_wait);
    }

    protected void _beforeShutPanel(bool i_bFirst)
    {
        _endRady();
        m_StateMachine.Goto(_wait);
    }

    public void Init()
    {
        optionInnerUi.Init();
    }

    /// <summary>
    /// メニュー画面に戻るボタンが押されている.
    /// </summary>
    public void Back()
    {
        // Settings are written and sent here, before the panel switch, so the inner UI's edits are
        // saved on leaving through this button.
        optionInnerUi.Save();
        m_PanelManager.PanelChangeByIndex((int)MLMenuPanelManager.Panel_Kind.MenuTopUi, false);
    }
}
