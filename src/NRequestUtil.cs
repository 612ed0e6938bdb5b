//----------------------------------------------------------------------
// <summary>
// レスポンスのパーツ生成.
// </summary>
//----------------------------------------------------------------------

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds NR_parts records from a decoded response table. Nothing here throws on bad data: a
/// missing key gives null, a record that fails to initialize is dropped.
/// </summary>
public static class NRequestUtil<T> where T : NR_Base_parts, new()
{
	/// <summary>
	/// One record from the map under i_Key. Missing, null, not a map or failing initialize all
	/// give null; i_bNeed only decides whether that is logged.
	/// </summary>
	public static bool createAndInitParts( out T o_Parts, Dictionary<object,object> i_Data, string i_Key, bool i_bNeed = true )
	{
		o_Parts	= null;
		object	l_value	= null;
		if( i_Data != null && i_Key != null )
		{
			i_Data.TryGetValue( i_Key, out l_value );
		}

		Dictionary<object,object>	l_dict	= l_value as Dictionary<object,object>;
		if( l_dict == null )
		{
			if( i_bNeed )
			{
				Debug.LogWarning( "NRequestUtil<" + typeof(T).Name + ">::createAndInitParts() [" + i_Key + "] がありません" );
			}
			return false;
		}

		T	l_parts	= new T();
		if( l_parts.initialize( l_dict ) == false )
		{
			Debug.LogWarning( "NRequestUtil<" + typeof(T).Name + ">::createAndInitParts() [" + i_Key + "] 初期化失敗" );
			return false;
		}
		o_Parts	= l_parts;
		return true;
	}

	/// <summary>
	/// The list under i_Key (object[] or List&lt;object&gt;) as records. An empty list gives an
	/// empty array, a missing key null; elements that are not maps or fail initialize are skipped.
	/// </summary>
	public static bool createAndInitPartsArray( out T[] o_Parts, Dictionary<object,object> i_Data, string i_Key, bool i_bNeed = true )
	{
		o_Parts	= null;
		object	l_value	= null;
		if( i_Data != null && i_Key != null )
		{
			i_Data.TryGetValue( i_Key, out l_value );
		}

		IList	l_list	= l_value as IList;
		if( l_list == null )
		{
			if( i_bNeed )
			{
				Debug.LogWarning( "NRequestUtil<" + typeof(T).Name + ">::createAndInitPartsArray() [" + i_Key + "] がありません" );
			}
			return false;
		}

		List<T>	l_result	= new List<T>( l_list.Count );
		bool	l_bAll		= true;
		foreach( object l_elem in l_list )
		{
			Dictionary<object,object>	l_dict	= l_elem as Dictionary<object,object>;
			T	l_parts	= new T();
			if( l_dict == null || l_parts.initialize( l_dict ) == false )
			{
				l_bAll	= false;
				continue;
			}
			l_result.Add( l_parts );
		}
		if( !l_bAll )
		{
			Debug.LogWarning( "NRequestUtil<" + typeof(T).Name + ">::createAndInitPartsArray() [" + i_Key + "] 初期化失敗の要素を除きました" );
		}
		o_Parts	= l_result.ToArray();
		return l_bAll;
	}
}
