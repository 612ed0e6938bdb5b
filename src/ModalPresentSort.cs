/*
 * Sort picker modal. Once the passing data is complete, each button is disabled, enabled and
 * unchecked, or enabled and checked, according to its flag 0, 1 or 2. GetReturnValue reports the
 * index of the last checked toggle, or -1 when the modal was closed through the close button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UniLinq;

public class ModalPresentSort : WaitOpenUIModal
{
	public List<UIButton>	m_SortBtn = new List<UIButton>();

	public UIModalPassingDataForPresentSort m_PassingData;
	private UIModalManager	m_ModalManager;

	private bool			m_bEnable = true;

	protected override IEnumerator Processing()
	{
		bool wait = true;


		while (wait)
		{
			if (m_PassingData.m_bArgsComp)
				wait = false;

			yield return null;
		}

		m_bEnable = true;
		// The manager is taken from this modal's own object, not found by name.
		m_ModalManager = gameObject.GetComponent<UIModalManager>();

		// m_BtnFlags needs an entry for every button index; a flag outside 0 to 2 leaves its
		// button unchanged.
		m_SortBtn.Do((btn, index) =>
		{
			//0=不活性
			//1=活性解除
			//2=活性
			if (m_PassingData.m_BtnFlags[index] == 0)
			{
				btn.isEnabled = false;
			}
			else if (m_PassingData.m_BtnFlags[index] == 1)
			{
				btn.isEnabled = true;
				btn.GetComponent<UIToggle>().value = false;
			}
			else if (m_PassingData.m_BtnFlags[index] == 2)
			{
				btn.isEnabled = true;
				btn.GetComponent<UIToggle>().value = true;
			}
		});
	}

	public int GetReturnValue()
	{
		// With no toggle checked the result stays 0, the same as choosing the first button.
		// Toggles off, on, on give 2.
		int result = 0;

		m_SortBtn.Do((btn, index) =>
		{
			if (btn.GetComponent<UIToggle>().value)
			{
				result = index;
			}
		});

		if (m_bEnable == false)
		{
			result = -1;
		}

		return result;
	}

	public void OnSortClick()
	{
		m_bEnable = true;
		GetComponent<UIModal>().Close();
	}

	public void OnCloseClick()
	{
		m_bEnable = false;
		GetComponent<UIModal>().Close();
	}
}
