/*
 * Enables the search button on this GameObject only while the linked input's label has non-empty
 * text, rechecking every frame. It does nothing until both the button and the input are set.
 */
using UnityEngine;

/// <summary>
/// 戦友検索ボタン処理を行うスクリプト
/// </summary>
public class UIComradeSearchBtn : MonoBehaviour
{
	#region 追加プロパティ
	//! 入力パネル
	public UIInput m_TxInput;
	#endregion

	#region プロパティ
	//! 検索ボタン
	private UIButton m_BtnSearch;
	#endregion

	void Awake()
	{
		if(null == m_BtnSearch)
		{
			m_BtnSearch = GetComponent<UIButton>();
		}
	}

	void Update()
	{
		if(null == m_BtnSearch) return;
		if(null == m_TxInput) return;

		// 文字が入っていない状態なら使用不能
		if(string.Empty != m_TxInput.label.text) m_BtnSearch.isEnabled = true;
		else m_BtnSearch.isEnabled = false;
	
	}
	
}
