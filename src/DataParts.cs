/*
 * Holds master-data rows as three record types: one reward row per ranking band with up to six
 * item and amount pairs, one term row with dates and a message, and one row with only an id. No
 * field is stored as its plain value: ints are kept complemented or XORed with a constant, and
 * strings are kept as Base64 of their UTF-8 bytes. Each field's "_plain" property converts on
 * every read and write. initialize is the only method that fills the fields; it reads keys from a
 * dictionary through the base class's _parse. getCombinationData then reads the decoded values
 * back out as one delimited line.
 */
using UnityEngine;

using System;
using System.Text;
using System.Collections.Generic;

/// <summary>
/// マスターデータ　part　クラス
/// </summary>
[System.Serializable]
public class NR_parts_mst_employ_ranking_reward : NR_Base_parts{

	//登用制度ID
	int	m_employ_ranking_reward_id
	{
		// Private accessor that only forwards to the decoding property, so reads and writes
		// through it go through the same masking.
		get{ return employ_ranking_reward_id_plain ; }
		set{ employ_ranking_reward_id_plain = value; }
	}
	/// <summary>
	/// Holds the bitwise complement of the id; left at its default of 0, it reads back as ~0 = -1
	/// until initialize sets it.
	/// </summary>
	int	employ_ranking_reward_id_masked;
	int	employ_ranking_reward_id_plain{
		// Complement is its own inverse: setting 5 stores ~5 = -6, and reading gives ~(-6) = 5.
		get{ return ~employ_ranking_reward_id_masked ; }
		set{ employ_ranking_reward_id_masked = ~value; }
	}
	public int	employ_ranking_reward_id
	{
		get{ return employ_ranking_reward_id_plain ; }
	}

	
	//登用制度マスターID
	string	m_employ_ranking_term_id
	{
		get{ return employ_ranking_term_id_plain ; }
		set{ employ_ranking_term_id_plain = value; }
	}

	/// <summary>
	/// Holds the Base64 text of the UTF-8 bytes; null maps to null both ways, and each read decodes
	/// into a new string.
	/// </summary>
	string	employ_ranking_term_id_masked;
	string	employ_ranking_term_id_plain
	{
		get{ return employ_ranking_term_id_masked != null ? Encoding.UTF8.GetString(Convert.FromBase64String(employ_ranking_term_id_masked)) : null ; }
		set{ employ_ranking_term_id_masked = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null ; }
	}
	public string	employ_ranking_term_id
	{
		get{ return employ_ranking_term_id_plain ; }
	}

	
	//申請可能最小ランク
	int	m_rank_min
	{
		get{ return rank_min_plain ; }
		set{ rank_min_plain = value; }
	}
	int	rank_min_masked;
	int	rank_min_plain{
		// Round trip: the setter stores C ^ ~v, and the getter computes ~(C ^ (C ^ ~v)) = ~~v = v,
		// where C is the literal. An unset field (masked 0) reads back as ~C, not 0.
		get{ return ~(-670252885 ^ rank_min_masked) ; }
		set{ rank_min_masked = -670252885 ^ ~value; }
	}
	public int	rank_min
	{
		get{ return rank_min_plain ; }
	}

	
	//申請可能最大ランク
	int	m_rank_max
	{
		get{ return rank_max_plain ; }
		set{ rank_max_plain = value; }
	}
	int	rank_max_masked;
	int	rank_max_plain{
		// Same scheme as rank_min with a different constant, so an unset rank_max also reads back
		// as a nonzero value.
		get{ return ~(-1401935125 ^ rank_max_masked) ; }
		set{ rank_max_masked = -1401935125 ^ ~value; }
	}
	public int	rank_max
	{
		get{ return rank_max_plain ; }
	}

	
	//アイテムID①
	string	m_item_id_1
	{
		get{ return item_id_1_plain ; }
		set{ item_id_1_plain = value; }
	}
	string	item_id_1_masked;
	string	item_id_1_plain{
		get{ return item_id_1_masked != null ? Encoding.UTF8.GetString(Convert.FromBase64String(item_id_1_masked)) : null ; }
		set{ item_id_1_masked = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null ; }
	}
	public string	item_id_1
	{
		get{ return item_id_1_plain ; }
	}

	
	//アイテム数①
	int	m_item_num_1
	{
		get{ return item_num_1_plain ; }
		set{ item_num_1_plain = value; }
	}
	/// <summary>
	/// Starts at -1 so that the plain value reads ~(-1) = 0 before initialize runs.
	/// </summary>
	int	item_num_1_masked = -1;
	int	item_num_1_plain{
		get{ return ~item_num_1_masked ; }
		set{ item_num_1_masked = ~value; }
	}
	public int	item_num_1
	{
		get{ return item_num_1_plain ; }
	}

	
	//アイテムID②
	string	m_item_id_2
	{
		get{ return item_id_2_plain ; }
		set{ item_id_2_plain = value; }
	}
	string	item_id_2_masked;
	string	item_id_2_plain{
		get{ return item_id_2_masked != null ? Encoding.UTF8.GetString(Convert.FromBase64String(item_id_2_masked)) : null ; }
		set{ item_id_2_masked = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null ; }
	}
	public string	item_id_2
	{
		get{ return item_id_2_plain ; }
	}

	
	//アイテム数②
	int	m_item_num_2
	{
		get{ return item_num_2_plain ; }
		set{ item_num_2_plain = value; }
	}
	/// <summary>
	/// Starts equal to the XOR constant so the plain default is C ^ C = 0; setting v stores C ^ v,
	/// and reading XORs with C again to give v.
	/// </summary>
	int	item_num_2_masked = -1119506199;
	int	item_num_2_plain{
		get{ return -1119506199 ^item_num_2_masked ; }
		set{ item_num_2_masked = -1119506199 ^ value; }
	}
	public int	item_num_2
	{
		get{ return item_num_2_plain ; }
	}

	
	//アイテムID③
	string	m_item_id_3
	{
		get{ return item_id_3_plain ; }
		set{ item_id_3_plain = value; }
	}
	string	item_id_3_masked;
	string	item_id_3_plain{
		get{ return item_id_3_masked != null ? Encoding.UTF8.GetString(Convert.FromBase64String(item_id_3_masked)) : null ; }
		set{ item_id_3_masked = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null ; }
	}
	public string	item_id_3
	{
		get{ return item_id_3_plain ; }
	}

	
	//アイテム数③
	int	m_item_num_3
	{
		get{ return item_num_3_plain ; }
		set{ item_num_3_plain = value; }
	}
	/// <summary>
	/// Same XOR scheme as item_num_2; the initial masked value equals the constant, so the amount
	/// reads 0 until set.
	/// </summary>
	int	item_num_3_masked = 1675800907;
	int	item_num_3_plain{
		get{ return 1675800907 ^item_num_3_masked ; }
		set{ item_num_3_masked = 1675800907 ^ value; }
	}
	public int	item_num_3
	{
		get{ return item_num_3_plain ; }
	}

	
	//アイテムID④
	string	m_item_id_4
	{
		get{ return item_id_4_plain ; }
		set{ item_id_4_plain = value; }
	}
	string	item_id_4_masked;
	string	item_id_4_plain{
		get{ return item_id_4_masked != null ? Encoding.UTF8.GetString(Convert.FromBase64String(item_id_4_masked)) : null ; }
		set{ item_id_4_masked = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null ; }
	}
	public string	item_id_4
	{
		get{ return item_id_4_plain ; }
	}

	
	//アイテム数④
	int	m_item_num_4
	{
		get{ return item_num_4_plain ; }
		set{ item_num_4_plain = value; }
	}
	/// <summary>
	/// XOR scheme again with its own constant; the plain default is 0 for the same reason.
	/// </summary>
	int	item_num_4_masked = 1599047015;
	int	item_num_4_plain{
		get{ return 1599047015 ^item_num_4_masked ; }
		set{ item_num_4_masked = 1599047015 ^ value; }
	}
	public int	item_num_4
	{
		get{ return item_num_4_plain ; }
	}

	
	//アイテムID⑤
	string	m_item_id_5
	{
		get{ return item_id_5_plain ; }
		set{ item_id_5_plain = value; }
	}
	string	item_id_5_masked;
	string	item_id_5_plain{
		get{ return item_id_5_masked != null ? Encoding.UTF8.GetString(Convert.FromBase64String(item_id_5_masked)) : null ; }
		set{ item_id_5_masked = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null ; }
	}
	public string	item_id_5
	{
		get{ return item_id_5_plain ; }
	}

	
	//アイテム数⑤
	int	m_item_num_5
	{
		get{ return item_num_5_plain ; }
		set{ item_num_5_plain = value; }
	}
	/// <summary>
	/// XOR scheme with its own constant; the initial value makes the plain default 0.
	/// </summary>
	int	item_num_5_masked = 1925511510;
	int	item_num_5_plain{
		get{ return 1925511510 ^item_num_5_masked ; }
		set{ item_num_5_masked = 1925511510 ^ value; }
	}
	public int	item_num_5
	{
		get{ return item_num_5_plain ; }
	}

	
	//アイテムID⑥
	string	m_item_id_6
	{
		get{ return item_id_6_plain ; }
		set{ item_id_6_plain = value; }
	}
	string	item_id_6_masked;
	string	item_id_6_plain{
		get{ return item_id_6_masked != null ? Encoding.UTF8.GetString(Convert.FromBase64String(item_id_6_masked)) : null ; }
		set{ item_id_6_masked = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null ; }
	}
	public string	item_id_6
	{
		get{ return item_id_6_plain ; }
	}

	
	//アイテム数⑥
	int	m_item_num_6
	{
		get{ return item_num_6_plain ; }
		set{ item_num_6_plain = value; }
	}
	/// <summary>
	/// Same complement scheme as item_num_1; -1 makes the default read 0.
	/// </summary>
	int	item_num_6_masked = -1;
	int	item_num_6_plain{
		get{ return ~item_num_6_masked ; }
		set{ item_num_6_masked = ~value; }
	}
	public int	item_num_6
	{
		get{ return item_num_6_plain ; }
	}
	


	/// <summary>
	/// Fills all sixteen fields in declaration order from i_Data by key, and returns false as soon
	/// as one _parse call fails.
	/// </summary>
	public override bool initialize( Dictionary<object, object> i_Data )
	{
		// A null dictionary returns false before any field is touched.
		if ( i_Data == null )
		{ return	false; }
		
		// Each local is seeded with the field's current decoded value, and whatever _parse leaves
		// in it is written back through the masking setter. This is needed because a property
		// cannot be passed by ref.
		int		employ_ranking_reward_id002		= employ_ranking_reward_id_plain;//登用制度ID
		if( !		_parse( ref employ_ranking_reward_id002	, i_Data		, "employ_ranking_reward_id"			))
		{
			// An early return here or below leaves fields parsed before the failing key holding
			// their new values and later fields unchanged.
			return	false;
		}
		employ_ranking_reward_id_plain	= employ_ranking_reward_id002;
		
		string	employ_ranking_term_id002	= employ_ranking_term_id_plain;//登用制度マスターID
		// String fields pass a fourth argument to _parse: true for this id and false for the six
		// item ids. Its meaning is decided inside _parse.
		if( !		_parse( ref employ_ranking_term_id002	, i_Data		, "employ_ranking_term_id"				, true))
		{
			return	false;
		}
		employ_ranking_term_id_plain	= employ_ranking_term_id002;
		
		int		rank_min002		= rank_min_plain;//申請可能最小ランク
		if( !		_parse( ref rank_min002	, i_Data		, "rank_min"			))
		{
			return	false;
		}
		rank_min_plain	= rank_min002;
		
		int		rank_max002		= rank_max_plain;//申請可能最大ランク
		if( !		_parse( ref rank_max002	, i_Data		, "rank_max"			))
		{
			return	false;
		}
		rank_max_plain	= rank_max002;
		
		string	item_id_1002	= item_id_1_plain;//アイテムID①
		if( !		_parse( ref item_id_1002	, i_Data		, "item_id_1"			, false))
		{
			return	false;
		}
		item_id_1_plain	= item_id_1002;
		
		int		item_num_1002		= item_num_1_plain;//アイテム数①
		if( !		_parse( ref item_num_1002	, i_Data		, "item_num_1"			))
		{
			return	false;
		}
		item_num_1_plain	= item_num_1002;
		
		string	item_id_2002	= item_id_2_plain;//アイテムID②
		if( !		_parse( ref item_id_2002	, i_Data		, "item_id_2"			, false))
		{
			return	false;
		}
		item_id_2_plain	= item_id_2002;
		
		int		item_num_2002		= item_num_2_plain;//アイテム数②
		if( !		_parse( ref item_num_2002	, i_Data		, "item_num_2"			))
		{
			return	false;
		}
		item_num_2_plain	= item_num_2002;
		
		string	item_id_3002	= item_id_3_plain;//アイテムID③
		if( !		_parse( ref item_id_3002	, i_Data		, "item_id_3"			, false))
		{
			return	false;
		}
		item_id_3_plain	= item_id_3002;
		
		int		item_num_3002		= item_num_3_plain;//アイテム数③
		if( !		_parse( ref item_num_3002	, i_Data		, "item_num_3"			))
		{
			return	false;
		}
		item_num_3_plain	= item_num_3002;
		
		string	item_id_4002	= item_id_4_plain;//アイテムID④
		if( !		_parse( ref item_id_4002	, i_Data		, "item_id_4"			, false))
		{
			return	false;
		}
		item_id_4_plain	= item_id_4002;
		
		int		item_num_4002		= item_num_4_plain;//アイテム数④
		if( !		_parse( ref item_num_4002	, i_Data		, "item_num_4"			))
		{
			return	false;
		}
		item_num_4_plain	= item_num_4002;
		
		string	item_id_5002	= item_id_5_plain;//アイテムID⑤
		if( !		_parse( ref item_id_5002	, i_Data		, "item_id_5"			, false))
		{
			return	false;
		}
		item_id_5_plain	= item_id_5002;
		
		int		item_num_5002		= item_num_5_plain;//アイテム数⑤
		if( !		_parse( ref item_num_5002	, i_Data		, "item_num_5"			))
		{
			return	false;
		}
		item_num_5_plain	= item_num_5002;
		
		string	item_id_6002	= item_id_6_plain;//アイテムID⑥
		if( !		_parse( ref item_id_6002	, i_Data		, "item_id_6"			, false))
		{
			return	false;
		}
		item_id_6_plain	= item_id_6002;
		
		int		item_num_6002		= item_num_6_plain;//アイテム数⑥
		if( !		_parse( ref item_num_6002	, i_Data		, "item_num_6"			))
		{
			return	false;
		}
		item_num_6_plain	= item_num_6002;
		

		return	true;
	}
	
	// 複合データを取得
	public string	getCombinationData()
	{
		// Builds a single record line: the decoded fields joined by commas in declaration order,
		// ending in ";".
		StringBuilder		l_returnData	= new StringBuilder();
		
		// String.Concat over objects turns null item ids into empty text, so an empty slot still
		// keeps its comma. For example, id 3, term "t1", ranks 1 and 10 and only item "a" x2 give
		// "3,t1,1,10,a,2,,0,,0,,0,,0,,0;".
		l_returnData.Append( System.String.Concat(employ_ranking_reward_id_plain,",",employ_ranking_term_id_plain,",",rank_min_plain,",",rank_max_plain,",",item_id_1_plain,",",item_num_1_plain,",",item_id_2_plain,",",item_num_2_plain,",",item_id_3_plain,",",item_num_3_plain,",",item_id_4_plain,",",item_num_4_plain,",",item_id_5_plain,",",item_num_5_plain,",",item_id_6_plain,",",item_num_6_plain,";" ) );

		return	l_returnData.ToString();
		}
	
}
/// <summary>
/// Term row: an id, start and end date strings and a message, all stored as Base64 strings and
/// decoded on read. The dates are kept as text; no parsing into date types happens here.
/// </summary>
[System.Serializable]
public class NR_parts_mst_employ_ranking_term : NR_Base_parts{

	//登用制度マスターID
	string	m_employ_ranking_term_id
	{
		get{ return employ_ranking_term_id_plain ; }
		set{ employ_ranking_term_id_plain = value; }
	}
	string	employ_ranking_term_id_masked;
	string	employ_ranking_term_id_plain{
		get{ return employ_ranking_term_id_masked != null ? Encoding.UTF8.GetString(Convert.FromBase64String(employ_ranking_term_id_masked)) : null ; }
		set{ employ_ranking_term_id_masked = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null ; }
	}
	public string	employ_ranking_term_id
	{
		get{ return employ_ranking_term_id_plain ; }
	}

	
	
	//開始日時
	string	m_start_date
	{
		get{ return start_date_plain ; }
		set{ start_date_plain = value; }
	}
	string	start_date_masked;
	string	start_date_plain{
		get{ return start_date_masked != null ? Encoding.UTF8.GetString(Convert.FromBase64String(start_date_masked)) : null ; }
		set{ start_date_masked = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null ; }
	}
	public string	start_date
	{
		get{ return start_date_plain ; }
	}

	
	//終了日時
	string	m_end_date
	{
		get{ return end_date_plain ; }
		set{ end_date_plain = value; }
	}
	string	end_date_masked;
	string	end_date_plain{
		get{ return end_date_masked != null ? Encoding.UTF8.GetString(Convert.FromBase64String(end_date_masked)) : null ; }
		set{ end_date_masked = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null ; }
	}
	public string	end_date
	{
		get{ return end_date_plain ; }
	}

	
	//メッセージ
	string	m_message
	{
		get{ return message_plain ; }
		set{ message_plain = value; }
	}
	string	message_masked;
	string	message_plain{
		get{ return message_masked != null ? Encoding.UTF8.GetString(Convert.FromBase64String(message_masked)) : null ; }
		set{ message_masked = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null ; }
	}
	public string	message
	{
		get{ return message_plain ; }
	}
	


	/// <summary>
	/// Reads the four string keys in order with the same seed, parse and write-back pattern, and
	/// stops at the first failure with the earlier fields already updated.
	/// </summary>
	public override bool initialize( Dictionary<object, object> i_Data )
	{
		// A null dictionary returns false and leaves all fields as they were.
		if ( i_Data == null )
		{ return	false; }
		
		string	employ_ranking_term_id002	= employ_ranking_term_id_plain;//登用制度マスターID
		if( !		_parse( ref employ_ranking_term_id002	, i_Data		, "employ_ranking_term_id"			, true))
		{
			return	false;
		}
		employ_ranking_term_id_plain	= employ_ranking_term_id002;
		
		string	start_date002	= start_date_plain;//開始日時
		if( !		_parse( ref start_date002	, i_Data		, "start_date"			, true))
		{
			return	false;
		}
		start_date_plain	= start_date002;
		
		string	end_date002	= end_date_plain;//終了日時
		if( !		_parse( ref end_date002	, i_Data		, "end_date"			, true))
		{
			return	false;
		}
		end_date_plain	= end_date002;
		
		string	message002	= message_plain;//メッセージ
		// The message is the only field here parsed with false as the fourth argument; the id and
		// both dates pass true.
		if( !		_parse( ref message002	, i_Data		, "message"			, false))
		{
			return	false;
		}
		message_plain	= message002;
		

		return	true;
	}
	
	// 複合データを取得
	public string	getCombinationData()
	{
		StringBuilder		l_returnData	= new StringBuilder();
		
		// String + treats null as empty, so a missing message still yields four comma-separated
		// slots ending in ";".
		l_returnData.Append( employ_ranking_term_id_plain +","+ start_date_plain +","+ end_date_plain +","+ message_plain +";" );

		return	l_returnData.ToString();
		}
	
}
/// <summary>
/// Single-field row holding one id string under the same Base64 storage as the other classes.
/// </summary>
[System.Serializable]
public class NR_parts_mst_encount_pattern : NR_Base_parts{

	//encount_pattern_id
	string	m_encount_pattern_id
	{
		get{ return encount_pattern_id_plain ; }
		set{ encount_pattern_id_plain = value; }
	}
	string	encount_pattern_id_masked;
	string	encount_pattern_id_plain{
		get{ return encount_pattern_id_masked != null ? Encoding.UTF8.GetString(Convert.FromBase64String(encount_pattern_id_masked)) : null ; }
		set{ encount_pattern_id_masked = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null ; }
	}
	public string	encount_pattern_id
	{
		get{ return encount_pattern_id_plain ; }
	}
	


	/// <summary>
	/// Returns false for a null dictionary or a failed parse of "encount_pattern_id", and otherwise
	/// stores the parsed id.
	/// </summary>
	public override bool initialize( Dictionary<object, object> i_Data )
	{
		if ( i_Data == null )
		{ return	false; }
		
		string	encount_pattern_id002	= encount_pattern_id_plain;//encount_pattern_id
		if( !		_parse( ref encount_pattern_id002	, i_Data		, "encount_pattern_id"			, true))
		{
			return	false;
		}
		encount_pattern_id_plain	= encount_pattern_id002;
		

		return	true;
	}
	
	// 複合データを取得
	public string	getCombinationData()
	{
		StringBuilder		l_returnData	= new StringBuilder();
		
		// Output is just the id followed by ";"; a null id yields ";" alone.
		l_returnData.Append( encount_pattern_id_plain +";" );

		return	l_returnData.ToString();
		}
	
}
