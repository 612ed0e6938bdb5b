/*
 * Holds one gacha history record parsed from a server response dictionary: two ids, a creation
 * time, the gacha id and a JSON string of the items obtained. initialize fills masked backing
 * fields (numbers XORed or bit-inverted, strings Base64-encoded), and the public properties decode
 * them on each read. item_json_struct turns item_json into an array of JsonParts on first read and
 * caches it. getCombinationData flattens the decoded fields into a delimited string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

/// <summary>
/// NR ガチャ利用履歴パーツ
/// </summary>
[System.Serializable]
public class NR_parts_user_gacha_history : NR_Base_parts
{
	/// <summary>
	///  獲得アイテム情報構造体
	/// </summary>
	public struct JsonParts
	{
		public int rarity;
		public string id;
		public int num;
	}
	
	/// <summary>
	/// Parses item_json with JSONObject and maps each element of the top-level list to a JsonParts.
	/// It reads each element's rarity, item_id and num fields. The numbers are read as floats
	/// through .f and cast to int, which truncates toward zero (3.0 becomes 3).
	/// </summary>
	public JsonParts[] item_json_struct
	{
		get {
			if (m_item_json_struct != null) {
				return m_item_json_struct;
			}

			JSONObject json = new JSONObject(item_json, -2, false, false);
			Func<JSONObject, JsonParts> convert = e => {
				return new JsonParts {
					rarity = (int)e.GetField("rarity").f,
					id = e.GetField("item_id").str,
					num = (int)e.GetField("num").f
				};
			};
			// The array is cached here and returned on later reads. It is not rebuilt if
			// initialize later replaces item_json.
			m_item_json_struct = json.list.Select(convert).ToArray();
			return m_item_json_struct;
		}
	}

    private NR_parts_user_gacha_history.JsonParts[]   m_item_json_struct = null;

	/// <summary>
	/// NR user_gacha_history テーブルのキー.
	/// </summary>
	public long user_gacha_history_id
	{
		get{ return m_user_gacha_history_id; }
	}
	
	/// <summary>
	/// 購入したユーザーのユーザーID.
	/// </summary>
	public long user_id
	{
		get{ return m_user_id; }
	}
	
	
	/// <summary>
	/// 購入日時.
	/// </summary>
	public string created_at
	{
		get{ return m_created_at; }
	}
	
	/// <summary>
	/// 購入したガチャID.
	/// </summary>
	public string gacha_id
	{
		get{ return m_gacha_id; }
	}
	
	/// <summary>
	/// 獲得したアイテム情報.
	/// </summary>
	public string item_json
	{
		get{ return m_item_json; }
	}

    /// <summary>
    /// Parses the five keys in order using the same copy, _parse by ref, store-back steps. A
    /// failure returns false at once, leaving the fields parsed before it already updated.
    /// </summary>
    public override bool initialize(Dictionary<System.Object, System.Object> i_Data)
	{
		if( i_Data == null )
		{
			return false;
		}

		long _user_gacha_history_id = m_user_gacha_history_id;
		if( _parse( ref _user_gacha_history_id, i_Data, "user_gacha_history_id" ) == false ) { return false; }
		m_user_gacha_history_id = _user_gacha_history_id;

		long _user_id = m_user_id;
		if( _parse( ref _user_id, i_Data, "user_id" ) == false ) { return false; }
		m_user_id = _user_id;

		string _created_at = m_created_at;
		if( _parse( ref _created_at, i_Data, "created_at", false ) == false ) { return false; }
		m_created_at = _created_at;

		string _gacha_id = m_gacha_id;
		if( _parse( ref _gacha_id, i_Data, "gacha_id", true ) == false ) { return false; }
		m_gacha_id = _gacha_id;

		string _item_json = m_item_json;
		if( _parse( ref _item_json, i_Data, "item_json", true ) == false ) { return false; }
		m_item_json = _item_json;

		return true;
	}
	
	/// <summary>
	/// Joins the decoded fields with commas and ends with a semicolon. item_json is inserted as-is,
	/// so any commas inside the JSON appear in the output as well.
	/// </summary>
	public string getCombinationData()
	{
		StringBuilder _sb = new StringBuilder();
		
		return _sb.Append(		m_user_gacha_history_id + "," + 
								m_user_id + "," + 
								m_created_at + "," + 
								m_gacha_id + "," + 
								m_item_json + 
								";")
						.ToString();
	}

    private long m_user_gacha_history_id_xor;
	/// <summary>
	/// NR user_gacha_history テーブルのキー.
	/// </summary>
	private long m_user_gacha_history_id
    {
        get{ return ( m_user_gacha_history_id_xor ^ -48183379L ) ; }
        set{ m_user_gacha_history_id_xor = ( value ^ -48183379L ) ; }
    }
    private long m_user_id_xor;
	/// <summary>
	/// 購入したユーザーのユーザーID.
	/// </summary>
	private long m_user_id
    {
        // Pure bit inversion with no XOR constant. With the backing field at its default of 0,
        // user_id reads as -1 until initialize sets it.
        get{ return ~m_user_id_xor ; }
        set{ m_user_id_xor = ~value ; }
    }
    private string m_created_at_base64;
	/// <summary>
	/// 購入日時.
	/// </summary>
	private string m_created_at
    {
        get				    { return ( m_created_at_base64 != null ) ? Encoding.UTF8.GetString( Convert.FromBase64String( m_created_at_base64 ) ) : null; }
        set				    { m_created_at_base64 = ( value != null ) ? Convert.ToBase64String( Encoding.UTF8.GetBytes( value ) ) : null; }
    }
    private string m_gacha_id_base64;
	/// <summary>
	/// 購入したガチャID.
	/// </summary>
	private string m_gacha_id
    {
        get				    { return ( m_gacha_id_base64 != null ) ? Encoding.UTF8.GetString( Convert.FromBase64String( m_gacha_id_base64 ) ) : null; }
        set				    { m_gacha_id_base64 = ( value != null ) ? Convert.ToBase64String( Encoding.UTF8.GetBytes( value ) ) : null; }
    }
    private string m_item_json_base64;
	/// <summary>
	/// 獲得したアイテム情報.
	/// </summary>
	private string m_item_json
    {
        get				    { return ( m_item_json_base64 != null ) ? Encoding.UTF8.GetString( Convert.FromBase64String( m_item_json_base64 ) ) : null; }
        set				    { m_item_json_base64 = ( value != null ) ? Convert.ToBase64String( Encoding.UTF8.GetBytes( value ) ) : null; }
    }
}
