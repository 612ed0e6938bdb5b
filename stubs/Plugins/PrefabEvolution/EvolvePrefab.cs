// Stand-in for the PrefabEvolution editor plug-in (EvolvePrefab): a plain component, nested-prefab editing does not exist at run time.
using UnityEngine;

namespace PrefabEvolution
{
	public class EvolvePrefab : MonoBehaviour
	{
	}
}
