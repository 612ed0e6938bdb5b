using UnityEngine;

/// <summary>
/// 雲の種類
/// </summary>
public enum E_CLOUD
{
    CLOUD_00,
    CLOUD_01,
    CLOUD_02,

    /// <summary>
    /// MAX equals the number of cloud kinds.
    /// </summary>
    MAX
}

/// <summary>
/// エンカウント率の種類
/// </summary>
public enum E_ENCOUNT_RATE
{
    /// <summary>
    /// Rates ascend with the value, so comparisons by size order them from NONE to HIGH.
    /// </summary>
    NONE = 0,   // エンカウント率0
    LOW,        // エンカウント率低い
    LITTLE_LOW, // エンカウント率やや低い
    LITTLE_HIGH,// エンカウント率やや高い
    HIGH,       // エンカウント率高い

    MAX
}

/// <summary>
/// 状態異常の種類
/// </summary>
public enum E_ABNR_STATE
{
    /// <summary>
    /// NONE is -1 so a valid state index starts at 0.
    /// </summary>
    NONE = -1,              // 無い

    STATUS_CONTINUOUS = 0,  // 持続状態異常
    STATUS_TEMPORARY = 1,   // 一時的状態異常

    /// <summary>
    /// STATUS_GAS takes the value 2 after the explicit 1.
    /// </summary>
    STATUS_GAS,             // ガス

    /// <summary>
    /// MAX is 3, the count of real states.
    /// </summary>
    MAX
}

/// <summary>
/// スキル効果ID
/// </summary>
public enum E_SKILL_EFFECT_ID
{
    NONE = 0,   // 無し
    UP_ENCOUNT,       // 敵出現率を上げる
    DOWN_ENCOUNT,     // 敵出現率を下げる
    RECOVER_SP,       // SPを回復する
    RESURRECT_SP,     // SPを蘇生する

    MAX
}

/// <summary>
/// 出口ノードの種類
/// </summary>
public enum E_EXIT_NODE
{
    /// <summary>
    /// EXIT1 is 0 and EXIT2 is 1, matching array slots below MAX.
    /// </summary>
    EXIT1,    // 出口1
    EXIT2,    // 出口2

    MAX
}

/// <summary>
/// アイコンの種類
/// </summary>
public enum E_ICON_TYPE
{
    /// <summary>
    /// ROOM_GRA is 3; room icons run to ROOM_CAV at 12, then CAMP is 13.
    /// </summary>
    POINT_WHITE = 0,  // 白ポイント
    POINT_BLACK,      // 黒ポイント
    LANDSHIP,         // ランドシップ
    ROOM_GRA,
    ROOM_GRD,
    ROOM_DST,
    ROOM_FRS,
    ROOM_WLD,
    ROOM_MTN,
    ROOM_JNK,
    ROOM_BLD,
    ROOM_FTR,
    ROOM_CAV,
    CAMP,             // キャンプ
    NOT_ENTER_MARK,   // 進入不可マーク

    MAX
}
