/*
 * Wraps one equipped tank part as a weapon. It joins the user part record with its master record
 * and the character whose passive skills scale its attack. Every stat getter falls back to a fixed
 * default when no part record is attached, so a part-less weapon still reports usable values.
 * Serialize saves only the unique id, remaining ammo and user part id. DeSerialize rebuilds both
 * records from the user and master tables using those values.
 */
using UnityEngine;


/*----------------------------------------------------------------------------------------------------------*/
// 戦車武器パラメータ
/*----------------------------------------------------------------------------------------------------------*/

// セーブするデータ
[System.Serializable]
public class MetalTankWeaponParamData {
	public int unique_id;
	public int bullet_num;	// 残弾数
	public long user_tank_parts_id;
}


public class MetalTankWeaponParam {
	/// <summary>
	/// Only offense reads this character's passive skill rates. DeSerialize does not restore it.
	/// </summary>
	[System.NonSerialized] private MetalCharacterParamBase m_chara;    // すでに紐付いているキャラクターパラメータ

	// ユニークｉｄ(ゲーム内で一意)
	private int m_unique_id;
	public int unique_id {
		get { return m_unique_id; }
		set { m_unique_id = value; }
	}

	// 残弾数
	private int m_bullet_num;
	public int bullet_num {
		get { return m_bullet_num; }
		set { m_bullet_num = value; }
	}
	
	// バトルテーブル
	private NR_parts_user_tank_parts	m_data;
	private NR_parts_mst_tank_parts		m_master;

	// コンストラクタ
	public MetalTankWeaponParam() { }
    /// <summary>
    /// With null part data the constructor stops after storing the character and unique id. The
    /// part record, master record and ammo stay at their defaults, which is the state the null
    /// checks in the getters handle.
    /// </summary>
    public MetalTankWeaponParam( MetalCharacterParamBase i_chara, int i_unique_id ,NR_parts_user_tank_parts i_data, int i_bullet_num)
	{
		m_chara = i_chara;
		m_unique_id = i_unique_id;

        if (i_data == null)
        {
            return;
        }
        m_data = i_data;
        // The master record is taken from the user record here. DeSerialize instead fetches it
        // from the master table by tank_parts_id.
        m_master = i_data.master_data;

        m_bullet_num = i_bullet_num;
	}

	// 基礎攻撃力
	public int offense
    {
	    get
        {
	        // A weapon without a part has zero base attack, and no skill rates are read.
	        if (m_data == null)
	        {
	            return 0;
	        }

	        var value = m_data.offense;
	        // The rate starts at 1 and is multiplied by two rates that apply to all weapons, then
	        // by one rate chosen by the part's kind. Kinds other than SUB, MAIN and SE add no
	        // factor. Because m_chara is read here, a weapon with part data needs a character.
	        var rate = 1f;
	        rate *= m_chara.GetPassiveSkillParamRateByEffectId( "up_weapon_all", true );
            rate *= m_chara.GetPassiveSkillParamRateByEffectId( "up_offense_weapon_all", true );

	        switch ((MLConstantEnum.TANK_EQUIPMENT_KIND)m_data.kind)
	        {
	            case MLConstantEnum.TANK_EQUIPMENT_KIND.SUB:
	            {
                    rate *= m_chara.GetPassiveSkillParamRateByEffectId( "up_offense_equip_weapon_sub_all", true );
	                break;
	            }
	            case MLConstantEnum.TANK_EQUIPMENT_KIND.MAIN:
	            {
                    rate *= m_chara.GetPassiveSkillParamRateByEffectId( "up_offense_equip_weapon_main_all", true );
                    break;
	            }
	            case MLConstantEnum.TANK_EQUIPMENT_KIND.SE:
	            {
                    rate *= m_chara.GetPassiveSkillParamRateByEffectId( "up_offense_equip_weapon_se_all", true );
                    break;
	            }

	        }
	        // The value is rounded only when the combined rate is positive; a rate of 0 or below
	        // leaves the raw base value. For example, base 100 with all-weapon rates 1.1 and 1.0
	        // and a main-kind rate of 1.2 gives 1.32, and 100 × 1.32 rounds to 132.
	        if (0 < rate)
	        {
	            value = MathUtil.Round(value * rate);
	        }

	        return value;
	    }
	}

	// 基礎防御力
	public int defense { get { return m_data == null ? 0 : m_data.defense;}}
	// 基礎操作性
	public int operation { get { return m_data == null ? 0 : m_data.operation;}}
	// 基礎知覚性
	public int perception { get { return m_data == null ? 0 : m_data.perception;}}
	// 基礎回避性
	public int avoidance { get { return m_data == null ? 0 : m_data.avoidance;}}
	// 基礎ラッキー
	public int lucky { get { return m_data == null ? 0 : m_data.lucky;}}
	// 基礎コンバット
	public int combat { get { return m_data == null ? 0 : m_data.combat;}}
	// 基礎クリティカル
	public int critical { get { return m_data == null ? 0 : m_data.critical;}}
	// 基礎SP
	public int sp { get { return m_data == null ? 0 : m_data.sp;}}
	// 基礎HIT
	public int hit { get { return m_data == null ? 0 : m_data.hit;}}
	// 基礎スピード
	public int speed { get { return m_data == null ? 0 : m_data.speed;}}
	// 基礎対エアー特性
	public int attr_air { get { return m_data == null ? 0 : m_data.attr_air;}}
	// 基礎対コールド特性
	public int attr_cold { get { return m_data == null ? 0 : m_data.attr_cold;}}
	// 基礎対エレクトリック特性
	public int attr_electric { get { return m_data == null ? 0 : m_data.attr_electric;}}
	// 基礎対レーザー特性
	public int attr_lazer { get { return m_data == null ? 0 : m_data.attr_lazer;}}
	// 基礎対ファイヤー特性
	public int attr_fire { get { return m_data == null ? 0 : m_data.attr_fire;}}
	// 基礎対ノーマル特性
	public int attr_normal { get { return m_data == null ? 0 : m_data.attr_normal;}}
	// 基礎対ソニック特性
	public int attr_sonic { get { return m_data == null ? 0 : m_data.attr_sonic;}}
	// 基礎対ウォーター特性
	public int attr_water { get { return m_data == null ? 0 : m_data.attr_water;}}
	// 基礎対アシッド状態
	public int abnr_acid { get { return m_data == null ? 0 : m_data.abnr_acid;}}
	// 基礎対スリープ状態
	public int abnr_sleep { get { return m_data == null ? 0 : m_data.abnr_sleep;}}
	// 基礎対カオース状態
	public int abnr_chaos { get { return m_data == null ? 0 : m_data.abnr_chaos;}}
	// 基礎対エクスクルード状態
	public int abnr_exclude { get { return m_data == null ? 0 : m_data.abnr_exclude;}}
	// 基礎対フレーム状態
	public int abnr_flame { get { return m_data == null ? 0 : m_data.abnr_flame;}}
	// 基礎対フリーズ状態
	public int abnr_freeze { get { return m_data == null ? 0 : m_data.abnr_freeze;}}
	// 基礎対ガス状態
	public int abnr_gas { get { return m_data == null ? 0 : m_data.abnr_gas;}}
	// 基礎対リパライズ状態
	public int abnr_paralysis { get { return m_data == null ? 0 : m_data.abnr_paralysis;}}
	// 基礎対ポイズン状態
	public int abnr_poison { get { return m_data == null ? 0 : m_data.abnr_poison;}}
	// 攻撃対象タイプ
	public int attack_target_type { get { return m_data == null ? 0 : m_data.attack_target_type;}}
	// メインタイプ
	public int type { get { return m_data == null ? 0 : m_data.type;}}
	// サブタイプ
	public int kind { get { return m_data == null ? 0 : m_data.kind;}}
	// モデル名
	public string model { get { return m_data == null ? null : m_master.model; } }
	// 最小攻撃回数
	public int attack_count_min { get { return m_data == null ? 1 : m_data.attack_count_min; } }
	// 最大攻撃回数
	public int attack_count_max { get { return m_data == null ? 1 : m_data.attack_count_max; } }
	// 最大弾数
	public int bullet_num_max {
		// Without a part this returns -1, unlike the 0 that most other getters return.
		get { return m_data == null ? -1 : m_data.bullet_num_max; }
	}

	// 特殊ボーナスの属性(１つめ)
	public MLConstantEnum.ATTRIBUTE	bonus_attr_1 { get { return (MLConstantEnum.ATTRIBUTE)(m_data == null ? 0 : m_data.bonus_attr_1);}}
	/// <summary>
	/// Pairs with bonus_attr_1. bonus_attr_2 and bonus_type below pair the same way with their
	/// values.
	/// </summary>
	public int bonus_attr_val_1 { get { return m_data == null ? 0 : m_data.bonus_attr_val_1;}}

	// 特殊ボーナスの属性(２つめ)
	public MLConstantEnum.ATTRIBUTE	bonus_attr_2 { get { return (MLConstantEnum.ATTRIBUTE)(m_data == null ? 0 : m_data.bonus_attr_2);}}
	public int bonus_attr_val_2 { get { return m_data == null ? 0 : m_data.bonus_attr_val_2;}}
		
	// 特殊ボーナスの敵タイプ
	public MLConstantEnum.MONSTER_TYPE bonus_type { get { return (MLConstantEnum.MONSTER_TYPE)(m_data == null ? 0 : m_data.bonus_type);}}
	public int bonus_type_val { get { return m_data == null ? 0 : m_data.bonus_type_val;}}

	// 攻撃エフェクト
	public string	attack_eff { get { return m_data == null ? null : m_master.attack_eff; }}
	// 攻撃サウンドエフェクト
	public string	attack_se { get { return m_data == null ? null : m_master.attack_se; }}
	// ヒットエフェクト
	public string	hit_eff { get { return m_data == null ? null : m_master.hit_eff; }}
	// ヒットサウンドエフェクト
	public string	hit_se { get { return m_data == null ? null : m_master.hit_se; }}

	// 個別ユーザー戦車パーツID
	public long 		user_tank_parts_id { get { return m_data == null ? 0 : m_data.user_tank_parts_id; }}
	// 戦車パーツID
	public string 		tank_parts_id { get { return m_data == null ? null : m_data.tank_parts_id; }}
	// 保護フラグ
	public int			is_protect { get { return m_data == null ? 0 : m_data.is_protect; }}
	// 強化回数
	public int			enhance_num { get { return m_data == null ? 0 : m_data.enhance_num; }}
	// スキルレベル
	public int			skill_level { get { return m_data == null ? 0 : m_data.skill_level; }}
	// スキルID1
	public string		skill_id_1 { get { return m_data == null ? null : m_data.skill_id_1; }}
	// スキルID2
	public string		skill_id_2 { get { return m_data == null ? null : m_data.skill_id_2; }}
	// スキルID3
	public string		skill_id_3 { get { return m_data == null ? null : m_data.skill_id_3; }}

	// 名前
	public string		name { get { return m_data == null ? "素手" : m_data.name; }}
	// レアリティ
	public int			rarity { get { return m_data == null ? 0 : m_data.rarity; }}
	// 説明文
	public string		description { get { return m_data == null ? TextGet.GetText(StringTableKeys.KEY.TANK_WEAPON_TACKLE_DESCRIPTION) : m_data.description; }}
	// 使い捨てフラグ
	public int			is_disposable { get { return m_data == null ? 0 : m_data.is_disposable; }}
	// 売却金額
	public int 			price { get { return m_data == null ? 0 : m_data.gold_price; } }
	/// <summary>
	/// False when no part data is attached, like the other getters.
	/// </summary>
	public bool	is_Fixed{ get{ if(m_data != null && m_data.fix_user_tank_base_id != 0){ return true; }else{ return false; } } }

	/// <summary>
	/// With no part attached this falls back to the fixed name string from the name property.
	/// Otherwise the user record builds the display name.
	/// </summary>
	public string GetNameForDisplay()
	{
		return m_data == null ? name : m_data.GetNameForDisplay();
	}

	// 直列化
	public MetalTankWeaponParamData Serialize()
	{
		MetalTankWeaponParamData res = new MetalTankWeaponParamData();

		res.unique_id = m_unique_id;

		res.bullet_num = m_bullet_num;
		// Reads from the part record, so it needs part data to be attached. A part-less weapon has
		// no record to read.
		res.user_tank_parts_id = m_data.user_tank_parts_id;

		return res;
	}

	// 逆直列化
	public void DeSerialize(MetalTankWeaponParamData i_data)
	{
		// ユニークIDは復活できる
		m_unique_id = i_data.unique_id;

		// All three saved fields are restored. The user part record is looked up by its saved id,
		// and the master record by that record's tank_parts_id, so both tables need to be loaded
		// first.
		m_bullet_num = i_data.bullet_num;

		// ユーザーデータは復活できる
		m_data = Global.param.user.GetUserTankPartsData(i_data.user_tank_parts_id);
		
		// パーツのマスターデータは復活できる
		m_master = Global.param.master.GetMstTankPartsData(m_data.tank_parts_id);
	}
}
