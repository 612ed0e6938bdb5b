/*
 * Base for components that sit beside a UIModal and report back to the opener. Callback registers
 * a one-time action on either the close-started or the close-finished event of the modal, as
 * chosen by callbackTiming. The generic form passes Return(), which is evaluated when the event
 * fires, so a value set before Close reaches the callback.
 */
using UniLinq;
using UnityEngine;

[RequireComponent(typeof(UIModal))]
public abstract class UIModalPassingData : MonoBehaviour
{
	UIModal _modal;

	public UIModal modal
	{
		// Looks up the UIModal on first use and caches it.
		get { return _modal = (_modal == null) ? gameObject.GetComponent<UIModal>() : _modal; }
	}

	[SerializeField]
	protected CallbackTiming callbackTiming = CallbackTiming.OnCloseStarted;

	protected enum CallbackTiming : int
	{
		OnCloseFinished = 0,
		OnCloseStarted = 1,
	}

	public UIModalPassingData Callback(System.Action action)
	{
		UIModal modal = gameObject.GetComponent<UIModal>();
		if (callbackTiming == CallbackTiming.OnCloseFinished)
		{
			modal.onCloseFinished.AddOnce(() =>
			{
				System.Action localAction = action;
				localAction();
			});
		}

		if (callbackTiming == CallbackTiming.OnCloseStarted)
		{
			modal.onCloseStarted.AddOnce(() =>
			{
				System.Action localAction = action;
				localAction();
			});
		}

		return this;
	}
	
}

public abstract class UIModalPassingData<T> : UIModalPassingData
{
	protected T returnValue = default(T);

	public UIModalPassingData<T> Callback(System.Action<T> action)
	{
		// A null action registers nothing.
		if (action == null)
		{
			return this;
		}

		UIModal modal = gameObject.GetComponent<UIModal>();
		if (callbackTiming == CallbackTiming.OnCloseFinished)
		{
			modal.onCloseFinished.AddOnce(() =>
			{
				System.Action<T> localAction = action;
				// Return() is read when the close event fires, not when Callback is called.
				localAction(Return());
			});
		}

		if (callbackTiming == CallbackTiming.OnCloseStarted)
		{
			modal.onCloseStarted.AddOnce(() =>
			{
				System.Action<T> localAction = action;
				localAction(Return());
			});
		}

		return this;
	}



	public virtual T Return()
	{
		return returnValue;
	}
}
