/*
 * Shows or hides this object's UISprite according to the number in m_Label, and sets the sprite's
 * width from m_SizeList by the number's digit count. m_bufStr caches the last handled text, so
 * parsing runs again only when the label changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class MLUINumberMat : MonoBehaviour {

	public UILabel m_Label;
	public List<int> m_SizeList = new List<int>();

	private int m_Number = 0;

	private int m_Digits = 0;

	private string m_bufStr = string.Empty;

	private void Start() {
		if (null == m_Label) {
			return;
		}
		if (string.Empty == m_Label.text) {
			return;
		}
		_updateData();
	}

	private void Update() {
		if (null == m_Label) {
			return;
		}

		if (string.Empty == m_Label.text || "0" == m_Label.text) {
			m_Label.text = string.Empty;
			m_bufStr = string.Empty;
			if (0 < GetComponent<UISprite>().alpha) {
				GetComponent<UISprite>().alpha = 0f;
			}
			return;
		}

		if (m_bufStr != m_Label.text) {
			_updateData();
		}
	}

	private void _updateData() {
		m_bufStr = m_Label.text;
		m_Digits = m_Label.text.Length;
		m_Number = int.Parse(m_Label.text);
		if (0 >= m_Number) {
			m_Label.text = string.Empty;
			GetComponent<UISprite>().alpha = 0f;
		} else {
			UISprite sp = GetComponent<UISprite>();
			sp.alpha = 1f;
			// Width is set only when the list has an entry for this digit count: "123" uses
			// m_SizeList[2].
			if (m_SizeList.Count >= m_Digits) {
				int index = m_Digits - 1;
				sp.width = m_SizeList[index];
			}
		}
	}
}
