/*
 * Drives the NPC selection panel through a SimpleStateMachine ticked from Update. StartPanel and
 * ShutPanel move it to their preparation step, which calls _endRady and returns to _wait. Before
 * the panel shows, the NPC list is built from a talk result passed in m_ExData, or else from a
 * fresh get-talk request. OnTalkClick hands the selected NPC to the TALK_SELECT panel through its
 * m_ExData.
 */
using UnityEngine;

public class Panel_Talk_Npc : ML_UIPanelBase
{
	NReq_talk_get_talk m_ReqGetTalk;
	NReq_talk_get_talk.ResponseData m_ResGetTalk;

	SimpleStateMachine	m_StateMachine;

	public MLPanelManagerWithHF m_PanelManager;
	public UIModalManager m_ModalManager;
	public TalkNpcList m_NpcList;
	public MLUIBtnLimitAction m_LimitBtn;

	public UILabel m_TxPlayerGold;

	// =============================================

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
		NReq_talk_exec_talk.ResponseData resPostTalk = null;

		if(Global.param.master == null)	//TEST
		{
			m_NpcList.Initialize(resPostTalk);
			m_TxPlayerGold.text = "88888888G";
			_endRady();
			m_StateMachine.Goto(_wait);
		}

		// m_ExData is read once and cleared, so a later opening sends a new get-talk request
		// unless a new result is passed.
		if(m_ExData != null)
		{
			resPostTalk = m_ExData as NReq_talk_exec_talk.ResponseData;
			m_ExData = null;
		}

		if(resPostTalk != null)
		{
			m_NpcList.Initialize(resPostTalk);
			AppUtility.SetGoldToLabel(m_TxPlayerGold);
			_endRady();
		}
		else
		{
			m_ReqGetTalk = new NReq_talk_get_talk();
			m_ReqGetTalk.start((res) => {
				// On an error response the callback returns without filling the list or calling
				// _endRady.
				if(ErrorCheck.ResponceErrorCheck(res.header))
				{
					return;
				}

				m_ResGetTalk = res;
				m_NpcList.Initialize(m_ResGetTalk);
				AppUtility.SetGoldToLabel(m_TxPlayerGold);
				_endRady();
			});
		}
		m_StateMachine.Goto(_wait);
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
		m_PanelManager.PanelChangeByIndex((int)ConstValue.MAIN_PANEL.VIEW, false);
		m_PanelManager.ShowHeader();
		m_PanelManager.ShowFooter();
	}

	public void OnTalkClick()
	{
		var npcList = m_NpcList.GetSelectedNpcListData();
		if(npcList == null)return;

		ML_UIPanelBase destPanel = m_PanelManager.GetPanel((int)ConstValue.MAIN_PANEL.TALK_SELECT);

		// m_ExData must be set before the panel change, so the destination's _beforeShowPanel can
		// read it.
		destPanel.m_ExData = npcList;
		m_PanelManager.PanelChangeByIndex((int)ConstValue.MAIN_PANEL.TALK_SELECT, false);
	}
}
