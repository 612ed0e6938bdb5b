/*
 * Extensions that add NGUI event delegates to a list from plain callbacks. AddOnce wraps the
 * callback so that on its first call it removes itself from the list and then runs the action.
 */
using UnityEngine;

namespace UniLinq
{
internal static class NGUIExtensions
{
	public static void Add(this System.Collections.Generic.List<NGUIEventDelegate> list, NGUIEventDelegate.Callback action) {
		list.Add(new NGUIEventDelegate(action));
	}

	public static void AddOnce(this System.Collections.Generic.List<NGUIEventDelegate> list, NGUIEventDelegate.Callback action) {
		NGUIEventDelegate callback = null;
		// callback is declared before the lambda so the lambda can remove that same delegate from
		// the list.
		callback = new NGUIEventDelegate(() => {
			list.Remove(callback);
			action();
		});
		
		list.Add(callback);
	}
}
}
