/*
 * Holds one enemy master record. initialize copies about fifty keyed values from a dictionary into
 * private fields, and read-only properties expose them unchanged. The per-level helpers scale
 * combat stats and rewards from the stored base values at one linear growth rate, except that type
 * 6 records keep their base values. Other helpers build lowercase asset-name parts from the size
 * and place codes through enum member names. getCombinationData writes the fields back out as one
 * comma-separated line, ending in a semicolon, in the same order initialize reads them. initialize
 * must return true before the getters or helpers return loaded data.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class NR_parts_mst_enemy: NR_Base_parts
{
	/** 19:エネミーid */
	private string m_enemy_id;
	/** 20:name */
	private string m_name;
	/** 21:ナンバー */
	private int m_no;
	/** 22:タイプ 1:機械, 2:バイオ, 3:UMA, 4:精霊, 5:人類, 6:ボス */
	private int m_type;
	/** 23:種類 */
	private int m_kind = 0;
	/** 24:レベル */
	private int m_level;
	/** 25:状態 */
	private int m_state;
	/** 26:hp */
	private int m_hp;
	/** 27:hit */
	private int m_hit;
	/** 28:offense */
	private int m_offense;
	/** 29:avoidance */
	private int m_avoidance;
	/** 30:defense */
	private int m_defense;
	/** 31:speed */
	private int m_speed;
	/** 32:perception */
	private int m_perception;
	/** 33:lucky */
	private int m_lucky;
	/** 34:耐性_普通被弾 */
	private int m_attr_normal;
	/** 35:耐性_炎 */
	private int m_attr_fire;
	/** 36:耐性_冷気 */
	private int m_attr_cold;
	/** 37:耐性_電撃 */
	private int m_attr_electric;
	/** 38:耐性_レーザー */
	private int m_attr_lazer;
	/** 39:耐性_音 */
	private int m_attr_sonic;
	/** 40:耐性_空気 */
	private int m_attr_air;
	/** 41:耐性_水 */
	private int m_attr_water;
	/** 42:異常_毒 */
	private int m_abnr_poison;
	/** 43:異常_酸 */
	private int m_abnr_acid;
	/** 44:異常_麻痺 */
	private int m_abnr_paralysis;
	/** 45:異常_睡眠 */
	private int m_abnr_sleep;
	/** 46:異常_混乱 */
	private int m_abnr_chaos;
	/** 47:異常_炎 */
	private int m_abnr_flame;
	/** 48:異常_凍結 */
	private int m_abnr_freeze;
	/** 49:異常_行動不能 */
	private int m_abnr_exclude;
	/** 50:異常_ガス */
	private int m_abnr_gas;
	/** 51:競鋼時調整用エネミースキルリスト */
	private string m_enemy_skill_id_list;
	/** 52:説明文 */
	private string m_description;
	/** 53:バトルデータ登録ID */
	private string m_battle_id;
	/** 54:経験値 */
	private int m_experience;
	/** 55:お金 */
	private int m_gold;
	/** 56:ドロップアイテムID_UR */
	private string m_drop_item_id_ur;
	/** 57:ドロップアイテムID_SR */
	private string m_drop_item_id_sr;
	/** 58:ドロップアイテムID_R */
	private string m_drop_item_id_r;
	/** 59:ドロップアイテムID_UC */
	private string m_drop_item_id_uc;
	/** 60:ドロップアイテムID_C */
	private string m_drop_item_id_c;
	/** 61:ピクチャ表示可能 */
	private int m_is_disp_picture = 0;
	/** 62:大きさ 0:小さ目 1:普通 2:でかい 3:不定形*/
	private int m_size;
	/** 63:出生場所 0:陸 1:空 2:水面 3:水中 4:機体上 */
	private int m_place;
	/** 64:モデル */
	private string m_model;
	/** 65:エネミーサムネイル */
	private string m_thumbnail_file;
	/** 66:nickname_file */
	private string m_nickname_file;
	/** 67:名称 */
	private string m_nickname;
	/** 68:エネミーのポスター */
	private string m_poster_file;
	
	/// <summary>
	/// Every property is a read-only pass-through. Within this class the backing fields are only
	/// written in initialize, so a record does not change after loading.
	/// </summary>
	public string enemy_id { get{return m_enemy_id;} }			// 19:エネミーid
	public string name { get{return m_name;} }					// 20:name
	public int no { get{return m_no;} }							// 21:ナンバー
	public int type { get{return m_type;} }						// 22:タイプ 1:機械, 2:バイオ, 3:UMA, 4:精霊, 5:人類, 6:ボス
	public int kind { get{return m_kind;} }						// 23:種類
	public int level { get{return m_level;} }					// 24:レベル
	public int state { get{return m_state;} }					// 25:状態
	public int hp { get{return m_hp;} }							// 26:hp
	public int hit { get{return m_hit;} }						// 27:hit
	public int offense { get{return m_offense;} }				// 28:offense
	public int avoidance { get{return m_avoidance;} }			// 29:avoidance
	public int defense { get{return m_defense;} }				// 30:defense
	public int speed { get{return m_speed;} }					// 31:speed
	public int perception { get{return m_perception;} }			// 32:perception
	public int lucky { get{return m_lucky;} }					// 33:lucky
	public int attr_normal { get{return m_attr_normal;} }		// 34:耐性_普通被弾
	public int attr_fire { get{return m_attr_fire;} }			// 35:耐性_炎
	public int attr_cold { get{return m_attr_cold;} }			// 36:耐性_冷気
	public int attr_electric { get{return m_attr_electric;} }	// 37:耐性_電撃
	public int attr_lazer { get{return m_attr_lazer;} }			// 38:耐性_レーザー
	public int attr_sonic { get{return m_attr_sonic;} }			// 39:耐性_音
	public int attr_air { get{return m_attr_air;} }				// 40:耐性_空気
	public int attr_water { get{return m_attr_water;} }			// 41:耐性_水
	public int abnr_poison { get{return m_abnr_poison;} }		// 42:異常_毒
	public int abnr_acid { get{return m_abnr_acid;} }			// 43:異常_酸
	public int abnr_paralysis { get{return m_abnr_paralysis;} }	// 44:異常_麻痺
	public int abnr_sleep { get{return m_abnr_sleep;} }			// 45:異常_睡眠
	public int abnr_chaos { get{return m_abnr_chaos;} }			// 46:異常_混乱
	public int abnr_flame { get{return m_abnr_flame;} }			// 47:異常_炎
	public int abnr_freeze { get{return m_abnr_freeze;} }		// 48:異常_凍結
	public int abnr_exclude { get{return m_abnr_exclude;} }		// 49:異常_行動不能
	public int abnr_gas { get{return m_abnr_gas;} }				// 50:異常_ガス
	public string enemy_skill_id_list { get{return m_enemy_skill_id_list;} }	// 51:競鋼時調整用エネミースキルリスト
	public string description { get{return m_description;} }	// 52:説明文
	public string battle_id { get{return m_battle_id;} }		// 53:バトルデータ登録ID
	public int experience { get{return m_experience;} }			// 54:経験値
	public int gold { get{return m_gold;} }						// 55:お金
	public string drop_item_id_ur { get{return m_drop_item_id_ur;} }	// 56:ドロップアイテムID_UR
	public string drop_item_id_sr { get{return m_drop_item_id_sr;} }	// 57:ドロップアイテムID_SR
	public string drop_item_id_r { get{return m_drop_item_id_r;} }		// 58:ドロップアイテムID_R
	public string drop_item_id_uc { get{return m_drop_item_id_uc;} }	// 59:ドロップアイテムID_UC
	public string drop_item_id_c { get{return m_drop_item_id_c;} }		// 60:ドロップアイテムID_C
	public int is_disp_picture { get{return m_is_disp_picture;} }				// 61:ピクチャ表示可能
	public int size { get{return m_size;} }						// 62:大きさ 0:小さ目 1:普通 2:でかい 3:不定形
	public int place { get{return m_place;} }					// 63:出生場所 0:陸 1:空 2:水面 3:水中 4:機体上
	public string model { get{return m_model;} }				// 64:モデル
	public string thumbnail_file { get{return m_thumbnail_file;} }		// 65:エネミーサムネイル
	public string nickname_file { get{return m_nickname_file;} }		// 66:nickname_file
	public string nickname { get{return m_nickname;} }			// 67:名称
	public string poster_file { get{return m_poster_file;} }	// 68:エネミーのポスター
	
	/// <summary>
	/// Scales base HP linearly, adding 11.5% of the base for each level above 1, so level 1 returns
	/// the base value. Type 6 records skip scaling and ignore the level argument.
	/// </summary>
	public int hp_by_lv(int i_level)
	{
		if (m_type == 6) return hp;

		// Example: hp 200 at level 5 gives 200 + 0.115 × 200 × 4 = 292. The level is not
		// range-checked, so level 0 gives 200 − 23 = 177, below the base. MathUtil.Round turns the
		// float result into the returned int.
		return MathUtil.Round(hp + (0.115f * hp * (i_level - 1)));
	}

	/// <summary>
	/// Same growth rule and type 6 exemption as hp_by_lv, applied to hit.
	/// </summary>
	public int hit_by_lv(int i_level)
	{
		if (m_type == 6) return hit;

		return MathUtil.Round(hit + (0.115f * hit * (i_level - 1)));
	}

	/// <summary>
	/// Same growth rule and type 6 exemption, applied to offense.
	/// </summary>
	public int offense_by_lv(int i_level)
	{
		if (m_type == 6) return offense;

		return MathUtil.Round(offense + (0.115f * offense * (i_level - 1)));
	}

	/// <summary>
	/// Same growth rule and type 6 exemption, applied to defense.
	/// </summary>
	public int defense_by_lv(int i_level)
	{
		if (m_type == 6) return defense;

		return MathUtil.Round(defense + (0.115f * defense * (i_level - 1)));
	}

	/// <summary>
	/// Same growth rule and type 6 exemption, applied to avoidance.
	/// </summary>
	public int avoidance_by_lv(int i_level)
	{
		if (m_type == 6) return avoidance;

		return MathUtil.Round(avoidance + (0.115f * avoidance * (i_level - 1)));
	}

	/// <summary>
	/// Same growth rule and type 6 exemption, applied to speed.
	/// </summary>
	public int speed_by_lv(int i_level)
	{
		if (m_type == 6) return speed;

		return MathUtil.Round(speed + (0.115f * speed * (i_level - 1)));
	}

	/// <summary>
	/// Scales the perception value. The method name differs from the field, but the formula and
	/// type 6 exemption match the other stat helpers.
	/// </summary>
	public int sense_by_lv(int i_level)
	{
		if (m_type == 6) return perception;

		return MathUtil.Round(perception + (0.115f * perception * (i_level - 1)));
	}

	/// <summary>
	/// Returns the stored lucky value for every level and every type; the parameter is not read.
	/// </summary>
	public int lucky_by_lv(int level)
	{
		return lucky;
	}

	/// <summary>
	/// Rewards use the same 11.5% per-level growth. For example, experience 50 at level 3 becomes
	/// 50 + 0.115 × 50 × 2 = 61.5 before MathUtil.Round.
	/// </summary>
	public int experience_by_lv(int i_level)
	{
		if (m_type == 6) return experience;

		return MathUtil.Round(experience + (0.115f * experience * (i_level - 1)));
	}

	/// <summary>
	/// Gold follows the same rule. Gold 100 at level 2 becomes 111.5 before rounding, and type 6
	/// returns 100 at any level.
	/// </summary>
	public int gold_by_lv(int i_level)
	{
		if (m_type == 6) return gold;

		return MathUtil.Round(gold + (0.115f * gold * (i_level - 1)));
	}

	public string GetEnemySize()
	{
		// Casts the size code to MLConstantEnum.ENEMY_SIZE and lowercases the member name. A code
		// with no matching member prints as its digits, which is standard enum ToString behavior.
		return ((MLConstantEnum.ENEMY_SIZE)size).ToString().ToLower();
	}

	/// <summary>
	/// Uses the same cast approach for the place code. bLower chooses lowercase; otherwise the
	/// member name keeps its declared casing.
	/// </summary>
	public string GetEnemyPlace(bool bLower = false)
	{
		// The local variable shadows the property of the same name, so this.place is needed to
		// read the stored code.
		string place = ((MLConstantEnum.ENEMY_PLACE)this.place).ToString();
		if (bLower)
		{
			place = place.ToLower();
		}
		return place;
	}

	/// <summary>
	/// Concatenates the fixed prefix, the lowercase size name and the lowercase place name, with no
	/// separator between size and place.
	/// </summary>
	public string GetEnemyPlaceFBXPrefix()
	{
		return "enemy_" + GetEnemySize() + GetEnemyPlace(true);
	}

	/// <summary>
	/// Reads each key in a fixed order and returns false at the first _parse that fails. A failed
	/// call therefore leaves the fields parsed so far in place and the later ones untouched. For
	/// the string keys, enemy_id, name and battle_id pass true as the last argument and the rest
	/// pass false; integer keys use the overload without that argument.
	/// </summary>
	public override bool initialize(Dictionary<object, object> i_Data)
	{
		// A null dictionary fails at once, before any field is assigned.
		if (i_Data == null) return false;
	
		// 19:エネミーid
		if(! _parse(ref m_enemy_id, i_Data, "enemy_id", true)) return false;
		// 20:name
		if(! _parse(ref m_name, i_Data, "name", true)) return false;
		// 21:ナンバー
		if(! _parse(ref m_no, i_Data, "no")) return false;
		// 22:タイプ 1:機械, 2:バイオ, 3:UMA, 4:精霊, 5:人類, 6:ボス
		if(! _parse(ref m_type, i_Data, "type")) return false;
		// 23:種類
		if(! _parse(ref m_kind, i_Data, "kind")) return false;
		// 24:レベル
		if(! _parse(ref m_level, i_Data, "level")) return false;
		// 25:状態
		if(! _parse(ref m_state, i_Data, "state")) return false;
		// 26:hp
		if(! _parse(ref m_hp, i_Data, "hp")) return false;
		// 27:hit
		if(! _parse(ref m_hit, i_Data, "hit")) return false;
		// 28:offense
		if(! _parse(ref m_offense, i_Data, "offense")) return false;
		// 29:avoidance
		if(! _parse(ref m_avoidance, i_Data, "avoidance")) return false;
		// 30:defense
		if(! _parse(ref m_defense, i_Data, "defense")) return false;
		// 31:speed
		if(! _parse(ref m_speed, i_Data, "speed")) return false;
		// 32:perception
		if(! _parse(ref m_perception, i_Data, "perception")) return false;
		// 33:lucky
		if(! _parse(ref m_lucky, i_Data, "lucky")) return false;
		// 34:耐性_普通被弾
		if(! _parse(ref m_attr_normal, i_Data, "attr_normal")) return false;
		// 35:耐性_炎
		if(! _parse(ref m_attr_fire, i_Data, "attr_fire")) return false;
		// 36:耐性_冷気
		if(! _parse(ref m_attr_cold, i_Data, "attr_cold")) return false;
		// 37:耐性_電撃
		if(! _parse(ref m_attr_electric, i_Data, "attr_electric")) return false;
		// 38:耐性_レーザー
		if(! _parse(ref m_attr_lazer, i_Data, "attr_lazer")) return false;
		// 39:耐性_音
		if(! _parse(ref m_attr_sonic, i_Data, "attr_sonic")) return false;
		// 40:耐性_空気
		if(! _parse(ref m_attr_air, i_Data, "attr_air")) return false;
		// 41:耐性_水
		if(! _parse(ref m_attr_water, i_Data, "attr_water")) return false;
		// 42:異常_毒
		if(! _parse(ref m_abnr_poison, i_Data, "abnr_poison")) return false;
		// 43:異常_酸
		if(! _parse(ref m_abnr_acid, i_Data, "abnr_acid")) return false;
		// 44:異常_麻痺
		if(! _parse(ref m_abnr_paralysis, i_Data, "abnr_paralysis")) return false;
		// 45:異常_睡眠
		if(! _parse(ref m_abnr_sleep, i_Data, "abnr_sleep")) return false;
		// 46:異常_混乱
		if(! _parse(ref m_abnr_chaos, i_Data, "abnr_chaos")) return false;
		// 47:異常_炎
		if(! _parse(ref m_abnr_flame, i_Data, "abnr_flame")) return false;
		// 48:異常_凍結
		if(! _parse(ref m_abnr_freeze, i_Data, "abnr_freeze")) return false;
		// 49:異常_行動不能
		if(! _parse(ref m_abnr_exclude, i_Data, "abnr_exclude")) return false;
		// 50:異常_ガス
		if(! _parse(ref m_abnr_gas, i_Data, "abnr_gas")) return false;
		// 51:競鋼時調整用エネミースキルリスト
		if(! _parse(ref m_enemy_skill_id_list, i_Data, "enemy_skill_id_list", false)) return false;
		// 52:説明文
		if(! _parse(ref m_description, i_Data, "description", false)) return false;
		// 53:バトルデータ登録ID
		if(! _parse(ref m_battle_id, i_Data, "battle_id", true)) return false;
		// 54:経験値
		if(! _parse(ref m_experience, i_Data, "experience")) return false;
		// 55:お金
		if(! _parse(ref m_gold, i_Data, "gold")) return false;
		// 56:ドロップアイテムID_UR
		if(! _parse(ref m_drop_item_id_ur, i_Data, "drop_item_id_ur", false)) return false;
		// 57:ドロップアイテムID_SR
		if(! _parse(ref m_drop_item_id_sr, i_Data, "drop_item_id_sr", false)) return false;
		// 58:ドロップアイテムID_R
		if(! _parse(ref m_drop_item_id_r, i_Data, "drop_item_id_r", false)) return false;
		// 59:ドロップアイテムID_UC
		if(! _parse(ref m_drop_item_id_uc, i_Data, "drop_item_id_uc", false)) return false;
		// 60:ドロップアイテムID_C
		if(! _parse(ref m_drop_item_id_c, i_Data, "drop_item_id_c", false)) return false;
		// 61:ピクチャ表示可能
		if(! _parse(ref m_is_disp_picture, i_Data, "is_disp_picture")) return false;
		// 62:大きさ 0:小さ目 1:普通 2:でかい 3:不定形
		if(! _parse(ref m_size, i_Data, "size")) return false;
		// 63:出生場所 0:陸 1:空 2:水面 3:水中 4:機体上
		if(! _parse(ref m_place, i_Data, "place")) return false;
		// 64:モデル
		if(! _parse(ref m_model, i_Data, "model", false)) return false;
		// 65:エネミーサムネイル
		if(! _parse(ref m_thumbnail_file, i_Data, "thumbnail_file", false)) return false;
		// 66:nickname_file
		if(! _parse(ref m_nickname_file, i_Data, "nickname_file", false)) return false;
		// 67:名称
		if(! _parse(ref m_nickname, i_Data, "nickname", false)) return false;
		// 68:エネミーのポスター
		if(! _parse(ref m_poster_file, i_Data, "poster_file", false)) return false;
		
		// Reached only after every key has parsed successfully.
		return true;
	}
	
	/// <summary>
	/// Serializes the fields in the order initialize reads them, separated by commas, with a
	/// semicolon after the last field instead of a comma.
	/// </summary>
	public string getCombinationData()
	{
		System.Text.StringBuilder o_sb = new System.Text.StringBuilder();
		
		// String fields are appended as they are, with no quoting. A null string concatenates as
		// empty text and leaves an empty slot between two commas.
		return o_sb.
				Append(m_enemy_id + ",").
				Append(m_name + ",").
				Append(m_no + ",").
				Append(m_type + ",").
				Append(m_kind + ",").
				Append(m_level + ",").
				Append(m_state + ",").
				Append(m_hp + ",").
				Append(m_hit + ",").
				Append(m_offense + ",").
				Append(m_avoidance + ",").
				Append(m_defense + ",").
				Append(m_speed + ",").
				Append(m_perception + ",").
				Append(m_lucky + ",").
				Append(m_attr_normal + ",").
				Append(m_attr_fire + ",").
				Append(m_attr_cold + ",").
				Append(m_attr_electric + ",").
				Append(m_attr_lazer + ",").
				Append(m_attr_sonic + ",").
				Append(m_attr_air + ",").
				Append(m_attr_water + ",").
				Append(m_abnr_poison + ",").
				Append(m_abnr_acid + ",").
				Append(m_abnr_paralysis + ",").
				Append(m_abnr_sleep + ",").
				Append(m_abnr_chaos + ",").
				Append(m_abnr_flame + ",").
				Append(m_abnr_freeze + ",").
				Append(m_abnr_exclude + ",").
				Append(m_abnr_gas + ",").
				Append(m_enemy_skill_id_list + ",").
				Append(m_description + ",").
				Append(m_battle_id + ",").
				Append(m_experience + ",").
				Append(m_gold + ",").
				Append(m_drop_item_id_ur + ",").
				Append(m_drop_item_id_sr + ",").
				Append(m_drop_item_id_r + ",").
				Append(m_drop_item_id_uc + ",").
				Append(m_drop_item_id_c + ",").
				Append(m_is_disp_picture + ",").
				Append(m_size + ",").
				Append(m_place + ",").
				Append(m_model + ",").
				Append(m_thumbnail_file + ",").
				Append(m_nickname_file + ",").
				Append(m_nickname + ",").
				Append(m_poster_file).
				Append(";").
				ToString();
	}
}
