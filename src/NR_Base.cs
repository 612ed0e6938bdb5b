/**
 *	@file	Network受信データベース.
 */

using System;
using System.Collections.Generic;

/// <summary>
/// Each _parse overload reads one key from a decoded dictionary into a typed destination and
/// returns whether it succeeded.
/// </summary>
[System.Serializable]
public class	NR_Base
{
	/*! パース処理.*/
	protected bool	_parse(ref int o_Dest, Dictionary<object, object> i_Data, string i_Key)
	{
		bool bRet = true;
		object parse;
		
		// Non-nullable overloads keep o_Dest and return false when the key is missing or its value
		// is null; a bool becomes 1 or 0, and anything else goes through ToString and int.Parse,
		// which throws on text such as 1.5 or abc.
		if( i_Data.TryGetValue( i_Key, out parse ) )
		{
			if( parse == null )
			{
				bRet = false;
			}
			else if( parse is bool )
			{
				bool b = (bool)parse;
				o_Dest = b ? 1 : 0;
			}
			else
			{
				o_Dest = int.Parse( parse.ToString() );
			}
		}
		else
		{
			bRet = false;
		}
		
		return bRet;
	}

	/*! パース処理.*/
	protected bool	_parse(ref int? o_Dest, Dictionary<object, object> i_Data, string i_Key)
	{
		// Nullable overloads always return true: a missing key or a null value sets o_Dest to
		// null.
		bool bRet = true;
		object parse;
		
		if( i_Data.TryGetValue( i_Key, out parse ) )
		{
			if( parse == null )
			{
				o_Dest = null;
			}
			else if( parse is bool )
			{
				bool b = (bool)parse;
				o_Dest = b ? 1 : 0;
			}
			else
			{
				o_Dest = int.Parse( parse.ToString() );
			}
		}
		else
		{
			o_Dest = null;
		}
		
		return bRet;
	}

	/*! パース処理.*/
	protected bool	_parse(ref long o_Dest, Dictionary<object, object> i_Data, string i_Key)
	{
		// Same rules as the int version but parsed as long, so a value such as 3000000000 fits.
		bool bRet = true;
		object parse;
		
		if( i_Data.TryGetValue( i_Key, out parse ) )
		{
			if( parse == null )
			{
				bRet = false;
			}
			else if( parse is bool )
			{
				bool b = (bool)parse;
				o_Dest = b ? 1 : 0;
			}
			else
			{
				o_Dest = long.Parse( parse.ToString() );
			}
		}
		else
		{
			bRet = false;
		}
		
		return bRet;
	}

	/*! パース処理. i_bNeed false: a missing or null value keeps o_Dest and succeeds.*/
	protected bool	_parse(ref int o_Dest, Dictionary<object, object> i_Data, string i_Key, bool i_bNeed) { return _parse(ref o_Dest, i_Data, i_Key) || !i_bNeed; }
	/// <summary>
	/// The plain overload runs first, so a present value is still parsed and may throw; only a
	/// false result is masked when i_bNeed is false.
	/// </summary>
	protected bool	_parse(ref long o_Dest, Dictionary<object, object> i_Data, string i_Key, bool i_bNeed) { return _parse(ref o_Dest, i_Data, i_Key) || !i_bNeed; }
	/// <summary>
	/// i_bNeed is passed as false, so a missing or null key sets o_Dest to null and returns true.
	/// </summary>
	protected bool	_parse(ref string o_Dest, Dictionary<object, object> i_Data, string i_Key) { return _parse(ref o_Dest, i_Data, i_Key, false); }

	/*! パース処理.*/
	protected bool	_parse(ref long? o_Dest, Dictionary<object, object> i_Data, string i_Key)
	{
		bool bRet = true;
		object parse;
		
		if( i_Data.TryGetValue( i_Key, out parse ) )
		{
			if( parse == null )
			{
				o_Dest = null;
			}
			else if( parse is bool )
			{
				bool b = (bool)parse;
				o_Dest = b ? 1 : 0;
			}
			else
			{
				o_Dest = long.Parse( parse.ToString() );
			}
		}
		else
		{
			o_Dest = null;
		}
		
		return bRet;
	}

	/*! パース処理.*/
	protected bool	_parse(ref float o_Dest, Dictionary<object, object> i_Data, string i_Key)
	{
		bool bRet = true;
		object parse;
		
		if( i_Data.TryGetValue( i_Key, out parse ) )
		{
			if( parse == null )
			{
				bRet = false;
			}
			else if( parse is bool )
			{
				bool b = (bool)parse;
				o_Dest = b ? 1 : 0;
			}
			else
			{
				// float.Parse with no culture argument uses the current culture, so whether text
				// like 1.5 parses depends on the device's decimal separator.
				o_Dest = float.Parse( parse.ToString() );
			}
		}
		else
		{
			bRet = false;
		}
		
		return bRet;
	}

	/*! パース処理.*/
	protected bool	_parse(ref float? o_Dest, Dictionary<object, object> i_Data, string i_Key)
	{
		bool bRet = true;
		object parse;
		
		if( i_Data.TryGetValue( i_Key, out parse ) )
		{
			if( parse == null )
			{
				o_Dest = null;
			}
			else if( parse is bool )
			{
				bool b = (bool)parse;
				o_Dest = b ? 1 : 0;
			}
			else
			{
				o_Dest = float.Parse( parse.ToString() );
			}
		}
		else
		{
			o_Dest = null;
		}
		
		return bRet;
	}

	/*! パース処理.*/
	protected bool	_parse(ref double o_Dest, Dictionary<object, object> i_Data, string i_Key)
	{
		bool bRet = true;
		object parse;
		
		if( i_Data.TryGetValue( i_Key, out parse ) )
		{
			if( parse == null )
			{
				bRet = false;
			}
			else if( parse is bool )
			{
				bool b = (bool)parse;
				o_Dest = b ? 1 : 0;
			}
			else
			{
				o_Dest = double.Parse( parse.ToString() );
			}
		}
		else
		{
			bRet = false;
		}
		
		return bRet;
	}
	
	/*! パース処理.*/
	protected bool	_parse(ref double? o_Dest, Dictionary<object, object> i_Data, string i_Key)
	{
		bool bRet = true;
		object parse;
		
		if( i_Data.TryGetValue( i_Key, out parse ) )
		{
			if( parse == null )
			{
				o_Dest = null;
			}
			else if( parse is bool )
			{
				bool b = (bool)parse;
				o_Dest = b ? 1 : 0;
			}
			else
			{
				o_Dest = double.Parse( parse.ToString() );
			}
		}
		else
		{
			o_Dest = null;
		}
		
		return bRet;
	}

	// POST情報取得.
	private string _parsePostRequest(Dictionary<object, object> i_post)
	{
		// Renders a dictionary as key => value lines and recurses into nested dictionaries; for
		// example, {a:1, b:{c:2}} gives a => 1, a newline, b => c => 2 and two newlines.
		if( i_post == null)
		{
			return string.Empty;
		}
		string ret = string.Empty;
		foreach(KeyValuePair<object, object> pair in i_post)
		{
			ret += pair.Key + " => ";
			// Only values whose exact type is Dictionary<object, object> recurse; every other
			// value is written with ToString.
			if(pair.Value.GetType() == typeof(Dictionary<object, object>))
			{
				string value = _parsePostRequest(pair.Value as Dictionary<object, object>);
				ret += value;
			}
			else
			{
				ret += pair.Value.ToString();
			}

			ret += "\n";
		}
		
		return ret;
	}
	
	/*! パース処理.*/
	protected bool	_parse(ref string o_Dest, Dictionary<object, object> i_Data, string i_Key, bool i_bNeed)
	{
		// With i_bNeed true, a missing or null value returns false and keeps o_Dest; with false,
		// o_Dest becomes null and the result is true.
		bool bRet = true;
		object parse;
		
		if( i_Data.TryGetValue( i_Key, out parse ) )
		{
			if( parse == null )
			{
				if( i_bNeed )
				{
					bRet = false;
				}
				else
				{
					o_Dest = null;
				}
			}
			else
			{
				// postは特別処理します.
				if(i_Key == "post")
				{
					// The post key is flattened to text; a value that is not a dictionary becomes
					// null through the as-cast and gives an empty string.
					o_Dest = _parsePostRequest(parse as Dictionary<object, object>);
				}
				else
				{
					o_Dest = parse.ToString();
				}
			}
		}
		else if( i_bNeed )
		{
			bRet = false;
		}
		else
		{
			
			o_Dest = null;
		}
		
		return bRet;
	}

	/*! パース処理.*/
	protected bool	_parse(ref string[] o_Dest, Dictionary<object, object> i_Data, string i_Key, bool i_bNeed)
	{
		bool bRet = true;
		object parse;
		
		if( i_Data.TryGetValue( i_Key, out parse ) )
		{
			if( parse == null )
			{
				if( i_bNeed )
				{
					bRet = false;
				}
				else
				{
					o_Dest = null;
				}
			}
			else
			{
				// The value must be a List<object>; any other type throws InvalidCastException
				// here, whereas _parse_array returns false.
				List<object>	work = (List<object>)parse;
				int i = 0, max = work.Count;
				string[] text = new string[max];
				for(i = 0; i < max; ++i)
				{
					text[i] = work[i].ToString();
				}
				o_Dest = text;
			}
		}
		else if( i_bNeed )
		{
			bRet = false;
		}
		else
		{
			
			o_Dest = null;
		}
		
		return bRet;
	}

	/*! パース処理.*/
	protected bool	_parse(ref bool o_Dest, Dictionary<object, object> i_Data, string i_Key)
	{
		bool bRet = true;
		object parse;
		
		if( i_Data.TryGetValue( i_Key, out parse ) )
		{
			if( parse == null )
			{
				bRet = false;
			}
			else
			{
				int work;
				// Integer text is checked first, so 0 is false and any other integer, such as 2 or
				// -1, is true; otherwise bool.Parse accepts True or False in any case and throws
				// on other text.
				if(int.TryParse(parse.ToString(), out work))
				{
					// boolが整数変換できたら整数として扱う.
					o_Dest = (work == 0) ? false : true;
				}
				else
				{
					o_Dest = bool.Parse( parse.ToString() );
				}
			}
		}
		else
		{
			bRet = false;
		}
		
		return bRet;
	}

	/*! パース処理.*/
	protected bool	_parse(ref bool? o_Dest, Dictionary<object, object> i_Data, string i_Key)
	{
		// Same conversion, but a missing key or null value gives null and the result is always
		// true.
		bool bRet = true;
		object parse;
		
		if( i_Data.TryGetValue( i_Key, out parse ) )
		{
			if( parse == null )
			{
				o_Dest = null;
			}
			else
			{
				int work;
				if(int.TryParse(parse.ToString(), out work))
				{
					// boolが整数変換できたら整数として扱う.
					o_Dest = (work == 0) ? false : true;
				}
				else
				{
					o_Dest = bool.Parse( parse.ToString() );
				}
			}
		}
		else
		{
			o_Dest = null;
		}
		
		return bRet;
	}

	//--------------------------------------------------------
	/*! パース処理.*/
	protected bool	_parse_array(out int[] o_Dest, Dictionary<object, object> i_Data, string i_Key, bool i_bNeedFlag)
	{
		bool bRet = true;
		object parse;
		// o_Dest is null on every early exit; only a List<object> or an object array is accepted,
		// and any other type returns false even when the key is optional.
		o_Dest = null;
		
		if( i_Data.TryGetValue( i_Key, out parse ) )
		{
			// A null value or a missing key with i_bNeedFlag false returns true with o_Dest null.
			if( parse == null )
			{
				if( i_bNeedFlag == true )
				{
					return false;
				}
			}
			else
			{
				object[] parse_array = null;
				if(typeof(List<object>) == parse.GetType())
				{
					parse_array = ((List<object>)parse).ToArray();
				}
				else if(parse.GetType().IsArray)
				{
					parse_array = (object[])parse;
				}
				else
				{
					return false;
				}
				int size = parse_array.Length;
				if(0 < size)
				{
					o_Dest = new int[size];
					for(int i = 0; i < size; ++i)
					{
						// Stops at the first element that is not an integer and returns false,
						// leaving that slot and the rest at 0; for example, [1, x, 3] gives {1, 0,
						// 0}.
						if(!int.TryParse(parse_array[i].ToString(), out o_Dest[i]))
						{
							bRet = false;
							break;
						}
					}
				}
				else
				{
					// An empty source gives an empty array, not null, so callers can tell an empty
					// array from an absent one.
					o_Dest = new int[0];
					bRet = true;
				}
			}
		}
		else if( i_bNeedFlag == true )
		{
			return false;
		}
		
		return bRet;
	}
	
	/*! パース処理.*/
	protected bool	_parse_array(out string[] o_Dest, Dictionary<object, object> i_Data, string i_Key, bool i_bNeedFlag)
	{
		bool bRet = true;
		object parse;
		o_Dest = null;
		
		if( i_Data.TryGetValue( i_Key, out parse ) )
		{
			if( parse == null )
			{
				if( i_bNeedFlag == true )
				{
					return false;
				}
			}
			else
			{
				object[] parse_array = null;
				if(typeof(List<object>) == parse.GetType())
				{
					parse_array = ((List<object>)parse).ToArray();
				}
				else if(parse.GetType().IsArray)
				{
					parse_array = (object[])parse;
				}
				else
				{
					return false;
				}
				int size = parse_array.Length;
				if(0 < size)
				{
					o_Dest = new string[size];
					for(int i = 0; i < size; ++i)
					{
						// Every element becomes its ToString text, so a number 5 comes back as
						// "5".
						o_Dest[i] = parse_array[i].ToString();
					}
					bRet = true;
				}
				else
				{
					o_Dest = new string[0];
					bRet = true;
				}
			}
		}
		else if( i_bNeedFlag == true )
		{
			return false;
		}
		
		return bRet;
	}
	
	/*! パース処理.*/
	protected bool	_parse_array(out long[] o_Dest, Dictionary<object, object> i_Data, string i_Key, bool i_bNeedFlag)
	{
		bool bRet = true;
		object parse;
		o_Dest = null;
		
		if( i_Data.TryGetValue( i_Key, out parse ) )
		{
			if( parse == null )
			{
				if( i_bNeedFlag == true )
				{
					return false;
				}
			}
			else
			{
				object[] parse_array = null;
				if(typeof(List<object>) == parse.GetType())
				{
					parse_array = ((List<object>)parse).ToArray();
				}
				else if(parse.GetType().IsArray)
				{
					parse_array = (object[])parse;
				}
				else
				{
					return false;
				}
				int size = parse_array.Length;
				if(0 < size)
				{
					o_Dest = new long[size];
					for(int i = 0; i < size; ++i)
					{
						// Unlike the int version this uses long.Parse, so a bad element throws
						// instead of returning false.
						o_Dest[i] = long.Parse(parse_array[i].ToString());
					}
					bRet = true;
				}
				else
				{
					o_Dest = new long[0];
					bRet = true;
				}
			}
		}
		else if( i_bNeedFlag == true )
		{
			return false;
		}
		
		return bRet;
	}
}
