/// <summary>
/// Integer status codes held as compile-time constants, grouped by area: zero means no error, the
/// -990000 range signals system conditions such as logout, version-up, maintenance and server
/// timeout, small positive values cover game, user, friend, helper, serial-code, billing and some
/// request and tool-lock results, and other negative ranges cover application, SQL, external and
/// client failures. Because each is a const, its number is copied into the code that uses it, so
/// callers in other assemblies keep the old number until they are rebuilt. A few values are shared
/// by two names: 401, 402, 405 and 406.
/// </summary>
public static class MLErrorCode
{
    /// <summary>
    /// Zero is the only no-error value; every other constant here is either negative or at least
    /// 10.
    /// </summary>
    public const int ERROR_CODE_NONE = 0; // エラーなし

    // システム系 コード
    public const int ERROR_CODE_LOGOUT = -990010; // ログアウト要求
    public const int ERROR_CODE_CLIENT_VERSION_UP = -990020; // クライアントのバージョンアップ要求
    /// <summary>
    /// The maintenance codes share -99003x, and the final digit separates the general, scheduled
    /// and database cases; the other system codes step by ten.
    /// </summary>
    public const int ERROR_CODE_MAINTENANCE = -990030; // メンテナンス中 全体メンテナンス
    public const int ERROR_CODE_SCHEDULED_MAINTENANCE = -990031; // スケジュールメンテ中
    public const int ERROR_CODE_EMERGENCY_MAINTENANCE_DB = -990032; // DB 緊急メンテナンス
    public const int ERROR_CODE_TIMEOUT_SERVER = -990040; // サーバのタイムアウト

    // ゲーム系 コード
    public const int ERROR_CODE_LACK_MT = 10; // MTが足りない
    public const int ERROR_CODE_LACK_GOLD = 20;
    /// <summary>
    /// This is a separate code from LACK_GOLD at 20, so a check against one name does not match the
    /// other.
    /// </summary>
    public const int ERROR_CODE_NOT_ENOUGH_GOLD = 21; // お金が足りない
    public const int ERROR_CODE_LACK_HELPER_POINT = 30;
    public const int ERROR_CODE_USER_NAME_NG_WORD_ALERT = 40;
    public const int ERROR_CODE_GOLD_NOT_MATCH = 50;
    public const int ERROR_CODE_USER_TOOL_NUMBER_NOT_ENOUGH = 60; //アイテム数が足りない
    /// <summary>
    /// This is not the same code as USER_TOOL_NOT_EXIST (-500006) further down; the two names
    /// differ only by a trailing S.
    /// </summary>
    public const int ERROR_CODE_USER_TOOL_NOT_EXISTS = 61; //アイテムが存在しない

    // ユーザー系 コード
    public const int ERROR_CODE_USER_BAN = 101; // ユーザー停止処分中
    public const int ERROR_CODE_DEVICE_ID_OLD = 102; // 端末ID重複
    public const int ERROR_CODE_ACCOUNT_TRANSITION_FAIL = 111; // アカウント引き継ぎ失敗

    // フレンド系 コード
    public const int ERROR_CODE_FRIENDS_ARE_ALREADY_FRIENDS = 201;  // 既にフレンド
    public const int ERROR_CODE_FRIEND_REQUEST_ALREADY_EXISTS = 202; // 既にフレンド申請済み
    public const int ERROR_CODE_FRIEND_LIMIT_WARNING = 203; // フレンド申請 規定数オーバー

    // 助っ人 コード
    public const int ERROR_CODE_HELPER_RELEASE_TIME_LIMIT = 301; // 制限時間内の解雇
    /// <summary>
    /// Unlike the other helper code this one is negative, and it fills the -500023 gap in the
    /// application block.
    /// </summary>
    public const int ERROR_CODE_HELPER_CREATION_FAILED = -500023; // 助っ人作成できなかった

    // シリアルコード
    public const int ERROR_CODE_SERIAL_CODE_RESULT_FAILED = 401; // シリアルコードが無効
    public const int ERROR_CODE_SERIAL_CODE_RESULT_USED = 402; // シリアルコードが適用済み
    public const int ERROR_CODE_SERIAL_CODE_RESULT_EXPIRED = 403; // シリアルコードが使用期限外（Serial_CodesTBの期限）
    public const int ERROR_CODE_SERIAL_CODE_RESULT_TOO_EARLY = 404; // 適応期限外（Serial_CodesTBの期限）
    public const int ERROR_CODE_SERIAL_CODE_NOT_EXIST = 405; // シリアルコードの対象がない（Serial_CodesTBはある）
    public const int ERROR_CODE_SERIAL_CODE_PLATFORM_MISMATCH = 406; // プラットフォーム不一致
    public const int ERROR_CODE_SERIAL_CODE_INPUTED = 407; // 既に入力されています

    // 課金 コード
    public const int ERROR_CODE_CHARGE_UPPER_LIMIT = 501; // 課金上限
    public const int ERROR_CODE_SETTLEMENT_FINISH = 502; // 決済終了
    public const int ERROR_CODE_SETTLEMENT_PLATFORM = 503; // 決済時のプラットフォーム違う

    // アプリケーション系 コード
    public const int ERROR_CODE_DB = -100001; // DBアクセス失敗 InternalServerError
    public const int ERROR_CODE_INVALID_POST_PARAM = -100003; // リクエストパラメータ不正 WebAPIで使用

    /// <summary>
    /// Values such as -500016, -500017 and -500026 have no name in this class, and -500001, -500035
    /// and -500038 are declared further down.
    /// </summary>
    public const int ERROR_CODE_USER_NAME_NOT_SET = -500000; // ユーザネームが設定されていない
    public const int ERROR_CODE_USER_THIS_NAME_IS_ALREADY_SET = -500002; // 当ユーザの他の変更予約にすでに設定済
    public const int ERROR_CODE_USER_DETAILS_NOT_EXIST = -500003; // ユーザ詳細情報が存在しない
    public const int ERROR_CODE_USER_COMMENT_NG_WORD_ALERT = -500004; // コメントにNGワードが含まれている
    /// <summary>
    /// At -510000 this lies outside the -5000xx run of application codes, so a range test over that
    /// block would not include it.
    /// </summary>
    public const int ERROR_CODE_MASTER_DATA_NOT_EXIST = -510000; // キャラクター等の参照対象マスターが「取得」失敗した場合（非公開は対象外）
    public const int ERROR_CODE_USER_TOOL_PARAM_NOT_SET = -500005;  // パラメータ指定が足りない
    public const int ERROR_CODE_USER_TOOL_NOT_EXIST = -500006; // 所持アイテムの存在チェックの表示にて、アイテム情報が見つからなかった。
    public const int ERROR_CODE_USER_INVALID_BIRTHDAY_FORMAT = -500007; // 誕生月。DateTimeにパース出来ない値が来た
    public const int ERROR_CODE_USER_NOT_EXIST = -500008; // 対象の情報が存在しない
    public const int ERROR_CODE_NOT_SELF_DATA = -500009; // ユーザ識別引数のユーザがセッションデータと異なる
    public const int ERROR_CODE_TEAM_MAX_NUM_EXCEEDED = -500010; // チーム数が上限を超えている
    public const int ERROR_CODE_HELPER_NOT_EXIST = -500011; // 助っ人が存在しない
    public const int ERROR_CODE_ID_IS_OVERRAP = -500012; // IDが重複している
    public const int ERROR_CODE_CHAR_MAX_NUM_EXCEEDED = -500013; // キャラクター数が上限を超えている
    public const int ERROR_CODE_LACK_SKILL_POINT = -500014; // 所持スキルポイント不足
    public const int ERROR_CODE_EQUIPPED_SITE_ERROR = -500015;
    public const int ERROR_CODE_GARAGE_LINE_NOT_EMPTY = -500018; // 開発ライン空ではありません
    public const int ERROR_CODE_GARAGE_LACK_TOOL = -500019; // 開発アイテム不足
    public const int ERROR_CODE_GARAGE_LINE_EMPTY = -500020; // 指定ラインは空です
    public const int ERROR_CODE_GARAGE_FIN_ALREADY = -500021; // 作業完了している
    public const int ERROR_CODE_GARAGE_LINE_NOT_FIN = -500022; // 作業未完了
    public const int ERROR_CODE_ITEM_IN_EQUIPMENT = -500024; // 装備、操縦中（で削除とかできない）
    public const int ERROR_CODE_IN_DUNGEON = -500025; // ダンジョンの中だから
    public const int ERROR_CODE_ALREADY_RENTAL = -500027; // 既にレンタル中
    public const int ERROR_CODE_IN_RENTAL_LIMIT = -500028; // レンタル残り時間が閾値を超えてる
    public const int ERROR_CODE_ITEM_CAN_NOT_SOLD = -500029; // 売却対象データが存在しない
    public const int ERROR_CODE_ENHANCE_LEVEL_MAX = -500033; // 強化レベルが上限
    public const int ERROR_CODE_NOT_PUT_IN_TEAM = -500034; // クエストに登録できないものが入っている（トレーダーなど戦闘不可のユニット）
    public const int ERROR_CODE_UNLOCK_TANK_DECAL = -500036; // デカール未解放エラー
    /// <summary>
    /// Because 405 and 406 are also serial-code values, a switch cannot use both names of such a
    /// pair as case labels, since the compiler rejects duplicate constants.
    /// </summary>
    public const int ERROR_CODE_USER_TOOL_LOCK_ON  = 405;        // アイテムのロック
    public const int ERROR_CODE_USER_TOOL_LOCK_OFF = 406;        // アイテムのロック解除

    // 外部依存系 コード
    public const int ERROR_CODE_FRIEND_REQUEST_PARAMETER_INVALID = -2004;    // フレンド関連：外部APIパラメータエラー

    // SQL ステートメントエラー
    public const int ERROR_CODE_SERVER_SYNTAX = -100000; // SQLステートメントエラー

    // 既にレコードは存在した UserCreateAPI以外では使わない
    public const int ERROR_CODE_UPDATE_FAIL = -100002; // 登録しようとしたレコードは既に存在したから更新失敗

    // ユーザ系
    public const int ERROR_CODE_USER_NAME_IS_ALREADY_SET = -500001; // ユーザネームが既に設定済

    public const int ERROR_CODE_NO_SUCH_PUSH_MESSAGE = -500035; // プッシュメッセージが存在しない



    // クライアントが発生させる可能性があるエラーコード
    // ユーザ系
    public const int ERROR_CODE_CLIENT_ASSERTION = -2000; // APP_ASSERT利用があります
    public const int ERROR_CODE_CLIENT_GENERAL = -2001; // 一般的なエラー 強制ログアウトの可能性
    public const int ERROR_CODE_CLIENT_TIMEOUT = -2002; // クライアントがタイムアウトになる Webタイムアウト
    /// <summary>
    /// Together with -2004 above, the client-side codes run from -2000 to -2004.
    /// </summary>
    public const int ERROR_CODE_CLIENT_REQUEST_FAILD = -2003;
    public const int ERROR_CODE_REQUEST_PARAMETER_NOT_SET = 401; // パラメータ指定が足りない
    public const int ERROR_CODE_REQUEST_PARAMETER_INVALID_FORMAT = 402; // パラメータフォーマットが不正
    /// <summary>
    /// This has the same meaning as FRIENDS_ARE_ALREADY_FRIENDS but a different number (408 versus
    /// 201), so handling one does not cover the other.
    /// </summary>
    public const int ERROR_CODE_FRIENDS_ALREADY_FRIENDS = 408; // 既にフレンド
    /// <summary>
    /// Although it is a maintenance case, it sits in the -5000xx application block rather than the
    /// -99003x maintenance range.
    /// </summary>
    public const int ERROR_CODE_EMERGENCY_MAINTENANCE_MT = -500038; // MT 緊急メンテナンス
}
