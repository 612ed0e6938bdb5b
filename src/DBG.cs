/*
 * Debug helpers that walk the scene hierarchy through HierarchyUtility and turn each visited
 * transform into one string: Tree gives GetInfo, TreeAP gives the world position plus the absolute
 * node path, and TreeLP gives the local position plus that path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class DBG
{
	public static string[] Tree()
	{
		var p = new List<string>();
		HierarchyUtility.TraverseGameObject(t=>p.Add(t.gameObject.GetInfo()));
		return p.ToArray();
	}

	public static string[] TreeAP()
	{
		var p = new List<string>();
		HierarchyUtility.TraverseGameObject(t=>p.Add(t.position.ToString()+" : "+t.gameObject.GetAbsoluteNodePath()));
		return p.ToArray();
	}

	public static string[] TreeLP()
	{
		var p = new List<string>();
		HierarchyUtility.TraverseGameObject(t=>p.Add(t.localPosition.ToString()+" : "+t.gameObject.GetAbsoluteNodePath()));
		return p.ToArray();
	}

	public static string[] Tree(string s)
	{
		var p = HierarchyUtility.CollectGameObjectContains(null, s);
		// When nothing matches, a single line naming the search text is returned instead of an
		// empty array.
		if (p==null || p.Length==0) return new string[]{"Nothing: "+s};
		var o = new List<string>();
		Array.ForEach(p, i=>o.Add(i.GetInfo()));
		return o.ToArray();
	}
}
