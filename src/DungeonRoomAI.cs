/*
 * Holds one dungeon's room list and tracks the current room and the exit it was entered through.
 * Init fills the list from DungeonRoomAI_WORK, links the exits, starts at room 0 and its
 * unconnected exit, then spreads treasures, deposit treasures, deposits and machines over the
 * rooms using counts and ids from DungeonInfo. Callers move between rooms with SetRoomIndex and
 * SetEnterExit and read rooms and exits through getters, several of which index without a bounds
 * check. The dbg_ methods and m_info build a one-line debug summary, and m_smokeTexture builds a
 * tinted texture once and caches it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class DungeonRoomAI
{
	private SysDef.DungeonType m_defType;
	private DUNGEONROOMTYPE m_type;
	private int m_numOfRooms;
	private DungeoonRoomProfile[] m_roomProf;
	/// <summary>
	/// Index into m_roomProf of the current room; SetRoomIndex stores any value, so IsValidCurRoom
	/// or GetCurProf is how to test it.
	/// </summary>
	private int m_curListIndex;
	/// <summary>
	/// Index into the current room's exits of the exit the player came through.
	/// </summary>
	private int m_curEnterExitIndex;

	private DUNGEONROOMSTATE m_state;

	[System.NonSerialized]
	Texture2D __smokeTexture = null;


	public DungeonRoomAI()
	{
	}
	/// <summary>
	/// Empties each room's m_treasures, m_deposits and m_machines lists but leaves the placement
	/// lists treasures, deposits and machines untouched; m_roomProf must already be set by Init or
	/// the foreach throws.
	/// </summary>
	public void Clear()
	{
		foreach (var x in this.m_roomProf)
		{
			x.m_treasures.Clear();
			x.m_deposits.Clear();
			x.m_machines.Clear();
		}
	}

	private char m_curRoomSuffix {
		get {
			return m_roomProf[m_curListIndex].roomSuffix;
		}
	}
	/// <summary>
	/// Joins the current room's ToString and the three dbg_ summaries with '|'; any exception, such
	/// as an out-of-range current index, yields an empty string.
	/// </summary>
	public string m_info {
		get {
			try {
				string a =
					string.Format("{0}|{1}|{2}|{3}",
					              this.m_roomProf[m_curListIndex].ToString(),
				                  this.dbg_TreasuresInfo(),
				                  this.dbg_DepositsInfo(),
				                  this.dbg_MachinesInfo());
				return a;
			} catch {
				return string.Empty;
			}
		}
	}

	/// <summary>
	/// On first access loads the smoke texture and, when the configured colour's four channels sum
	/// to non-zero, overwrites every pixel's RGB with that colour while keeping each pixel's alpha,
	/// so only the tint changes. GetPixels and SetPixels need a readable texture; the loaded
	/// texture itself is modified and cached.
	/// </summary>
	public Texture2D m_smokeTexture {
		get {
			if(__smokeTexture == null) {
				Color smokeColor = DungeonSetup2.m_roomConfigItem.tankSmoke;
				Texture2D w = (Texture2D)Resources.Load("DungeonRoomSmoke64x64");
				Color[] ccs = w.GetPixels();
				if(smokeColor.a + smokeColor.r + smokeColor.g + smokeColor.b != 0) {
					for(int i = 0; i < ccs.Length; ++ i) {
						ccs[i].r = smokeColor.r;
						ccs[i].g = smokeColor.g;
						ccs[i].b = smokeColor.b;
					}
				}
				w.SetPixels(ccs);
				w.Apply();
				__smokeTexture = w;
			}
			return __smokeTexture;
		}
	}



	// init
	public void Init(SysDef.DungeonType tp, DUNGEONROOMTYPE roomType, int numOfRoomsForSelect)
	{
		this.m_defType = tp;
		this.m_type = roomType;
		this.m_numOfRooms = numOfRoomsForSelect;
		this.m_roomProf = DungeonRoomAI_WORK.SelectRooms(this.m_numOfRooms, this.m_defType, this.m_type);
		DungeonRoomAI_WORK.ConnectExits(ref this.m_roomProf, DUNGEONROOMCONNECTBIAS.NORMAL);
		this.m_curListIndex = 0;
		this.SetInitEnterExit();

		//宝箱・採掘ポイント・マシン
		Init_TreasureDepositMachines();

		this.m_state = DUNGEONROOMSTATE.ENTER;
	}
	// check enter
	// return:ExitData/null(not entered a new room)
	public DungeoonRoomProfile.EXITDATA IsEnter(int listIndex, string nodeName)
	{
		DungeoonRoomProfile prof = this.m_roomProf[listIndex];
		foreach (var x in prof.exits)
		{
			if (x.nodeExit.ToLower() == nodeName.ToLower())
			{
				return x;
			}
		}
		return null;
	}
	// get
	public DungeoonRoomProfile.EXITDATA GetExitData(int listindex, int exitNum)
	{
		DungeoonRoomProfile prof = this.m_roomProf[listindex];
		return prof.exits[exitNum];		// index error
	}
	/// <summary>
	/// Returns null only for an index past the end; a negative index still throws.
	/// </summary>
	public DungeoonRoomProfile GetProf(int listindex)
	{
		if (listindex >= this.m_roomProf.Length) {
			return null;
		}
		return this.m_roomProf[listindex];		// index error
	}
	/// <summary>
	/// Unlike GetProf, returns null for both negative and too-large indexes.
	/// </summary>
	public DungeoonRoomProfile GetCurProf()
	{
		var p = (this.m_curListIndex < 0 || this.m_curListIndex >= this.m_roomProf.Length) ? null : this.m_roomProf[this.m_curListIndex];
		if (p == null)
		{
		}
		return p;
	}
	public DungeoonRoomProfile.EXITDATA GetCurEnterExit()
	{
		DungeoonRoomProfile prof = this.m_roomProf[this.m_curListIndex];
		return prof.exits[this.m_curEnterExitIndex];		// index error
	}
	public void SetRoomIndex(int index)
	{
		this.m_curListIndex = index;
	}
	public void SetEnterExit(int index)
	{
		this.m_curEnterExitIndex = index;
	}
	/// <summary>
	/// Takes the first exit of room 0 whose connectRoomIndex is -1 as the entry; throws a plain
	/// Exception when no exit of room 0 has -1.
	/// </summary>
	public void SetInitEnterExit() {
		DungeoonRoomProfile prof = this.m_roomProf[0];
		for(int i = 0; i < prof.exits.Length; ++ i) {
			DungeoonRoomProfile.EXITDATA ed = prof.exits[i];
			if(ed.connectRoomIndex == -1) {
				this.m_curEnterExitIndex = i;
				return;
			}
		}
		throw new Exception();
	}



	// ----------------------------------------------
	// 宝箱・採掘ポイント・マシン
	//---------------------------------------------
	public void Init_TreasureDepositMachines() {

		// 宝箱
		// ------------
		if(DungeonInfo.m_treasure_num > 0) {
			// With fewer items than rooms, RandomUtil.Get picks that many rooms and each gets one
			// item. Otherwise every room gets count / rooms items in full rounds, and count %
			// rooms randomly picked rooms get one more: 7 treasures over 3 rooms gives 2 each plus
			// a third in one room. The three blocks below follow the same split.
			if(DungeonInfo.m_treasure_num < this.m_roomProf.Length) {
				// 部屋の数より少ない場合はランダムで割り当てる
				DungeoonRoomProfile[] ps = RandomUtil.Get(this.m_roomProf, DungeonInfo.m_treasure_num);
				foreach(var x in ps) {
					// Replaces any existing list, so each room picked here ends this block with
					// exactly one treasure.
					x.treasures = new List<DungeoonRoomProfile.TDMData>();
					var treasure = new DungeoonRoomProfile.TDMData(DungeoonRoomProfile.TDMType.TREASURE, DungeonInfo.m_dungeon_detail_id);
					x.treasures.Add(treasure);
				}
			}
			else {
				int num_of_all = 0;
				int num_of_remainder = 0;
				num_of_all = DungeonInfo.m_treasure_num / this.m_roomProf.Length;
				num_of_remainder = DungeonInfo.m_treasure_num % this.m_roomProf.Length;
				if(num_of_all > 0) {
					DungeoonRoomProfile[] ps = RandomUtil.Get(this.m_roomProf, this.m_roomProf.Length);
					for(int i = 0; i < num_of_all; ++ i) {
						foreach(var x in ps) {
							if(x.treasures == null) {
								x.treasures = new List<DungeoonRoomProfile.TDMData>();
							}
							var treasure = new DungeoonRoomProfile.TDMData(DungeoonRoomProfile.TDMType.TREASURE, DungeonInfo.m_dungeon_detail_id);
							x.treasures.Add(treasure);
						}
					}
				}
				if(num_of_remainder > 0) {
					DungeoonRoomProfile[] ps = RandomUtil.Get(this.m_roomProf, num_of_remainder);
					foreach(var x in ps) {
						var treasure = new DungeoonRoomProfile.TDMData(DungeoonRoomProfile.TDMType.TREASURE, DungeonInfo.m_dungeon_detail_id);
						// The count is at least the room count here, so num_of_all is at least 1
						// and the full rounds have run; these adds expect x.treasures to exist
						// already.
						x.treasures.Add(treasure);
					}
				}
			}
		}


		// 採掘ポイント（宝箱）
		// ------------
		if(DungeonInfo.m_deposit_treasure_num > 0) {
			// Deposit treasures go into the same treasures list, marked by is_deposit 1; this
			// small-count branch keeps an existing list, so they add to treasures placed above.
			if(DungeonInfo.m_deposit_treasure_num < this.m_roomProf.Length) {
				// 部屋の数より少ない場合はランダムで割り当てる
				DungeoonRoomProfile[] ps = RandomUtil.Get(this.m_roomProf, DungeonInfo.m_deposit_treasure_num);
				foreach(var x in ps) {
					if(x.treasures == null) {
						x.treasures = new List<DungeoonRoomProfile.TDMData>();
					}
					var treasure = new DungeoonRoomProfile.TDMData(DungeoonRoomProfile.TDMType.TREASURE, DungeonInfo.m_dungeon_detail_id, 1);
					x.treasures.Add(treasure);
				}
			}
			else {
				int num_of_all = 0;
				int num_of_remainder = 0;
				num_of_all = DungeonInfo.m_deposit_treasure_num / this.m_roomProf.Length;
				num_of_remainder = DungeonInfo.m_deposit_treasure_num % this.m_roomProf.Length;
				if(num_of_all > 0) {
					DungeoonRoomProfile[] ps = RandomUtil.Get(this.m_roomProf, this.m_roomProf.Length);
					for(int i = 0; i < num_of_all; ++ i) {
						foreach(var x in ps) {
							if(x.treasures == null) {
								x.treasures = new List<DungeoonRoomProfile.TDMData>();
							}
							var treasure = new DungeoonRoomProfile.TDMData(DungeoonRoomProfile.TDMType.TREASURE, DungeonInfo.m_dungeon_detail_id, 1);
							x.treasures.Add(treasure);
						}
					}
				}
				if(num_of_remainder > 0) {
					DungeoonRoomProfile[] ps = RandomUtil.Get(this.m_roomProf, num_of_remainder);
					foreach(var x in ps) {
						var treasure = new DungeoonRoomProfile.TDMData(DungeoonRoomProfile.TDMType.TREASURE, DungeonInfo.m_dungeon_detail_id, 1);
						x.treasures.Add(treasure);
					}
				}
			}
		}


		// 採掘ポイント
		// ------------
		if(DungeonInfo.m_deposit_num > 0) {
			if(DungeonInfo.m_deposit_num < this.m_roomProf.Length) {
				// 部屋の数より少ない場合はランダムで割り当てる
				DungeoonRoomProfile[] ps = RandomUtil.Get(this.m_roomProf, DungeonInfo.m_deposit_num);
				foreach(var x in ps) {
					// Replaces any existing deposits list; no earlier block in this method writes
					// deposits.
					x.deposits = new List<DungeoonRoomProfile.TDMData>();
					var deposit = new DungeoonRoomProfile.TDMData(DungeoonRoomProfile.TDMType.DEPOSIT, DungeonInfo.m_dungeon_detail_id);
					x.deposits.Add(deposit);
				}
			}
			else {
				int num_of_all = 0;
				int num_of_remainder = 0;
				num_of_all = DungeonInfo.m_deposit_num / this.m_roomProf.Length;
				num_of_remainder = DungeonInfo.m_deposit_num % this.m_roomProf.Length;
				if(num_of_all > 0) {
					DungeoonRoomProfile[] ps = RandomUtil.Get(this.m_roomProf, this.m_roomProf.Length);
					for(int i = 0; i < num_of_all; ++ i) {
						foreach(var x in ps) {
							if(x.deposits == null) {
								x.deposits = new List<DungeoonRoomProfile.TDMData>();
							}
							var deposit = new DungeoonRoomProfile.TDMData(DungeoonRoomProfile.TDMType.DEPOSIT, DungeonInfo.m_dungeon_detail_id);
							x.deposits.Add(deposit);
						}
					}
				}
				if(num_of_remainder > 0) {
					DungeoonRoomProfile[] ps = RandomUtil.Get(this.m_roomProf, num_of_remainder);
					foreach(var x in ps) {
						var deposit = new DungeoonRoomProfile.TDMData(DungeoonRoomProfile.TDMType.DEPOSIT, DungeonInfo.m_dungeon_detail_id);
						x.deposits.Add(deposit);
					}
				}
			}
		}

		// マシン（エンカウント）
		// ------------
		if(DungeonInfo.m_machine_id_list != null && DungeonInfo.m_machine_id_list.Length > 0) {
			int len = DungeonInfo.m_machine_id_list.Length;
			if(len < this.m_roomProf.Length) {
				// 部屋の数より少ない場合はランダムで割り当てる
				DungeoonRoomProfile[] ps = RandomUtil.Get(this.m_roomProf, len);
				for(int i = 0; i < ps.Length; ++ i) {
					var x = ps[i];
					x.machines = new List<DungeoonRoomProfile.TDMData>();
					// The i-th picked room gets the i-th machine id, so each id is used once.
					var machine = new DungeoonRoomProfile.TDMData(DungeoonRoomProfile.TDMType.MACHINE, DungeonInfo.m_machine_id_list[i]);
					x.machines.Add(machine);
				}
			}
			else {
				int num_of_all = 0;
				int num_of_remainder = 0;
				num_of_all = DungeonInfo.m_machine_id_list.Length / this.m_roomProf.Length;
				num_of_remainder = DungeonInfo.m_machine_id_list.Length % this.m_roomProf.Length;
				if(num_of_all > 0) {
					DungeoonRoomProfile[] ps = RandomUtil.Get(this.m_roomProf, this.m_roomProf.Length);
					for(int i = 0; i < num_of_all; ++ i) {
						foreach(var x in ps) {
							if(x.machines == null) {
								x.machines = new List<DungeoonRoomProfile.TDMData>();
							}
							// In full rounds the id is chosen by the room's listIndex, so a room
							// gets the same id every round and in the remainder step: 4 ids over 2
							// rooms gives each room two copies of the id at its own listIndex.
							var machine = new DungeoonRoomProfile.TDMData(DungeoonRoomProfile.TDMType.MACHINE, DungeonInfo.m_machine_id_list[x.listIndex]);
							x.machines.Add(machine);
						}
					}
				}
				if(num_of_remainder > 0) {
					DungeoonRoomProfile[] ps = RandomUtil.Get(this.m_roomProf, num_of_remainder);
					foreach(var x in ps) {
						var machine = new DungeoonRoomProfile.TDMData(DungeoonRoomProfile.TDMType.MACHINE, DungeonInfo.m_machine_id_list[x.listIndex]);
						x.machines.Add(machine);
					}
				}
			}
		}
	}

	/// <summary>
	/// Range checks to call before the getters that index m_roomProf directly.
	/// </summary>
	public bool IsValidCurRoom() {
		return m_curListIndex >= 0 && m_curListIndex < m_roomProf.Length;
	}
	public bool IsValidRoom(int index) {
		return index >= 0 && index < m_roomProf.Length;
	}
	public int GetCurRoomIndex() {
		return this.m_curListIndex;
	}

	/// <summary>
	/// Lists suffixes of rooms with at least one treasure: rooms 'a' and 'c' give "Trs=a,c".
	/// Appending a char to the null start yields just that char; with no such room the result is
	/// empty. The two methods below do the same for deposits and machines.
	/// </summary>
	public string dbg_TreasuresInfo() {
		string treasureInfo = null;
		foreach(var x in this.m_roomProf) {
			if(x.treasures != null && x.treasures.Count > 0) {
				if(treasureInfo != null) {
					treasureInfo += ",";
				}
				treasureInfo += x.roomSuffix;
			}
		}
		if(treasureInfo == null) {
			return string.Empty;
		}
		return "Trs=" + treasureInfo;
	}

	public string dbg_DepositsInfo() {
		string depositInfo = null;
		foreach(var x in this.m_roomProf) {
			if(x.deposits != null && x.deposits.Count > 0) {
				if(depositInfo != null) {
					depositInfo += ",";
				}
				depositInfo += x.roomSuffix;
			}
		}
		if(depositInfo == null) {
			return string.Empty;
		}
		return "Dps=" + depositInfo;
	}

	public string dbg_MachinesInfo() {
		string machineInfo = null;
		foreach(var x in this.m_roomProf) {
			if(x.machines != null && x.machines.Count > 0) {
				if(machineInfo != null) {
					machineInfo += ",";
				}
				machineInfo += x.roomSuffix;
			}
		}
		if(machineInfo == null) {
			return string.Empty;
		}
		return "Mcs=" + machineInfo;
	}

}
