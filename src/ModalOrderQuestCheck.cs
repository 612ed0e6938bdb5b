/*
 * Asks the player to confirm ordering a quest: Args fills a localized prompt, the quest name in
 * brackets and a localized warning, and CloseOk yields true and CloseCancel yields false before
 * each closes the modal.
 */
using UnityEngine;

public class ModalOrderQuestCheck : UIModalPassingData<bool>
{
	public UILabel m_tx_msg;
	public UILabel m_tx_quest;
	public UILabel m_tx_warning;
	
	public ModalOrderQuestCheck Args(NR_parts_user_quest user_quest)
	{
		m_tx_msg.text = TextGet.GetText(StringTableKeys.KEY.office_quest_modal_tutorial_confirm);
		NR_parts_mst_quest mst_quest = user_quest.master_data;
		m_tx_quest.text = "「" + mst_quest.name + "」";
		m_tx_warning.text = TextGet.GetText(StringTableKeys.KEY.office_quest_modal_tutorial_info);
		return this;
	}

	public void CloseOk()
	{
		returnValue = true;
		modal.Close();
	}

	public void CloseCancel()
	{
		returnValue = false;
		modal.Close();
	}
}
