/*
 * Holds one user's record for a dungeon detail entry, with an entry count and a check flag, which
 * initialize fills from a keyed dictionary and getCombinationData flattens into a line. The three
 * string ids are stored Base64-encoded and decoded on read. The master_data, dungeon_master_data
 * and map_master_data properties use those decoded ids to look up master records through
 * Global.param.master and keep the first non-null result. Read those properties only after
 * initialize has set the ids, because a cached result is not looked up again.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class NR_parts_user_dungeon_detail : NR_Base_parts {

	/// <summary>
	/// Null here means not yet loaded, so a lookup that returns null is repeated on every read of
	/// master_data.
	/// </summary>
	private NR_parts_mst_dungeon_detail m_master_data		= null;
	public NR_parts_mst_dungeon_detail master_data
	{
		get {
			if(m_master_data != null) {
				return m_master_data;
			}
			return m_master_data = Global.param.master.GetMstDungeonDetailData(dungeon_detail_id, true);
		}
	}

	/// <summary>
	/// Uses the same lazy lookup as master_data, keyed by dungeon_id here and by map_id for
	/// map_master_data below.
	/// </summary>
	private NR_parts_mst_dungeon m_dungeon_master_data = null;
	public NR_parts_mst_dungeon dungeon_master_data
	{
		get {
			if(m_dungeon_master_data != null) {
				return m_dungeon_master_data;
			}
			return m_dungeon_master_data = Global.param.master.GetMstDungeonData(dungeon_id, true);
		}
	}

	private NR_parts_mst_map m_map_master_data = null;
	public NR_parts_mst_map map_master_data
	{
		get {
			if(m_map_master_data != null) {
				return m_map_master_data;
			}
			return m_map_master_data = Global.param.master.GetMstMapData(map_id, true);
		}
	}

	/// <summary>
	/// Both long ids start at fixed literals, and initialize replaces them with the matching
	/// dictionary entries.
	/// </summary>
	private long	m_user_dungeon_detail_id	= 109981734;                        /** user_dungeon_detail_id */
	public long		user_dungeon_detail_id		{ get { return m_user_dungeon_detail_id;		}}
	private long	m_user_id					= -2059400078;                      /** ユーザーID */
	public long		user_id						{ get { return m_user_id;						}}	
	/// <summary>
	/// The three id strings are held only as Base64 of their UTF-8 bytes. Each private property
	/// decodes on read and encodes on write, and null passes through as null.
	/// </summary>
	private string	m_map_id_str				= null;                             /** マップID */
	private string	m_map_id					{ get { return m_map_id_str != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(m_map_id_str)) : null;		} set { m_map_id_str = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }}
	public string	map_id						{ get { return m_map_id;							}}
	private string	m_dungeon_id_str			= null;                             /** ダンジョンID */
	private string	m_dungeon_id				{ get { return m_dungeon_id_str != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(m_dungeon_id_str)) : null;		} set { m_dungeon_id_str = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }}
	public string	dungeon_id					{ get { return m_dungeon_id;						}}
	private string	m_dungeon_detail_id_str		= null;                             /** ダンジョン詳細ID */
	private string	m_dungeon_detail_id			{ get { return m_dungeon_detail_id_str != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(m_dungeon_detail_id_str)) : null;		} set { m_dungeon_detail_id_str = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }}
	public string	dungeon_detail_id			{ get { return m_dungeon_detail_id;					}}
	private int		m_enter_count				= 0;                                /** 潜入回数 */
	public int		enter_count					{ get { return m_enter_count;					}}
	private int		m_is_check					= 0;                                /** 確認フラグ */
	public int		is_check					{ get { return m_is_check;						}}
	
	
	
	/// <summary>
	/// データ初期化
	/// </summary>
	public override bool	initialize(Dictionary<object, object> i_Data)
	{
		if(i_Data == null)
		{
			return false;
		}

		{
			// Follows the same pattern as NR_parts_user_doping.initialize: parse into a seeded
			// local and store it on success. At the first failure it returns false, with the
			// fields parsed before it already updated.
			long			user_dungeon_detail_id		= m_user_dungeon_detail_id;
			
			if(_parse(ref user_dungeon_detail_id, i_Data, "user_dungeon_detail_id") == false) { return false; }

			m_user_dungeon_detail_id = user_dungeon_detail_id;
		}

		{
			long			user_id						= m_user_id;
			
			if(_parse(ref user_id, i_Data, "user_id") == false) { return false; }

			m_user_id = user_id;
		}

		{
			string			map_id						= m_map_id;
			
			if(_parse(ref map_id, i_Data, "map_id", true) == false) { return false; }	
			
			m_map_id = map_id;
		}
		
		{
			string			dungeon_id					= m_dungeon_id;
			
			if(_parse(ref dungeon_id, i_Data, "dungeon_id", true) == false) { return false; }	
			
			m_dungeon_id = dungeon_id;
		}
		
		{
			string			dungeon_detail_id			= m_dungeon_detail_id;
			
			if(_parse(ref dungeon_detail_id, i_Data, "dungeon_detail_id", true) == false) { return false; }	
			
			m_dungeon_detail_id = dungeon_detail_id;
		}
		
		{
			int				enter_count					= m_enter_count;
			
			if(_parse(ref enter_count, i_Data, "enter_count") == false) { return false; }

			m_enter_count = enter_count;
		}

		{
			int				is_check					= m_is_check;
			
			if(_parse(ref is_check, i_Data, "is_check") == false) { return false; }

			m_is_check = is_check;
		}
		
		return true;
	}

	/// <summary>
	/// Writes the seven fields in declaration order, comma-separated and ended by a semicolon. For
	/// example, ids 3 and 9, map M, dungeon D, detail D1, count 2 and check 0 give 3,9,M,D,D1,2,0;
	/// and a null id leaves an empty column.
	/// </summary>
	public string		getCombinationData()
	{
		System.Text.StringBuilder builder = new System.Text.StringBuilder();
		builder.Append(m_user_dungeon_detail_id);
		builder.Append(",");
		builder.Append(m_user_id);
		builder.Append(",");
		builder.Append(m_map_id);
		builder.Append(",");
		builder.Append(m_dungeon_id);
		builder.Append(",");
		builder.Append(m_dungeon_detail_id);
		builder.Append(",");
		builder.Append(m_enter_count);
		builder.Append(",");
		builder.Append(m_is_check);
		builder.Append(";");
		return builder.ToString();
	}
}
