/*
 * Drives the topic selection panel for one NPC through a SimpleStateMachine ticked from Update.
 * Before the panel shows, it sets the adventure window's panel alpha to 0, builds the topic list
 * from the NpcListData passed in m_ExData, and sets the window's name to that guest's name.
 * OnBackClick hands m_SelectList.m_ResExecTalk back to the NPC panel, which then builds its list
 * from it instead of sending a new get-talk request.
 */
using UnityEngine;

public class Panel_Talk_Select : ML_UIPanelBase
{

	SimpleStateMachine	m_StateMachine;

	public MLPanelManagerWithHF m_PanelManager;
	public UIModalManager m_ModalManager;
	public TalkSelectList m_SelectList;
	public AssetBundleUITexture m_CharaTexture;
	public AdvWindowController m_AdvWindowController;
	public MLAdvManager m_AdvManager;
	// =============================================

	readonly string	TEST_NPC_PATH = "Data/NGUI/Resouse/barNPC/";
	readonly string	TEST_NPC_FILE = "npc01";

	void Awake()
	{
		m_StateMachine = new SimpleStateMachine();
		m_StateMachine.Goto(_wait);

	}

	void Start()
	{

    }

	void Update()
	{
		m_StateMachine.Update();
    }

	void OnDestroy()
	{
    }

    // =============================================

	protected void _beforeShowPanel(bool i_bFirst)
	{
		m_AdvWindowController.GetComponent<UIPanel>().alpha = 0;

		TalkNpcList.NpcListData npcListData = null;

		if(m_ExData != null)
		{
			npcListData = m_ExData as TalkNpcList.NpcListData;
			// The list is given the adventure window controller along with the NPC data.
			m_SelectList.Initialize(npcListData, m_AdvWindowController);
		}

		if(null != m_AdvWindowController)
		{
			m_AdvWindowController.Initialize(null);
			m_AdvWindowController.SetName(npcListData.m_MstGuest.name);
		}
		_endRady();
		m_StateMachine.Goto(_wait);
	}

	/// <summary>
	/// Has the same effect as the shut step: it calls _endRady and returns the machine to _wait.
	/// </summary>
	protected void _charaLoadComp(bool i_bFirst)
	{
		_endRady();
		m_StateMachine.Goto(_wait);
	}

	public void AfterStartPanel()
	{
	}

	protected void _beforeShutPanel(bool i_bFirst)
	{
		_endRady();
		m_StateMachine.Goto(_wait);
	}

	public void AfterHide()
	{
	}

	public override void StartPanel()
	{
		m_StateMachine.Goto(_beforeShowPanel);
		base.StartPanel();
	}

	public override void ShutPanel()
	{
		m_StateMachine.Goto(_beforeShutPanel);
		base.ShutPanel();
	}

	public void OnBackClick()
	{
		ML_UIPanelBase destPanel = m_PanelManager.GetPanel((int)ConstValue.MAIN_PANEL.TALK_NPC);
		destPanel.m_ExData = m_SelectList.m_ResExecTalk;
		m_PanelManager.PanelChangeByIndex((int)ConstValue.MAIN_PANEL.TALK_NPC, false);
	}
}
