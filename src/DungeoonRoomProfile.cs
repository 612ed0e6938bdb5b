/*
 * Describes one dungeon room: its type and suffix form RoomID, from which exit node names and the
 * file name are built, and exits link it to other rooms by index. DungeonRoomAI fills treasures,
 * deposits and machines with TDMData, while m_treasures, m_deposits and m_machines start empty and
 * are emptied by DungeonRoomAI.Clear. NonSerialized fields hold scene objects and are not saved;
 * the static m_data array is saved to and restored from the local file named by FILE.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class DungeoonRoomProfile
{
	// for debug, saveするデータ
	public static TDMData[] m_data;

	// 部屋の番号
	public int room_num;

	// 部屋の一覧でのindex（変更しない）
	public readonly int listIndex;
	// tilesetの関係から外部から指定
	public SysDef.DungeonType dungeonType;

	[System.NonSerialized]
	public DungeonRoomConfig roomConfig;

	// タイプ
	public DUNGEONROOMTYPE type;


	// 領域でのサフィックス（変わる）
	public char roomSuffix;

	// この部屋から出ていくべきdoor
	public EXITDATA[] exits;

	// この部屋にある宝箱
	public List<TDMData> treasures;

	// この部屋にある採掘ポイント
	public List<TDMData> deposits;

	// この部屋のマシン
	public List<TDMData> machines;

	// このダンジョンを構成する障害
	public List<BRCData> barricades;

	// ----------------------------------------------
	[System.NonSerialized]
	public GameObject[] m_helper_treasureBox;

	[System.NonSerialized]
	public GameObject[] m_helper_deposits;

	[System.NonSerialized]
	public GameObject[] m_helper_machines;

	// ----------------------------------------------
	// 既に開けた宝箱
	public List<TDMData> m_treasures = new List<TDMData>();
	// 既に見つけた採掘ポイント
	public List<TDMData> m_deposits = new List<TDMData>();
	// 既に出たマシン
	public List<TDMData> m_machines = new List<TDMData>();

	// ----------------------------------------------
	// TDM処理
	//---------------------------------------------
	//TDMObjcect
	[System.Serializable]
	public class TDMData {
		// --------------------------
		public TDMType type;	// TDM
		/// <summary>
		/// Holds m_dungeon_detail_id for treasures and deposits, and an entry of m_machine_id_list
		/// for machines, as DungeonRoomAI fills it.
		/// </summary>
		public string id;
		public string nodeName;
		/// <summary>
		/// 1 marks a treasure placed as a deposit treasure, 0 otherwise.
		/// </summary>
		public int is_deposit;
		public bool is_find;	// 見つけたら立つフラグ
		public bool is_tapped;	// タップしたら立つフラグ
		public bool is_open;	// オープンした場合に立つフラグ
		[System.NonSerialized]
		public GameObject node;

		[System.NonSerialized]
		CtrlSignal m_signal;	// ダンジョンコントローラーが参照する

		public TDMData() {
		}
		/// <summary>
		/// node, nodeName and the signal start unset, and is_tapped starts false.
		/// </summary>
		public TDMData(TDMType typ, string iid, int _is_deposit = 0, bool _is_open = false, bool _is_find = false) {
			this.type = typ;
			this.id = iid;
			this.is_find = _is_find;
			this.is_open = _is_open;
			this.is_deposit = _is_deposit;
			this.node = null;
			this.nodeName = null;
		}
		// --------------------------
		public void SetSignal(CtrlSignal _signal) {
			this.m_signal = _signal;
		}
		public CtrlSignal GetSignal() {
			return this.m_signal;
		}
	}
	public enum TDMType {
		UNKNOWN,
		TREASURE,
		DEPOSIT,
		MACHINE
	}


	//BarricadeCollider
	[System.Serializable]
	public class BRCData {
		public string nodeName;
		[System.NonSerialized]
		public GameObject node;
		public bool bOn;
	}

	// exit data
	[System.Serializable]
	public class EXITDATA
	{
		public readonly DungeoonRoomProfile prof;
		public readonly int listIndex;

		// ここから下は変更される
		// この領域のサフィックス
		public char exitSuffix;

		// 接続された領域のindex
		public int connectRoomIndex;
		// 接続された領域のEXITのindex
		public int connectRoomExitIndex;

		[System.NonSerialized]
		public GameObject exitObj;
		[System.NonSerialized]
		public GameObject warpObj;

		[System.NonSerialized]
		public UnityEngine.Vector3 emergeingPoint;

		public EXITDATA(DungeoonRoomProfile p, int index){
			this.prof = p;
			this.listIndex = index;
		}
		/// <summary>
		/// For RoomID R and exitSuffix '2' this gives "R_exit2"; DungeonRoomAI.IsEnter matches it
		/// ignoring case. Throws whenever RoomID does.
		/// </summary>
		public string nodeExit {
			get {
				return this.prof.RoomID + "_exit" + this.exitSuffix;
			}
		}


		/// <summary>
		/// Not marked override, so only calls through an EXITDATA reference reach it; returns two
		/// lines: the room with its list index, then the exit name with room:exit indexes and the
		/// connected exit and room.
		/// </summary>
		public string ToString() {
			return	this.prof.RoomID + "(" +  this.prof.listIndex + ")" + System.Environment.NewLine +
					this.nodeExit + "(" + this.prof.listIndex + ":" + this.listIndex + ")" + "|Connect Exit:" + this.connectRoomExitIndex + "@Room:" + this.connectRoomIndex;
		}
	}

	// --------------------
	// コンフィグ
	// --------------------
	//コンフィグを取得
	public DungoenRC_ITEM roomConfigItem {
		get {
			return DungeonRoomConfigWork.GetItem(this.roomConfig, this.dungeonType);
		}
	}


	// --------------------
	public static readonly string FILE = "LOCALCDUNGEONROOMDATA";
	public static void Save()
	{
		// The save result is ignored.
		if(!LocalFileManager.SaveBF(FILE, m_data)){
		}
	}
	public static void Restore()
	{
		// m_data holds whatever LoadBF returns, null included.
		m_data = LocalFileManager.LoadBF<TDMData[]>(FILE);
		if (m_data == null) {
		}
	}
	//--------------------
	public DungeoonRoomProfile(int index, DungeonRoomConfig rc)
	{
		// Only listIndex and roomConfig are set; treasures, deposits and machines stay null until
		// DungeonRoomAI adds to them.
		this.listIndex = index;
		this.roomConfig = rc;
	}

	//ファイル名
	public string filename {
		get {

			string strN
				= "DungeonRoom_"+RoomID;
			return  strN;
		}
	}


	// exitのノード名を返す
	public string GetExitNameByIndex(int exitIndex) {
		// Only the upper bound is checked; a negative index throws.
		if(exitIndex < exits.Length) {
			return exits[exitIndex].nodeExit;
		}
		return null;
	}

	// 部屋のIDを返す
	public string RoomID {
		get {
			string nodeName = type.ToString();
			// Only suffixes 'a' through 'j' are accepted, and any other value throws; suffix 'c'
			// yields the type name followed by 'c'.
			if(roomSuffix < 'a' || roomSuffix > 'j') throw new System.Exception();
			nodeName += roomSuffix;
			return nodeName;
		}
	}

	public override string ToString() {
		// Falls back to object's default text when RoomID throws.
		try {
			string info = string.Format("type={0},RoomId={1}",
			    this.type.ToString(),
			    this.RoomID);
			return info;
		}catch {
		}
		return base.ToString();
	}
}
