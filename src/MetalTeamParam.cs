/*
 * Builds a battle team from a user team record. The leader, two members and an optional helper
 * occupy slots 1 to 4. Each character goes into a list and into a dictionary keyed by user
 * character id, and any tank is reached through that character's tank field. Init and DeSerialize
 * fill both collections without clearing them, so each should run once per instance. A repeated
 * user character id makes Dictionary.Add throw. Team-wide queries take the maximum passive skill
 * value across characters, and Serialize saves each character under the team id.
 */
using System.Collections.Generic;
using UnityEngine;

/*----------------------------------------------------------------------------------------------------------*/
// チームパラメータ
// 内容は全てNR_parts_user_teamから参照する
/*----------------------------------------------------------------------------------------------------------*/
// 直列化されるデータ
[System.Serializable]
public class MetalTeamParamData
{
	public long						user_team_id;					// ユーザーチームID
	public List<MetalCharacterParamData>	character_list;					// キャラクター一覧
}


public class MetalTeamParam
{
	NR_parts_user_team	m_data;		// バトルで使用するデータ(ユーザーデータからそのまま参照している

	// 所属キャラクター
	private List< MetalCharacterParam > m_chara_list = new List< MetalCharacterParam >();

	// 助っ人のユーザーID
	private long m_helper_user_id = 0;


	// チームデータ
	public NR_parts_user_team data { get { return m_data; }}
	public long GetUserTeamId(){ return m_data.user_team_id; }
	public long GetLeaderCharacterId(){ return m_data.leader_user_character_id; }



	// 所属キャラクター
	public List< MetalCharacterParam > chara_list { get { return m_chara_list; } }
	
	// ユーザーIDからパーティ串を取得する
	private Dictionary< long, MetalCharacterParam > m_character_list = new Dictionary<long, MetalCharacterParam>();
	public Dictionary< long, MetalCharacterParam > character_list { get { return m_character_list;}}

	// 修理トラックに使う戦車　任意のチームの切り替え業でのみ一時的に空いた領域を使う
	private List< MetalTankParam > m_tank_temp_list = new List<MetalTankParam>();
	public List< MetalTankParam > tank_temp_list { get { return m_tank_temp_list; } }
	

	// パーティリーダーのパラメータ
	public MetalCharacterParam leaderParam
	{
		get {
			// Find returns the first character with that member number, or null if the slot is
			// empty. The other slot accessors work the same way with 2, 3 and 4.
			return m_chara_list.Find(i => i.GetMemberNo() == 1);
		}
	}
	// パーティメンバー１のパラメータ
	public MetalCharacterParam member1Param
	{
		get {
			return m_chara_list.Find(i => i.GetMemberNo() == 2);
		}
	}
	// パーティメンバー２のパラメータ
	public MetalCharacterParam member2Param
	{
		get {
			return m_chara_list.Find(i => i.GetMemberNo() == 3);
		}
	}
	// パーティーゲストのパラメータ
	public MetalCharacterParam helperParam
	{
		get {
			return m_chara_list.Find (i => i.GetMemberNo() == 4);
		}
	}

	// パーティリーダーの戦車
	public MetalTankParam leaderTank
	{
		get {
			var param = leaderParam;
			// An empty slot yields null, and so does a character without a tank.
			return param == null ? null : param.tank;
		}
	}
	// パーティメンバー１の戦車
	public MetalTankParam member1Tank
	{
		get {
			var param = member1Param;
			return param == null ? null : param.tank;
		}
	}
	// パーティメンバー２の戦車
	public MetalTankParam member2Tank
	{
		get {
			var param = member2Param;
			return param == null ? null : param.tank;
		}
	}
	
	// ゲストの戦車
	public MetalTankParam helperTank
	{
		get {
			var param = helperParam;
			return param == null ? null : param.tank;
		}
	}

	// コンストラクタ
	public MetalTeamParam()
	{
	}

	// 初期化
	public void Init( NR_parts_user_team i_team )
	{
		m_data = i_team;
		// m_data is stored even when the team is null, so a null team leaves both collections
		// empty and IsExistTeam returns false.
		if(i_team == null) {
			return;
		}
		
		// グループリーダー
		_AddMember(1, i_team.leader_user_character_id, i_team.leader_user_tank_id, true,false);

		// グループメンバー１
		_AddMember(2, i_team.member1_user_character_id, i_team.member1_user_tank_id);

		// グループメンバー２
		_AddMember(3, i_team.member2_user_character_id, i_team.member2_user_tank_id);

		// グループゲストメンバー
		if(i_team.helper_flag != 0) {
			// The helper character id comes from global state rather than the team record. The
			// helper goes into slot 4 with the leader flag off and the helper flag on.
			long helper_id = Global.param.GetHelperCharacterId();
			_AddMember(4, helper_id, i_team.helper_user_tank_id, false, true);
		}
	}

	// チームが存在したかどうか
	public bool IsExistTeam()
	{
		return (m_character_list.Count > 0) ? true : false;
	}

	public void UpdateBattleEnd(NR_parts_user_team i_team)
	{
        // The team argument is not read; every character refreshes from its own data.
        foreach (var item in m_character_list)
        {
            item.Value.UpdateCharacterDataParam();
        }
    }

	// 助っ人のキャラクターIDを取得
	public long GetHelperCharacterId()
	{
		// Returns the key of a helper entry found while enumerating the dictionary, or 0 when no
		// character has the helper flag.
		foreach(var item in m_character_list) {
			if(item.Value.bHelper) {
				return item.Key;
			}
		}
		return 0;
	}


	// 任意のチームの切り替え業でのみ使用
	public void ChangePossesionTank( MetalCharacterParam i_chara, MetalTankParam i_tank )
	{
        // Assigning the tank a character already rides changes nothing. Otherwise the old tank's
        // rider is cleared first, so that tank is no longer tied to this character. i_tank must be
        // non-null, because ChangeRideChara is called on it.
        if (i_chara.tank == i_tank)
        {
            return;
        }

        if (i_chara.tank != null)
        {
            i_chara.tank.ChangeRideChara( null );
        }
        i_chara.tank = i_tank;
        i_tank.ChangeRideChara(i_chara);
    }

	// メンバーを追加
	// no = 1:LEADER, 2:メンバー１, 3:メンバー２
	private void _AddMember(int no, long i_user_character_id, long i_user_tank_id, bool bLeader=false, bool bHelper=false)
	{
		// A character id of 0 marks an empty slot, so nothing is added.
		if(i_user_character_id == 0) {
			return;
		}

		// キャラクター(ユーザーの持ち物として一つだけ存在する)
		var  chara_data = Global.param.user.GetUserCharacterData(i_user_character_id);
		var  param_data = Global.param.user.GetUserCharacterParamData(i_user_character_id);
		var  chara_param =_AddCharacterParam(i_user_character_id, no, bLeader, bHelper);

		// 戦車と同期する必要がある場合は戦車を生成する
		// グループには同じ戦車を複数紐付けることは出来ない(ロボットは除く)
		if(i_user_tank_id != 0) {
			// The tank constructor runs InitFirst. tank.Init(rider) runs only after the
			// character's own Init, so the tank receives a character that is already initialized.
			var tank_param = _AddTankParam( i_user_tank_id, no );

			// 仲間にくっつけておく
			chara_param.tank = tank_param;
		}

		// キャラクター情報初期化
		chara_param.Init();
		if(i_user_tank_id != 0) {
			chara_param.tank.Init(chara_param);
		}

		// キャラの初期化を戦車の初期化の後にしたので、戦車の初期化で正常に参照できないものは別途初期化する
		chara_param.InitParamAfterInitTank();
	}

	// 戦車、ロボットから取得可能なものも含む(如何なる条件でも最大値のパッシブスキルを探す)
	public int GetMaxValuePassiveSkillParam(string i_effect_id)
	{
		// とりあえずキャラクターだけ
		// そのほかは使わないと思う
		int ret = 0;
		foreach( var i in m_character_list )
		{
			// Each character is queried using its own bRideTank flag. Because the result starts at
			// 0, negative values never win, and an empty team returns 0.
			var val = i.Value.GetPassiveSkillParamByEffectId(i_effect_id, i.Value.bRideTank);
			if(val > ret) {
				ret = val;
			}
		}
		return ret;
	}

	// パッシブスキルレートを一番大きい値で取る(戦車に乗っている時とそうでない時を考慮)
	public float GetMaxValuePassiveSkillParamRate(string i_effect_id)
	{
		// とりあえずキャラクターだけ
		// そのほかは使わないと思う
		float ret = 1.0f;
		foreach( var i in m_character_list )
		{
			// Because the result starts at 1.0, rates below 1 are never returned. Rates of 0.8 and
			// 1.2 give 1.2, and rates that are all 0.9 give 1.0.
			var val = i.Value.GetPassiveSkillParamRateByEffectId(i_effect_id, i.Value.bRideTank);
			if(val > ret) {
				ret = val;
			}
		}
		return ret;
	}

	// キャラクターパラメータ追加
	private MetalCharacterParam _AddCharacterParam(long i_user_character_id, int i_no, bool bLeader, bool bHelper)
	{
		var  chara_data = Global.param.user.GetUserCharacterData(i_user_character_id);
		var  param_data = Global.param.user.GetUserCharacterParamData(i_user_character_id);
		var  chara_param = new MetalCharacterParam(chara_data, param_data, i_no, bLeader, bHelper);
		m_chara_list.Add(chara_param);
		// Adds the character to both collections. A second character with the same user character
		// id makes Add throw.
		m_character_list.Add(i_user_character_id, chara_param);
		return chara_param;
	}

	// 戦車パラメータ追加
	public MetalTankParam _AddTankParam(long i_user_tank_id, int i_no)
	{
		var tank_data = Global.param.user.GetUserTankData(i_user_tank_id);
		// The new tank is not stored in the team. It is reached only after _AddMember assigns it
		// to the character's tank field.
		var tank_param = new MetalTankParam(tank_data, i_no);
		return tank_param;
	}

	// 全員回復してあげる
	public void RecoverAll()
	{
		foreach(var item in m_character_list) {

			// 生き返らせる
			item.Value.Revival();
			if(item.Value.tank != null) {
				item.Value.tank.Revival();
			}
		}
	}

	// セーブできる形に直列化
	public MetalTeamParamData Serialize()
	{
		MetalTeamParamData res = new MetalTeamParamData();

		res.user_team_id = m_data.user_team_id;

		if( res.character_list == null )
		{
			res.character_list = new List<MetalCharacterParamData>();
		}
		foreach(var i in m_character_list) {

			res.character_list.Add(i.Value.Serialize());
		}
		return res;
	}

	// 逆直列化
	public void DeSerialize(MetalTeamParamData i_data)
	{
		// ユーザーIDから逆引きで持ってくる
		m_data = Global.param.user.GetUserTeamData(i_data.user_team_id);

		if( m_character_list == null )
		{
			m_character_list = new Dictionary<long, MetalCharacterParam>();
		}
		i_data.character_list.ForEach(p => {
			var cdata = new MetalCharacterParam();
			cdata.DeSerialize(p);
			m_chara_list.Add(cdata);
			m_character_list.Add(p.user_character_id, cdata);
		});
	}

	// キャラクターを指定して、キャラクターのパラメータを取得する
	public MetalCharacterParam	GetCharacterParam( long character_id )
	{
        if (character_id == 0)
        {
            return null;
        }
		// This searches the list by the character's character_id property rather than by the
		// dictionary key. An id of 0 returns null before the search.
		return m_chara_list.Find(i=>(i.character_id == character_id));
	}
	// キャラクターを指定して、戦車のパラメータを取得する
	public MetalTankParam	GetTankParam( long character_id )
	{
		var param = GetCharacterParam(character_id);
		return param == null ? null : param.tank;
	}
}
