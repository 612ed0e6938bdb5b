/*
 * Passing data for the name input modal: Args takes no data, and Return reports that modal's
 * Result.
 */
using UnityEngine;



public class UIModalPassingDataForNameInput : UIModalPassingData<bool>
{
	public ModalNameInput m_ModalNameInput; //!< 名前入力

	public UIModalPassingDataForNameInput Args()
	{
		return this;
	}

	public override bool Return()
	{
		return m_ModalNameInput.Result;
	}

}
