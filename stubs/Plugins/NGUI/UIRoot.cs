// Stand-in for the NGUI UI plug-in (UIRoot): the plug-in can't be had here; keeps the scaling settings and the list of roots (main = the first one).
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public enum Scaling { Flexible, Constrained, ConstrainedOnMobiles }

	public static List<UIRoot> list = new List<UIRoot>();

	public static UIRoot main { get { return list.Count > 0 ? list[0] : null; } }

	public Scaling scalingStyle = Scaling.Flexible;
	public int manualWidth = 1280;
	public int manualHeight = 720;
	public int minimumHeight = 320;
	public int maximumHeight = 1536;
	public bool fitWidth = false;
	public bool fitHeight = true;

	public int activeHeight
	{
		get
		{
			if (scalingStyle == Scaling.Flexible)
			{
				int h = Screen.height;
				if (h < minimumHeight) return minimumHeight;
				if (h > maximumHeight) return maximumHeight;
				return h;
			}
			// ConstrainedOnMobiles is treated as Constrained everywhere, and setting both fits
			// gives manualHeight. NGUI uses Flexible off mobile and compares aspect ratios.
			if (fitWidth && !fitHeight && Screen.width > 0)
				return Mathf.RoundToInt(manualWidth * (float)Screen.height / Screen.width);
			return manualHeight;
		}
	}

	public float pixelSizeAdjustment
	{
		get
		{
			int h = Screen.height;
			return h > 0 ? (float)activeHeight / h : 1f;
		}
	}

	public static float GetPixelSizeAdjustment(GameObject go)
	{
		UIRoot root = NGUITools.FindInParents<UIRoot>(go);
		return root != null ? root.pixelSizeAdjustment : 1f;
	}

	protected virtual void OnEnable() { if (!list.Contains(this)) list.Add(this); }

	protected virtual void OnDisable() { list.Remove(this); }
}
