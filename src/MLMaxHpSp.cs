/*
 * Keeps a static cache of maximum HP for up to four characters and maximum SP for up to four tanks
 * (main-team leader, member1, member2, then helper), so later reads return stored numbers instead
 * of recomputing. Update rebuilds both arrays from the Global.param user lists, filling each slot
 * through _createCharaData or _createTankData; a slot may be null. The id-based and team-position
 * accessors find the cached entry and pick the default, base or current value by MODE, returning 0
 * when nothing matches. Until Update first runs, every lookup returns 0. The editor overloads
 * compute the same figures from passed-in arrays and never touch the cache.
 */
using System;
using System.Collections.Generic;
using UniLinq;

/// <summary>
/// HP,SPの最大値のキャッシュを作る。
/// 一度計算したらキャッシュしておき、編成が替わらない限りキャッシュを使う。
/// キャッシュ生成にかかる時間をへらすため。
/// </summary>
public class MLMaxHpSp
{
	/// <summary>
	/// Holds one character's three HP levels; current_max_hp is writable because _createCharaData
	/// fills it in after construction.
	/// </summary>
	public class CHARADATA
	{
		public readonly long user_character_id;
		public readonly int default_max_hp;
		public readonly int base_max_hp;
		public int current_max_hp;
		public CHARADATA() { }
		public CHARADATA(long _id, int _default, int _base, int _cur)
		{
			user_character_id = _id;
			default_max_hp = _default;
			base_max_hp = _base;
			current_max_hp = _cur;
		}
		public override string ToString()
		{
			return
				"MAX_HP:"
				+ "id=" + user_character_id
				+ ",default=" + default_max_hp
				+ ",base=" + base_max_hp
				+ ",current=" + current_max_hp
				;
		}
	}
	/// <summary>
	/// Holds one tank's three SP levels; both tank builders pass 0 for default_max_sp, so the
	/// DEFAULT SP value always reads 0.
	/// </summary>
	public class TANKDATA
	{
		public readonly long user_tank_id;
		public readonly int default_max_sp;
		public readonly int base_max_sp;
		public readonly int current_max_sp;
		public TANKDATA() { }
		public TANKDATA(long _id, int _default, int _base, int _cur)
		{
			user_tank_id = _id;
			default_max_sp = _default;
			base_max_sp = _base;
			current_max_sp = _cur;
		}
		public override string ToString()
		{
			return
				"MAX_SP:"
				+ "id=" + user_tank_id
				+ ",default=" + default_max_sp
				+ ",base=" + base_max_sp
				+ ",current=" + current_max_sp
				;
		}
	}
	
	/// <summary>
	/// Both arrays are null before the first Update and afterwards hold four slots: 0 leader, 1
	/// member1, 2 member2, 3 helper; an empty or unresolved slot stays null.
	/// </summary>
	public static CHARADATA[] m_charaData = null;
	public static TANKDATA[] m_tankData = null;
	
	/// <summary>
	/// Id 0 marks an empty slot and yields null without searching; Array.Find returns the first
	/// matching entry if an id appears twice.
	/// </summary>
	static CHARADATA GetCharaData(long user_character_id)
	{
		if(m_charaData == null
		|| user_character_id == 0) return null;
		return System.Array.Find(m_charaData,
			delegate(CHARADATA i)
			{
				return i != null && i.user_character_id == user_character_id;
			});
	}
	
	static TANKDATA GetTankData(long user_tank_id)
	{
		if(m_tankData == null
		|| user_tank_id == 0) return null;
		return System.Array.Find(m_tankData,
			delegate(TANKDATA i)
			{
				return i != null && i.user_tank_id == user_tank_id;
			});
	}
	
	
	public enum MODE
	{
		DEFAULT	= 0,	//無条件でもかかっている強化
		BASE,			//DEFAULT+部品編成画面での強化
		CURRENT,		//BASE+スキル
	};
	
	/**********************************************************************/
	//パブリック呼び出し メンバ指定
	public static int Get_default_max_hp(long user_character_id)		{ return GetMaxHp( MODE.DEFAULT, user_character_id );	}
	public static int Get_base_max_hp(long user_character_id)			{ return GetMaxHp( MODE.BASE, user_character_id );			}
	public static int Get_current_max_hp(long user_character_id)		{ return GetMaxHp( MODE.CURRENT, user_character_id );		}
	
	public static int Get_default_max_sp(long user_tank_id)			{ return GetMaxSp( MODE.DEFAULT, user_tank_id );	}
	public static int Get_base_max_sp(long user_tank_id)				{ return GetMaxSp( MODE.BASE, user_tank_id );			}
	public static int Get_current_max_sp(long user_tank_id)			{ return GetMaxSp( MODE.CURRENT, user_tank_id );			}
	
	/**********************************************************************/
	//パブリック呼び出し 編成位置指定
	public static int Get_default_max_hp(MEMBERTYPE type)				{ return GetMaxHp( MODE.DEFAULT, type );			}
	public static int Get_base_max_hp(MEMBERTYPE type)				{ return GetMaxHp( MODE.BASE, type );				}
	public static int Get_current_max_hp(MEMBERTYPE type)				{ return GetMaxHp( MODE.CURRENT, type );			}
	
	public static int Get_default_max_sp(MEMBERTYPE type)				{ return GetMaxSp( MODE.DEFAULT, type );			}
	public static int Get_base_max_sp(MEMBERTYPE type)				{ return GetMaxSp( MODE.BASE, type );				}
	public static int Get_current_max_sp(MEMBERTYPE type)				{ return GetMaxSp( MODE.CURRENT, type );			}
	
	/**********************************************************************/
	//本体
	public static int GetMaxHp(MODE mode, long user_character_id)		{
		CHARADATA data = GetCharaData(user_character_id);
		if(data == null) return 0;

		switch (mode)
		{
			case MODE.DEFAULT:	return data.default_max_hp;
			case MODE.BASE:		return data.base_max_hp;
			case MODE.CURRENT:	return data.current_max_hp;
			default:			return 0;
		}
	}
	
	public static int GetMaxSp(MODE mode, long user_tank_id)			{
		TANKDATA data = GetTankData(user_tank_id);
		if(data == null) return 0;
		switch (mode)
		{
			case MODE.DEFAULT:	return data.default_max_sp;
			case MODE.BASE:		return data.base_max_sp;
			case MODE.CURRENT:	return data.current_max_sp;
			default:			return 0;
		}
	}
	
	/// <summary>
	/// The team is read at call time, not at Update time, so if the team changed after the last
	/// Update the new ids are not in the cache and 0 comes back; the helper's character id comes
	/// from Global.param while its tank id comes from the team.
	/// </summary>
	public static int GetMaxHp(MODE mode, MEMBERTYPE type)
	{
		NR_parts_user_team team = Global.param.user.GetUserMainTeam();
		if(team == null) return 0;
		switch (type)
		{
			case MEMBERTYPE.LEADER:			return GetMaxHp( mode, team.leader_user_character_id );
			case MEMBERTYPE.MEMBER1:			return GetMaxHp( mode, team.member1_user_character_id );
			case MEMBERTYPE.MEMBER2:			return GetMaxHp( mode, team.member2_user_character_id );
			case MEMBERTYPE.HELPER:			return GetMaxHp( mode, Global.param.GetHelperCharacterId() );
			default:			return 0;
		}
		
	}
	
	public static int GetMaxSp(MODE mode, MEMBERTYPE type)
	{
		NR_parts_user_team team = Global.param.user.GetUserMainTeam();
		if(team == null) return 0;
		switch (type)
		{
			case MEMBERTYPE.LEADER:			return GetMaxSp( mode, team.leader_user_tank_id );
			case MEMBERTYPE.MEMBER1:			return GetMaxSp( mode, team.member1_user_tank_id );
			case MEMBERTYPE.MEMBER2:			return GetMaxSp( mode, team.member2_user_tank_id );
			case MEMBERTYPE.HELPER:			return GetMaxSp( mode, team.helper_user_tank_id );
			default:			return 0;
		}
	}
	
	/// <summary>
	/// If any required list is missing, this returns early and leaves the previous arrays in place,
	/// so stale values survive until a later call succeeds.
	/// </summary>
	public static void Update()
	{
		if(Global.param == null) return;
		if(Global.param.user == null) return;
		if(Global.param.user.user_character_armor_list == null) return;
		if(Global.param.user.user_character_param_list == null) return;
		if(Global.param.user.user_character_weapon_list == null) return;
		if(Global.param.user.user_character_skill_list == null) return;
		if(Global.param.user.GetUserMainTeam() == null) return;
		if(Global.param.user.user_tank_base_list == null) return;
		if(Global.param.user.user_tank_parts_list == null) return;
		
		long[] user_character_ids = new long[4];
		NR_parts_user_team team = Global.param.user.GetUserMainTeam();
		user_character_ids[0] = team.leader_user_character_id;
		user_character_ids[1] = team.member1_user_character_id;
		user_character_ids[2] = team.member2_user_character_id;
		user_character_ids[3] = Global.param.GetHelperCharacterId();

		long[] user_tank_ids = new long[4];
		user_tank_ids[0] = team.leader_user_tank_id;
		user_tank_ids[1] = team.member1_user_tank_id;
		user_tank_ids[2] = team.member2_user_tank_id;
		user_tank_ids[3] = team.helper_user_tank_id;

		// Fresh arrays replace the old ones wholesale rather than being updated slot by slot.
		m_charaData = new CHARADATA[ 4 ];
		m_tankData = new TANKDATA[ 4 ];

		for (int i=0; i<4; i++)
		{
			m_charaData[i] = _createCharaData(user_character_ids[i]);
			m_tankData[i] = _createTankData(user_tank_ids[i]);
		}
	}
	
	/// <summary>
	/// default is hp_max, or 1000 under the debug flag; base adds the hp of every armor and weapon
	/// row tied to this character; current adds the summed skill percentage of base, e.g. base 500
	/// with skills "10" and "5" gives 15%, so 500 + 75 = 575.
	/// </summary>
	public static CHARADATA _createCharaData(long user_character_id)
	{
		if (user_character_id==0) return null;
		int default_max_hp = 0;
		NR_parts_user_character_param user_character_param = null;
		{
			// Only the first param row for this character is used; with none the slot is left
			// null.
			var kv = DictionaryUtil.Find(Global.param.user.user_character_param_list, (k, v)=>{
				return v.user_character_id == user_character_id;
			});
			if (kv==null) return null;
			user_character_param = kv.Value.Value;
		}
		default_max_hp = MLDebugPrimary.USE_HPMAX1000.m_use ? 1000 : user_character_param.hp_max;
		
		//装備していた場合は、全装備品トータル分の強化を含む　複数召喚はありえない
		int base_max_hp = default_max_hp;
		// The whole armor list and then the whole weapon list are scanned, adding only rows whose
		// user_character_id matches.
		DictionaryUtil.Foreach(Global.param.user.user_character_armor_list, (p)=>{		//user_character_armor
			if (p.Value.user_character_id != user_character_id) return;
			base_max_hp += p.Value.hp;
		});
		DictionaryUtil.Foreach(Global.param.user.user_character_weapon_list, (p)=>{		//user_character_weapon
			if (p.Value.user_character_id != user_character_id) return;
			base_max_hp += p.Value.hp;
		});
	
		int current_max_hp = base_max_hp;
		{
			float upratio = 0;
			CHARADATA data = new CHARADATA(user_character_id, default_max_hp, base_max_hp, current_max_hp);

			//スキル
			//★up_hp
			List<NR_parts_user_character_skill> skills = Global.param.user.GetUserCharacterSkillListByCharacterId(user_character_id, true);
			// A skill counts only if it resolves to a detail row with effect "up_hp", timing_1 of
			// 1, a timing_2 that matches the current scene, target_1 of 3 and a positive level.
			foreach (var skill in skills)
			{
				NR_parts_mst_skill_detail local = Get(skill.skill_id, skill.skill_level);
				if (local == null) continue;
				if(local.skill_effect_id != "up_hp") continue;
				if(local.timing_1 != 1) continue;
				if(CheckTiming(local.timing_2) == false) continue;
				if(local.target_1 != 3) continue;
				if(0 >= local.level) continue;
				//------------------------------------
				bool isok = false;
				// A use_condition other than 0, 1 or 2 leaves isok false, so that skill adds
				// nothing.
				switch(local.use_condition)
				{
				case 0: //条件を満たさなくても常に適用　戦車にのっているかどうか無くても適用
					isok = true;
					break;
				case 1: //戦車に乗っている時のみ適用
					if (IsRideInTank(user_character_id))
					{
						isok = true;
					}
					break;
				case 2: //戦車に乗っていない時のみ適用
					if (IsRideInTank(user_character_id)==false)
					{
						isok = true;
					}
					break;
				}
				if(isok)	upratio += ParseUtil.ParseFloat(local.val, false);
				//------------------------------------
				
				current_max_hp = base_max_hp + (int)(base_max_hp * (upratio / 100f));
			}
			data.current_max_hp = current_max_hp;
			return data;
		}
	}
	
	/// <summary>
	/// base sums the sp of every tank base and parts row with this id, and current equals base; an
	/// id with no rows still yields an entry of all zeros rather than null.
	/// </summary>
	public static TANKDATA _createTankData(long user_tank_id)
	{
		if (user_tank_id==0) return null;
		int default_max_sp = 0;
		//装備していた場合は、全装備品トータル分の強化を含む　複数召喚はありえない
		int base_max_sp = 0;
		DictionaryUtil.Foreach(Global.param.user.user_tank_base_list, (p)=>{
			if (p.Value.user_tank_id != user_tank_id) return;
			base_max_sp += p.Value.sp;
		});
		DictionaryUtil.Foreach(Global.param.user.user_tank_parts_list, (p)=>{
			if (p.Value.user_tank_id != user_tank_id) return;
			base_max_sp += p.Value.sp;
		});
	
		int current_max_sp = base_max_sp;
		{
			return new TANKDATA(user_tank_id, default_max_sp, base_max_sp, current_max_sp);
		}
	}
	
	/// <summary>
	/// Linear scan of the master skill detail list; returns the first row whose skill_id and level
	/// both match, or null.
	/// </summary>
	static NR_parts_mst_skill_detail Get(string skill_id, int skill_level)
	{
		foreach(var node in Global.param.master.mst_skill_detail_list)
		{
			NR_parts_mst_skill_detail data = node.Value;
			if (data.skill_id != skill_id) continue;
			if (data.level != skill_level) continue;
			return data;
		}
		return null;
	}
	
	//戦車に乗っていればSPが存在する
	static bool IsRideInTank(long user_character_id)
	{
		// A character unknown to MLLocalCharaData counts as not riding.
		MLLocalCharaData.CHARADATA cara = MLLocalCharaData.Get(user_character_id);
		return cara != null && cara.GetRideTank_if_sp_exists();
	}
	
	/// <summary>
	/// Matches on the loaded scene name: timing 1 accepts names starting with "Map" or "Dungeon", 2
	/// those starting with "Battle", and any other value passes; cached HP therefore reflects the
	/// scene that was loaded when Update ran.
	/// </summary>
	static bool CheckTiming(int timing)
	{
		string target = UnityEngine.Application.loadedLevelName;

		switch(timing)
		{
			case 1:	//マップ
				return target.StartsWith("Map")
					 | target.StartsWith("Dungeon");
			case 2:	//バトル
				return target.StartsWith("Battle");
			default:
				break;
		}
		return true;
		
	}
	
	/// <summary>
	/// 管理しているHP,SPデータ
	/// </summary>
	public static string ToString()
	{
		// "NOT CREATED" means Update has not built the arrays; if every slot is null, the result
		// is null rather than an empty string.
		if (m_charaData==null || m_tankData==null) return "NOT CREATED";
		
		string ret = null;
		for (int i=0; i<4; i++)
		{
			if (m_charaData[i] != null) ret+="CHARA:"+i+">>"+m_charaData[i].ToString()+"\n";
			if (m_tankData[i] != null) ret+="TANK :"+i+">>"+m_tankData[i].ToString()+"\n";
		}
		
		return ret;
	}
	
	#region Editor用
	/// <summary>
	/// [エディタ用]
	/// Editor用の公開関数メソッド
	/// </summary>
	public static int GetMaxHp(MODE mode, NR_parts_user_character i_UserCaracter, NR_parts_user_character_param i_UserCaracterParam, NR_parts_user_character_weapon[] i_UserCaracterWeapon, NR_parts_user_character_armor[] i_UserCharacterArmor, NR_parts_user_character_skill[] i_UserCharacterSkill)
	{
		// Builds a fresh entry from the given records on every call and never reads or writes the
		// cache.
		CHARADATA data = _createCharaData(i_UserCaracter, i_UserCaracterParam, i_UserCaracterWeapon, i_UserCharacterArmor, i_UserCharacterSkill);
		
		switch (mode)
		{
			case MODE.BASE:		return data.base_max_hp;
			case MODE.DEFAULT:	return data.default_max_hp;
			case MODE.CURRENT:	return data.current_max_hp;
			default:			return 0;
		}
	}

	/// <summary>
	/// [エディタ用]
	/// Editor用の公開関数メソッド
	/// </summary>
	public static int GetMaxSp(MODE mode, NR_parts_user_tank i_UserTank, NR_parts_user_tank_base[] i_UserTankBase, NR_parts_user_tank_parts[] i_UserTankParts )
	{
		TANKDATA data = _createTankData(i_UserTank, i_UserTankBase, i_UserTankParts);

		switch (mode)
		{
			case MODE.BASE:		return data.base_max_sp;
			case MODE.DEFAULT:	return data.default_max_sp;
			case MODE.CURRENT:	return data.current_max_sp;
			default:			return 0;
		}
	}
	
	/// <summary>
	/// Editor 専用
	/// 引数で渡された物から再計算する
	/// </summary>
	public static CHARADATA _createCharaData(NR_parts_user_character i_UserCaracter, NR_parts_user_character_param i_UserCaracterParam, NR_parts_user_character_weapon[] i_UserCaracterWeapon, NR_parts_user_character_armor[] i_UserCharacterArmor, NR_parts_user_character_skill[] i_UserCharacterSkill )
	{
		// Counts only rows whose id matches i_UserCaracter, so the arrays may hold rows for other
		// characters; skill timing and tank riding are still read from the live scene and
		// MLLocalCharaData.
		if( i_UserCaracter == null) return null;
		long user_character_id = i_UserCaracter.user_character_id;
		
		int default_max_hp = 0;
		{
			if (i_UserCaracterParam == null) return null;
			default_max_hp = MLDebugPrimary.USE_HPMAX1000.m_use ? 1000 : i_UserCaracterParam.hp_max;
		}
		
		//装備していた場合は、全装備品トータル分の強化を含む　複数召喚はありえない
		int base_max_hp = default_max_hp;
		i_UserCharacterArmor.Do((armor) => {	//user_character_armor
			if(armor.user_character_id != user_character_id) return;
			base_max_hp += armor.hp;
		});
		i_UserCaracterWeapon.Do((weapon) => {	//user_character_weapon
			if(weapon.user_character_id != user_character_id) return;
			base_max_hp += weapon.hp;
		});
	
		int current_max_hp = 0;
		{
			float upratio = 0;

			//スキル
			//★up_hp
			i_UserCharacterSkill.Do((skill)=>{
				NR_parts_mst_skill_detail local = Get(skill.skill_id, skill.skill_level);
				if (local != null)
				{
					if(local.skill_effect_id != "up_hp") return;
					if(local.timing_1 != 1) return;
					if(CheckTiming(local.timing_2) == false) return;
					if(local.target_1 != 3) return;
					//------------------------------------
					bool isok = false;
					switch(local.use_condition)
					{
					case 0: //条件を満たさなくても常に適用　戦車にのっているかどうか無くても適用
						isok = true;
						break;
					case 1: //戦車に乗っている時のみ適用
						if (IsRideInTank(user_character_id))
						{
							isok = true;
						}
						break;
					case 2: //戦車に乗っていない時のみ適用
						if (IsRideInTank(user_character_id)==false)
						{
							isok = true;
						}
						break;
					}
					if(isok)	upratio += ParseUtil.ParseFloat(local.val, false);
					//------------------------------------
				}
			});
			// Applied once after all skills, truncating the whole product, e.g. base 333 with
			// upratio 10 gives (int)366.3 = 366.
			current_max_hp = (int)(base_max_hp * (1f + (upratio / 100f)));
		}
		
		return new CHARADATA(user_character_id, default_max_hp, base_max_hp, current_max_hp );
	}
	/// <summary>
	/// Editor 専用
	/// 引数で渡された物から再計算する
	/// </summary>
	public static TANKDATA _createTankData(NR_parts_user_tank i_UserTank, NR_parts_user_tank_base[] i_UserTankBase, NR_parts_user_tank_parts[] i_UserTankParts )
	{
		// Sums sp over the passed rows matching this tank's id; default stays 0 and current equals
		// base.
		if(i_UserTank == null) return null;
		long user_tank_id = i_UserTank.user_tank_id;
		int default_max_sp = 0;
		//装備していた場合は、全装備品トータル分の強化を含む　複数召喚はありえない
		int base_max_sp = 0;
		i_UserTankBase.Do((tankBase) => {
			if(tankBase.user_tank_id != user_tank_id) return;
			base_max_sp += tankBase.sp;
		});
		i_UserTankParts.Do((parts) => {
			if(parts.user_tank_id != user_tank_id) return;
			base_max_sp += parts.sp;
		});

		int current_max_sp = base_max_sp;
		return new TANKDATA(user_tank_id, default_max_sp, base_max_sp, current_max_sp );
	}
	#endregion
}
