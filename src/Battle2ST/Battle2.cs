/*
 * Maps battle action types to a motion mode and a handler delegate through one static table, and
 * turns skill effect id strings into SKILL_EFFECT_ID values. Both table lookups scan linearly by
 * action type, so entries need no particular order. An id missing from the table yields NONE or a
 * do-nothing action rather than an error.
 */
namespace Battle2ST {
public class ActionType {
	/// <summary>
	/// NONE is 0 and is also what GetMotionMode returns for ids not in the table; GUARD, UNEXCLUDE,
	/// OTHER and PISS are given to no entry of m_table as written.
	/// </summary>
	public enum MOTIONMODE { NONE = 0, STAND, RUN, ATTACK, GUARD, EXCLUDE, UNEXCLUDE, RECOVER,ADD, OTHER,DIG ,PLAY,PISS,BARK,HIDE,EMERGE};
	/// <summary>
	/// Binds one action type to its motion mode and handler; the type and mode are fixed once
	/// constructed, while func stays a writable field.
	/// </summary>
	public struct ITEM
	{
		public readonly ACT_TYPE battle_action_type;
		public readonly MOTIONMODE motion_mode;
		public System.Action<NR_parts_mst_battle_action,Battle2AI.BattleUnit> func;
		/// <summary>
		/// Takes the type as an int and casts it to ACT_TYPE, so any int is accepted even when no
		/// enum member has that value.
		/// </summary>
		public ITEM(int type, System.Action<NR_parts_mst_battle_action, Battle2AI.BattleUnit> f, MOTIONMODE mode)
		{ battle_action_type = (ACT_TYPE)type; func =  f; motion_mode = mode; }
	}

	/// <summary>
	/// Public and static, so the whole battle shares one table. Both lookups take the first entry
	/// whose battle_action_type matches, so a repeated type would hide any later entry.
	/// </summary>
	public static ITEM[] m_table = {
		new ITEM((int)ACT_TYPE.ACT_TYPE_0000, ACT_TYPE_0000, MOTIONMODE.STAND),
		new ITEM((int)ACT_TYPE.ACT_TYPE_0001, ACT_TYPE_0001, MOTIONMODE.STAND),
		new ITEM((int)ACT_TYPE.ACT_TYPE_0002, ACT_TYPE_0002, MOTIONMODE.RUN),
		new ITEM((int)ACT_TYPE.ACT_TYPE_0003, ACT_TYPE_0003, MOTIONMODE.ATTACK),
		new ITEM((int)ACT_TYPE.ACT_TYPE_0004, ACT_TYPE_0004, MOTIONMODE.ATTACK),
		new ITEM((int)ACT_TYPE.ACT_TYPE_0005, ACT_TYPE_0005, MOTIONMODE.ATTACK),
		new ITEM((int)ACT_TYPE.ACT_TYPE_0006, ACT_TYPE_0006, MOTIONMODE.ATTACK),
		new ITEM((int)ACT_TYPE.ACT_TYPE_0007, ACT_TYPE_0007, MOTIONMODE.ATTACK),
		new ITEM((int)ACT_TYPE.ACT_TYPE_0008, ACT_TYPE_0008, MOTIONMODE.ADD),
		new ITEM((int)ACT_TYPE.ACT_TYPE_0009, ACT_TYPE_0009, MOTIONMODE.EXCLUDE),
		new ITEM((int)ACT_TYPE.ACT_TYPE_0010, ACT_TYPE_0010, MOTIONMODE.EXCLUDE),
		new ITEM((int)ACT_TYPE.ACT_TYPE_0011, ACT_TYPE_0011, MOTIONMODE.ATTACK),
		new ITEM((int)ACT_TYPE.ACT_TYPE_0012, ACT_TYPE_0012, MOTIONMODE.ATTACK),
		new ITEM((int)ACT_TYPE.ACT_TYPE_0013, ACT_TYPE_0013, MOTIONMODE.ATTACK),
		new ITEM((int)ACT_TYPE.ACT_TYPE_0014, ACT_TYPE_0014, MOTIONMODE.ATTACK),
		new ITEM((int)ACT_TYPE.ACT_TYPE_0015, ACT_TYPE_0015, MOTIONMODE.ATTACK),
		new ITEM((int)ACT_TYPE.ACT_TYPE_0016, ACT_TYPE_0016, MOTIONMODE.ATTACK),
		new ITEM((int)ACT_TYPE.ACT_TYPE_0017, ACT_TYPE_0017, MOTIONMODE.ATTACK),
		new ITEM((int)ACT_TYPE.ACT_TYPE_0018, ACT_TYPE_0018, MOTIONMODE.ATTACK),
		new ITEM((int)ACT_TYPE.ACT_TYPE_0019, ACT_TYPE_0019, MOTIONMODE.ATTACK),
		new ITEM((int)ACT_TYPE.ACT_TYPE_0020, ACT_TYPE_0020, MOTIONMODE.ATTACK),
		new ITEM((int)ACT_TYPE.ACT_TYPE_0021, ACT_TYPE_0021, MOTIONMODE.ATTACK),
		new ITEM((int)ACT_TYPE.ACT_TYPE_0022, ACT_TYPE_0022, MOTIONMODE.RECOVER),
		new ITEM((int)ACT_TYPE.ACT_TYPE_0023, ACT_TYPE_0023, MOTIONMODE.ATTACK),
		new ITEM((int)ACT_TYPE.ACT_TYPE_0024, ACT_TYPE_0024, MOTIONMODE.ATTACK),
		new ITEM((int)ACT_TYPE.ACT_TYPE_0025, ACT_TYPE_0025, MOTIONMODE.RUN),
		new ITEM((int)ACT_TYPE.ACT_TYPE_0026, ACT_TYPE_0026, MOTIONMODE.DIG),
		new ITEM((int)ACT_TYPE.ACT_TYPE_0027, ACT_TYPE_0027, MOTIONMODE.PLAY),
		new ITEM((int)ACT_TYPE.ACT_TYPE_0028, ACT_TYPE_0028, MOTIONMODE.BARK),
		new ITEM((int)ACT_TYPE.ACT_TYPE_0029, ACT_TYPE_0029, MOTIONMODE.HIDE),
		new ITEM((int)ACT_TYPE.ACT_TYPE_0030, ACT_TYPE_0030, MOTIONMODE.EMERGE)
	};

	/// <summary>
	/// Linear search. An id equal to ACT_TYPE_0009 finds that entry and returns EXCLUDE, while an
	/// id with no entry gives index -1 and returns NONE.
	/// </summary>
	public static MOTIONMODE GetMotionMode(int n) { int a = System.Array.FindIndex(m_table, (ITEM i) => (int)i.battle_action_type == n); return a < 0 ? MOTIONMODE.NONE : m_table[a].motion_mode; }
	/// <summary>
	/// Enum overload: casts to int and defers to the int version, so both give the same result.
	/// </summary>
	public static MOTIONMODE GetMotionMode(ACT_TYPE at) { return GetMotionMode((int)at); }

	/// <summary>
	/// Same search as GetMotionMode; an unknown id returns a new empty lambda instead of null, so
	/// callers can invoke the result without checking it.
	/// </summary>
	public static System.Action <NR_parts_mst_battle_action, Battle2AI.BattleUnit> GetTypeAction(int n) { int a = System.Array.FindIndex(m_table, (ITEM i) => (int)i.battle_action_type == n); return a < 0 ? (m,u) => { } : m_table[a].func; }

	/// <summary>
	/// Each handler matches the ITEM delegate signature, so the table can store it as a method
	/// group; the bodies here are empty, so invoking one returns without doing anything.
	/// </summary>
	public static void ACT_TYPE_0000(NR_parts_mst_battle_action m, Battle2AI.BattleUnit u) { } //音声1
	public static void ACT_TYPE_0001(NR_parts_mst_battle_action m, Battle2AI.BattleUnit u) { } //音声2
	public static void ACT_TYPE_0002(NR_parts_mst_battle_action m, Battle2AI.BattleUnit u) { } //移動力反映
	public static void ACT_TYPE_0003(NR_parts_mst_battle_action m, Battle2AI.BattleUnit u) { } //近接_防御対象側
	public static void ACT_TYPE_0004(NR_parts_mst_battle_action m, Battle2AI.BattleUnit u) { } //近接_攻撃側
	public static void ACT_TYPE_0005(NR_parts_mst_battle_action m, Battle2AI.BattleUnit u) { } //近接_防御対象外
	public static void ACT_TYPE_0006(NR_parts_mst_battle_action m, Battle2AI.BattleUnit u) { } //近接_攻撃準備
	public static void ACT_TYPE_0007(NR_parts_mst_battle_action m, Battle2AI.BattleUnit u) { } //近接_攻撃行動
	public static void ACT_TYPE_0008(NR_parts_mst_battle_action m, Battle2AI.BattleUnit u) { } //状態付加_自分
	public static void ACT_TYPE_0009(NR_parts_mst_battle_action m, Battle2AI.BattleUnit u) { } //一時除外
	public static void ACT_TYPE_0010(NR_parts_mst_battle_action m, Battle2AI.BattleUnit u) { } //除外敵呼び出し
	public static void ACT_TYPE_0011(NR_parts_mst_battle_action m, Battle2AI.BattleUnit u) { } //状態認識_攻撃系
	public static void ACT_TYPE_0012(NR_parts_mst_battle_action m, Battle2AI.BattleUnit u) { } //状態認識_設置系
	public static void ACT_TYPE_0013(NR_parts_mst_battle_action m, Battle2AI.BattleUnit u) { } //特技効果_攻撃系
	public static void ACT_TYPE_0014(NR_parts_mst_battle_action m, Battle2AI.BattleUnit u) { } //特技効果_設置系
	public static void ACT_TYPE_0015(NR_parts_mst_battle_action m, Battle2AI.BattleUnit u) { } //特技効果_味方回復
	public static void ACT_TYPE_0016(NR_parts_mst_battle_action m, Battle2AI.BattleUnit u) { } //特技効果_状態付加
	public static void ACT_TYPE_0017(NR_parts_mst_battle_action m, Battle2AI.BattleUnit u) { } //遠距離
	public static void ACT_TYPE_0018(NR_parts_mst_battle_action m, Battle2AI.BattleUnit u) { } //中距離
	public static void ACT_TYPE_0019(NR_parts_mst_battle_action m, Battle2AI.BattleUnit u) { } //近距離
	public static void ACT_TYPE_0020(NR_parts_mst_battle_action m, Battle2AI.BattleUnit u) { } //指定の効果が多い
	public static void ACT_TYPE_0021(NR_parts_mst_battle_action m, Battle2AI.BattleUnit u) { } //ターゲット数
	public static void ACT_TYPE_0022(NR_parts_mst_battle_action m, Battle2AI.BattleUnit u) { } //体力回復
	public static void ACT_TYPE_0023(NR_parts_mst_battle_action m, Battle2AI.BattleUnit u) { } //スコア計算の使用回数
	public static void ACT_TYPE_0024(NR_parts_mst_battle_action m, Battle2AI.BattleUnit u) { } //通過したら防御を定義したうえでスキップ
	public static void ACT_TYPE_0025(NR_parts_mst_battle_action m, Battle2AI.BattleUnit u) { } //待機
	public static void ACT_TYPE_0026(NR_parts_mst_battle_action m, Battle2AI.BattleUnit u) { } //アトラク復活
	public static void ACT_TYPE_0027(NR_parts_mst_battle_action m, Battle2AI.BattleUnit u) { } //掴んで瀕死
	public static void ACT_TYPE_0028(NR_parts_mst_battle_action m, Battle2AI.BattleUnit u) { } //バラバラに倒壊
	public static void ACT_TYPE_0029(NR_parts_mst_battle_action m, Battle2AI.BattleUnit u) { } //体力回復防御
	public static void ACT_TYPE_0030(NR_parts_mst_battle_action m, Battle2AI.BattleUnit u) { } //回避


}
public class Skill {
	/// <summary>
	/// Upper-cases the input so that any letter case of a member name parses. Enum.Parse throws
	/// ArgumentException when the result names no member, and a numeric string such as "3" parses
	/// to that value whether or not it is defined. A null argument throws at ToUpper.
	/// </summary>
	public static SKILL_EFFECT_ID Get(string skill_effect_id) {
		string s = skill_effect_id.ToUpper();
		return (SKILL_EFFECT_ID)System.Enum.Parse(typeof(SKILL_EFFECT_ID), s);
	}
}
public class Tool {
}
} // Battle2ST
