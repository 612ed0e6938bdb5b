/*
 * Fills one topic row of the talk selection list and wires its button. SetDelegate stores this
 * row's m_ListId as the delegate's first parameter, nulls the existing click entries and appends
 * the delegate.
 */
using UnityEngine;
using UniLinq;

public class MLUITalkSelectParts : MLUIListPartsBase
{
	public UIButton			m_Btn;
	public UILabel			m_TxTopicName;
	public UISprite			m_New;

	void Start()
	{
	}

	public void Setting(TalkSelectList.TalkListData i_TalkListData = null)
	{
		if(i_TalkListData == null)
		{
			TestSetting();
			return;
		}

		m_TxTopicName.text = i_TalkListData.m_MstTalk.title;

		// Unlike the NPC row, the m_New sprite here shows when the user talk record is absent. A
		// null argument falls back to a placeholder title with a random m_New state.
		if(i_TalkListData.m_UserTalk == null)
		{
			m_New.enabled = true;
		}
		else
		{
			m_New.enabled = false;
		}
	}

	void TestSetting()
	{
		m_TxTopicName.text = "話題のタイトルが入ります";
		int newValue = UnityEngine.Random.Range(0,2);
		if(newValue == 0)m_New.enabled = false;
		else m_New.enabled = true;
	}

public	void SetDelegate(NGUIEventDelegate i_NguiDelegate)
	{
		NGUIEventDelegate.Parameter para = new NGUIEventDelegate.Parameter((object)m_ListId);
		i_NguiDelegate.parameters[0] = para;

		m_Btn.onClick.Do((act,index)=>{
			m_Btn.onClick[index]=null;
		});

		m_Btn.onClick.Add(i_NguiDelegate);
	}
}
