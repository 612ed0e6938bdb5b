/*
 * Passes the over count to ModalItemOver, with -1 meaning not yet set, and Return reads back the
 * action the modal recorded.
 */
using UnityEngine;

public class UIModalPassingDataForlItemOver : UIModalPassingData<ModalItemOver.ItemOverResult>
{
	public ModalItemOver m_ItemOver;

	private int m_OverCount = -1;

	public int OverCount
	{
		get { return m_OverCount; }
	}

	/// <summary>
	/// Called with no argument, this stores 0, which still ends the modal's wait.
	/// </summary>
	public UIModalPassingDataForlItemOver Args(int i_OverCount = 0)
	{
		m_OverCount = i_OverCount;
		return this;
	}

	public override ModalItemOver.ItemOverResult Return()
	{
		return m_ItemOver.GetReturnValue();
	}
}
