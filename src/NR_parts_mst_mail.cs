/*
 * Holds one mail master record with an id, a title, a body, an item_json string and a start and
 * end date. initialize reads seven values from a key/value dictionary in a fixed order and stops
 * at the first failure. getCombinationData writes the same seven values back as a comma-separated
 * line ending in a semicolon.
 */
using UnityEngine;

using System.Security.Cryptography;
using System.Collections.Generic;
using System.Text;

[System.Serializable]
public class NR_parts_mst_mail : NR_Base_parts
{
	#region Variables 
	/// <summary>
	/// mailId.
	/// </summary>
	[SerializeField]
	private	long		m_mail_id;
	public	long		mail_id {
		get {
			return m_mail_id;
		}
	}

	/// <summary>
	/// game_date.
	/// </summary>
	[SerializeField]
	private	string		m_game_date;
	public	string		game_date {
		get {
			return m_game_date;
		}
	}

	/// <summary>
	/// タイトル.
	/// </summary>
	[SerializeField]
	private	string		m_title;
	public	string		title {
		get {
			return m_title;
		}
	}
	
    /// <summary>
    /// 本文.
    /// </summary>
    [SerializeField]
    private string m_body;
    public string body
    {
        get
        {
            return m_body;
        }
    }

    /// <summary>
    /// アイテム情報.
    /// </summary>
    [SerializeField]
    private string m_item_json;
    public string item_json
    {
        get
        {
            return m_item_json;
        }
    }

    /// <summary>
    /// 配信開始日.
    /// </summary>
    [SerializeField]
	private	string		m_start_date = "1000-1-1";
	public	string		start_date {
		get {
			return m_start_date;
		}
	}

	/// <summary>
	/// 配信終了日.
	/// </summary>
	[SerializeField]
	private	string		m_end_date = "9999-12-31";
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
		// A null dictionary returns false before any key is read.
		if(i_Data == null) {
			return false;
		}
		
		// mail_id is parsed into a long, not an int.
		if(_parse(ref m_mail_id			, i_Data, "mail_id"					) == false)	return false;
		if(_parse(ref m_game_date		, i_Data, "game_date"				, true ) == false)	return false;
		if(_parse(ref m_title			, i_Data, "title"					, true ) == false)	return false;
		if(_parse(ref m_body			, i_Data, "body"					, true ) == false)	return false;
		// item_json is the only key here read with false as the last argument. Every other string
		// key passes true.
		if(_parse(ref m_item_json		, i_Data, "item_json"				, false ) == false)	return false;
		if(_parse(ref m_start_date		, i_Data, "start_date"				, true ) == false)	return false;
		if(_parse(ref m_end_date		, i_Data, "end_date"				, true ) == false)	return false;
		return(true);
	}

	public string getCombinationData() {
		var sb = new System.Text.StringBuilder ();
		// A body or item_json that contains commas or semicolons is appended unchanged, so the
		// line then holds more separators than the seven fields need.
		return sb.Append (m_mail_id 
			+ "," + m_game_date
			+ "," + m_title  
			+ "," + m_body  
			+ "," + m_item_json
			+ "," + m_start_date
			+ "," + m_end_date
			+ ";") 
			.ToString ();
	}
}
