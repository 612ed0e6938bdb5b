// Stand-in for the NGUI UI plug-in (UIWrapContent): the plug-in can't be had here; lines the children up itemSize apart along the scroll view's axis and reports each one through onInitializeItem (no recycling while scrolling).
using System.Collections.Generic;
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
	public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

	public int itemSize = 100;
	public bool cullContent = true;
	public int minIndex = 0;
	public int maxIndex = 0;
	public OnInitializeItem onInitializeItem;

	[System.NonSerialized] protected List<Transform> mChildren = new List<Transform>();
	[System.NonSerialized] protected bool mHorizontal = false;

	protected virtual void Start()
	{
		SortBasedOnScrollMovement();
	}

	bool CacheScrollView()
	{
		UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (sv == null) return false;
		mHorizontal = sv.movement == UIScrollView.Movement.Horizontal;
		return true;
	}

	// Sorts the children by where they are along the scroll axis and lines them up.
	public void SortBasedOnScrollMovement()
	{
		CacheScrollView();
		mChildren.Clear();
		Transform t = transform;
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform c = t.GetChild(i);
			if (c.gameObject.activeInHierarchy) mChildren.Add(c);
		}
		if (mHorizontal) mChildren.Sort(UIGrid.SortHorizontal);
		else mChildren.Sort(UIGrid.SortVertical);
		ResetChildPositions();
	}

	public void SortAlphabetically()
	{
		CacheScrollView();
		mChildren.Clear();
		Transform t = transform;
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform c = t.GetChild(i);
			if (c.gameObject.activeInHierarchy) mChildren.Add(c);
		}
		mChildren.Sort(UIGrid.SortByName);
		ResetChildPositions();
	}

	protected virtual void ResetChildPositions()
	{
		for (int i = 0; i < mChildren.Count; ++i)
		{
			Transform t = mChildren[i];
			t.localPosition = mHorizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
			UpdateItem(t, i);
		}
	}

	public virtual void WrapContent()
	{
		for (int i = 0; i < mChildren.Count; ++i) UpdateItem(mChildren[i], i);
	}

	protected virtual void UpdateItem(Transform item, int index)
	{
		if (onInitializeItem == null) return;
		int realIndex = mHorizontal ? Mathf.RoundToInt(item.localPosition.x / itemSize) : Mathf.RoundToInt(-item.localPosition.y / itemSize);
		if (minIndex != maxIndex && (realIndex < minIndex || realIndex > maxIndex)) return;
		onInitializeItem(item.gameObject, index, realIndex);
	}
}
