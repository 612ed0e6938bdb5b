/*
 * Holds a serialized EvolvePrefab reference on this object, also in edit mode.
 */
using UnityEngine;
using PrefabEvolution;

[ExecuteInEditMode]
public class ReferencePrefabComponent : MonoBehaviour {
	[SerializeField]
	public EvolvePrefab evolve;
}
