/*
 * Preselects one filter toggle, and on Close returns the index of the first toggle that is on; sel
 * must be a valid index into the toggle array.
 */
using UnityEngine;

public class ModalMonsterFilter : UIModalPassingData<int>
{
	public UIToggle[] m_tg_filter;

	public ModalMonsterFilter Args(int sel)
	{
		m_tg_filter[sel].value = true;
		return this;
	}

	public void Close()
	{
		for(int i = 0; i < m_tg_filter.Length; i++)
		{
			if(m_tg_filter[i].value)
			{
				returnValue = i;
				break;
			}
		}

		modal.Close();
	}
}
