/*
 * Modal shown when stored items exceed capacity. It waits until the passing data holds an over
 * count other than -1 and writes that count into the message. Each button records sell, throw away
 * or extension and closes the modal. GetReturnValue reports the choice and gives Extension if none
 * was recorded.
 */
using UnityEngine;
using System.Collections;

public class ModalItemOver : WaitOpenUIModal
{
	public enum ItemOverResult
	{
		Sell,
		ThrowAway,
		Extension,
	}

	public UIModalPassingDataForlItemOver m_PassingData;
	public UILabel m_Message;

	private UIModalManager	m_ModalManager;

	private ItemOverResult m_Result = ItemOverResult.Extension;

	string m_Text = "{0}個オーバーしています。\n\n倉庫内のアイテムがいっぱいで\nワールドマップに進むことができません。\n\n倉庫を拡張するか、アイテムの売却、\nもしくは倉庫に行きアイテムを捨て、\n倉庫を空けてください。";

	protected override IEnumerator Processing()
	{
		bool Wait = true;

		while (Wait)
		{
			// -1 is the passing data's unset value, so any count given to Args ends the wait.
			if (m_PassingData.OverCount != -1)
				Wait = false;

			yield return null;
		}
		
		
		m_ModalManager = GameObject.Find("Modal Manager").GetComponent<UIModalManager>();

		// The count is zero-padded to four digits, so 7 shows as 0007.
		m_Message.text = string.Format(m_Text , string.Format("{0:0000}" , m_PassingData.OverCount));	
	}



	public ItemOverResult GetReturnValue()
	{
		return m_Result;
	}

	public void OnSellClick()
	{
		m_Result = ItemOverResult.Sell;

		GetComponent<UIModal>().Close();
	}

	public void OnDumpClick()
	{
		m_Result = ItemOverResult.ThrowAway;

		GetComponent<UIModal>().Close();
	}

	public void OnExtensionClick()
	{
		m_Result = ItemOverResult.Extension;

		GetComponent<UIModal>().Close();
	}

}
