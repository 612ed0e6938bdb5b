/*
 * Holds one user_param record: hr, experience, helper points, gold, several MT parts, boosts and
 * dates. initialize parses these from a server response dictionary into masked backing fields,
 * with numbers XORed and sometimes bit-inverted with fixed constants and strings Base64-encoded.
 * The public properties decode those fields. The int_* properties return amounts capped at fixed
 * maximums, and each matching countstop_* reports whether its cap applied. GetHavePrice picks one
 * capped amount by shop type, while getCombinationData flattens the uncapped decoded values into
 * one delimited string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;

/// <summary>
/// NR user_paramテーブルの1レコード
/// </summary>
[System.Serializable]
public class NR_parts_user_param : NR_Base_parts
{
	/// <summary>
	/// Sums the three MT parts as an int; for example, addition 10, charge 200 and free 5 give 215.
	/// </summary>
	public int			mt_all
	{
		get
		{
			return mt_addition + mt_charge + mt_free;
		}
	}

	/// <summary>
	/// Caps gold at MaxG. Gold of 12,000,000 exceeds 9,999,999, so 9,999,999 is returned. Otherwise
	/// the long is cast to int, and that value is at most MaxG.
	/// </summary>
	public int int_gold
	{
		get{ return (countstop_gold) ? MaxG : (int)gold; }
	}

	public bool countstop_gold
	{
		get{ return gold > MaxG; }
	}

	/// <summary>
	/// Caps the same way with MaxHPT. Its value of 999,999,999 still fits in an int, so the cast
	/// keeps the value.
	/// </summary>
	public int int_hpt
	{
		get{ return (countstop_hpt) ? MaxHPT : (int)hpt; }
	}

	public bool countstop_hpt
	{
		get{ return hpt > MaxHPT; }
	}

	/// <summary>
	/// Caps the combined total from mt_all at MaxMT, so int_mt_all is at most 999,999.
	/// </summary>
	public int int_mt_all
	{
		get{ return (countstop_mt_all) ? MaxMT : mt_all; }
	}
	
	public bool countstop_mt_all
	{
		get{ return (mt_all > MaxMT); }
	}
	
	
	/// <summary>
	/// Because the test is &lt;=, a charge exactly equal to MaxMT is returned unchanged. The result
	/// is always at most MaxMT.
	/// </summary>
	public int int_charge
	{
		get {
			return (mt_charge <= MaxMT) ? mt_charge : MaxMT;
		}
	}
	
	public bool countstop_charge
	{
		get{ return (mt_charge > MaxMT); }
	}
	
	
	/// <summary>
	/// Counts mt_addition together with mt_free as the free amount. For example, 600,000 + 500,000
	/// = 1,100,000 exceeds 999,999, so 999,999 is returned and countstop_free is true.
	/// </summary>
	public int int_free
	{
		get {
			return (mt_addition + mt_free <= MaxMT) ? mt_addition + mt_free : MaxMT;
		}
	}
	
	public bool countstop_free
	{
		get{ return (mt_addition + mt_free > MaxMT); }
	}

	/// <summary>
	/// Returns the capped amount held for G, MT or HELPER_POINT. For MT this is the total of all
	/// three MT parts. Any other shop type falls through the switch and returns 0.
	/// </summary>
	public int GetHavePrice(MLConstantEnum.SHOP_TYPE shopType)
	{
		int have = 0;
		switch(shopType)
		{
		case MLConstantEnum.SHOP_TYPE.G:
			have = int_gold;
			break;
		case MLConstantEnum.SHOP_TYPE.MT:
			have = int_mt_all;
			break;
		case MLConstantEnum.SHOP_TYPE.HELPER_POINT:
			have = int_hpt;
			break;
		}
		return have;
	}

    /// <summary>
    /// Caps used by the int_* and countstop_* properties, with MaxMT applying to MT amounts, MaxG
    /// to gold and MaxHPT to helper points.
    /// </summary>
    private const int MaxMT = 999999;
    private const int MaxG = 9999999;
    private const int MaxHPT = 999999999;

	/// <summary>
	/// 外部キー（user.user_id）.
	/// </summary>
	public long user_id
	{
		get{ return m_user_id; }
	}

	public int hr
	{
		get{ return m_hr; }
	}

	/// <summary>
	/// 経験値.
	/// </summary>
	public long exp
	{
		get{ return m_exp; }
	}

	/// <summary>
	/// ヘルパーポイント.
	/// </summary>
	public long hpt
	{
		get{ return m_hpt; }
	}

	/// <summary>
	/// ゴールド.
	/// </summary>
	public long gold
	{
		get{ return m_gold; }
	}

	/// <summary>
	/// リカバリーポイント.
	/// </summary>
	public long recovery_pt
	{
		get{ return m_recovery_pt; }
	}

	/// <summary>
	/// ボイスチケット.
	/// </summary>
	public long voice_ticket
	{
		get{ return m_voice_ticket; }
	}

	public int mt_charge
	{
		get{ return m_mt_charge; }
	}

	public int mt_addition
	{
		get{ return m_mt_addition; }
	}

	public int mt_free
	{
		get{ return m_mt_free; }
	}

	public string mt_use_date
	{
		get{ return m_mt_use_date; }
	}

	public int exp_boost_1
	{
		get{ return m_exp_boost_1; }
	}

	public int exp_boost_2
	{
		get{ return m_exp_boost_2; }
	}

	public int g_boost_1
	{
		get{ return m_g_boost_1; }
	}

	public int g_boost_2
	{
		get{ return m_g_boost_2; }
	}

	public int drop_plus
	{
		get{ return m_drop_plus; }
	}

	/// <summary>
	/// 登録日時.
	/// </summary>
	public string created_at
	{
		get{ return m_created_at; }
	}

    private long m_user_id_xor;
	/// <summary>
	/// 外部キー（user.user_id）.
	/// </summary>
	private long m_user_id
    {
        get{ return ( m_user_id_xor ^ -890094683L ) ; }
        set{ m_user_id_xor = ( value ^ -890094683L ) ; }
    }
    /// <summary>
    /// Each initialized backing field in this class starts at a value its getter decodes to 0, so
    /// those properties read 0 before initialize. m_user_id_xor has no initializer and reads as its
    /// XOR constant instead.
    /// </summary>
    private int m_hr_xor = 2107407097;
	private int m_hr
    {
        get{ return ( m_hr_xor ^ 2107407097 ) ; }
        set{ m_hr_xor = ( value ^ 2107407097 ) ; }
    }
    private long m_exp_xor = -143298994L;
	/// <summary>
	/// 経験値.
	/// </summary>
	private long m_exp
    {
        get{ return ( m_exp_xor ^ -143298994L ) ; }
        set{ m_exp_xor = ( value ^ -143298994L ) ; }
    }
    private long m_hpt_xor = 597978361L;
	/// <summary>
	/// ヘルパーポイント.
	/// </summary>
	private long m_hpt
    {
        // The setter stores ~(value ^ k), and the getter applies the same operation, which
        // restores the value.
        get{ return ~( m_hpt_xor ^ -597978362L ) ; }
        set{ m_hpt_xor = ~( value ^ -597978362L ) ; }
    }
    /// <summary>
    /// With -1 stored, gold reads as ~(-1) = 0 until initialize sets it.
    /// </summary>
    private long m_gold_xor = -1L;
	/// <summary>
	/// ゴールド.
	/// </summary>
	private long m_gold
    {
        get{ return ~m_gold_xor ; }
        set{ m_gold_xor = ~value ; }
    }
    private long m_recovery_pt_xor = 599408352L;
	/// <summary>
	/// リカバリーポイント.
	/// </summary>
	private long m_recovery_pt
    {
        get{ return ( m_recovery_pt_xor ^ 599408352L ) ; }
        set{ m_recovery_pt_xor = ( value ^ 599408352L ) ; }
    }
    private long m_voice_ticket_xor = 1688728915L;
	/// <summary>
	/// ボイスチケット.
	/// </summary>
	private long m_voice_ticket
    {
        get{ return ( m_voice_ticket_xor ^ 1688728915L ) ; }
        set{ m_voice_ticket_xor = ( value ^ 1688728915L ) ; }
    }
    private int m_mt_charge_xor = -1485746717;
	private int m_mt_charge
    {
        get{ return ( m_mt_charge_xor ^ -1485746717 ) ; }
        set{ m_mt_charge_xor = ( value ^ -1485746717 ) ; }
    }
    private int m_mt_addition_xor = 203649557;
	private int m_mt_addition
    {
        get{ return ~( m_mt_addition_xor ^ -203649558 ) ; }
        set{ m_mt_addition_xor = ~( value ^ -203649558 ) ; }
    }
    private int m_mt_free_xor = 600642218;
	private int m_mt_free
    {
        get{ return ( m_mt_free_xor ^ 600642218 ) ; }
        set{ m_mt_free_xor = ( value ^ 600642218 ) ; }
    }
    private string m_mt_use_date_base64;
	private string m_mt_use_date
    {
        get				    { return ( m_mt_use_date_base64 != null ) ? Encoding.UTF8.GetString( Convert.FromBase64String( m_mt_use_date_base64 ) ) : null; }
        set				    { m_mt_use_date_base64 = ( value != null ) ? Convert.ToBase64String( Encoding.UTF8.GetBytes( value ) ) : null; }
    }
    private int m_exp_boost_1_xor = -1594562333;
	private int m_exp_boost_1
    {
        get{ return ( m_exp_boost_1_xor ^ -1594562333 ) ; }
        set{ m_exp_boost_1_xor = ( value ^ -1594562333 ) ; }
    }
    private int m_exp_boost_2_xor = 612809604;
	private int m_exp_boost_2
    {
        get{ return ~( m_exp_boost_2_xor ^ -612809605 ) ; }
        set{ m_exp_boost_2_xor = ~( value ^ -612809605 ) ; }
    }
    private int m_g_boost_1_xor = 1993269511;
	private int m_g_boost_1
    {
        get{ return ~( m_g_boost_1_xor ^ -1993269512 ) ; }
        set{ m_g_boost_1_xor = ~( value ^ -1993269512 ) ; }
    }
    private int m_g_boost_2_xor = -236248394;
	private int m_g_boost_2
    {
        get{ return ~( m_g_boost_2_xor ^ 236248393 ) ; }
        set{ m_g_boost_2_xor = ~( value ^ 236248393 ) ; }
    }
    private int m_drop_plus_xor = -1983018947;
	private int m_drop_plus
    {
        get{ return ~( m_drop_plus_xor ^ 1983018946 ) ; }
        set{ m_drop_plus_xor = ~( value ^ 1983018946 ) ; }
    }
    private string m_created_at_base64;
	/// <summary>
	/// 登録日時.
	/// </summary>
	private string m_created_at
    {
        get				    { return ( m_created_at_base64 != null ) ? Encoding.UTF8.GetString( Convert.FromBase64String( m_created_at_base64 ) ) : null; }
        set				    { m_created_at_base64 = ( value != null ) ? Convert.ToBase64String( Encoding.UTF8.GetBytes( value ) ) : null; }
    }

	/// <summary>
	/// User用 Param情報を解析する.
	/// </summary>
	/// <param name="i_Data">JSON解析された応答.</param>
	/// <returns>解析の成否.</returns>
    public override bool initialize(Dictionary<System.Object, System.Object> i_Data)
	{
		// Parses the seventeen keys in order using the copy, _parse by ref, store-back steps. The
		// first failure returns false and leaves the fields parsed before it already updated.
		if( i_Data == null )
		{
			return false;
		}

		long _user_id = m_user_id;
		if( _parse( ref _user_id, i_Data, "user_id" ) == false ) { return false; }
		m_user_id = _user_id;

		int _hr = m_hr;
		if( _parse( ref _hr, i_Data, "hr" ) == false ) { return false; }
		m_hr = _hr;

		long _exp = m_exp;
		if( _parse( ref _exp, i_Data, "exp" ) == false ) { return false; }
		m_exp = _exp;

		long _hpt = m_hpt;
		if( _parse( ref _hpt, i_Data, "hpt" ) == false ) { return false; }
		m_hpt = _hpt;

		long _gold = m_gold;
		if( _parse( ref _gold, i_Data, "gold" ) == false ) { return false; }
		m_gold = _gold;

		long _recovery_pt = m_recovery_pt;
		if( _parse( ref _recovery_pt, i_Data, "recovery_pt" ) == false ) { return false; }
		m_recovery_pt = _recovery_pt;

		long _voice_ticket = m_voice_ticket;
		if( _parse( ref _voice_ticket, i_Data, "voice_ticket" ) == false ) { return false; }
		m_voice_ticket = _voice_ticket;

		int _mt_charge = m_mt_charge;
		if( _parse( ref _mt_charge, i_Data, "mt_charge" ) == false ) { return false; }
		m_mt_charge = _mt_charge;

		int _mt_addition = m_mt_addition;
		if( _parse( ref _mt_addition, i_Data, "mt_addition" ) == false ) { return false; }
		m_mt_addition = _mt_addition;

		int _mt_free = m_mt_free;
		if( _parse( ref _mt_free, i_Data, "mt_free" ) == false ) { return false; }
		m_mt_free = _mt_free;

		string _mt_use_date = m_mt_use_date;
		// The two date strings pass false as the extra _parse flag, whose effect is defined in
		// NR_Base_parts.
		if( _parse( ref _mt_use_date, i_Data, "mt_use_date", false ) == false ) { return false; }
		m_mt_use_date = _mt_use_date;
		
		int _exp_boost_1 = m_exp_boost_1;
		if( _parse( ref _exp_boost_1, i_Data, "exp_boost_1" ) == false ) { return false; }
		m_exp_boost_1 = _exp_boost_1;

		int _exp_boost_2 = m_exp_boost_2;
		if( _parse( ref _exp_boost_2, i_Data, "exp_boost_2" ) == false ) { return false; }
		m_exp_boost_2 = _exp_boost_2;

		int _g_boost_1 = m_g_boost_1;
		if( _parse( ref _g_boost_1, i_Data, "g_boost_1" ) == false ) { return false; }
		m_g_boost_1 = _g_boost_1;

		int _g_boost_2 = m_g_boost_2;
		if( _parse( ref _g_boost_2, i_Data, "g_boost_2" ) == false ) { return false; }
		m_g_boost_2 = _g_boost_2;

		int _drop_plus = m_drop_plus;
		if( _parse( ref _drop_plus, i_Data, "drop_plus" ) == false ) { return false; }
		m_drop_plus = _drop_plus;

		string _created_at = m_created_at;
		if( _parse( ref _created_at, i_Data, "created_at", false ) == false ) { return false; }
		m_created_at = _created_at;

		return true;
	}
	
	/// <summary>
	/// Uses the raw decoded values, not the capped int_* amounts, so gold above MaxG appears in
	/// full. It joins the seventeen fields with commas, writes null dates as empty text, and ends
	/// with a semicolon.
	/// </summary>
	public string getCombinationData()
	{
		StringBuilder _sb = new StringBuilder();
		
		return _sb.Append(   
		                          m_user_id + "," +
		                          m_hr + "," +
		                          m_exp + "," +
		                          m_hpt + "," +
		                          m_gold + "," +
		                          m_recovery_pt + "," +
		                          m_voice_ticket + "," +
		                          m_mt_charge + "," +
		                          m_mt_addition + "," +
		                          m_mt_free + "," +
		                          m_mt_use_date + "," +
		                          m_exp_boost_1 + "," +
		                          m_exp_boost_2 + "," +
		                          m_g_boost_1 + "," +
		                          m_g_boost_2 + "," +
		                          m_drop_plus + "," +
		                          m_created_at +
		                          ";")
						.ToString();
	}

}
