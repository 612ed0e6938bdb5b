/*
 * Holds one item row that carries a machine_id. initialize copies ten values from a key/value
 * dictionary into private serialized fields, and read-only properties expose them without any
 * setter. getCombinationData joins the same ten values back, in the order they were parsed, into a
 * comma-separated line closed by a semicolon.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class NR_parts_mst_machine_item : NR_Base_parts {
	#region Variables 
	/// <summary>
	/// machineItemId.
	/// </summary>
	[SerializeField]
	private	string		m_machine_item_id;
	public	string		machine_item_id {
		get {
			return m_machine_item_id;
		}
	}

	/// <summary>
	/// gachaId.
	/// </summary>
	[SerializeField]
	private	string		m_machine_id;
	public	string		machine_id {
		get {
			return m_machine_id;
		}
	}

	/// <summary>
	/// アイテムId.
	/// </summary>
	[SerializeField]
	private	string		m_item_id;
	public	string		item_id {
		get {
			return m_item_id;
		}
	}

	/// <summary>
	/// 個数.
	/// </summary>
	[SerializeField]
	private	int			m_num;
	public	int			num {
		get {
			return m_num;
		}
	}

	/// <summary>
	/// 価格.
	/// </summary>
	[SerializeField]
	private	int			m_price;
	public	int			price {
		get {
			return m_price;
		}
	}

	/// <summary>
	/// ガシャ内の番号.
	/// </summary>
	[SerializeField]
	private	int			m_no;
	public	int			no {
		get {
			return m_no;
		}
	}

	/// <summary>
	/// アイテム名.
	/// </summary>
	[SerializeField]
	private	string		m_name;
	public	string		name {
		get {
			return m_name;
		}
	}

	/// <summary>
	/// 説明.
	/// </summary>
	[SerializeField]
	private	string		m_description;
	public	string		description {
		get {
			return m_description;
		}
	}

	/// <summary>
	/// 画像名.
	/// </summary>
	[SerializeField]
	private	string		m_icon_file;
	public	string		icon_file {
		get {
			return m_icon_file;
		}
	}

	/// <summary>
	/// 有効フラグ.
	/// </summary>
	[SerializeField]
	private	int			m_is_valid;
	public	int			is_valid {
		get {
			return m_is_valid;
		}
	}

	#endregion

	/// <summary>
	/// 初期値設定.
	/// </summary>
	/// <returns><c>true</c> if all values were parsed.</returns>
	/// <param name="i_Data">Data.</param>
	public	override	bool	initialize(Dictionary<object, object> i_Data = null ) {
		// Null input returns false, with every field left as it was.
		if(i_Data == null) {
			return false;
		}
		
		// Each key is parsed in turn, and the first failure returns false at once. Keys after it
		// are not read, and nothing done for earlier keys is undone here.
		if(_parse(ref m_machine_item_id	, i_Data, "machine_item_id"			, true ) == false)	return false;
		if(_parse(ref m_machine_id		, i_Data, "machine_id"				, true ) == false)	return false;
		if(_parse(ref m_item_id			, i_Data, "item_id"					, true ) == false)	return false;
		if(_parse(ref m_num				, i_Data, "num"						) == false)	return false;
		if(_parse(ref m_price			, i_Data, "price"					) == false)	return false;
		if(_parse(ref m_no				, i_Data, "no"						) == false)	return false;
		if(_parse(ref m_name			, i_Data, "name"					, true ) == false)	return false;
		if(_parse(ref m_description	, i_Data, "description"				, true ) == false)	return false;
		if(_parse(ref m_icon_file		, i_Data, "icon_file"				, true ) == false)	return false;
		// is_valid is stored as an int, so it is written out as its decimal number.
		if(_parse(ref m_is_valid		, i_Data, "is_valid"				) == false)	return false;
		return(true);
	}
	public string getCombinationData() {
		var sb = new System.Text.StringBuilder ();
		// The getters only return the fields, so mixing field and property reads changes nothing.
		// For example, "a", "m", "i", 3, 100, 1, "N", "D", "x.png", 1 give
		// "a,m,i,3,100,1,N,D,x.png,1;". Values are appended as they are, without quoting, and a
		// null string adds nothing between its commas.
		return sb.Append (m_machine_item_id
			+ "," + machine_id
			+ "," + item_id  
			+ "," + num 
			+ "," + price  
			+ "," + no  
			+ "," + name  
			+ "," + description  
			+ "," + icon_file
			+ "," + is_valid
			+ ";") 
			.ToString ();
	}
}
