/*
 * Fills one NPC row of the talk list with the guest's master name. The m_New sprite shows when a
 * user guest record exists; with no data, a placeholder name and a random m_New state are used.
 */
using UnityEngine;

public class MLUITalkNpcParts : MLUIListPartsBase
{
	public UIButton			m_Btn;
	public UILabel			m_TxNpcName;
	public UISprite			m_NpcIcon;
	public UISprite			m_New;

	void Start()
	{
	}

	public void Setting(TalkNpcList.NpcListData i_npcListData = null)
	{
		if(i_npcListData == null)
		{
			_testSetting();
			return;
		}

		m_TxNpcName.text = i_npcListData.m_MstGuest.name;

		if(i_npcListData.m_UserGuest != null)
		{
			m_New.enabled = true;
		}
		else
		{
			m_New.enabled = false;
		}
	}

	void _testSetting()
	{
		m_TxNpcName.text = "名前";
		int newValue = UnityEngine.Random.Range(0,2);
		if(newValue == 0)m_New.enabled = false;
		else m_New.enabled = true;
	}
}
