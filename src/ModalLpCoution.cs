/*
 * Modal that waits until its passing data reports completion, then shows that data's message. Its
 * labo handler cancels nested interaction blocking and changes to LaboScene.
 */
using UnityEngine;
using System.Collections;

public class ModalLpCoution : WaitOpenUIModal
{
	private UIModalManager m_ModalManager;

	public UILabel m_TxMessage;

	public UIModalPassingDataForLpCoution m_PassingData;

	protected override IEnumerator Processing()
	{
		bool bWait = true;

		while (bWait)
		{
			if (m_PassingData.bComp)
				bWait = false;

			yield return null;
		}

		m_ModalManager = GameObject.Find("Modal Manager").GetComponent<UIModalManager>();

		m_TxMessage.text = m_PassingData.Message;
	}

	public void OnLaboClick()
	{
		InteractionBlocker.NestCancel();

		MLSceneManager.ChangeScene("LaboScene");
	}




}
