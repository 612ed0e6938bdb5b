/*
 * Holds one machine master record. initialize fills four private serialized fields from a
 * key/value dictionary, the read-only properties expose them, and getCombinationData writes them
 * back out as one comma-separated line ending in a semicolon.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class NR_parts_mst_machine : NR_Base_parts {
	#region Variables 
	/// <summary>
	/// gachaMachineId.
	/// </summary>
	[SerializeField]
	private	string		m_machine_id;
	public	string		machine_id {
		get {
			return m_machine_id;
		}
	}

	/// <summary>
	/// 機械の排出率
	/// </summary>
	[SerializeField]
	private	int			m_rate;
	public	int			rate {
		get {
			return m_rate;
		}
	}

	/// <summary>
	/// 基本アイテムのId
	/// </summary>
	[SerializeField]
	private	string		m_item_id;
	public	string		item_id {
		get {
			return m_item_id;
		}
	}

	/// <summary>
	/// 基本アイテムの数
	/// </summary>
	[SerializeField]
	private	int			m_item_num;
	public	int			item_num {
		get {
			return m_item_num;
		}
	}

	#endregion

	/// <summary>
	/// 初期値設定.
	/// </summary>
	/// <returns><c>true</c> if all values were parsed.</returns>
	/// <param name="i_Data">Data.</param>
	public	override	bool	initialize(Dictionary<object, object> i_Data = null ) {
		// A missing dictionary fails at once, before any field is touched.
		if(i_Data == null) {
			return false;
		}
		
		// Keys are read in the order getCombinationData writes them, and the first failed parse
		// returns false, so later keys are never read.
		if(_parse(ref m_machine_id, i_Data, "machine_id", true) == false)	return false;
		if(_parse(ref m_rate		, i_Data, "rate"					) == false)	return false;
		if(_parse(ref m_item_id		, i_Data, "item_id", true			) == false)	return false;
		if(_parse(ref m_item_num	, i_Data, "item_num"				) == false)	return false;
		return(true);
	}
	public string getCombinationData() {
		var sb = new System.Text.StringBuilder ();
		// For example, machine_id "m1", rate 10, item_id "i1" and item_num 2 give "m1,10,i1,2;".
		return sb.Append (machine_id
			+ "," + m_rate
			+ "," + m_item_id  
			+ "," + m_item_num  
			+ ";") 
			.ToString ();
	}
}
