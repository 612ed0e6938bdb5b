using UnityEngine;

/// <summary>
/// Codes are grouped by thousands; each group opens with a *_START marker holding no real error, so
/// range checks must exclude it.
/// </summary>
public enum ERROR
{
    /*
     * 0番台
     * システムエラー
     * */
    SYSTEM_ERROR_START = 0,	// システムエラー開始
    SYSTEM_UNKNOWN_EXCEPION = 1,	// 未知の例外
    SYSTEM_UNEXPECTED_EXCEPTION = 2,	// 予期しない例外
    SYSTEM_HTTP_NETWORK_MANAGER = 3,	// ネットワーク管理のエラー
    SYSTEM_ML_MONOBEHAVIOUR = 4,	// MonoBehaviour系のエラー
    SYSTEM_IO_FAILD_LOAD = 5,	// 一般的なロード失敗
    SYSTEM_IO_FAILD_SAVE = 6,	// 一般的なセーブ失敗

    /*
     * 1000番台
     * 共通エラー
     * */
    COMMON_ERROR_START = 1000, // 共通エラー開始
    COMMON_ERROR_WEB_VIEW = 1001,	// WebView系エラー
    COMMON_ERROR_MST_UPDATE = 1002,	// マスター更新系エラー

    /*
     * 7000番台
     * その他
     * */
    OTHER_ERROR_START = 7000, // その他エラー開始
    OTHER_ERROR_FAILD_ASSETBUNDLE = 7001, // ASSETBUNDLEの読み込み失敗
    OTHER_ERROR_FAILD_GETTEXT = 7002, // ローカライズデータから文字列を取れない
}

// エラーが発生したシーン
public enum ERRORSCENE
{
    /// <summary>
    /// UNKNOWN is -1, so a zero-initialised field is not UNKNOWN and matches no listed scene.
    /// </summary>
    UNKNOWN = -1,	// 不明
    // シーン
    BOOT = 10,
    TITLE = 11,
    MYPAGE = 12,
    PARTY = 13,
    HUNTEROFFICE = 14,
    MAP = 15,
    DUNGEON = 16,
    BATTLE = 17,
    LABO = 18,
    GARAGE = 19,
    BAR = 20,
    SALON = 21,
    SHOP = 22,
    WAREHOUSE = 23,
    METALSHOP = 24,
    /// <summary>
    /// The numbers skip 25 and 28, so values cannot be used as a dense index.
    /// </summary>
    COMDADE = 26,

    // メニュー内
    MENU = 27,	// メニュー
    OTHERS = 29 // その他
}
