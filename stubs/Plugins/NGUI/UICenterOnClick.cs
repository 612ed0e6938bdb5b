// Stand-in for the NGUI UI plug-in (UICenterOnClick): the plug-in can't be had here; a click on the object centres the scroll view on it through the UICenterOnChild above it.
using UnityEngine;

public class UICenterOnClick : MonoBehaviour
{
	protected virtual void OnClick()
	{
		if (!enabled) return;
		UICenterOnChild center = NGUITools.FindInParents<UICenterOnChild>(gameObject);
		if (center != null && center.enabled) center.CenterOn(transform);
	}
}
