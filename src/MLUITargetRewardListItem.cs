/*
 * Shows a monster name with its win count; the count is blank at zero or less and otherwise gets a
 * counter suffix.
 */
using UnityEngine;

public class MLUITargetRewardListItem : MLMonoBehaviour
{
	public UILabel m_tx_name;
	public UILabel m_tx_num;

	[HideInInspector]
	public void SetMonster(string name, int win_count)
	{
		m_tx_name.text = name;
		if(win_count <= 0)
			m_tx_num.text = string.Empty;
		else
			m_tx_num.text = win_count.ToString() + "体";
	}
}
