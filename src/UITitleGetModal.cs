/*
 * Modal that ignores its argument, closes on the cancel button and always returns true.
 */
using UnityEngine;

/// <summary>
/// 称号取得Modal.
/// </summary>
public class UITitleGetModal : UIModalPassingData<bool>
{
	public UIModal myModal;

	public UITitleGetModal Args(bool value)
	{
		return this;
	}


	public override bool Return()
	{
		return true;
	}


	public void OnClickCancel()
	{
		myModal.Close();
	}
}
