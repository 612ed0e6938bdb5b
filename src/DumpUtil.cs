/*
 * Builds a sorted, newline-joined text dump of a type's fields and properties, public or not,
 * instance or static, optionally read from an instance. Each member becomes "name=value". Arrays
 * go through ArrayUtil, List<T> values go through ListUtil, and other values use ToString. The
 * DumpWoNonSer variants drop members that carry a matching attribute.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class DumpUtil
{
	public static string Dump(object o)
	{
		if(o == null) return "(null)";
		return Dump(o.GetType(), o);
	}
	
	public static string Dump(Type t)
	{
		// With no instance, reading instance members fails and they are skipped, so only static
		// members appear.
		return Dump(t, null);
	}
	
	public static string DumpWoNonSer(object o)
	{
		if(o == null) return "(null)";
		return Dump(o.GetType(), o, true);
	}
	
	public static string DumpWoNonSer(Type t)
	{
		return Dump(t, null, true);
	}
	
	public static string Dump(Type t, object o, bool bIgnoreNonSerialize = false)
	{
		List<string> lines = new List<string>();
		Action<string, object, MemberInfo> addLine = delegate(string n, object v, MemberInfo m)
		{
			string line = n + "=";
			
			// If formatting the value throws, the line is still added with whatever text was built
			// so far, such as "name=".
			try
			{
				if(v == null) line += "(null)";
				else
				{
					Type ot = v.GetType();
					if(bIgnoreNonSerialize)
					{
						// The attributes checked belong to the member, not to the value's runtime
						// type. Any attribute whose name contains "nonser" matches.
						Attribute[] atrs = System.Attribute.GetCustomAttributes(m);
						if(atrs.Length > 0)
						{
							if(Array.Find(atrs, r => r.ToString().ToLower().Contains("nonser")) != null)
							{
								line += "[NonSerialize]";
								// Returning here skips lines.Add, so a flagged member is left out
								// of the dump entirely. The flag check runs only for non-null
								// values.
								return;
							}
						}
					}
					
					if(ot.IsArray) line += ArrayUtil.ToString(v);
					else if((ot.IsGenericType && ot.GetGenericTypeDefinition() == typeof(IList<>))
						|| (ot.IsGenericType && ot.GetGenericTypeDefinition() == typeof(List<>))
						)
					{
						line += ListUtil.ToString(v);
					}
					else line += v.ToString();
				}
			}
			catch
			{
			
			}
			lines.Add(line);
		};
		
		foreach(FieldInfo fi in t.GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
		{
			// A member whose read throws, such as an indexed property, produces no line at all.
			try	{
				object v = fi.IsStatic ? fi.GetValue(null) : fi.GetValue(o);
				addLine(fi.Name, v, fi);
			}
			catch {}
		}
		foreach(PropertyInfo pi in t.GetProperties(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
		{
			try{
				object v = pi.GetValue(o, null);
				addLine(pi.Name, v, pi);
			}
			catch{}
		}
		
		// Lines sort by the whole "name=value" string, so fields and properties appear mixed in
		// alphabetical order.
		lines.Sort();
		
		string str = null;
		foreach(string v in lines)
		{
			if(str != null) str += Environment.NewLine;
			str += v;
		}
		
		// Null when the type yields no lines.
		return str;
	}
}
