/*
 * Shared base for party panels, giving each subclass the panel manager used for navigation, the
 * modal manager, a dummy toggle that subclasses switch on, a dungeon flag and an optional state
 * machine.
 */
using UnityEngine;

public class PartyViewUiBase : ML_UIPanelBase
{
    /// <summary>Character list panels (MLPartyPanelManager.Panel_Kind).</summary>
    public enum EMListPanelIndex
    {
        LISTPANEL_AVATAR_TOP = (int)MLPartyPanelManager.Panel_Kind.CharacterListView,
        LISTPANEL_AVATAR_STATUS = (int)MLPartyPanelManager.Panel_Kind.AvatarStatusViewUi,
        LISTPANEL_AVATAR_DELETE = (int)MLPartyPanelManager.Panel_Kind.CharacterDalete,
        LISTPANEL_AVATAR_ASSEMBLE_CLASS = (int)MLPartyPanelManager.Panel_Kind.AvatarMake,
        LISTPANEL_AVATAR_ASSEMBLE_FIGURE_CHOICE = (int)MLPartyPanelManager.Panel_Kind.AnimalMake,
    }

    public ML_PanelManager m_PanelManager;
    public UIModalManager myModal;
    public UIToggle dummyToggle;
    protected bool dungionNowFlg;
    /// <summary>
    /// Left null here; a subclass that drives states creates it itself.
    /// </summary>
    protected SimpleStateMachine m_StateMachine = null;
}
