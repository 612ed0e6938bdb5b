/*
 * Yes/no modal data. CloseOK and CloseCancel store true or false before closing, so bool callbacks
 * registered through Callback receive the user's choice.
 */
using UnityEngine;

public class UIModalPassingDataForGeneralConfirm : UIModalPassingData<bool>, UIModalGeneralPurpose.IFriend
{
	public UIModalPassingDataForGeneralConfirm Args(string value)
	{
		label.text = value;

		return this;
	}

	public void CloseOK()
	{
		returnValue = true;
		modal.Close();
	}

	public void CloseCancel()
	{
		returnValue = false;
		modal.Close();
	}

	public UILabel label;

	/// <summary>
	/// Translates the shared timing enum, and leaves callbackTiming unchanged for any other value.
	/// </summary>
	void UIModalGeneralPurpose.IFriend.SetCallback(UIModalCallbackTiming callbackOnCloseStarted)
	{

		if (callbackOnCloseStarted == UIModalCallbackTiming.OnCloseStarted)
		{
			callbackTiming = CallbackTiming.OnCloseStarted;
		}
		if (callbackOnCloseStarted == UIModalCallbackTiming.OnCloseFinished)
		{
			callbackTiming = CallbackTiming.OnCloseFinished;
		}
	}
}
