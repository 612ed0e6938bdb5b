// Stand-in for the NGUI UI plug-in (UIDragScrollView): the plug-in can't be had here; passes the press and drag messages of its object on to the scroll view above it.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	UIScrollView FindScrollView()
	{
		if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
		return scrollView;
	}

	protected virtual void OnPress(bool pressed)
	{
		UIScrollView sv = FindScrollView();
		if (sv != null && enabled && gameObject.activeInHierarchy) sv.Press(pressed);
	}

	protected virtual void OnDrag(Vector2 delta)
	{
		UIScrollView sv = FindScrollView();
		if (sv != null && enabled && gameObject.activeInHierarchy) sv.Drag();
	}

	protected virtual void OnScroll(float delta)
	{
		UIScrollView sv = FindScrollView();
		if (sv != null && enabled && gameObject.activeInHierarchy) sv.Scroll(delta);
	}
}
