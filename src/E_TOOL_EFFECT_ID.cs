using UnityEngine;

/// <summary>
/// ツール効果ID
/// </summary>
public enum E_TOOL_EFFECT_ID
{
    /// <summary>
    /// Implicit numbering must match the numbers in the comments; CONTINUE_BATTLE through
    /// RESET_SKILL are 43 to 45, NEED_SPECIAL_REINFORCE is 51.
    /// </summary>
    NONE = 0,  // 無し

    RECOVER_HP,               //  1:HP回復アイテム
    RECOVER_HP_MAX,           //  2:ＭＡＸ回復アイテム
    REGAIN_SKILL_COUNT_MAX,   //  3:スキル回数回復アイテム
    FULL_HP_SKILL_COUNT_MAX,  //  4:全回復
    RESURRECT_HP_MAX,         //  5:蘇生アイテム
    CURE_POISON,              //  6:毒回復
    CURE_ACID,                //  7:酸回復
    CURE_PARALYSIS,           //  8:麻痺回復
    CURE_SLEEP,               //  9:睡眠回復
    CURE_CONFUSE,             // 10:混乱回復
    CURE_BURN,                // 11:炎上回復
    CURE_FROST,               // 12:氷結回復
    CURE_GAS,                 // 13:ガス回復
    CURE_POISON_OXIDE_PARALYSIS,// 14:異常状態解除
    RECOVER_SP_PER,           // 15:SPを回復
    RESURRECT_SP_FIX,         // 16:SPを回復（固定値）
    ATK_FIXDMG_NORMAL,        // 17:固定ダメージ
    ATK_DMG_NORMAL,           // 18:ダメージ
    ATK_BURN,                 // 19:炎上付与
    ATK_DMG_NORMAL_BURN,      // 20:ダメージ & 炎上付与
    ATK_FROST,                // 21:氷結付与
    ATK_DMG_NORMAL_FROST,     // 22:ダメージ & 氷結付与
    ATK_DMG_SONIC,            // 23:ダメージ（音波）
    ATK_DMG_AIR,              // 24:ダメージ（風）
    ATK_DMG_WATER,            // 25:ダメージ（水）
    ATK_KILL,                 // 26:即死
    ATK_DOWN_HIT_PER,         // 27:命中率低下
    UP_REGIST_FIRE,           // 28:炎熱耐性アップ
    UP_REGIST_COLD,           // 29:寒冷耐性アップ
    UP_REGIST_ELECTRIC,       // 30:電撃耐性アップ
    UP_REGIST_LASER,          // 31:偏光耐性アップ
    UP_REGIST_SONIC,          // 32:音波耐性アップ
    UP_ESCAPE_PER,            // 33:回避率アップ
    DETECT_SMALL,             // 34:スモールレーダー
    DETECT_MIDDLE,            // 35:ミドルレーダー
    DETECT_LARGE,             // 36:ラージレーダー
    INCREASE_GLOSS,           // 37:光沢値増加
    RECOVER_SP,               // 38:SP回復
    RECOVER_SP_MAX,           // 39:SP最大回復
    RESURRECT_SP_MAX,         // 40:SP蘇生
    EXTEND_WAREHOUSE,         // 41:倉庫拡張
    EXTEND_PERSONNEL,         // 42:隊員枠拡張
    CONTINUE_BATTLE,
    CHANGE_PROFILE,
    RESET_SKILL,
    NEED_REINFORCE,           // 46:強化
    BATOKIT_A,                // 47:バトキットA
    BATOKIT_B,                // 48:バトキットB
    BATOKIT_C,                // 49:バトキットC
    BATOKIT,                  // 50:バトキット
    NEED_SPECIAL_REINFORCE,
    SUCCESS_SPECIAL_REINFORCE,
    UP_SEARCH_GETITEM_PER,
    UP_SEARCH_GETGOLD_PER,

    /// <summary>
    /// Members after the blank lines keep counting on, so UP_BATTLE_GETEXP_PER_A is 55.
    /// </summary>
    UP_BATTLE_GETEXP_PER_A,
    UP_BATTLE_GETEXP_PER_B,
    UP_BATTLE_GETGOLD_PER_A,
    UP_BATTLE_GETGOLD_PER_B,
    CHANGE_OPERATOR,
    UNLOCK_DEVELOP_LINE,
    UNLOCK_DECOMPOSE_LINE,

    /// <summary>
    /// UP_BATTLE_GETDROP_TIMES_A is 62 and UNLOCK_DECAL is 63.
    /// </summary>
    UP_BATTLE_GETDROP_TIMES_A,
    UNLOCK_DECAL,

    /// <summary>
    /// New effects go above MAX so existing values keep their numbers.
    /// </summary>
    MAX,    // 終端ガード
}
