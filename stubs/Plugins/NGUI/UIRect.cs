// Stand-in for the NGUI UI plug-in (UIRect): the plug-in can't be had here; base of widgets and panels, keeps alpha chain and change flags, draws nothing.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }

	public abstract float CalculateFinalAlpha(int frameID);

	// Alpha multiplied down the chain of UIRects above this one (widgets and panels).
	public float finalAlpha { get { return CalculateFinalAlpha(Time.frameCount); } }

	public abstract Vector3[] localCorners { get; }

	public abstract Vector3[] worldCorners { get; }

	public Transform cachedTransform { get { return transform; } }

	public GameObject cachedGameObject { get { return gameObject; } }

	// The nearest UIRect on an ancestor object.
	public UIRect parent
	{
		get
		{
			Transform t = transform.parent;
			while (t != null)
			{
				UIRect r = t.GetComponent<UIRect>();
				if (r != null) return r;
				t = t.parent;
			}
			return null;
		}
	}

	public UIRoot root { get { return NGUITools.FindInParents<UIRoot>(gameObject); } }

	public virtual void ParentHasChanged() { MarkAsChanged(); }

	public virtual void MarkAsChanged() { }

	public virtual void Invalidate(bool includeChildren) { MarkAsChanged(); }

	public virtual void UpdateAnchors() { }

	protected virtual void OnUpdate() { }

	protected void Update() { OnUpdate(); }
}
