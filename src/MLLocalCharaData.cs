/*
 * Keeps the party's per-battle state for four slots: leader, two members and helper. Each slot
 * holds HP, a status effect, remaining skill uses and a ride flag. Tank SP and tank status live in
 * one shared table keyed by user tank id, which each slot's properties read and write through its
 * tank id. A slot's character id is not stored; it is looked up from the main team by member type
 * on every read. _renewal rebuilds everything from Global.param data, Save and Restore persist it
 * through LocalFileManager as FORMAT. In a battle, StartFromNewBattle snapshots LP, then
 * UpdateFromBattle feeds each slot to Battle2Info.Update, prunes tanks and saves.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class MLLocalCharaData
{
	/// <summary>
	/// The helper slot resolves to a character only when this is nonzero, and the front-character
	/// lookups count the helper only when it equals 1.
	/// </summary>
	public static int m_helper_flag = 0;
	/// <summary>
	/// Expected to hold exactly four slots in leader, member1, member2, helper order; the m_leader
	/// to m_helper accessors index it directly.
	/// </summary>
	public static CHARADATA[] m_data;
	/// <summary>
	/// A slot whose tank id has no entry here reads SP 0 and status NONE, and writes to SP or tank
	/// status are dropped.
	/// </summary>
	private static Dictionary<long, TANKDATA> m_user_tank_param_list = new Dictionary<long, TANKDATA>();
	public static readonly string FILE = "LOCALCHARADATA";
	[System.Serializable]
	public class CHARADATA
	{
		public int index;						//0:リーダー, 1..メン1, 2..メン2, 3..ヘルパー
		public MEMBERTYPE memberType;			//0:リーダー, 1..メン1, 2..メン2, 3..ヘルパー
		public int hp;								//HP
		public int battle_lp;                       //戦闘開始時のhp（戦闘開始時に更新）
		public int battle_lp_tank;                  //戦闘開始時の戦車lp（戦闘開始時に更新）
		public MLConstantEnum.STATUS_ABNORMAL chara_status_continuous;
		public int character_class;			//キャラの兵科
		public long user_tank_id;				//使用戦車
		private bool _bRideTank = false;				//[true=ride][false=non-ride]戦車に乗っているかどうか
		public bool bRideTankBattle = false;			//[true=ride][false=non-ride] Battle2Info のUpdateでテンポラリ変数として使われる（不用意に参照しないこと！）
		/// <summary>
		/// Keyed by user_character_skill_id, with the remaining use count as the value; SetParam
		/// fills it with each skill's maximum.
		/// </summary>
		public Dictionary<long, int> skillrest_list;
		public long _DBG__skill_00002_search_user_skill_id = 0;

		public CHARADATA()
		{
		}
		public CHARADATA(int i, MEMBERTYPE t)
		{
			index = i;
			memberType = t;
		}

		// properties
		public int chara_state{ get{ return (hp == 0) ? 0 : 1; }}
		public int tank_state{ get{ return (sp == 0) ? 0 : 1; }}
		public int hp_max{get{return MLMaxHpSp.Get_current_max_hp(this.user_character_id);}}
		/// <summary>
		/// Backed by the shared tank table, so two slots holding the same tank id share one SP
		/// value.
		/// </summary>
		public int sp					//SP
		{ 
			get{ 
				return MLLocalCharaData.m_user_tank_param_list.ContainsKey(user_tank_id) 
					? MLLocalCharaData.m_user_tank_param_list[user_tank_id].sp 
					: 0;
			}
			set{
				if(MLLocalCharaData.m_user_tank_param_list.ContainsKey(user_tank_id))
				{
					MLLocalCharaData.m_user_tank_param_list[user_tank_id].sp = value;
				}
			}
		}
		public int sp_max{get{return MLMaxHpSp.Get_current_max_sp(user_tank_id);}}
		public int lp{get{return _getLP(this.user_character_id);}}
		public int lp_tank{get{return _getLP_tank(this.user_tank_id);}}
		public int hp_max_base { get { return MLMaxHpSp.Get_base_max_hp(memberType); } }
		public int sp_max_base { get { return MLMaxHpSp.Get_base_max_sp(user_tank_id); } }
		public int hp_max_cur { get { return MLMaxHpSp.Get_current_max_hp(memberType); } }
		public int sp_msx_cur { get { return MLMaxHpSp.Get_current_max_sp(user_tank_id); } }

		//状態異常
		public bool bAbnr_posion
		{
			// A slot holds one continuous status, so setting one of these flags true replaces any
			// other status, and setting any of them false sets NONE; for example, a poisoned slot
			// given bAbnr_acid = false ends with NONE.
			get{ return (chara_status_continuous == MLConstantEnum.STATUS_ABNORMAL.POISON)?true:false; }
			set{ chara_status_continuous = (value == false) ? MLConstantEnum.STATUS_ABNORMAL.NONE : MLConstantEnum.STATUS_ABNORMAL.POISON ; }
		}
		
		public bool bAbnr_acid
		{
			get{ return (chara_status_continuous == MLConstantEnum.STATUS_ABNORMAL.ACID)?true:false; }
			set{ chara_status_continuous = (value == false) ? MLConstantEnum.STATUS_ABNORMAL.NONE : MLConstantEnum.STATUS_ABNORMAL.ACID ; }
		}
		
		public bool bAbnr_paralysis
		{
			get{ return (chara_status_continuous == MLConstantEnum.STATUS_ABNORMAL.PARALYSIS)?true:false; }
			set{ chara_status_continuous = (value == false) ? MLConstantEnum.STATUS_ABNORMAL.NONE : MLConstantEnum.STATUS_ABNORMAL.PARALYSIS ; }
		}
		
		public bool tank_bAbnr_posion
		{
			get{ return (tank_status_continuous == MLConstantEnum.STATUS_ABNORMAL.POISON)?true:false; }
			set{ tank_status_continuous = (value == false) ? MLConstantEnum.STATUS_ABNORMAL.NONE : MLConstantEnum.STATUS_ABNORMAL.POISON ; }
		}
		
		public bool tank_bAbnr_acid
		{
			get{ return (tank_status_continuous == MLConstantEnum.STATUS_ABNORMAL.ACID)?true:false; }
			set{ tank_status_continuous = (value == false) ? MLConstantEnum.STATUS_ABNORMAL.NONE : MLConstantEnum.STATUS_ABNORMAL.ACID ; }
		}
		
		public bool tank_bAbnr_paralysis
		{
			get{ return (tank_status_continuous == MLConstantEnum.STATUS_ABNORMAL.PARALYSIS)?true:false; }
			set{ tank_status_continuous = (value == false) ? MLConstantEnum.STATUS_ABNORMAL.NONE : MLConstantEnum.STATUS_ABNORMAL.PARALYSIS ; }
		}
		
		/// <summary>
		/// Stored per tank in the shared table, not per slot.
		/// </summary>
		public MLConstantEnum.STATUS_ABNORMAL tank_status_continuous
		{
			get{ return MLLocalCharaData.m_user_tank_param_list.ContainsKey(user_tank_id) 
					? MLLocalCharaData.m_user_tank_param_list[user_tank_id].status_continuous
					: MLConstantEnum.STATUS_ABNORMAL.NONE;
			}
			set{
				if(MLLocalCharaData.m_user_tank_param_list.ContainsKey(user_tank_id))
				{
					MLLocalCharaData.m_user_tank_param_list[user_tank_id].status_continuous = value;
				}
			}
		}
		
		/// <summary>
		/// Returns 0 when there is no main team, for an unknown member type, and for the helper
		/// unless m_helper_flag is nonzero and helper data exists.
		/// </summary>
		public long user_character_id	//スロットのユーザーキャラクターID
		{
			get{
				NR_parts_user_team team = Global.param.user.GetUserMainTeam();
				if(team==null) return 0;

				switch(memberType){
				case MEMBERTYPE.LEADER:
					return team.leader_user_character_id;
				
				case MEMBERTYPE.MEMBER1:
					return team.member1_user_character_id;
				
				case MEMBERTYPE.MEMBER2:
					return team.member2_user_character_id;
				
				case MEMBERTYPE.HELPER:
					if(m_helper_flag==0) return 0;

					NR_parts_user_character hlpr = Global.param.user.GetUserHelperData();
					if( hlpr != null ){
						return hlpr.user_character_id;
					}else{
						return 0;
					}
				default:
					return 0;
				}
			}
		}

		public string name
		{
			get{
				NR_parts_user_character puc = Global.param.user.GetUserCharacterData(user_character_id);
				// A missing character gives null here, which ToString prints as "?".
				return (puc==null)?null:puc.name;
			}
		}

		[Obsolete("SetRideTank_if_sp_exists または GetRideTank_and_check_sp　を使用して下さい　※多重の意味を持たせ過ぎてしまったので、目的別に使用することとしました" )]
		public bool bRideTank{ 
			get{
				// Reading clears the stored flag when SP is 0, so the flag stays false even if SP
				// later rises.
				if( sp == 0 ) _bRideTank = false;
				return _bRideTank;
			}
			set{ 
				_bRideTank = (sp==0)?false:value;
				MLMaxHpSp.Update();
			}
		}
		/// <summary>
		/// Returns 0, meaning not riding, unless the flag is set and the tank has nonzero SP.
		/// </summary>
		public long Get_user_tank_id_if_ride()
		{
			if(_bRideTank==false) return 0;
			return (sp == 0) ? 0 : user_tank_id;
		}
		public void SetRideTank( bool b )
		{
			// Sets the flag with no SP check, unlike SetRideTank_if_sp_exists.
			_bRideTank = b;
			MLMaxHpSp.Update();
		}
		public void SetRideTank_if_sp_exists( bool b )
		{
			// MLMaxHpSp.Update runs before the flag is assigned here; the requested value survives
			// only when the tank's SP is nonzero.
			MLMaxHpSp.Update();

			_bRideTank = b;
			if( sp == 0 ) _bRideTank = false;
		}

		/// <summary>
		/// spを持っているのと乗っているフラグを持っているかをチェックします
		/// これはSetRideTank_if_sp_exists()で条件付きで設定できる
		/// </summary>
		/// <returns><c>true</c>, if ride tank was gotten, <c>false</c> otherwise.</returns>
		public bool GetRideTank_and_check_sp()
		{
			// The clear is stored, so later GetRideTank calls also see false.
			if( sp == 0 ) _bRideTank = false;
			return _bRideTank;
		}

		public bool GetRideTank()
		{
			// Returns the stored flag without checking SP.
			return _bRideTank;
		}
		public bool GetRideTank_if_sp_exists()
		{
			return Get_user_tank_id_if_ride()!=0;
		}

		public override string ToString() {
				Func<string,string> ifnull = (i) => !string.IsNullOrEmpty(i) ? i : "?";

				string ret = ifnull(this.name) +
					" lp=" + this.lp +
					" hp=" + this.hp + "/" + this.hp_max +
					" a=" + this.chara_status_continuous.ToString();
				// The tank line appears only when the slot is riding a tank with SP left.
				if(Get_user_tank_id_if_ride() != 0)
				{
					ret += "\ntank lp=" + this.lp_tank + " sp=" + this.sp + "/" + this.sp_max
					+ " a=" + this.tank_status_continuous.ToString();
				}
			return ret;
		}

		public int _DBG__skill_00002_search_count {
			get {
				// Returns -1 when there is no skill list, -2 when no skill matches, and otherwise
				// that skill's remaining count, recording its id in the debug field.
				_DBG__skill_00002_search_user_skill_id = -1;
				if(skillrest_list==null) return -1;
				foreach(KeyValuePair<long,int> skill in skillrest_list) {
					NR_parts_user_character_skill user_skill = Global.param.user.GetUserCharacterSkillData(skill.Key /* user_character_skill_id */);
					if(user_skill != null && user_skill.skill_id == "SKILL_00002") {
						_DBG__skill_00002_search_user_skill_id = skill.Key;
						return skill.Value;
					}
				}
				return -2;
			}
		}
	}

	/// <summary>
	/// These accessors return null only when m_data is null; they assume at least four entries.
	/// </summary>
	public static CHARADATA m_leader{get{return (m_data==null) ? null : m_data[0];}}
	public static CHARADATA m_mem1{get{return (m_data==null) ? null : m_data[1];}}
	public static CHARADATA m_mem2{get{return (m_data==null) ? null : m_data[2];}}
	public static CHARADATA m_helper{get{return (m_data==null) ? null : m_data[3];}}
	public static CHARADATA Get(long user_character_id)
	{
		// Id 0 means no character and never matches; otherwise the first slot whose resolved id
		// matches is returned.
		if (user_character_id == 0)
			return null;
		if (m_data == null)
			return null;
		return Array.Find<CHARADATA>(m_data, (i) => i != null && i.user_character_id == user_character_id);
	}

	public static CHARADATA Get_byTankId(long user_tank_id)
	{
		if (user_tank_id == 0)
			return null;
		if (m_data == null)
			return null;
		return Array.Find<CHARADATA>(m_data, (i) => i != null && i.user_tank_id == user_tank_id);
	}

	public static bool IsValid() {
		if(m_data == null) return false;
		if(m_data.Length!=4 ) return false;
		return true;
	}
	public static void Update()
	{
		// Rebuilds in memory only; Reset also writes the file.
		_renewal();
	}
	public static void Reset()
	{
		_renewal();
		Save();
	}
	[System.Serializable]
	public class TANKDATA
	{
		public int sp;							//SP
		public MLConstantEnum.STATUS_ABNORMAL status_continuous;
	}
	/// <summary>
	/// 新規かって再起動で実行
	/// 引き継ぎによる再起動では実行されない
	/// </summary>
	private static void _renewal()
	{
		if(m_data == null){
			m_data = new CHARADATA[]{
			new CHARADATA(0, MEMBERTYPE.LEADER),
			new CHARADATA(1, MEMBERTYPE.MEMBER1),
			new CHARADATA(2, MEMBERTYPE.MEMBER2),
			new CHARADATA(3, MEMBERTYPE.HELPER),
			};
		}

		NR_parts_user_team team = Global.param.user.GetUserMainTeam();
		// With no main team, the slots keep their previous tank ids.
		if(team != null)
		{
			m_helper_flag = team.helper_flag;
			m_leader.user_tank_id = team.leader_user_tank_id;
			m_mem1.user_tank_id = team.member1_user_tank_id;
			m_mem2.user_tank_id = team.member2_user_tank_id;
			m_helper.user_tank_id = team.helper_user_tank_id;
		}

		MLMaxHpSp.Update();

		m_user_tank_param_list.Clear();
		if(Global.param.user != null && Global.param.user.user_tank_list != null)
		{
			foreach(KeyValuePair<long, NR_parts_user_tank> pair in Global.param.user.user_tank_list) {
				long user_tank_id = pair.Value.user_tank_id;
				TANKDATA data = new TANKDATA();
				data.sp = MLMaxHpSp.Get_current_max_sp(user_tank_id);
				data.status_continuous = MLConstantEnum.STATUS_ABNORMAL.NONE;
				// Add throws if two tanks in the user list carry the same user_tank_id.
				m_user_tank_param_list.Add(user_tank_id, data);
			}
		}

		for(int i = 0;i<m_data.Length;i++)
		{
			CHARADATA old_param = m_data[i];
			CHARADATA new_param = SetParam(old_param);
			m_data[i] = new_param;
		}
	}

	/// <summary>
	/// Leaves the slot unchanged when any required user list is null. Otherwise it overwrites
	/// class, HP (full current max, or 0 when the character's param is missing or its state is 0),
	/// SP, status, skill uses and ride flag on the same object and returns it.
	/// </summary>
	private static CHARADATA SetParam(CHARADATA param)
	{
		if(Global.param.user.user_character_list == null ||
		   Global.param.user.user_character_param_list == null ||
		   Global.param.user.user_tank_list == null)
			    return param;

		NR_parts_user_character usr = Global.param.user.GetUserCharacterData(param.user_character_id, false);
		NR_parts_user_character_param user_param = Global.param.user.GetUserCharacterParamData(param.user_character_id, false);
		NR_parts_user_tank user_tank = Global.param.user.GetUserTankData(param.user_tank_id, false);
		param.character_class = (usr==null) ? 0 : usr.character_class;
		param.hp = (user_param == null || user_param.state == 0) ? 0 : MLMaxHpSp.Get_current_max_hp(param.memberType);
		// The write goes to the shared tank table; a wrecked or missing tank gets SP 0.
		param.sp = (user_tank == null || isWreck(user_tank.user_tank_id)) ? 0 : MLMaxHpSp.Get_current_max_sp(user_tank.user_tank_id);
		param.chara_status_continuous = MLConstantEnum.STATUS_ABNORMAL.NONE;

		param.skillrest_list = new Dictionary<long, int>();
		Global.param.user.user_character_skill_list.Foreach((p) => {
			if(p.Value.user_character_id != param.user_character_id) return;
			// Skills at level 0 or below get no entry.
			if(0<p.Value.skill_level){
				string skill_id =  p.Value.skill_id;
				int skill_level = p.Value.skill_level;
				int use_max = 0;
				use_max = _getSkillMaxCount(skill_id,skill_level);
				param.skillrest_list.Add(p.Value.user_character_skill_id, use_max);
			}
		});

		// 乗車設定
		if(param.character_class == 210){
			// 歩兵
			param.SetRideTank(false);
		}else{
			// 兵科
			NR_parts_user_tank tank = Global.param.user.GetUserTankData(param.user_tank_id, false);
			// A missing tank or one with state 0 leaves the slot on foot; otherwise it rides only
			// if the tank still has SP.
			if( tank == null ){
				param.SetRideTank(false);
			}else if(tank.state==0){
				param.SetRideTank(false);
			}else{
				param.SetRideTank_if_sp_exists(true);
			}
		}

		return param;
	}

	public static void Save()
	{
		var save_data = new FORMAT();
		save_data.m_charas = m_data;
		save_data.m_user_tank_param_list = m_user_tank_param_list;
		save_data.m_helper_flag = m_helper_flag;
		// The save result is ignored; the current array and tank table objects are handed to the
		// serializer.
		if (!LocalFileManager.SaveBF<FORMAT>(FILE, save_data)) { }
	}

	[System.Serializable]
	public class FORMAT
	{
		public int m_helper_flag;
		public CHARADATA[] m_charas;
		public Dictionary<long, TANKDATA> m_user_tank_param_list;
	}
	public static void Restore()
	{
		// A missing file or one without slot data falls back to Reset, which rebuilds from server
		// data and writes a new file. Otherwise the saved objects are taken as they are.
		var user_data = LocalFileManager.LoadBF<FORMAT>(FILE);
		if (user_data == null || user_data.m_charas == null)
		{
			Reset();
			return;
		}
		m_data = user_data.m_charas;
		// The tank table is replaced by the saved one, or by an empty table when the saved field was
		// empty.
		m_user_tank_param_list = user_data.m_user_tank_param_list ?? new Dictionary<long, TANKDATA>();
		m_helper_flag = user_data.m_helper_flag;
	}

	/// <summary>
	/// ローカルファイルから、リストアファイル削除
	/// </summary>
	public static void DeleteRestoreFile()
	{
		LocalFileManager.Delete(FILE);
	}

	public static bool ExistsFile() {
		// Loads and deserializes the whole file just to test that it exists.
		var user_data = LocalFileManager.LoadBF<FORMAT>(FILE);
		return (user_data != null);
	}

	/// <summary>
	/// 外部ステージに遷移する直前に
	/// </summary>
	public static void StartFromNewBattle()
	{
		// Records each slot's current LP, for the character and the tank, as the values at battle
		// start; entries must be non-null.
		if(m_data!=null)foreach(var i in m_data) {
			i.battle_lp = i.lp;
			i.battle_lp_tank = i.lp_tank;
		}
	}

	public static void UpdateFromBattle(bool bEndOfBattle = false)
	{
		// A missing array or any null slot discards everything and rebuilds through Reset, which
		// also saves.
		if (m_data == null || !System.Array.TrueForAll(m_data, i => i != null))
		{
			m_data = null;
			Reset();
		}
	
		System.Array.ForEach(m_data, d => {
			// ref passes the lambda's own parameter, so if Battle2Info.Update replaces the object,
			// m_data still holds the old one; only changes to its fields persist.
			Battle2Info.Update(ref d,bEndOfBattle);
		});
		if( bEndOfBattle ){
			NR_parts_user_team tm = Global.param.user.GetUserMainTeam();
			if(tm!= null && m_user_tank_param_list != null)
			{
				long[] utids = 
				{
					tm.leader_user_tank_id, 
					tm.member1_user_tank_id, 
					tm.member2_user_tank_id, 
					tm.helper_user_tank_id, 
				};
				// Removing during foreach would invalidate the enumerator, so each pass removes at
				// most one table entry outside the team's four tanks and restarts. Key 0 is kept.
				// For example, table keys 10, 20, 99, 98 with team tanks 10, 20, 0, 0: pass one
				// removes 99, pass two removes 98, pass three finds nothing and stops. At most
				// four entries go per call.
				for( var i = 0; i < 4; i ++ ){
					bool found = false;
					foreach(KeyValuePair<long, TANKDATA> p in m_user_tank_param_list) {
						if(p.Key == 0) continue;
						int idx = System.Array.FindIndex<long>(utids, uId => uId == p.Key);
						if( idx < 0 ){
							m_user_tank_param_list.Remove(p.Key);
							found = true;
							break;
						}
					}
					if( ! found ) break;
				}
			}

			// user_tank_id != 0で乗車中なのに、戦車リストに戦車が登録されていない場合、戦車乗車を解除し
			// user_tank_id = 0にする
			// サーバー処理で返却戦車を乗車中と誤ってリストに残したまま終了する場合があるので、バトル終了時は必ずチェックする
			foreach(var i in m_data)
			{
				// This check runs after the pruning, so a tank just removed also unseats its slot.
				if (i.user_tank_id == 0) continue;

				if(!m_user_tank_param_list.ContainsKey(i.user_tank_id))
				{
					i.user_tank_id = 0;
					i.SetRideTank(false);
				}
			}
		}
		// Saves after every battle update, ended or not.
		Save();
	}

	public static void SetHP(int _iIndex, int _iHp)
		{if( _iIndex < m_data.Length ){ m_data[_iIndex].hp = _iHp; }}

	public static void SetSP(int _iIndex, int _iSp)
		{if( _iIndex < m_data.Length ){ m_data[_iIndex].sp = _iSp; }}

	public static CHARADATA Get(MEMBERTYPE type)
	{
		switch (type)
		{
		case MEMBERTYPE.LEADER	:	return m_leader;
		case MEMBERTYPE.MEMBER1	:	return m_mem1;
		case MEMBERTYPE.MEMBER2	:	return m_mem2;
		case MEMBERTYPE.HELPER	:	return m_helper;
		default:
			return null;
		}
	}

	public static bool isWreck(long _user_tank_id){
		// An unknown tank id counts as not wrecked.
		if(Global.param.user.user_tank_list.ContainsKey(_user_tank_id)){
			if(Global.param.user.user_tank_list[_user_tank_id].state == 0){
				return true;
			}
		}
		return false;
	}

	private static int _getLP( long user_character_id ){
		NR_parts_user_character_param user_character_param = Global.param.user.GetUserCharacterParamData( user_character_id, false );
		// A missing character param gives LP 0, as a missing tank does in _getLP_tank.
		if(user_character_param == null) return 0;
		return user_character_param.lp;
	}
	private static int _getLP_tank( long user_tank_id ){
		NR_parts_user_tank user_tank = Global.param.user.GetUserTankData( user_tank_id, false );
		if(user_tank == null) return 0;
		return user_tank.lp;
	}

	static public long front_user_character_id {
		get {
			// Returns the id of the first slot in array order with nonzero HP, skipping the helper
			// unless m_helper_flag is 1; for example, leader at 0 HP and member1 at 50 HP gives
			// member1's id.
			if(m_data==null) return 0;
			foreach(var c in m_data){
				if(c.memberType != MEMBERTYPE.HELPER){
					if(c.chara_state != 0) return c.user_character_id;
				}else{	// HELPER
					if(m_helper_flag==1){
						if(c.chara_state != 0) return c.user_character_id;
					}
				}
			}
			return 0;
		}
	}
	static public CHARADATA front_user_character {
		get {
			// Same selection as front_user_character_id, but returns the slot itself and falls
			// back to m_data[0] instead of 0.
			if(m_data==null) return null;
			foreach(var c in m_data){
				if(c.memberType != MEMBERTYPE.HELPER){
					if(c.chara_state != 0) return c;
				}else{	// HELPER
					if(m_helper_flag==1){
						if(c.chara_state != 0) return c;
					}
				}
			}
			// 誰もいない時はだれパーしか返却できないので、だれだけにする
			return m_data[0];
		}
	}

	/// <summary>
	/// MLMaxHpSpのスキル使用回数最大値を返すメソッド（スキル強化Lv加味）
	/// </summary>
	/// <param name="user_character_skill_id">チェックしたいユーザースキルのID</param>
	/// <returns>使用回数最大値</returns>
	public static int? GetSkillMaxCount(long user_character_skill_id)
	{
		// Returns null when the user has no skill with this id.
		var user_skill = Global.param.user.user_character_skill_list.Find((k, v) => k == user_character_skill_id);
		if (user_skill.HasValue)
		{
			var uv = user_skill.Value.Value;
			return _getSkillMaxCount(uv.skill_id, uv.skill_level);
		}
		return null;
	}

	private static int _getSkillMaxCount(string skill_id, int skill_level )
	{
		int use_max = 0;
		// The last detail row for the skill whose level is at or below skill_level wins, so the
		// result depends on iteration order. With rows for levels 1, 3 and 5 visited in ascending
		// order, level 4 gets the level-3 value. No row gives 0.
		Global.param.master.mst_skill_detail_list.Foreach((k) => {
			if(k.Value.skill_id != skill_id) return;
			if(k.Value.level <= skill_level){
				use_max = k.Value.use_max;
			} 
		});
		return use_max;
	}
}
