/*
 * Modal that waits, a frame at a time, until its passing data clears m_bWait. It then fills a
 * message template with the friend help count, hunter help count, points gained and current helper
 * point total.
 */
using UnityEngine;
using System.Collections;

public class ModalHelperLog : WaitOpenUIModal
{
	public UIModalPassingDataForHelperLog m_PassingData;
	public UILabel m_TxMessage;
	
	private UIModalManager m_ModalManager;

	private string m_DispText = "{0}人の戦友と\n{1}人のハンターの助っ人をしました！\n助っ人の履歴はサロンより確認出来ます。\n\n助っ人の報酬としてサロンより\nヘルパーポイント　{2}　をゲット！\n\n現在ヘルパーポイントは　{3}　です。";

	/// <summary>
	/// Members follow the template's placeholder order, {0} to {3}.
	/// </summary>
	public enum DispData
	{
		Friend_Number,
		Hunter_Number,
		Get_HelperPoint,
		Total_HelperPoint
	}

	protected override IEnumerator Processing()
	{
		var wait = true;

		while (wait)
		{
			if (!m_PassingData.m_bWait)
				wait = false;

			yield return null;
		}


		

		m_ModalManager = GameObject.Find("Modal Manager").GetComponent<UIModalManager>();
		m_TxMessage.text = string.Format(m_DispText, m_PassingData.m_FriendHelpNum,m_PassingData.m_HunterHelpNum, m_PassingData.m_GetHunterPoint,m_PassingData.m_Hpt);

	}
}
