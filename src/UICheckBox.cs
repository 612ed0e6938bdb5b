/*
 * Toggles a bool on each button click and enables the object's UISprite only while that bool is
 * true. Awake starts it false, and Initialize sets a given value.
 */
using UnityEngine;

public class UICheckBox : MonoBehaviour
{
	public bool m_bFlag { get; private set; }

	void Awake()
	{
		m_bFlag = false;
		_setActive();
	}

	[HideInInspector]
	public void Initialize(bool i_bool)
	{
		m_bFlag = i_bool;
		_setActive();
	}

	private void Update() {
	}

	public void OnBtnClick()
	{
		if (true == m_bFlag)
		{
			m_bFlag = false;
		}
		else
		{
			m_bFlag = true;
		}
		
		_setActive();
	}

	private void _setActive()
	{
		if (true == m_bFlag)
		{
			GetComponent<UISprite>().enabled = true;
		}
		else
		{
			GetComponent<UISprite>().enabled = false;
		}
	}
}
