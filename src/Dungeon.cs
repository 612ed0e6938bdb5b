/// <summary>
/// ダンジョンのカテゴリ
/// </summary>
public enum DUNGEONROOMTYPE
{
    UNKNOWN,        // 不明
    Wld1,           // Wld1
    Bld1,           // Bld1
    Dst1,           // Dst1
    Gra1,           // Gra1
    Jnk1,           // Jnk1
    Jgl1,           // Jgl1
}

/// <summary>
/// ダンジョンの状態
/// </summary>
public enum DUNGEONROOMSTATE
{
    UNKNOWN,        // 不明
    ENTER,          // 入る
    NEXTROOM,       // 次の部屋へ
    EXIT,           // 外へ出る
}

/// <summary>
/// コネクトの偏り
/// </summary>
public enum DUNGEONROOMCONNECTBIAS
{
	NORMAL,			// なし
	RANDOM,			// ランダム
}
