/*
 * Fills a yes/no continue dialog with the defeat rate, a difficulty phrase, the continue cost and
 * the player's current metal total. Either close button stores the choice in returnValue and then
 * closes the modal.
 */
using UnityEngine;

public class BattleModalContinue : UIModalPassingData<bool>
{
	public UILabel m_tx_per;
	public UILabel m_tx_difficulty;
	public UILabel m_tx_msg_1;
	public UILabel m_tx_msg_2;
	public UILabel m_tx_mt;

	public enum DIFFICULTY
	{
		VERY_HARD = 0,
		HARD = 1,
		NORMAL = 2,
	}

	public BattleModalContinue Args(int kill_per, DIFFICULTY difficulty, int mt)
	{
		// Indexed by the enum's integer value, so the order must match DIFFICULTY: VERY_HARD 0
		// picks the hard text, HARD 1 the delicate text and NORMAL 2 the even text.
		StringTableKeys.KEY[] keys = new StringTableKeys.KEY[]
		{ StringTableKeys.KEY.continue_modal_information_power_difference_hard
		, StringTableKeys.KEY.continue_modal_information_power_difference_delicate
		, StringTableKeys.KEY.continue_modal_information_power_difference_even };

		m_tx_per.text = string.Format(TextGet.GetText(StringTableKeys.KEY.continue_modal_information_defeat_rate), kill_per);
		m_tx_difficulty.text = TextGet.GetText(keys[(int)difficulty]);
		m_tx_msg_1.text = string.Format(TextGet.GetText(StringTableKeys.KEY.continue_modal_information_body_a), mt);
		m_tx_msg_2.text = TextGet.GetText(StringTableKeys.KEY.continue_modal_information_body_b);

		int metal = Global.param.user.user_param.mt_all;
		m_tx_mt.text = metal.ToString();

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
