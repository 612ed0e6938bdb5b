/*
 * Quantity picker for throwing away a stackable item. The count stays between 1 and the owned
 * amount. The plus button, the minus button and the slider keep the bar and the label in step, and
 * each change is copied to UIModalPassingDataForItemNum.ret.
 */
using System;
using UnityEngine;

public class ModalThrowNum : MLMonoBehaviour
{
	const int MIN_NUM = 1;
	
	public UISprite m_sp_icon;
	public UISprite m_sp_rarity;
	public UILabel m_tx_item_name;
	public UILabel m_tx_item_enhance;
	public UILabel m_tx_item_num;
	
	public UILabel m_tx_throw_num;
	public UISlider m_sl_bar;

	int m_max = 0;
	int m_num = 0;

	[HideInInspector]
	public void SetParam(UserItemParam item, int num)
	{
		m_max = num;
		m_num = m_max;

		m_sp_icon.spriteName = item.icon;

		if (item.rarity > 0) {
			m_sp_rarity.spriteName = AppUtility.GetRarityImageName(item.rarity);
			m_sp_rarity.enabled = true;
		} else {
			m_sp_rarity.enabled = false;
		}

		m_tx_item_name.text = item.name;
		m_tx_item_enhance.text = AppUtility.GetEnhanceNumText(item.enhance_num);
		m_tx_item_num.text = "所持数 " + m_max + "個";

		updateBar();
		updateText();
	}

	public void onClickAdd()
	{
		if (m_num < m_max) {
			++m_num;
		}
		updateBar();
		updateText();
	}
	public void onClickSub()
	{
		if (m_num > MIN_NUM) {
			--m_num;
		}
		updateBar();
		updateText();
	}
	public void onValue()
	{
		// Maps the slider's 0..1 onto 1..m_max with Math.Round, which rounds halves to even; for
		// example, m_max 5 and value 0.5 give 1 + 2 = 3.
		m_num =  MIN_NUM + (int)Math.Round(((m_max - MIN_NUM) * m_sl_bar.value));
		updateText();
	}
	private void updateBar()
	{
		// With one item or fewer, the slider stays at 0.
		m_sl_bar.value = (m_max > MIN_NUM) ? (float)(m_num - MIN_NUM) / (m_max - MIN_NUM) : 0f;
	}
	private void updateText()
	{
		m_tx_throw_num.text = m_num + "個";

		UIModalPassingDataForItemNum modalData = gameObject.GetComponent<UIModalPassingDataForItemNum>();
		if (modalData != null) {
			modalData.ret = m_num;
		}
	}
}
