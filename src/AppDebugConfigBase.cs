/*
 * Loads a JSON text resource into a string-to-string map and answers key lookups. initialize
 * clears the map first, so a failed load leaves it empty; only string or float values are kept,
 * stored as their ToString text, and getValue returns null for an absent key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AppDebugConfigBase
{
	private Dictionary<string, string> m_Bank;

	public AppDebugConfigBase()
	{
		m_Bank = new Dictionary<string, string>();
	}

	public virtual void initialize(string i_DebugConfigJsonFile)
	{
		m_Bank.Clear();
		TextAsset textAsset = (TextAsset)Resources.Load(i_DebugConfigJsonFile, typeof(TextAsset));
		if (null != textAsset)
		{
			Hashtable hashtable = (Hashtable)RaJsonUtil.decode(textAsset.text, true);
			foreach (DictionaryEntry item in hashtable)
			{
				if (item.Value is string || item.Value is float)
				{
					m_Bank.Add(item.Key.ToString(), item.Value.ToString());
				}
			}
		}
	}

	public string getValue(string i_Key)
	{
		string value = null;
		m_Bank.TryGetValue(i_Key, out value);
		return value;
	}
}
