/*
 * Returns a Hashtable's keys as strings, sorted, so the output order does not depend on the
 * table's internal order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class HashTableUtil
{
	public HashTableUtil()
	{
	}

	// 全てのキーを取り出す
	public static string[] GetAllKeys(Hashtable table)
	{
		List<string> ret = new List<string>();
		foreach(object key in table.Keys) { ret.Add(key.ToString()); }
		ret.Sort();
		return ret.ToArray();
	}
}
