/*
 * Keeps four expansion limits, for warehouse, personnel, develop lines and decompose lines, as raw
 * strings that initialize takes from a response dictionary. Each *_max property parses its string
 * as JSON on every read and returns the first element as an int.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Nr parts expand max list.
/// </summary>
[Serializable]
public class NR_parts_expand_max_list : NR_Base_parts
{
	/// <summary>
	/// Raw JSON text as received; the typed limits are derived from these only in the *_max
	/// getters.
	/// </summary>
	private string _extend_warehouse;
	private string _extend_personnel;
	private string _unlock_develop_line;
	private string _unlock_decompose_line;

	public int	extend_warehouse_max	{
		get{
			// The string is parsed anew on each read; for "[5,10]" list[0] is 5 and the result is
			// 5. The float value is cast to int, so 3.7 would give 3.
			var jo = new JSONObject( extend_warehouse );
			return (int)jo.list[0].f;
		}
	}


	public int	extend_personnel_max	{
		get{
			var jo = new JSONObject( extend_personnel );
			return (int)jo.list[0].f;
		}
	}

	public int	unlock_develop_line_max	{
		get{
			var jo = new JSONObject( unlock_develop_line );
			return (int)jo.list[0].f;
		}
	}

	public int	unlock_decompose_line_max	{
		get{ 
			var jo = new JSONObject( unlock_decompose_line );
			return (int)jo.list[0].f;
		}
	}
	

	#region パラメータ
	/// <summary>
	/// 倉庫拡張数
	/// </summary>
	private string m_extend_warehouse
	{
		get{ return this._extend_warehouse; }
		set{ this._extend_warehouse = value; }
	}
	/// <summary>
	/// Read-only public view of the raw string; only initialize writes it, through
	/// m_extend_warehouse.
	/// </summary>
	public string extend_warehouse
	{
		get{ return this._extend_warehouse; }
	}

	/// <summary>
	/// 人員拡張数.
	/// </summary>
	private string m_extend_personnel
	{
		get{ return this._extend_personnel; }
		set{ this._extend_personnel = value; }
	}
	public string extend_personnel
	{
		get{ return this._extend_personnel; }
	}

	private string m_unlock_develop_line
	{
		get{ return this._unlock_develop_line; }
		set{ this._unlock_develop_line = value; }
	}
	public string unlock_develop_line
	{
		get{ return this._unlock_develop_line; }
	}

	private string m_unlock_decompose_line
	{
		get{ return this._unlock_decompose_line; }
		set{ this._unlock_decompose_line = value; }
	}
	public string unlock_decompose_line
	{
		get{ return this._unlock_decompose_line; }
	}
	#endregion

	#region コンストラクタ
	/// <summary>
	/// Initializes a new instance of the <see cref="NR_parts_expand_max_list"/> class.
	/// </summary>
	public NR_parts_expand_max_list()
	{
	}
	#endregion
	
	public override bool initialize( Dictionary<object, object> i_Data )
	{
		if( i_Data == null )
			return false;
		
		// Same copy, parse and store pattern for each of the four strings; a failed _parse returns
		// false at once, leaving fields already set in place.
		string l_extend_warehouse = this.m_extend_warehouse;
		if( this._parse(ref l_extend_warehouse, i_Data, "extend_warehouse", true ) == false ) return false;
		this.m_extend_warehouse = l_extend_warehouse;
		string l_extend_personnel = this.m_extend_personnel;
		if( this._parse(ref l_extend_personnel, i_Data, "extend_personnel", true ) == false ) return false;
		this.m_extend_personnel = l_extend_personnel;
		string l_unlock_develop_line = this.m_unlock_develop_line;
		if( this._parse(ref l_unlock_develop_line, i_Data, "unlock_develop_line", true ) == false ) return false;
		this.m_unlock_develop_line = l_unlock_develop_line;
		string l_unlock_decompose_line = this.m_unlock_decompose_line;
		if( this._parse(ref l_unlock_decompose_line, i_Data, "unlock_decompose_line", true ) == false ) return false;
		this.m_unlock_decompose_line = l_unlock_decompose_line;
		return	true;
	}
}
