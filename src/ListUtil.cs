using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// List helpers.
/// </summary>
public static class ListUtil
{
	public static bool IsValidIndex<T>(IList<T> list, int index)
	{
		return list != null && 0 <= index && index < list.Count;
	}

	/// <summary>
	/// A sorted copy; the list passed in keeps its order.
	/// </summary>
	public static List<T> GetSortList<T>(List<T> list, Comparison<T> comparison)
	{
		List<T> copy = new List<T>(list);
		copy.Sort(comparison);
		return copy;
	}

	/// <summary>
	/// "[a,b,c]" from the elements of a list.
	/// </summary>
	public static string ToString(object list)
	{
		IEnumerable items = list as IEnumerable;
		if (items == null)
		{
			return list == null ? "(null)" : list.ToString();
		}
		StringBuilder sb = new StringBuilder("[");
		bool first = true;
		foreach (object o in items)
		{
			if (!first)
			{
				sb.Append(",");
			}
			sb.Append(o == null ? "(null)" : o.ToString());
			first = false;
		}
		return sb.Append("]").ToString();
	}
}
