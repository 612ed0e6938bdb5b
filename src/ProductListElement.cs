using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Creates list elements from a prefab.
/// </summary>
public static class ProductListElement
{
	/// <summary>
	/// A copy of prefab placed under parent at local zero with unit scale; it is also added to cache.
	/// </summary>
	public static T CreateFromPrefab<T>(T prefab, Transform parent, List<T> cache) where T : Component
	{
		GameObject go = Object.Instantiate(prefab.gameObject);
		go.transform.parent = parent;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		T elem = go.GetComponent<T>();
		if (cache != null)
		{
			cache.Add(elem);
		}
		return elem;
	}
}
