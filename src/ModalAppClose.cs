/*
 * Quit confirmation: Yes quits the application, and No closes only this modal. Args takes no data
 * and returns the same instance.
 */
using UnityEngine;

public class ModalAppClose : UIModalPassingData
{
	public ModalAppClose Args()
	{
		return this;
	}
	//-----------------------------------------------.
	public void OnYesClick()
	{
		Application.Quit();
	}

	//-----------------------------------------------.
	public void OnNoClick()
	{
		GetComponent<UIModal>().Close();
	}
}
