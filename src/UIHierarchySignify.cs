/*
 * Marker component with a serialized isHierarchy flag, true by default, active in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIHierarchySignify : MonoBehaviour {
	[SerializeField]
	public bool isHierarchy = true;
}
