/*
 * Finds NGUI objects by an id written in parentheses inside GameObject names, and fills a UIGrid
 * with copies of a prefab. Both searches are depth-first: each checks a transform before its
 * children, in child index order, and returns the first hit or null.
 */
using System.Text.RegularExpressions;
using UniLinq;
using UnityEngine;

public static class ML_NguiUtility
{
	public static GameObject FindObjectById(Transform t, string id)
	{
		if (GetIdName(t.name) == id)
		{
			return t.gameObject;
		}
		for (int i = 0; i < t.childCount; i++)
		{
			GameObject gameObject = FindObjectById(t.GetChild(i), id);
			if (gameObject != null)
			{
				return gameObject;
			}
		}
		return null;
	}

	public static T FindChildById<T>(Transform t, string id) where T : Component
	{
		if (GetIdName(t.name) == id)
		{
			// If the matching node lacks a T, this returns null, and the caller's loop goes on to
			// later siblings, so a deeper match that has a T can still be found.
			return t.GetComponent<T>();
		}
		for (int i = 0; i < t.childCount; i++)
		{
			T val = FindChildById<T>(t.GetChild(i), id);
			if ((UnityEngine.Object)val != (UnityEngine.Object)null)
			{
				return val;
			}
		}
		return default(T);
	}

	public static string GetIdName(string str)
	{
		// The greedy ".+" spans from the first "(" to the last ")", so "A(b)(c)" yields "b)(c".
		Match match = Regex.Match(str, "\\((.+)\\)");
		if (!match.Success)
		{
			return string.Empty;
		}
		return match.Groups[1].Value;
	}

	public static GameObject[] CreateScrollItem(UIGrid parent, GameObject prefab, int count)
	{
		if (parent == null)
		{
			return null;
		}
		if (prefab == null)
		{
			return null;
		}
		GameObject[] result = (from e in Enumerable.Range(0, count)
			select NGUITools.AddChild(parent.gameObject, prefab)).ToArray();
		// The grid is repositioned before the scroll view resets, so the reset sees the laid-out
		// children. A count of 0 just returns an empty array.
		parent.Reposition();
		UIScrollView component = parent.transform.parent.GetComponent<UIScrollView>();
		if (component != null)
		{
			component.ResetPosition();
		}
		return result;
	}
}
