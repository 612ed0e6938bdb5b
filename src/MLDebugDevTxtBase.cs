/*
 * Keeps a decoded JSON table loaded from a text resource and answers typed lookups by
 * MLDebugDevTxt_Key name, only while Global.isMetalDebug is true. initialize resets the table
 * before loading, so with the flag off or no resource found, every lookup yields null, NaN or
 * false.
 */
using UnityEngine;

public class MLDebugDevTxtBase
{
	private System.Collections.Hashtable m_dic;

	private bool IsValid(MLDebugDevTxt_Key key)
	{
		return Global.isMetalDebug && m_dic != null && m_dic.ContainsKey(key.ToString());
	}

	public void initialize(string devTxt)
	{
		m_dic = null;
		if (!Global.isMetalDebug)
		{
			return;
		}
		TextAsset textAsset = (TextAsset)Resources.Load(devTxt, typeof(TextAsset));
		if (null != textAsset)
		{
			m_dic = (System.Collections.Hashtable)RaJsonUtil.decode(textAsset.text, true);
		}
	}

	public bool IsON(MLDebugDevTxt_Key key)
	{
		float value = GetFLOAT_Value(key);
		return !float.IsNaN(value) && value != 0f;
	}

	public string GetSTRING_Value(MLDebugDevTxt_Key key)
	{
		if (IsValid(key))
		{
			return (string)m_dic[key.ToString()];
		}
		return null;
	}

	public float GetFLOAT_Value(MLDebugDevTxt_Key key)
	{
		if (IsValid(key))
		{
			object obj = m_dic[key.ToString()];
			// Only an exact float passes this check; a value of any other type gives NaN, which
			// IsON treats as off.
			if (obj.GetType() == typeof(float))
			{
				return (float)obj;
			}
		}
		return float.NaN;
	}
}
