/*
 * Copies the display fields of one weapon from either the character weapon table or the tank parts
 * table, chosen by TABLE_TYPE. Both branches fill the same properties, so callers read them
 * without knowing the source. Any other table type sets only the id and table type and leaves the
 * rest at their defaults.
 */
using static MLConstantEnum;

/// <summary>
/// 武器情報
/// </summary>
public class UIBattleWeaponParam {

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init(MLConstantEnum.TABLE_TYPE table_type, long user_weapon_id)
	{
		m_user_weapon_id = user_weapon_id;
		m_table_type = table_type;
		if(table_type == MLConstantEnum.TABLE_TYPE.CHARACTER_WEAPON)
		{
			NR_parts_user_character_weapon param = Global.param.user.GetUserCharacterWeaponData(user_weapon_id,true);
			m_bullet_num = -1; // キャラクターの場合は関係ないので、-1 にしておく
			m_name = param.name;
			m_type = param.type;
			m_kind = param.kind;
			m_rarity = param.rarity;
			m_enhance_num = param.enhance_num;
			// The weapon counts as ported when its source row has a non-empty porting id; both
			// null and empty give false.
			m_is_porting = !string.IsNullOrEmpty(param.porting_character_weapon_id);
			m_description = param.description;
		}
		else if(table_type == MLConstantEnum.TABLE_TYPE.TANK_PARTS)
		{
			NR_parts_user_tank_parts param = Global.param.user.GetUserTankPartsData(user_weapon_id,true);
			// Unlike character weapons, tank parts carry a real bullet count from their row.
			m_bullet_num = param.bullet_num;
			m_name = param.name;
			m_type = param.type;
			m_kind = param.kind;
			m_rarity = param.rarity;
			m_enhance_num = param.enhance_num;
			m_is_porting = !string.IsNullOrEmpty(param.porting_tank_parts_id);
			m_description = param.description;
		}
	}

	/// <summary>
	/// テーブルデータ参照
	/// </summary>
	public TABLE_TYPE m_table_type { get; private set; }

	/// <summary>
	/// 参照プロパティ
	/// </summary>
	public string m_name { get; private set; }
	public int m_type { get; private set; }
	public int m_kind { get; private set; }
	public int m_rarity { get; private set; }
	// 強化回数
	public int m_enhance_num { get; private set; }
	// 移植済フラグ
	public bool m_is_porting { get; private set; }
	public string m_description { get; private set; }

	/// <summary>
	/// 変数
	/// </summary>
	public long m_user_weapon_id;	// ID
	public int m_bullet_num;		// 弾数
}
