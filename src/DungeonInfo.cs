/*
 * Holds the dungeon and field session as static shared state that scenes, the debug panel, room
 * generation and save/restore all read and write. Setting m_dungeon_detail_id pulls the room
 * count, room patterns, encounter list, rates, treasure, deposit, machine and BGM data from
 * DungeonDB, and it drops the current room AI. Setting m_areaId does the same for the field's
 * encounter list and rate. Both setters write m_encount_id_list, so the later assignment wins. The
 * duration value, kept at zero or above, decides whether the extra encounter rate still counts in
 * the computed-rate properties.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;


public static class DungeonInfo
{
	public static TUTORIALTEST m_tutest;

    /// <summary>
    /// フィールドの探索中であるか
    /// </summary>
    public static bool m_bMapInside;
    /// <summary>
    /// ダンジョンの探索中であるか
    /// </summary>
    public static bool m_bDungeonInside;
    /// <summary>
    /// 攻撃エンカウントをしたか
    /// </summary>
    public static bool m_bEncountHakidame;
    /// <summary>
    /// 移動入力ができない状態であるか
    /// </summary>
    public static bool m_bDisableMoveInput;

	public static bool m_bDungeonDebungOn;

	public static bool m_mainFrow_callFromMap=false;

	/// <summary>
	/// Records where the dungeon scene was entered from. DungeonPreScene sets it from the previous
	/// scene's name, and DungeonInit branches on it.
	/// </summary>
	public enum RETRURNFROM
	{
		UNKNOWN,
		MAP,
		INSIDE,
		BATTLE,
	}
	public static RETRURNFROM m_returnFrom;

	[System.NonSerialized]
	public static DungeonPlayer m_Player;

 	public static bool m_noEntryMark=false;
	public static bool m_charaOrTank=true;
	public static bool m_displaying=false;
	public static float m_curSpeed=5;

	public static int m_encountCounter=0;
	public static Vector3 m_encountPos;
	public static Vector3 m_mapDir;
	public static Vector3 m_encountDir;

	/// <summary>
	/// Duration changes only through the two methods below, and both clamp it at 0, so 3 plus -5
	/// gives 0, not -2.
	/// </summary>
	public static int m_iDurationVal { get; private set; }
	public static void SetDurationValue( int _iDurationVal )
	{
		m_iDurationVal = _iDurationVal;

		if ( m_iDurationVal < 0 ) {
			m_iDurationVal = 0;
		}
	}

	public static void AddDurationValue( int _iAddVal )
	{
		m_iDurationVal += _iAddVal;

		if ( m_iDurationVal < 0 ) {
			m_iDurationVal = 0;
		}
	}

	public static Battle2.STARTMODE m_MapStartMode;
	public static Battle2.STARTMODE m_DungeonStartMode;

    public static DungeonRoomAI m_ai { get; private set; }
	public static string m_saveMapPoint;
	public static bool m_encount_flag;


    public static void SetAI(DungeonRoomAI ai)
    {
        m_ai = ai;
    }


	public static MapSetup4 m_mapSetup { get; private set; }
	public static void SetMap( MapSetup4 _mapSetup )
	{
		m_mapSetup = _mapSetup;
	}

	public static void SetPlayer( DungeonPlayer _player )
	{
		m_Player = _player;
	}


    public static string m_mapId = "MP_0000";
    public static string m_mapNameId = "map00";

	static int __areaId;
	/// <summary>
	/// Setting the area also replaces the encounter list and the map encounter rate from the map
	/// tables.
	/// </summary>
	public static int m_areaId
	{
		get { return __areaId; }
		set {
			__areaId = value;
			// The encounter list and map rate come from DungeonDB for the new area and overwrite
			// whatever the detail-id setter stored in m_encount_id_list.
			string[] enc_list = DungeonDB.Get_map_encount_id_list( __areaId );
			m_encount_id_list = enc_list;
			m_map_encount_rate = (float)DungeonDB.Get_map_encount_rate( __areaId );
		}
	}

	public static GameObject m_goTutorialQuestTarget = null;


	public static void Clear()
	{
		DungeonInit.ClearAI();
		MLResumeControl.m_recordScenes.Clear();

		m_ai = null;
		m_encount_flag = false;
	}

	public static bool m_dungeon_GoingToMyPage = false;

	//メニューからDungeonにはいる場合はfalse
	public static bool m_returnToMapImmidate = false;



	public static string m_mapName
    {
        get
        {
            // The ground map name adds "_ground" to the id, so the default "map00" becomes
            // "map00_ground"; the debug CSV path below is built from it.
            return m_mapNameId + "_ground";
        }
    }


    public static SysDef.DungeonType m_dungeonType { get; private set; }

    public static void SetDungeonType(SysDef.DungeonType _dungeonType)
    {
        m_dungeonType = _dungeonType;
    }

	public static string m_dungeon_id { get; set; }
	public static string m_map_db_id = null;

	static string __dungeon_detail_id;
	public static string m_dungeon_detail_id
	{
		get { return __dungeon_detail_id; }
		set {
			__dungeon_detail_id = value;
			// Any new detail id discards the current room AI, so code that restores an AI must set
			// it after this property.
			m_ai = null;

			if ( value != null ) {
				m_dungeonType = DungeonDB.Get_DungeonType( value );

				m_dungeon_id = DungeonDB.Get_dungeon_id( value );

				int impactRooms;
				List<int> roomPattern = DungeonDB.Get_room_pattern( value, out impactRooms );
				// The room count comes from the out parameter, not from the length of the pattern
				// list.
				m_room_num = impactRooms;
					m_room_pattern = roomPattern.ToArray();

				List<string> wk = DungeonDB.Get_encount_id_list( value );
				m_encount_id_list = wk.ToArray();

				m_average_monster_lv = DungeonDB.Get_average_monster_lv( value, m_encount_id_list );
				m_dungeon_encount_rate = DungeonDB.Get_encount_rate( value );

				m_treasure_num = DungeonDB.Get_treasure_num( value );

				m_deposit_treasure_num = DungeonDB.Get_deposit_treasure_num( value );
				m_deposit_num = DungeonDB.Get_deposit_num( value );

				m_machine_id_list = DungeonDB.Get_machine_id_list( value );

				m_bgm = DungeonDB.Get_bgm( value );

			} else {
				m_dungeon_id = null;
				// Clearing the detail id falls back to 10 rooms and empty data. When the id is
				// null, DungeonInit uses 5 rooms and does not read this value.
				m_room_num = 10;
				m_room_pattern = null;
				m_encount_id_list = null;
				m_dungeon_encount_rate = 0f;
				m_treasure_num = 0;

				m_deposit_treasure_num = 0;
				m_deposit_num = 0;
				m_machine_id_list = null;

				m_bgm = null;
			}
		}
	}

	public static int m_room_num { get; set; }
	public static int[] m_room_pattern { get; set; }
	public static string[] m_encount_id_list { get; set; }
	public static int m_treasure_num { get; set; }
	public static int m_deposit_treasure_num { get; set; }
	public static int m_deposit_num { get; set; }
	public static string[] m_machine_id_list { get; set; }
	public static string m_bgm { get; set; }

	public static string m_treasure_id { get; set; }
	public static string m_deposit_id { get; set; }
	public static string m_machine_id { get; set; }

	public static DungeonWatchPlayer m_DungeonWatchPlayer{ get; set; }

	public static double m_average_monster_lv { get; set; }
	public static float m_map_encount_rate	{ get; set; }
	public static float m_dungeon_encount_rate{ get; set; }
	public static float m_multi_encount_rate{ get; set; }
	public static int m_now_walk_num{ get; set; }
	public static int m_decide_encount_walk_num{ get; set; }
	/// <summary>
	/// 表示用
	/// </summary>
	public static int m_multi_decide_encount_walk_num{
		get {
			float pret = m_decide_encount_walk_num;
			// Shortens the walk count by the extra encounter percentage and truncates the result.
			// For example, 200 walks at a rate of 25 gives 200 - 50 = 150, and at 12.5 gives 175.
			float prec = (pret - (pret * (m_multi_encount_rate / 100f)));

			return (int)prec;
		}
	}

	public static float m_cur_map_encout_rate{
		get {
			// Reading this property has a side effect: once the duration has run out, the extra
			// rate is reset to 0 for every later reader as well.
			if ( m_iDurationVal <= 0 ) {
				m_multi_encount_rate = 0f;
			}
			float cur_encount = m_map_encount_rate + m_multi_encount_rate;
			// The sum is kept within 0 to 100, so 8 + 5 gives 13 while 98 + 5 gives 100.
			cur_encount = Mathf.Clamp(cur_encount, 0f, 100f);
			return cur_encount;
		}
	}

	public static float m_cur_dungeon_encout_rate{
		get {
			// Follows the same rule as the map rate but starts from the dungeon's rate; the debug
			// panel shows this value.
			if ( m_iDurationVal <= 0 ) {
				m_multi_encount_rate = 0f;
			}
			float cur_encount = m_dungeon_encount_rate + m_multi_encount_rate;
			cur_encount = Mathf.Clamp(cur_encount, 0f, 100f);
			return cur_encount;
		}
	}

	public static string m_encount_id { get; set; }

	/// <summary>
	/// ダンジョンのコリジョンModelをローカルから読むことができるか？<br />
	/// ローカルのプロジェクトディレクトリにあるファイルでMAP_CSVファイルを上書きする機能。
	/// </summary>
	public static bool dbg_useLocalCsvForMap = false;
	/// <summary>
	/// ローカルのMAP_CSVのファイルを返す。
	/// </summary>
	/// <returns></returns>
	public static string dbg_localMapCsvFile { get {
		// The file is looked for under the USERPROFILE folder and is named after the ground map
		// name plus "_csv.txt".
		return Path.Combine(
			System.Environment.GetEnvironmentVariable("USERPROFILE"),
			@"AppData\LocalLow\Example Works\MAP EDITOR 3D\raw\"+m_mapName+"_csv.txt"
		);
	} }

	/// <summary>
	/// マップの Maze ブロックや Prop のデータの使用を OFF/ON するためのフラグ。
	/// </summary>
	public static bool dbg_mapUseBlockInProp = true;

	public static bool m_bGUI = false;

	public static bool dbg_bUseSpecifiedRoom = false;

	public static bool dbg_useTempModel = false;

    public static void dbg_SetDungeonType(SysDef.DungeonType typ)
    {
        // The type is overridden only while the specified-room debug mode is on; otherwise the
        // call does nothing.
        if (!dbg_bUseSpecifiedRoom)
        {
            return;
        }

        m_dungeonType = typ;
    }


	public static string m_dbInfo
	{
		get {
			// Any exception during formatting yields an empty string, so the GUI label still
			// draws.
			try {
				string str =
					string.Format(
						"dungeon_id={0}, " +
						"detail={1}," +
						"rooms={2}" +
						"from[{3}]," +
						"\nencount=[{4}]," +
						"\ntreasure_num={5}}}," +
						"\ndeposit_treasure_num={6}," +
						"\ndeposits_num={7}," +
						"\nmachins_num=[{8}]" +
						"\nbgm={9}",

						new object[] {
							m_dungeon_id,
							m_dungeon_detail_id,
							m_room_num,
							arrayToString( m_room_pattern ),
							arrayToString( m_encount_id_list ),
							m_treasure_num,
							m_deposit_treasure_num,
							m_deposit_num,
							arrayToString( m_machine_id_list ),
							m_bgm
						}
					);

			return str;
			} catch {
				return string.Empty;
			}
		}
	}

	static string arrayToString( int[] l )
	{
		// A null array prints as "[null]". An empty array returns null, which string.Format shows
		// as nothing. {3,7} gives "3,7".
		if ( l == null ) {
			return "[null]";
		}

		string ret = null;
		foreach ( int data in l ) {
			if ( ret != null ) {
				ret += ",";
			}
			ret += data.ToString();
		}
		return ret;
	}

	static string arrayToString( string[] l )
	{
		if ( l == null ) {
			return "[null]";
		}

		string ret = null;
		foreach ( string data in l ) {
			if ( ret != null ) {
				ret += ",";
			}
			// Null entries print as "null", so every entry keeps its position in the list.
			if ( data == null ) {
				ret += "null";
			} else {
				ret += data;
			}
		}
		return ret;
	}

	public static string GetInfo()
	{
		return string.Empty;
	}

    public static string GetMapInfo()
    {
        return string.Empty;
    }
}
