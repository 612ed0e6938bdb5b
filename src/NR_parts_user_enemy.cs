/*
 * Holds one user_enemy record for battle, filled by initialize from a parsed server response
 * dictionary and exposed through read-only properties. Each record value lives in a masked backing
 * field: numbers are stored XORed, some also bit-inverted, with a fixed constant, and strings are
 * stored as Base64 of their UTF-8 bytes. The private properties undo this on every read and redo
 * it on every write. initialize must run before the values mean anything; master_data then looks
 * up the enemy master row by enemy_id, and getCombinationData flattens the decoded fields into one
 * delimited string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;

/// <summary>
/// NR user_enemyテーブルの1レコード(for Battle)
/// </summary>
[System.Serializable]
public class NR_parts_user_enemy : NR_Base_parts
{
    /// <summary>
    /// Looks up the enemy master row for the current enemy_id on first read and caches it in
    /// m_master_data. Only a non-null result is kept, so if the lookup returns null, the next read
    /// tries again.
    /// </summary>
    public NR_parts_mst_enemy master_data
    {
        get
        {
            if ( m_master_data == null )
            {
                m_master_data = Global.param.master.GetMstEnemyData( enemy_id, true );
            }
            return m_master_data;
        }
    }

	/// <summary>
	/// NR user_enemy テーブルのキー.
	/// </summary>
	public long user_enemy_id
	{
		get{ return m_user_enemy_id; }
	}
	
	public long user_id
	{
		get{ return m_user_id; }
	}
	
	
	public string enemy_id
	{
		get{ return m_enemy_id; }
	}
	
	public int enemy_type
	{
		get{ return m_enemy_type; }
	}
	
	/// <summary>
	/// ウィンカウント.
	/// </summary>
	public int win_count
	{
		get{ return m_win_count; }
	}

	public int is_check
	{
		get{ return m_is_check; }
	}
	
	/// <summary>
	/// URレアの戦利品.
	/// </summary>
	public string ur_item_id
	{
		get{ return m_ur_item_id; }
	}
	
	/// <summary>
	/// SRレアの戦利品.
	/// </summary>
	public string sr_item_id
	{
		get{ return m_sr_item_id; }
	}
	
	/// <summary>
	/// Ｒレアの戦利品.
	/// </summary>
	public string r_item_id
	{
		get{ return m_r_item_id; }
	}
	
	/// <summary>
	/// UCレアの戦利品.
	/// </summary>
	public string uc_item_id
	{
		get{ return m_uc_item_id; }
	}
	
	/// <summary>
	/// C レアの戦利品.
	/// </summary>
	public string c_item_id
	{
		get{ return m_c_item_id; }
	}

	/// <summary>
	/// クエスト進捗の出現敵の使い捨て情報を解析する.
	/// </summary>
	/// <param name="i_Data">JSON解析された応答.</param>
	/// <returns>解析の成否.</returns>
    public override bool initialize( Dictionary<System.Object, System.Object> i_Data )
	{
		if( i_Data == null )
		{
			return false;
		}

        // Every field follows the same three steps. The decoded current value is copied into a
        // local, _parse overwrites it by ref from the matching key in i_Data, and the local is
        // stored back only when _parse reports success. The method returns at the first failure,
        // so fields parsed before it keep their new values and later ones keep their old ones.
        long _user_enemy_id = m_user_enemy_id;
        if ( _parse( ref _user_enemy_id, i_Data, "user_enemy_id" ) == false ) { return false; }
        m_user_enemy_id = _user_enemy_id;
        long _user_id = m_user_id;
        if ( _parse( ref _user_id, i_Data, "user_id" ) == false ) { return false; }
        m_user_id = _user_id;
        string _enemy_id = m_enemy_id;
        // The string fields pass an extra flag to _parse: true for enemy_id and false for the five
        // item ids. What the flag does is defined by _parse in NR_Base_parts.
        if ( _parse( ref _enemy_id, i_Data, "enemy_id", true ) == false ) { return false; }
        m_enemy_id = _enemy_id;
        int _enemy_type = m_enemy_type;
        if ( _parse( ref _enemy_type, i_Data, "enemy_type" ) == false ) { return false; }
        m_enemy_type = _enemy_type;
        int _win_count = m_win_count;
        if ( _parse( ref _win_count, i_Data, "win_count" ) == false ) { return false; }
        m_win_count = _win_count;
        int _is_check = m_is_check;
        if ( _parse( ref _is_check, i_Data, "is_check" ) == false ) { return false; }
        m_is_check = _is_check;
        string _ur_item_id = m_ur_item_id;
        if ( _parse( ref _ur_item_id, i_Data, "ur_item_id", false ) == false ) { return false; }
        m_ur_item_id = _ur_item_id;
        string _sr_item_id = m_sr_item_id;
        if ( _parse( ref _sr_item_id, i_Data, "sr_item_id", false ) == false ) { return false; }
        m_sr_item_id = _sr_item_id;
        string _r_item_id = m_r_item_id;
        if ( _parse( ref _r_item_id, i_Data, "r_item_id", false ) == false ) { return false; }
        m_r_item_id = _r_item_id;
        string _uc_item_id = m_uc_item_id;
        if ( _parse( ref _uc_item_id, i_Data, "uc_item_id", false ) == false ) { return false; }
        m_uc_item_id = _uc_item_id;
        string _c_item_id = m_c_item_id;
        if ( _parse( ref _c_item_id, i_Data, "c_item_id", false ) == false ) { return false; }
        m_c_item_id = _c_item_id;

		return true;
	}
	
	/// <summary>
	/// Joins the eleven decoded fields in declaration order with commas and ends with a semicolon.
	/// Null strings concatenate as empty text. For example, ids 5 and 7, enemy "e1", type 2, wins
	/// 3, check 0 and no item ids give "5,7,e1,2,3,0,,,,,;".
	/// </summary>
	public string getCombinationData()
	{
		StringBuilder _sb = new StringBuilder();
		
		return _sb.Append( m_user_enemy_id +","+
							m_user_id +","+
							m_enemy_id +","+
							m_enemy_type +","+
							m_win_count +","+
							m_is_check +","+
							m_ur_item_id +","+
							m_sr_item_id +","+
							m_r_item_id +","+
							m_uc_item_id +","+
							m_c_item_id +
							";")
						.ToString();
	}

    /// <summary>
    /// Cache for master_data. initialize does not clear it, so it keeps the row found for the
    /// enemy_id in effect at the first successful lookup.
    /// </summary>
    private NR_parts_mst_enemy  m_master_data   = null;

    /// <summary>
    /// Raw storage for user_enemy_id. The property XORs with the same constant on get and set, so a
    /// value round-trips unchanged. Left at its default of 0, this field makes user_enemy_id read
    /// back as the constant itself rather than 0 until initialize sets it.
    /// </summary>
    private long m_user_enemy_id_xor;
	/// <summary>
	/// NR user_enemy テーブルのキー.
	/// </summary>
	private long m_user_enemy_id
    {
        get{ return ( m_user_enemy_id_xor ^ 1290417598L ) ; }
        set{ m_user_enemy_id_xor = ( value ^ 1290417598L ) ; }
    }
    private long m_user_id_xor;
	/// <summary>
	/// The getter and setter both compute ~(x ^ k), and applying that twice returns x, so the two
	/// directions cancel.
	/// </summary>
	private long m_user_id
    {
        get{ return ~( m_user_id_xor ^ -1823273408L ) ; }
        set{ m_user_id_xor = ~( value ^ -1823273408L ) ; }
    }
    private string m_enemy_id_base64;
	/// <summary>
	/// Stores the text as Base64 of its UTF-8 bytes, and every read decodes it again. Null is kept
	/// as null in both directions.
	/// </summary>
	private string m_enemy_id
    {
        get				    { return ( m_enemy_id_base64 != null ) ? Encoding.UTF8.GetString( Convert.FromBase64String( m_enemy_id_base64 ) ) : null; }
        set				    { m_enemy_id_base64 = ( value != null ) ? Convert.ToBase64String( Encoding.UTF8.GetBytes( value ) ) : null; }
    }
    private int m_enemy_type_xor;
	private int m_enemy_type
    {
        get{ return ( m_enemy_type_xor ^ -2145121200 ) ; }
        set{ m_enemy_type_xor = ( value ^ -2145121200 ) ; }
    }
    /// <summary>
    /// With this starting value the getter yields 0 before initialize. The getter's constant is the
    /// bitwise complement of this one, so the XOR gives -1 and ~(-1) is 0.
    /// </summary>
    private int m_win_count_xor = 1135437538;
	/// <summary>
	/// ウィンカウント.
	/// </summary>
	private int m_win_count
    {
        get{ return ~( m_win_count_xor ^ -1135437539 ) ; }
        set{ m_win_count_xor = ~( value ^ -1135437539 ) ; }
    }
    /// <summary>
    /// Because ~(-1) = 0, is_check reads as 0 until initialize sets it.
    /// </summary>
    private int m_is_check_xor = -1;
	private int m_is_check
    {
        get{ return ~m_is_check_xor ; }
        set{ m_is_check_xor = ~value ; }
    }
    private string m_ur_item_id_base64;
	/// <summary>
	/// URレアの戦利品.
	/// </summary>
	private string m_ur_item_id
    {
        get				    { return ( m_ur_item_id_base64 != null ) ? Encoding.UTF8.GetString( Convert.FromBase64String( m_ur_item_id_base64 ) ) : null; }
        set				    { m_ur_item_id_base64 = ( value != null ) ? Convert.ToBase64String( Encoding.UTF8.GetBytes( value ) ) : null; }
    }
    private string m_sr_item_id_base64;
	/// <summary>
	/// SRレアの戦利品.
	/// </summary>
	private string m_sr_item_id
    {
        get				    { return ( m_sr_item_id_base64 != null ) ? Encoding.UTF8.GetString( Convert.FromBase64String( m_sr_item_id_base64 ) ) : null; }
        set				    { m_sr_item_id_base64 = ( value != null ) ? Convert.ToBase64String( Encoding.UTF8.GetBytes( value ) ) : null; }
    }
    private string m_r_item_id_base64;
	/// <summary>
	/// Ｒレアの戦利品.
	/// </summary>
	private string m_r_item_id
    {
        get				    { return ( m_r_item_id_base64 != null ) ? Encoding.UTF8.GetString( Convert.FromBase64String( m_r_item_id_base64 ) ) : null; }
        set				    { m_r_item_id_base64 = ( value != null ) ? Convert.ToBase64String( Encoding.UTF8.GetBytes( value ) ) : null; }
    }
    private string m_uc_item_id_base64;
	/// <summary>
	/// UCレアの戦利品.
	/// </summary>
	private string m_uc_item_id
    {
        get				    { return ( m_uc_item_id_base64 != null ) ? Encoding.UTF8.GetString( Convert.FromBase64String( m_uc_item_id_base64 ) ) : null; }
        set				    { m_uc_item_id_base64 = ( value != null ) ? Convert.ToBase64String( Encoding.UTF8.GetBytes( value ) ) : null; }
    }
    private string m_c_item_id_base64;
	/// <summary>
	/// C レアの戦利品.
	/// </summary>
	private string m_c_item_id
    {
        get				    { return ( m_c_item_id_base64 != null ) ? Encoding.UTF8.GetString( Convert.FromBase64String( m_c_item_id_base64 ) ) : null; }
        set				    { m_c_item_id_base64 = ( value != null ) ? Convert.ToBase64String( Encoding.UTF8.GetBytes( value ) ) : null; }
    }
}
