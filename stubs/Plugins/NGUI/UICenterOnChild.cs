// Stand-in for the NGUI UI plug-in (UICenterOnChild): the plug-in can't be had here; moves the scroll view at once (no spring) so the chosen child sits at the centre of the clip region, then calls onCenter and onFinished.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;
	public float nextPageThreshold = 0f;
	public OnCenterCallback onCenter;
	public NGUIEventDelegate.Callback onFinished;

	[System.NonSerialized] UIScrollView mScrollView;
	[System.NonSerialized] GameObject mCenteredObject;

	public GameObject centeredObject { get { return mCenteredObject; } }

	protected virtual void Start() { Recenter(); }

	protected virtual void OnEnable()
	{
		if (mScrollView != null) mScrollView.onDragFinished = OnDragFinished;
	}

	protected virtual void OnDisable()
	{
		if (mScrollView != null && mScrollView.onDragFinished == OnDragFinished) mScrollView.onDragFinished = null;
	}

	void OnDragFinished() { if (enabled) Recenter(); }

	bool FindScrollView()
	{
		if (mScrollView == null)
		{
			mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
			if (mScrollView != null)
			{
				mScrollView.onDragFinished = OnDragFinished;
				if (mScrollView.horizontalScrollBar != null) mScrollView.horizontalScrollBar.onChange.Clear();
				if (mScrollView.verticalScrollBar != null) mScrollView.verticalScrollBar.onChange.Clear();
			}
		}
		return mScrollView != null && mScrollView.panel != null;
	}

	// Centres on the active child closest to the middle of the clip region.
	public void Recenter()
	{
		if (!FindScrollView()) return;
		UIPanel panel = mScrollView.panel;
		Vector3 center = ClipCenterWorld(panel);
		Transform trans = transform;
		Transform closest = null;
		float min = float.MaxValue;
		// nextPageThreshold is never read, so the nearest child always wins; NGUI's
		// UICenterOnChild uses it to step to the next or previous page after a long enough drag.
		for (int i = 0; i < trans.childCount; ++i)
		{
			Transform t = trans.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			float sqr = (t.position - center).sqrMagnitude;
			if (sqr < min)
			{
				min = sqr;
				closest = t;
			}
		}
		CenterOn(closest, center);
	}

	static Vector3 ClipCenterWorld(UIPanel panel)
	{
		Vector3[] corners = panel.worldCorners;
		return (corners[2] + corners[0]) * 0.5f;
	}

	void CenterOn(Transform target, Vector3 panelCenter)
	{
		if (target != null && mScrollView != null && mScrollView.panel != null)
		{
			Transform panelTrans = mScrollView.panel.transform;
			Vector3 cp = panelTrans.InverseTransformPoint(target.position);
			Vector3 cc = panelTrans.InverseTransformPoint(panelCenter);
			Vector3 localOffset = cp - cc;
			if (!mScrollView.canMoveHorizontally) localOffset.x = 0f;
			if (!mScrollView.canMoveVertically) localOffset.y = 0f;
			localOffset.z = 0f;
			mScrollView.currentMomentum = Vector3.zero;
			// The panel jumps at once, so onFinished below runs right away; NGUI's UICenterOnChild
			// springs there with SpringPanel at springStrength and calls onFinished only when the
			// spring stops.
			mScrollView.MoveRelative(-localOffset);
			mCenteredObject = target.gameObject;
		}
		else mCenteredObject = null;

		if (onCenter != null) onCenter(mCenteredObject);
		if (onFinished != null) onFinished();
	}

	public void CenterOn(Transform target)
	{
		if (!FindScrollView()) return;
		CenterOn(target, ClipCenterWorld(mScrollView.panel));
	}
}
