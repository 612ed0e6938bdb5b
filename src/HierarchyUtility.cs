using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Searches and walks a transform tree. A null root means every root object of the scene.
/// Find/Collect look below the root (not at the root itself); Traverse visits the root first,
/// then its children depth first in child order.
/// </summary>
public static class HierarchyUtility
{
	static List<Transform> GetRoots(Transform root)
	{
		List<Transform> roots = new List<Transform>();
		if (root != null)
		{
			roots.Add(root);
			return roots;
		}
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
		{
			if (t.parent == null)
			{
				roots.Add(t);
			}
		}
		return roots;
	}

	static void Walk(Transform t, Action<Transform> action)
	{
		if (t == null)
		{
			return;
		}
		action(t);
		// Children are copied first so an action that reparents or destroys one does not skip others.
		int count = t.childCount;
		Transform[] children = new Transform[count];
		for (int i = 0; i < count; i++)
		{
			children[i] = t.GetChild(i);
		}
		for (int i = 0; i < count; i++)
		{
			Walk(children[i], action);
		}
	}

	static void WalkBelow(Transform root, Action<Transform> action)
	{
		foreach (Transform r in GetRoots(root))
		{
			if (root == null)
			{
				Walk(r, action);
			}
			else
			{
				for (int i = 0; i < r.childCount; i++)
				{
					Walk(r.GetChild(i), action);
				}
			}
		}
	}

	/// <summary>
	/// First object below root whose name equals name, or null.
	/// </summary>
	public static GameObject FindGameObject(Transform root, string name, bool bWarning = false)
	{
		GameObject found = null;
		WalkBelow(root, t =>
		{
			if (found == null && t.name == name)
			{
				found = t.gameObject;
			}
		});
		if (found == null && bWarning)
		{
			Debug.LogWarning("HierarchyUtility.FindGameObject: not found [" + name + "]");
		}
		return found;
	}

	/// <summary>
	/// First object below root whose name contains part, or null.
	/// </summary>
	public static GameObject FindGameObjectContains(Transform root, string part)
	{
		GameObject found = null;
		WalkBelow(root, t =>
		{
			if (found == null && t.name.Contains(part))
			{
				found = t.gameObject;
			}
		});
		return found;
	}

	/// <summary>
	/// Every object below root whose name contains part, in traversal order; empty if none.
	/// </summary>
	public static GameObject[] CollectGameObjectContains(Transform root, string part)
	{
		List<GameObject> list = new List<GameObject>();
		WalkBelow(root, t =>
		{
			if (t.name.Contains(part))
			{
				list.Add(t.gameObject);
			}
		});
		return list.ToArray();
	}

	/// <summary>
	/// Of the objects below root whose name contains part, the one nearest to pos, or null.
	/// </summary>
	public static GameObject FindNearestGameObjectContains(Transform root, Vector3 pos, string part)
	{
		GameObject nearest = null;
		float best = float.MaxValue;
		foreach (GameObject go in CollectGameObjectContains(root, part))
		{
			float d = (go.transform.position - pos).sqrMagnitude;
			if (d < best)
			{
				best = d;
				nearest = go;
			}
		}
		return nearest;
	}

	/// <summary>
	/// The T on t or the nearest parent that has one, or null.
	/// </summary>
	public static T FindInParents<T>(Transform t) where T : Component
	{
		for (Transform p = t; p != null; p = p.parent)
		{
			T c = p.GetComponent<T>();
			if (c != null)
			{
				return c;
			}
		}
		return null;
	}

	/// <summary>
	/// "/root/child/.../name" of the object.
	/// </summary>
	public static string GetAbsoluteNodePath(this GameObject o)
	{
		if (o == null)
		{
			return string.Empty;
		}
		string path = "/" + o.name;
		for (Transform p = o.transform.parent; p != null; p = p.parent)
		{
			path = "/" + p.name + path;
		}
		return path;
	}

	public static void TraverseGameObject(Action<Transform> action)
	{
		TraverseGameObject(null, action);
	}

	public static void TraverseGameObject(Transform root, Action<Transform> action)
	{
		foreach (Transform r in GetRoots(root))
		{
			Walk(r, action);
		}
	}

	public static void TraverseComponent<T>(Transform root, Action<T> action) where T : Component
	{
		TraverseGameObject(root, t =>
		{
			foreach (T c in t.GetComponents<T>())
			{
				action(c);
			}
		});
	}

	public static void TraverseRenderer(Transform root, Action<Renderer> action)
	{
		TraverseComponent<Renderer>(root, action);
	}

	/// <summary>
	/// Every material of every renderer (the renderer's own instances, as Renderer.materials gives).
	/// </summary>
	public static void TraverseMaterial(Transform root, Action<Material> action)
	{
		TraverseRenderer(root, r =>
		{
			Material[] mats = r.materials;
			if (mats == null)
			{
				return;
			}
			foreach (Material m in mats)
			{
				if (m != null)
				{
					action(m);
				}
			}
		});
	}

	public static void TraverseSetShader(Transform root, Shader shader)
	{
		TraverseMaterial(root, m => { m.shader = shader; });
	}

	public static void TraverseSetLayerMask(this Transform root, int layer)
	{
		TraverseGameObject(root, t => { t.gameObject.layer = layer; });
	}

	public static void TraverseVisibility(Transform root, bool visible)
	{
		TraverseRenderer(root, r => { r.enabled = visible; });
	}

	public static void TraverseSetRenderSortOder(Transform root, int order)
	{
		TraverseRenderer(root, r => { r.sortingOrder = order; });
	}
}
