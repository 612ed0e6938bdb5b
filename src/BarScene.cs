/*
 * Drives the bar scene through a chain of states run by a SimpleStateMachine that is advanced once
 * per _update. It waits until user parameters exist and then starts the scene's background music.
 * It asks the panel manager to show the boot panel together with the header and footer, and polls
 * until all three report their order complete. It then moves through _sceneinitWait and
 * _sceneBegin to the idle _sceneUpdate.
 */
using UnityEngine;
using System.Collections.Generic;

public class BarScene : MLSceneBase
{
    /// <summary>
    /// Each value is cast to int and passed to PanelChangeByIndex by the bar panels, so it selects
    /// the panel at that index in the panel manager.
    /// </summary>
    public enum Panel_Kind
    {
        BarTop = 0,
        Odaijin,
        Drink,
        Talk,
        talk_Select,
        SellNeta,
    }

    public MLPanelManagerWithHF     m_PanelManger;
    

    #region MEMBER
    SimpleStateMachine          m_StateMachine;
    #endregion  // MEMBER

    #region UNITY_CALLBACK
    protected override void _awake() {}

    protected override void _start()
    {
        m_StateMachine = new SimpleStateMachine();
        m_StateMachine.Goto(_debugWaitInit);
    }

    protected override void _update(float i_DeltaTime)
    {
        m_StateMachine.Update();
    }

    protected override void _destroy() { }

    protected override void _post_render() { }

    #endregion  // UNITY_CALLBACK

    #region STATE
    void _debugWaitInit(bool i_IsFirst)
    {
        // Goto does not leave this method, so when the debug flag is off the loading display and
        // parameter check below still run in this call.
        if (!Global.isMetalDebug)
        {
            m_StateMachine.Goto(_sceneInit);
        }

        MLLoading.Show(false);
        // Returns while user parameters are missing, so this state runs again on later updates,
        // with the loading display shown, until they arrive.
        if (Global.param == null || Global.param.user == null || Global.param.user.user_param == null)
        {
            return;
        }

        MLLoading.Hide(false);
        AudioManager.PlayMusic("bgm_012", string.Empty);

        m_StateMachine.Goto(_sceneInit);
    }

    void _sceneInit(bool i_IsFirst)
    {
        if (i_IsFirst)
        {
            m_PanelManger.SetFotterSceneState(Panel_Footer.SCENE.ControlRoom);
            
            var quick = new List<ML_UIPanelBase>();
            quick.Add(m_PanelManger.m_Header);
            quick.Add(m_PanelManger.m_Footer);
            m_PanelManger.ShowQuickPanels(m_PanelManger.m_BootNumber, quick);
        }
        else {
            // 最上段のパネルが揃うまで待つ
            if (m_PanelManger.IsOderCompByIndex(m_PanelManger.m_BootNumber) &&
                m_PanelManger.IsHeaderOderComp() &&
                m_PanelManger.IsFooterOderComp()) {
                m_StateMachine.Goto(_sceneinitWait);
            }
        }
    }

    void _sceneinitWait(bool i_IsFirst)
    {
        m_StateMachine.Goto(_sceneBegin);
    }

    void _sceneBegin(bool i_IsFirst)
    {
        m_StateMachine.Goto(_sceneUpdate);
    }

    void _sceneUpdate(bool i_IsFirst)
    {}

    void _sceneEndBefore(bool i_IsFirst)
    {
    }

    void _sceneChange(bool i_IsFirst) {}
   
    #endregion  // STATE

}
