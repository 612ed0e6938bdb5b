/*
 * Holds one character's battle parameters as a plain serializable record with public fields and no
 * behaviour: which user character and weapon it uses, whether it rides a tank and that tank's
 * data, its current ailment state, and its weapon list. The long run of stat and resistance fields
 * is marked obsolete, so new code can tell which fields are still meant to be read.
 */
using UnityEngine;


/// <summary>
/// The attribute lets the serializers this class is used with write out its public fields,
/// including the nested tank data, ailment state and weapon list.
/// </summary>
[System.Serializable]
public class MetalCharacterParamData
{
	/// <summary>
	/// This field is a 64-bit long while the weapon ID is an int, so copying it into an int can
	/// lose the high bits.
	/// </summary>
	public long		user_character_id;											// 使用キャラクタＩＤ
	public int		use_weapon_id;												// 使用武器ＩＤ
	
	/// <summary>
	/// Nothing in this class keeps this flag and tank_data in step. tank_data starts null, so code
	/// that checks only the flag may still find no tank data.
	/// </summary>
	public bool		bRideTank;													// 戦車に乗っていたらｔｒｕｅ

	public MetalTankParamData		tank_data = null;							// 搭乗戦車のデータ
	
	
	/// <summary>
	/// Defaults to an empty state (every slot NONE), so a new instance counts as having no ailment
	/// until battle code sets another state.
	/// </summary>
	public Battle2AI.ABNSTATE	abnormal_state		= new Battle2AI.ABNSTATE();						// 敵の状態異常情報
			
	/// <summary>
	/// Passing false makes each use of these fields a compiler warning rather than an error, so
	/// code that still reads or writes them keeps building. Every one of these fields defaults to 0
	/// unless something assigns it.
	/// </summary>
	[System.Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい", false)]
	public int		level;														// レベル												
	[System.Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい", false)]
	public int		exp;														// 経験値
	[System.Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい", false)]
	public int		skill_point;												// スキルポイント
	[System.Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい", false)]
	public int		state;														// 状態
	
	[System.Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい", false)]
	public int		lp;															// ライフポイント
	[System.Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい", false)]
	public int		lp_max;														// ライフポイント最大値
	[System.Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい", false)]
	public int		hp;															// ヒットポイント
	[System.Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい", false)]
	public int		hp_max;														// ヒットポイント最大値
	[System.Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい", false)]
	public int		hit;														// 命中力
	[System.Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい", false)]
	public int		offense;													// 攻撃力
	[System.Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい", false)]
	public int		avoidance;													// 回避
	[System.Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい", false)]
	public int		defense;													// 防御力
	[System.Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい", false)]
	public int		speed;														// 移動速度
	[System.Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい", false)]
	public int		perception;													// 探知力
	[System.Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい", false)]
	public int		combat;														// 格闘力
	[System.Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい", false)]
	public int		operation;													// 操縦力
	[System.Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい", false)]
	public int		lucky;														// 運
	[System.Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい", false)]
	public int		critical;													// クリティカル判定値
	[System.Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい", false)]
	public int		attr_normal;												// 属性耐性：通常
	[System.Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい", false)]
	public int		attr_fire;													// 属性耐性：火
	[System.Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい", false)]
	public int		attr_cold;													// 属性耐性：冷気
	[System.Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい", false)]
	public int		attr_electric;												// 属性耐性：電気
	[System.Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい", false)]
	public int		attr_lazer;													// 属性耐性：光
	[System.Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい", false)]
	public int		attr_sonic;													// 属性耐性：音
	[System.Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい", false)]
	public int		attr_air;													// 属性耐性：空気
	[System.Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい", false)]
	public int		attr_water;													// 属性耐性：水
	[System.Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい", false)]
	public int		abnr_poison;												// 状態異常耐性：毒
	[System.Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい", false)]
	public int		abnr_acid;													// 状態異常耐性：溶解液
	[System.Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい", false)]
	public int		abnr_paralysis;												// 状態異常耐性：麻痺
	[System.Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい", false)]
	public int		abnr_sleep;													// 状態異常耐性：睡眠
	[System.Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい", false)]
	public int		abnr_chaos;													// 状態異常耐性：混乱
	[System.Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい", false)]
	public int		abnr_flame;													// 状態異常付加：火炎
	[System.Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい", false)]
	public int		abnr_freeze;												// 状態異常付加：発火　or　凍結
	[System.Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい", false)]
	public int		abnr_exclude;												// 状態異常付加：解除
	[System.Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい", false)]
	public int		abnr_gas;													// 状態異常付加：ガス

	/// <summary>
	/// The list starts out empty rather than null, so a newly constructed instance can take weapons
	/// through Add without a null check.
	/// </summary>
	public System.Collections.Generic.List<MetalCharacterWeaponParamData>	weapon_list = new System.Collections.Generic.List<MetalCharacterWeaponParamData>();
}
