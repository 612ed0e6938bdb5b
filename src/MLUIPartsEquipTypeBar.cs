/*
 * Shows one divider row's equipment category text and its count in two labels.
 */
using UnityEngine;

/// <summary>
/// 防具・武器・アクセサリー・ペットなどの区切りバー
/// </summary>
public class MLUIPartsEquipTypeBar : MLMonoBehaviour {
	public UILabel m_tx_eqtype;
	public UILabel m_tx_num;

	public void SetParam ( string eqtype, int num ) {
		m_tx_eqtype.text = eqtype;
		m_tx_num.text = num.ToString();
	}
}
