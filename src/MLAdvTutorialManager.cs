/*
 * Tutorial talk with two fixed character sprites. SendLines looks up the line by serif id, picks
 * the sprite from the speaker name, plays voice only when a voice file name is present, and sets a
 * global click callback that force-ends the line. Initialize shows the last chosen character
 * again, which is OPERATOER until SetChara is called.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MLAdvTutorialManager : MonoBehaviour
{
	[SerializeField]
	public UISprite m_SpOperator;
	[SerializeField]
	public UISprite m_SpOfficer;
	[SerializeField]
	public AdvWindowController m_AdvWindowController;
	
	AdvLinesParser m_AdvLinesParser;
	List<AdvLinesParser> m_AdvLinesParserList;
	LinesSelecter m_LinesSelecter;
	SimpleStateMachine m_StateMachine = new SimpleStateMachine();
	
	Action m_SendLineEndCB;
	Chara m_SelectChara;
	AdvLinesData m_AdvLinesData;

	public UILabel m_TxMessage;

	void _wait(bool i_bFirst) //待機
	{
	}

	void Awake()
	{
		// Empties the label text on Awake, before any line is sent.
		if(null != m_TxMessage)
		{
			m_TxMessage.text = string.Empty;
		}
	}

	void Start()	//	以降処理  =============
	{
		m_StateMachine.Goto(_wait);
	}

	void Update()	//　毎フレーム
	{
		m_StateMachine.Update();
	}
	
	public void Initialize()
	{
		m_StateMachine.Goto(_wait);
		
		SetChara(m_SelectChara);
		m_AdvWindowController.Initialize(null);
	}
	
	public void SetChara(Chara i_Chara)
	{
		m_SelectChara = i_Chara;
		// The chosen sprite gets alpha 1 and the other alpha 0.
		if(m_SelectChara == Chara.OPERATOER)
		{
			m_SpOperator.alpha = 1.0f;
			m_SpOfficer.alpha = 0.0f;
		}
		else if(m_SelectChara == Chara.OFFICER)
		{
			m_SpOperator.alpha = 0.0f;
			m_SpOfficer.alpha = 1.0f;
		}
	}
	
	public void SendLines(string i_SerifId, Action i_EndCallBack = null)
	{
		m_AdvLinesData = new AdvLinesData(i_SerifId);
		SetChara(_charaSetting(m_AdvLinesData.LinesSelecter.MstSerif.name));
		
		bool playVoice = (( string.Empty != m_AdvLinesData.VoiceFileName ) ? true : false);
		m_AdvWindowController.SetTalk(m_AdvLinesData, i_EndCallBack, playVoice, false);
		
		// Replaces any click callback already set on the shared UI root.
		StaticUIRoot.instance.ClickCallBack = () => {
			
			m_AdvWindowController.ClickForceEnd();
		};
	}
	
	Chara _charaSetting(string i_CharaName)
	{
		// Speaker names other than the two listed fall back to the operator.
		Chara chara = Chara.OPERATOER;
		switch(i_CharaName)
		{
		case "船長":
			chara = Chara.OFFICER;
			break;
			
		case "オペレーター":
			chara = Chara.OPERATOER;
			break;
			
		default:
			break;
		}
		
		return chara;
	}
	
	
	public enum Chara
	{
		OPERATOER,
		OFFICER
	}
}
