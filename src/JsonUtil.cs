/*
 * JOBJ wraps a Hashtable as a JSON object. It can be built empty, decoded from text by RaJsonUtil,
 * or wrapped around an existing table. It is filled with Add, read with the indexer, GetInt or
 * GetStr, and turned back into text with ToJason.
 */
using System;
using System.Collections;
using UnityEngine;

public static class JsonUtil
{
	public class JOBJ
	{
		System.Collections.Hashtable table;
		
		public JOBJ()
		{
			table = new System.Collections.Hashtable();
		}
		
		public JOBJ(string str)
		{
			table = (System.Collections.Hashtable)RaJsonUtil.decode(str, false);
		}
		
		public JOBJ(Hashtable t) {
			table = t;
		}
		
		// int
		public void Add(string key, int n)
		{
			table[key] = n;
		}
		
		public void Add(string key, string s)
		{
			table[key] = s;
		}
		
		// obj
		public void Add(string key, JsonUtil.JOBJ b)
		{
			// Stores the nested object's table itself, so later changes to b show up in this
			// object too.
			table[key] = b.table;
		}
		
		public object this[string key]{
			get{
				return table[key];
			}
		}
		
		public string ToJason()
		{
			return RaJsonUtil.encode(table);
		}
		
		// only debug
		public string ToString(int n = 0)
		{
			string newline = Environment.NewLine;
			string space = new string(' ', n * 4);
			
			string res = space + "{" + newline;
			
			foreach(object key in table.Keys)
			{
				object o = table[key];
				
				// Nested tables print as blocks indented four more spaces per level.
				if(o.GetType() == typeof(Hashtable)){
					JOBJ obj = new JOBJ((Hashtable)o);
					res += obj.ToString(n+1);
				}
				else {
					res += space + "    " + key.ToString() + " = " + table[key].ToString() + newline;
				}
			}
			
			res += space + "}" + newline;
			return res;
		}

		// int
		public int GetInt(string key)
		{
			if(table.ContainsKey(key))
			{
				object o = table[key];
				if(o.GetType() == typeof(int)){
					return (int)o;
				}
			}
			// int.MinValue signals a missing key or a value whose runtime type is not exactly int.
			return int.MinValue;
		}

		// string
		public string GetStr(string key) {
			if(table.ContainsKey(key)) {
				object o = table[key];
				if(o.GetType() == typeof(string)){
					return (string)o;
				}
			}
			// Null means a missing key or a non-string value.
			return null;
		}
	}
	
	
}
