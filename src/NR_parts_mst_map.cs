/*
 * Holds one map master record: its id, its name, a lock value, an hour count, three unlock ids and
 * two dates. initialize copies nine dictionary values into the private serialized fields in a
 * fixed order, and the read-only properties expose them. getCombinationData writes those nine
 * values back, in the same order, as a comma-separated line ending in a semicolon.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Text;

#region マップ情報
[System.Serializable]
public class NR_parts_mst_map : NR_Base_parts
{
	#region Variables
	/// <summary>
	/// マップID
	/// </summary>
	public	string		map_id {
		get {
			return m_map_id;
		}
	}
	[SerializeField]
	private	string		m_map_id;
	
	/// <summary>
	/// マップ名
	/// </summary>
	public	string		name {
		get {
			return m_name;
		}
	}
	[SerializeField]
	private	string		m_name;

	/// <summary>
	/// 解開状況
	/// </summary>
	public	int			is_lock {
		get {
			return m_is_lock;
		}
	}
	/// <summary>
	/// is_lock and unlock_hr start at 0 through their initializers.
	/// </summary>
	[SerializeField]
	private	int			m_is_lock = 0;

	/// <summary>
	/// 解開経過時間
	/// </summary>
	public	int			unlock_hr {
		get {
			return m_unlock_hr;
		}
	}
	[SerializeField]
	private	int			m_unlock_hr = 0;

	/// <summary>
	/// 解開クエストID
	/// </summary>
	public	string			unlock_quest_id {
		get {
			return m_unlock_quest_id;
		}
	}
	[SerializeField]
	private	string			m_unlock_quest_id;

	/// <summary>
	/// 解開指名手配ID
	/// </summary>
	public	string			unlock_wanted_id {
		get {
			return m_unlock_wanted_id;
		}
	}
	[SerializeField]
	private	string			m_unlock_wanted_id;

	/// <summary>
	/// 解開ストーリーID
	/// </summary>
	public	string			unlock_talk_id {
		get {
			return m_unlock_talk_id;
		}
	}
	[SerializeField]
	private	string			m_unlock_talk_id;

	/// <summary>
	/// 配信開始時間
	/// </summary>
	public	string			start_date {
		get {
			return m_start_date;
		}
	}
	[SerializeField]
	private	string		m_start_date = "1000-1-1";
	
	/// <summary>
	/// 登録日時
	/// </summary>
	public	string			regist_date {
		get {
			return m_regist_date;
		}
	}
	[SerializeField]
	private	string		m_regist_date = "1000-1-1";

	#endregion
		
	public override bool initialize( Dictionary<object, object> i_Data= null ) {
		// A null dictionary returns false before any field is parsed.
		if(i_Data == null)	return(false);
		// The first failed parse returns false, and the keys after it are left unread.
		if(_parse(ref m_map_id				,i_Data,"map_id"				,true) == false)	return(false);	
		if(_parse(ref m_name				,i_Data,"name"					,true) == false)	return(false);	
		if(_parse(ref m_is_lock				,i_Data,"is_lock"							) == false)	return(false);	
		if(_parse(ref m_unlock_hr			,i_Data,"unlock_hr"							) == false)	return(false);	
		// The three unlock id keys are the only ones read with false. map_id, name and both dates
		// pass true.
		if(_parse(ref m_unlock_quest_id		,i_Data,"unlock_quest_id"		,false) == false)	return(false);	
		if(_parse(ref m_unlock_wanted_id	,i_Data,"unlock_wanted_id"		,false) == false)	return(false);	
		if(_parse(ref m_unlock_talk_id		,i_Data,"unlock_talk_id"		,false) == false)	return(false);	
		if(_parse(ref m_start_date			,i_Data,"start_date"			,true ) == false)	return(false);	
		if(_parse(ref m_regist_date			,i_Data,"regist_date"			,true ) == false)	return(false);	
		return true;
	}
	public string getCombinationData() {
		var sb = new System.Text.StringBuilder ();
		// For example, "m1", "Town", 1, 24, null, null, "t1", "s" and "r" give
		// "m1,Town,1,24,,,t1,s,r;", because each null id leaves an empty slot between commas.
		return sb.Append (m_map_id
			+ "," + m_name  
			+ "," + m_is_lock  
			+ "," + m_unlock_hr  
			+ "," + m_unlock_quest_id  
			+ "," + m_unlock_wanted_id  
			+ "," + m_unlock_talk_id  
			+ "," + m_start_date  
			+ "," + m_regist_date  
			+ ";") 
			.ToString ();
	}
}
#endregion
