/*
 * Holds one maintenance master record. initialize reads an id, two int codes, a comment and a
 * start and end date from a key/value dictionary, in the same order getCombinationData writes them
 * as a comma-separated line ending in a semicolon.
 */
using UnityEngine;

using System.Security.Cryptography;
using System.Collections.Generic;
using System.Text;

[System.Serializable]
public class NR_parts_mst_maintenance : NR_Base_parts
{
	#region Variables 
	/// <summary>
	/// maintenanceId.
	/// </summary>
	[SerializeField]
	private	long		m_maintenance_id;
	public	long		maintenance_id {
		get {
			return m_maintenance_id;
		}
	}

	/// <summary>
	/// メンテ種類.
	/// </summary>
	[SerializeField]
	private	int			m_type;
	public	int			type {
		get {
			return m_type;
		}
	}

	/// <summary>
	/// 実施or強制.
	/// </summary>
	[SerializeField]
	private	int			m_enable_flag;
	public	int			enable_flag {
		get {
			return m_enable_flag;
		}
	}

	/// <summary>
	/// コメント.
	/// </summary>
	[SerializeField]
	private	string		m_comment;
	public	string		comment {
		get {
			return m_comment;
		}
	}
	
	/// <summary>
	/// 配信開始日.
	/// </summary>
	[SerializeField]
	private	string		m_start_date;
	public	string		start_date {
		get {
			return m_start_date;
		}
	}

	/// <summary>
	/// 配信終了日.
	/// </summary>
	[SerializeField]
	private	string		m_end_date;
	public	string		end_date {
		get {
			return m_end_date;
		}
	}

	#endregion
	
	/// <summary>
	/// 初期値設定.
	/// </summary>
	/// <returns><c>true</c> if all values were parsed.</returns>
	/// <param name="i_Data">Data.</param>
	public	override	bool	initialize( Dictionary<object, object> i_Data = null ) {
		// Null input returns false with no field changed.
		if(i_Data == null) {
			return false;
		}
		
		// maintenance_id is parsed into a long. The first key that fails returns false, and the
		// keys after it are skipped.
		if(_parse(ref m_maintenance_id	, i_Data, "maintenance_id"			) == false)	return false;
		if(_parse(ref m_type			, i_Data, "type"					) == false)	return false;
		if(_parse(ref m_enable_flag		, i_Data, "enable_flag"				) == false)	return false;
		if(_parse(ref m_comment			, i_Data, "comment"					, true ) == false)	return false;
		if(_parse(ref m_start_date		, i_Data, "start_date"				, true ) == false)	return false;
		// end_date, unlike the other string keys here, passes false as the last argument. Neither
		// date field has an initializer, so both are null until set.
		if(_parse(ref m_end_date		, i_Data, "end_date"				, false ) == false)	return false;
		return(true);
	}
	public string getCombinationData() {
		var sb = new System.Text.StringBuilder ();
		// For example, id 5, type 1, enable_flag 0, comment "c" and dates "s" and "e" give
		// "5,1,0,c,s,e;". A null end_date gives "5,1,0,c,s,;".
		return sb.Append (m_maintenance_id
			+ "," + m_type
			+ "," + m_enable_flag
			+ "," + m_comment
			+ "," + m_start_date
			+ "," + m_end_date
			+ ";") 
			.ToString ();
	}
}
