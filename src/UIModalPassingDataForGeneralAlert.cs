/*
 * Alert modal data. Args writes the body text and an optional header, and SetCallback maps the
 * shared timing enum onto callbackTiming.
 */
using UnityEngine;
public class UIModalPassingDataForGeneralAlert : UIModalPassingData, UIModalGeneralPurpose.IFriend
{
	public UIModalPassingDataForGeneralAlert Args(string value,string valueHeader=null)
	{
		label.text = value;
		if (valueHeader != null) {
			// A header given without a header label raises the assert, and the header is then
			// skipped.
			AppUtility.Assert(labelHeader != null, "ヘッダーテキストの参照がありません。", ExceptionManager.ExceptionType.PROGRAM);
			if (labelHeader != null) {
				labelHeader.text = valueHeader;
			}
		}
		return this;
	}
	
	public UILabel label;
	public UILabel labelHeader;

	void UIModalGeneralPurpose.IFriend.SetCallback(UIModalCallbackTiming callbackOnCloseStarted)
	{

		if (callbackOnCloseStarted == UIModalCallbackTiming.OnCloseStarted)
		{
			callbackTiming = CallbackTiming.OnCloseStarted;
		}
		// Any other timing value leaves callbackTiming unchanged.
		if (callbackOnCloseStarted == UIModalCallbackTiming.OnCloseFinished)
		{
			callbackTiming = CallbackTiming.OnCloseFinished;
		}
	}
}
