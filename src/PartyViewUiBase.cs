using UnityEngine;

/// <summary>
/// Common panel fields for the party and equipment screens.
/// </summary>
public class PartyViewUiBase : ML_UIPanelBase
{
    public ML_PanelManager m_PanelManager;
    public UIModalManager myModal;
    public UIToggle dummyToggle;
    protected bool dungionNowFlg;
    protected SimpleStateMachine m_StateMachine = null;
}
