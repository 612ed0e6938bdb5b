/// <summary>
/// Holds game-wide enums; the numeric values are what gets stored and exchanged, so renumbering a
/// member changes what existing data means.
/// </summary>
public static class MLConstantEnum
{
    // アビリティ定義 
    // 攻撃の属性
    public enum ATTRIBUTE
    {
        NONE = 0,
        NORMAL = 1,
        FIRE = 2,
        COLD = 3,
        ELECTRIC = 4,
        LAZER = 5,
        SONIC = 6,
        AIR = 7,
        WATER = 8,
    }

    // アイテムマスタ識別値
    public enum ITEM_CATEGORY
    {
        ALL = 0,
        CHAR_EQUIP = 1,
        ANIMAL_EQUIP = 2,
        TANK_EQUIP = 3,
        CHAR_TOOL = 4,
        TANK_TOOL = 5,
        OTHER_TOOL = 6,
        GOLD = 7,
        HPT = 8,
        MT = 9,
        OTHERS = 10,
        VOICE = 11
    }
    public enum ITEM_TYPE_WEAPON
    {
        HUMAN = 1,
        ANIMAL = 2
    }
    /// <summary>
    /// Each single part is its own power of two, so a slot set can be held in one int and tested
    /// with bitwise AND.
    /// </summary>
    public enum ITEM_TYPE_ARMOR
    { 
        HEAD = 1,
        UPPER = 2,
        ARM = 4,
        LOWER = 8,
        LEG = 16,
        F_ACCESSORY = 32,
        U_ACCESSORY = 64,
        L_ACCESSORY = 128,
        ETC = 256,

        // 複合
        UPPER_LOWER = UPPER + LOWER,                    // 胴【体+下半身】
        /// <summary>
        /// There is no [Flags] attribute, so ToString on a combination that has no member of its
        /// own prints the number, e.g. HEAD + UPPER gives "3".
        /// </summary>
        UPPER_LEG = UPPER + LEG,                        // 体+足
        LOWER_LEG = LOWER + LEG,                        // 下半身+足
        UPPER_LOWER_LEG = UPPER + LOWER + LEG           // 体全身【体+下半身+足】
    }
    public enum ITEM_TYPE_TANK_BASE
    {
        CHASSIS = 1,
        TURRET = 2,
        WHEEL = 3,
    }
    public enum ITEM_TYPE_TANK_EQUIPMENT
    {
        WEAPON = 1,
        CUNIT = 2,
        ENGINE = 3,
        ACCESSORY = 4,
        SHELL = 5,
        ETC = 6,
    }
    public enum ITEM_TYPE_TOOL
    {
        HUMAN = 1,
        ANIMAL = 2,
        TANK = 3,
        OTHER = 4
    }

    // バトル定義

    // 行動対象
    public enum BATTLE_ACTION_TYPE
    {
        NONE = 0,
        GUARD = 1,
        ESCAPE = 2,
        ATTACK_NORMAL = 3,
        ATTACK_WEAPON = 4,
        ABNORMAL = 5,
        ATTACK_ABNORMAL = 6,
        ATTACK_POWERHIT = 7,
        CALL_MONSTER = 8, // 仲間を呼ぶ
        HIDE_1 = 9,
        HIDE_2 = 10,
        UP_HIT = 11,
        UP_OFFENSE = 12,
        UP_AVOIDANCE = 13,
        UP_DEFENSE = 14,
        UP_SPEED = 15,
        DOWN_HIT = 16,
        DOWN_OFFENSE = 17,
        DOWN_AVOIDANCE = 18,
        DOWN_DEFENSE = 19,
        DOWN_SPEED = 20,
        UP_CRITICAL = 21,
        HP_RECOVERY = 22,
        RANDOM_HIT = 23,
        SUICIDE_BOMB = 24,
        ESCAPE_PLAYER = 25,
        // 犬専用コマンド
        DIVE_ANIMAL = 26,
        PLAY_ANIMAL = 27,
        BARK_ANIMAL = 28,

        NEW_HIDE = 29,

        SHOW = 30,
    }

    public enum ACTION_TARGET_RANDOM
    {
        TARGET_RANDOM_NONE = 0,
        TARGET_RANDOM_ONE = 1,
    }

    // キャラクター定義
    public enum CHARACTER_CLASS
    {
        // 注意：STG側よりUNITCLASS_TANKはない
        // キャラクター全部
        CLASS_ALL = 0,
        // キャラクターハンター
        CLASS_HUNTER = 110,
        // キャラクターメカニック
        CLASS_MECANIC = 120,
        /// <summary>
        /// CLASS_MECANIC and CLASS_MECHANIC are the same value, 120. A switch cannot have a case
        /// for each, and Enum.ToString may return either name.
        /// </summary>
        CLASS_MECHANIC = 120,
        // キャラクター兵士
        CLASS_SOLIDER = 130,
        /// <summary>
        /// This is an alias of CLASS_SOLIDER (130), so the two names compare equal.
        /// </summary>
        CLASS_SOLDIER = 130,
        // キャラクター商人
        CLASS_TRIDER = 140,
        /// <summary>
        /// This is an alias of CLASS_TRIDER (140), so the two names compare equal.
        /// </summary>
        CLASS_TRADER = 140,
        // 動物
        CLASS_ANIMAL = 210
    }

    public enum CHARACTER_NAME_TYPE
    {
        MAN = 1,
        WOMAN = 2,
        ANIMAL = 3,
    }

    public enum AVATAR_BODY_TYPE
    {
        // キャラクター
        AG = 1, // Amazon-G
        AL = 2, // Amazon-L
        AB = 3, // Amazon-B
        AJ = 4, // Amazon-J
        AM = 5, // General
                // 戦車
        DG = 100, // Tank
             // カエルちゃん
        LO = 101,
    }

    public enum CHARACTER_WEAPON_KIND
    {
        NONE = 0,
        COMBAT = 1,
        SHOOT = 2,
    }

    // ステータス定義
    public enum GENDER
    {
        NONE = 0,
        MAN = 1,
        WOMAN = 2,
        /// <summary>
        /// ANIMAL is 100, not 3, so this enum cannot be cast directly to or from
        /// CHARACTER_NAME_TYPE, where ANIMAL is 3.
        /// </summary>
        ANIMAL = 100
    }
    public enum STATUS_ABNORMAL
    {
        NONE = 0,
        POISON = 1,
        ACID = 2,
        PARALYSIS = 3,
        SLEEP = 4,
        CONFUSE = 5,
        FLAME = 6,
        FREEZE = 7,
        EXCLUDE = 8,

        /// <summary>
        /// Values 10 to 14 are the gas variants. Value 9 is unused, so a range check on 1 to 8
        /// covers only the plain states.
        /// </summary>
        GAS_DEAD = 10, // ガス 死
        GAS_SLEEP = 11, // ガス すいみん
        GAS_PARALYSIS = 12, // ガス マヒ
        GAS_POISON = 13, // ガス ドク
        GAS_CONFUSE = 14 // ガス コンフュー
    }

    // リソース定義
    public enum RARITY
    {
        ITEM_RARITY_C = 1,
        ITEM_RARITY_UC = 2,
        ITEM_RARITY_R = 3,
        ITEM_RARITY_SR = 4,
        ITEM_RARITY_UR = 5,
    }

    public enum MONSTER_TYPE
    {
        NONE = 0,
        BIO = 1,
        MACHINE = 2,
        CYBER = 3,
        VEHICLE = 4, // 車両
        UNKNOWN = 5, // 未確認生命体
        WANTED = 6, // 賞金首
    }
    public enum TABLE_TYPE
    {
        CHARACTER_WEAPON = 1,
        CHARACTER_ARMOR = 2,
        TANK_BASE = 3,
        TANK_PARTS = 4,
        TANK_SHELL = 5,
        TANK_OTHER = 6,
        TOOL = 7
    }

    public enum BATTLE_COND_TYPE
    {
        NONE = 0,
        HP = 1,
        ROUND = 2,
    }

    public enum BATTLE_OPE_TYPE
    {
        EQUAL = 1,  // =
        NOT_EQUAL = 2,  // <>
        GEQUAL = 3,  // >=
        LEQUAL = 4,  // <=
        GREATOR = 5,  // >
        LESS = 6   // <
    }

    // 戦車のアクセサリー定義

    public enum TANK_ACC_KIND
    {
        NONE = 0,
        POLE = 41,
        MARK = 42,
        HANG = 43,
        BLADE = 45,
    }

    public enum TANK_EQUIPMENT_KIND
    {
        NONE = 0,
        MAIN = 11,
        SUB = 12,
        SE = 13,
        CUNIT = 21,
        ENGINE = 31,
        ACCESSORY = 41,
        SPECIAL_BURRET = 51,
        ETC = 61
    }
    public enum TANK_WEAPON_KIND
    {
        NONE = 0,
        /// <summary>
        /// These values match TANK_EQUIPMENT_KIND for MAIN, SUB and SE (11 to 13), but
        /// SPECIAL_BURRET is 61 here and 51 there, so a cast between the two enums does not map
        /// that member.
        /// </summary>
        MAIN = 11,
        SUB = 12,
        SE = 13,
        SPECIAL_BURRET = 61
    }
    public enum FLAG_TYPE
    {
        ONCE = 1,			//1回のみ
        STATUS = 2,			//状態が続く間
        QUEST_FINISH = 3,	//クエスト終了まで
    }

    // 開発の種類
    public enum DEVELOP_TYPE
    {
        HUMAN_EQUIPMENT = 1,
        TANK_EQUIPMENT = 2,
        ANIMAL_EQUIPMENT = 3,
    }

    // スキル定義
    public enum SKILL_CATEGORY_TYPE
    {
        CHARACTER = 1,
        EQUIPMENT = 2,
    }
    public enum SKILL_CATEGORY_KIND
    {
        PASSIVE = 1,
        ACTIVE = 2,
    }
    public enum SKILL_OVERRIDE_TYPE
    {
        NONE = 0,
        MULTIPLE = 1,
        UPDATE_MAX = 2,
        UPDATE_LATEST = 3,
    }
    public enum SKILL_TIMING2 
    {
        NONE = 0,
        MAP_DUNGEON = 1,
        BATTLE = 2,
    }

    public enum SKILL_TARGET3
    {
        NONE = 0,
        DROP = 1,
        ENCOUNT = 2,
        TANK = 3 // 戦車に乗っている場合のみ
    }

    public enum SKILL_USE_CONDITION
    {
        RIDE = 1, // 戦車に乗った場合
        NORIDE = 2, // 戦車に乗っていない場合
        BOTH = 3 // 両方使うことができる場合
    }

    public enum TARGET_RANGE
    {
        NONE = 0,
        ONE = 1,
        GROUP = 2,
        ALL = 3,
    }

    public enum TARGET_SIDE
    {
        NONE = 0,
        ENEMY = 1,
        MIKATA = 2,
        OWN = 3,
        /// <summary>
        /// ALL is 10, not 4, so a check like "side &lt;= OWN" leaves ALL out.
        /// </summary>
        ALL = 10,
    }
    public enum ENEMY_SIZE
    {
        S = 1, // S
        M = 2, // M
        L = 3, // L
        H = 4, // H
    }
    public enum ENEMY_PLACE
    {
        GR = 1, // グラスランド
        SK = 2, // モーハー
        UN = 3, // 不毛地帯
    }

    public enum SHOP_TYPE
    {
        G = 1,
        MT = 2,
        HELPER_POINT = 3
    }

    // UIToggle.group of the shop lists (0 = no group)
    public enum SHOP_GROUP_TYPE
    {
        NETA_SELL = 1,
    }

    public enum TOOL_KIND
    {
        RECOVERY = 1, // 回復
        ATTACK = 2, // 攻撃
        ENHANCE = 3, // 能力上昇
        DEVELOP = 4, // 製作
        MATERIAL = 5, // 素材
        INFORMATION = 6, // 情報
        ETC = 7, // その他
    };

    // ツールの消費
    public enum TOOL_CONSUME
    {
        /// <summary>
        /// NONE is 1 here, not 0, so default(TOOL_CONSUME) is not a named member.
        /// </summary>
        NONE = 1, // 消費しない
        USE = 2, // 使用で消費
        USE_BATTLE = 3, // バトルでの使用で消費
    }

    public enum USER_STATUS
    {
        TUTORIAL = 0,
        NORMAL = 1,
        TRANSFERD = 2,
        BAN = 3
    }

    public enum USER_TYPE
    {
        PLAYER = 1,
        TESTER = 2
    }

    public enum ODAIGIN_TYPE{
        HIGH = 1,	//もってる
        MIDDLE = 2,	//普通
        LOW = 3,	//ないです
    }

    // 会話の種類
    public enum TALK_TYPE
    {
        ALWAYS = 1,
        RANDOM = 2,
        ODAIGIN_HIGH = 3,
        ODAIGIN_MIDDLE = 4,
        ODAIGIN_LOW = 5,
    }

    public enum HUNTER_OFFICE_WANTED
    {
        TYPE_NORMAL = 1, //通常
        TYPE_DAILY = 2, //毎日
        TYPE_WEEKLY = 3, //毎週
    }
    public enum HUNTER_OFFICE_TARGET
    {
        TYPE_DAILY = 1, //毎日
        TYPE_WEEKLY = 2, //毎週
    }
    public enum WANTED_STATUS
    {
        NOT_ENCOUNT = 0, //未戦闘
        ENCOUNTED = 1, //戦闘済み
        WIN = 2, //勝ち
    }

    public enum STATUS
    {
        NOT_ACHIEVE = 0, //未達成
        ACHIEVE = 1, //達成
    }
    /// <summary>
    /// DB設計書【users　user用途】 参照
    /// </summary>
    public enum USER_FRIEND
    {
        NONE = 0, //なし
        NORMAL = 1, //フレンド
        APPLY = 2, //フレンド申請済み（申請した側24時間以内）
        APPLIED = 3, //フレンド申請済み（申請された側24時間以内）
    }
    public enum LOGIN_BONUS_TYPE
    {
        NORMAL = 1, //通常
        TOTAL = 2, //累計
        CONTINUOUS = 3, //連続
        SPECIAL = 4, //特別
    }

    public enum LOGIN_BONUS_STATUS
    {
        CHECKED = 1, //チェック済み
        /// <summary>
        /// NOT_CHECKED is 0, so an unset or default value reads as not checked.
        /// </summary>
        NOT_CHECKED = 0, //未チェック
    }
    public enum USER_CHARGE_TRANSFERD
    {
        CONTINUE = 1, //未引継
        COMPLETE = 2, //引継済
    }

    // メールの状態
    public enum MAIL_STATUS
    {
        NOT_OPEN = 0, //未開封
        OPEND = 1, //開封済み
    }

    public enum SERIF
    {
        LOGIN_BONUS = 0, //ログインボーナス
        CONTINUE_BONUS = 1, //連続ログインボーナス
        MYPAGE_TOP = 2, //マイページトップ画面
        MYPAGE_GO_WORLDMAP_BTN = 3, //ワールドマップボタン
        MYPAGE_GO_INSTALLATIONS = 4, //施設ボタン
        MYPAGE_GO_EXPLORE = 5, //探索ボタン
        MYPAGE_GO_ORGANIZE_BTN = 6, //ここのトップから「チーム編成」ボタン
        MYPAGE_GO_WAREHOUSE_BTN = 7, //ここのトップから「輸送品倉庫」ボタン
        MYPAGE_GO_METALSHOP_BTN = 8, //ここのトップから「MTショップ」ボタン
        MYPAGE_GO_MENU_BTN = 9, //ここのトップから「メニュー」ボタン
        MYPAGE_GO_COMRADE_INFO_BTN = 10, //ここのトップから「仲間情報」ボタン
        MYPAGE_GO_PRESENTBOX_BTN = 11, //ここのトップから「プレゼントボックス」ボタン
        MYPAGE_GO_MAILBOX_BTN = 12, //ここのトップから「Webメール」ボタン
        MYPAGE_GO_INFORMATION_BTN = 13, //ここのトップから「インフォメーション」ボタン
        MYPAGE_GO_LABO_BTN = 14, //マイページトップから「研究室」
        MYPAGE_GO_TELEPORTER_BTN = 15, //マイページトップから「テレポーター」
        MYPAGE_GO_GARAGE_BTN = 16, //マイページトップから「ガレージ」
        MYPAGE_GO_BAR_BTN = 17, //マイページから「バー」
        MYPAGE_GO_SALOON_BTN = 18, //マイページから「酒場」
        MYPAGE_GO_OFFICE_BTN = 19, //マイページから「ハンターオフィス」
        MYPAGE_OP_TOUCH = 20, //マイページ会話枠 操作解説
        MYPAGE_OP_LEAVE = 21, //マイページ会話枠 放置
        MYPAGE_OP_JOY = 22, //マイページ会話枠 よろこび
        MYPAGE_OP_ANGER = 23, //マイページ会話枠 いかり
        MYPAGE_OP_PATHOS = 24, //マイページ会話枠 あわれみ
        MYPAGE_OP_HUMOR = 25, //マイページ会話枠 わらい
        MYPAGE_OP_READY = 26, //マイページ会話枠 準備
        MYPAGE_OP_WELLCOMEBACK = 27, //マイページ会話枠 おかえりなさい
        MYPAGE_OP_THINK = 28, //マイページ会話枠 考え
        MYPAGE_OP_BROACH = 29, //マイページ会話枠 提案
        MYPAGE_OP_CONSENT = 30, //マイページ会話枠 賛成
        MYPAGE_OP_AGREE = 31, //マイページ会話枠 同意
        MYPAGE_OP_GET_RESULT = 32, //マイページ会話枠 結果
        MYPAGE_OP_EVENT_START = 33, //マイページ会話枠 開始時
        MYPAGE_OP_EVENT_HELD = 34, //マイページ会話枠 開催時
        MYPAGE_OP_EVENT_LASTDAY = 35, //マイページ会話枠 最終日
        OPERATOR_TITLE_CALL = 36, //タイトル、オペレーターに切り替え時の会話
        OPERATOR_SUCCESS_CALL = 37, //切り替え許可された時の会話
        SELECT_OPR = 38, //Op選択画面での会話
        CHANGE_OPR_IN = 39, //Op切換時に変わる時の会話
        CHANGE_OPR_OUT = 40, //Op切換時に離れる時の会話
        MYPAGE_GO_PX_BTN = 41, //マイページPXボタン押下
        BAR_TALKING = 42, //バー雑談
        OFFICE_INTO_TOP = 43, //ハンターオフィス　トップ画面
        OFFICE_MENU_QUEST_BTN = 44, //ハンターオフィスメニュー　クエスト選択画面
        OFFICE_MENU_TARGET_BTN = 45, //ハンターオフィスメニュー　ターゲット選択画面
        OFFICE_REWARD_NONE = 46, //ハンターオフィス報酬受取画面　なし
        OFFICE_REWARD_QUEST = 47, //ハンターオフィス報酬受取画面　クエスト報酬
        OFFICE_REWARD_TARGET = 48, //ハンターオフィス報酬受取画面　ターゲット報酬
        OFFICE_REWARD_WANTED = 49, //ハンターオフィス報酬受取画面　賞金首報酬
        OFFICE_HR_UP = 50, //ハンターレベルアップ確定
        OFFICE_MENU_INFO = 51, //ハンター情報画面
        OFFICE_MENU_TALKING = 52, //ハンターオフィスメニュー　おしゃべり画面
        OFFICE_GO_MYPAGE_BTN = 53, //ハンターオフィスからマイページに移動したときの会話
        PX_INTO_TOP = 54, //PXトップ
        PX_MENU_BUY_BTN = 55, //PXメニュー　ブキ・購入画面
        PX_HUMAN_WEAPON_BTN = 56, //PXメニュー　歩兵用ブキ
        PX_TANK_WEAPON_BTN = 57, //PXメニュー　戦車用ブキ
        PX_ANIMAL_WEAPON_BTN = 58, //PXメニュー　犬用ブキ
        PX_HUMAN_TOOL_BTN = 59, //PXメニュー　キャラ用ツール
        PX_TANK_TOOL_BTN = 60, //PXメニュー　戦車用ツール
        PX_MATERIAL_BTN = 61, //PXメニュー　素材
        PX_DECIDE_BUYING = 62, //PX購入確定選んだとき
        PX_MENU_RENTALTANK_BTN = 63, //PXメニュー　戦車レンタル
        PX_RENT = 64, //戦車レンタルを受けた時
        PX_MENU_SELL_BTN = 65, //PXメニュー　売却画面
        PX_DECIDE_SELLING = 66, //PX売却確定後
        PX_MENU_SUPPLY_BTN = 67, //PXメニュー　補給画面
        PX_FULL_SUPPLY_DONE = 68, //PX補給確定　満タンだった場合
        PX_SUPPLY_DONE = 69, //PX補給確定　補給確定
        PX_MENU_TALKING = 70, //PXメニュー　おしゃべり画面
        PX_GO_MYPAGE_BTN = 71, //PXからマイページに移動したときの会話
        METALSHOP_INTO_TOP = 72, //MTショップ　トップ画面
        METALSHOP_MENU_CHARGE_MT_BTN = 73, //MTショップメニュー　MT補填画面
        METALSHOP_DECIDE_CHARGING_MT = 74, //MTショップ　MT補填確定
        METALSHOP_MENU_METAL_LOTTERY_BTN = 75, //MTショップメニュー　くじ報酬画面
        METALSHOP_TAKE_METAL_LOTTERY = 76, //くじを引く画面
        METALSHOP_RESULT_METAL_LOTTERY = 77, //くじの結果後
        METALSHOP_HISTORY_METAL_LOTTERY = 78, //くじの履歴
        METALSHOP_MENU_BUY_BTN = 79, //MTショップ　ケッシン・購入画面
        METALSHOP_HUMAN_WEAPON_BTN = 80, //MTショップメニュー　歩兵用ブキ
        METALSHOP_TANK_WEAPON_BTN = 81, //MTショップメニュー　戦車用ブキ
        METALSHOP_ANIMAL_WEAPON_BTN = 82, //MTショップメニュー　犬用ブキ
        METALSHOP_HUMAN_TOOL_BTN = 83, //MTショップメニュー　キャラ用ツール
        METALSHOP_TANK_TOOL_BTN = 84, //MTショップメニュー　戦車用ツール
        METALSHOP_MATERIAL_BTN = 85, //MTショップメニュー　素材
        METALSHOP_DECIDE_BUYING = 86, //MTショップ購入確定選んだとき
        METALSHOP_MT_SHORT = 87, //MTが足りない時
        METALSHOP_MENU_TALKING = 88, //MTショップ　おしゃべり画面
        METALSHOP_GO_MYPAGE_BTN = 89, //MTショップからマイページに移動したときの会話
        LABO_INTO_TOP = 90, //研究室　トップ画面
        LABO_MENU_LP_RECOVERY_BTN = 91, //LP回復　回復メニュー・選択画面
        LABO_LP_RECOVERY_SELECT_CHARACTER = 92, //LP回復　キャラクター数値を選択したとき
        LABO_LP_RECOVERY_SELECT_TANK = 93, //LP回復　戦車数値を選択したとき
        LABO_LP_RECOVERY_DONE = 94, //LP回復　実行
        LABO_MT_SHORT = 95, //LP回復　MT足らない時
        LABO_MENU_RESURRECTION_BTN = 96, //蘇生　選択画面
        LABO_RESURRECTION_SELECT_CHARACTER = 97, //蘇生ボタン選んだとき
        LABO_RESURRECTION_EFFECT = 98, //蘇生演出
        LABO_RESURRECTION_DONE = 99, //蘇生完了
        LABO_MENU_REPAIR_BTN = 100, //戦車修理　ボタン選んだとき
        LABO_REPAIR_SELECT_TANK = 101, //戦車修理　戦車を選んだとき
        LABO_REPAIR_EFFECT = 102, //戦車修理　演出
        LABO_REPAIR_DONE = 103, //戦車修理　完了
        LABO_LP_SHORT_CHARACTER = 104, //キャラクター選択時にLP0を選んだとき。
        LABO_LP_SHORT_TANK = 105, //戦車選択時にLP0を選んだとき
        LABO_LP_SHORT_ALL_CHARACTER = 106, //LP回復　LPが0（全員）
        LABO_LP_SHORT_ALL_TANK = 107, //LP回復　LPが0かつ1台だけNPCスタート
        LABO_MENU_TALKING = 108, //研究室　おしゃべり画面
        LABO_GO_MYPAGE_BTN = 109, //研究室からマイページに移動したときの会話
        GARAGE_INTO_TOP = 110, //ガレージ　トップ画面
        GARAGE_MENU_DEVELOP_BTN = 111, //開発ボタン　選んだとき
        GARAGE_DEVELOP_NOW = 112, //開発確定後
        GARAGE_DEVELOP_END = 113, //開発完了（クリック後）
        GARAGE_MENU_ENHANCE = 114, //強化ボタン　選んだとき
        GARAGE_ENHANCE_SUCCESS = 115, //強化成功
        GARAGE_ENHANCE_HUGE_SUCCESS = 116, //大成功
        GARAGE_SKILL_ENHANCE_SUCCESS = 117, //スキル獲得（強化成功）
        GARAGE_MENU_DISMANTLE_BTN = 118, //解体ボタン　選んだとき
        GARAGE_DISMANTLE_NOW = 119, //解体確定後
        GARAGE_DISMANTLE_END = 120, //解体完了（クリック後）
        GARAGE_MENU_GRAFT_BTN = 121, //接ぎ木ボタン　選んだとき
        GARAGE_GRAFT_END = 122, //接ぎ木完了
        GARAGE_MENU_EX_ENHANCE_BTN = 123, //EX強化ボタン　選んだとき
        GARAGE_EX_ENHANCE_SUCCESS = 124, //EX強化成功
        GARAGE_EX_ENHANCE_FAILED = 125, //EX強化失敗
        GARAGE_MENU_TALKING = 126, //ガレージメニュー　おしゃべり
        GARAGE_GO_MYPAGE_BTN = 127, //ガレージからマイページに移動したときの会話
        BAR_INTO_TOP = 128, //バー　トップ
        BAR_MENU_ORDER_BTN = 129, //ノンアルメニュー　注文画面
        BAR_DECIDE_ORDER = 130, //ノンアル確定後
        BAR_MENU_SELL_BTN = 131, //売却メニュー
        BAR_MENU_TALKING_BTN = 132, //マスターに話しかけるボタン　マスターに話しかけた時（ID:MSG0133815を16個分。確定メッセージ）
        BAR_MENU_MASTER_TALKING = 133, //マスターに話しかける　話しかけたときのセリフ
        BAR_MENU_TREAT_ALL = 134, //メンバー全員におごる画面
        BAR_TREAT_ALL_SELECT_PRICE = 135, //メンバー全員におごる　値段決めた時
        BAR_GO_SALOON_BTN = 136, //バートップから「酒場メニュー」ボタン
        BAR_GO_MYPAGE_BTN = 137, //バーからマイページに移動したときの会話
        SALOON_INTO_TOP = 138, //酒場　トップ画面
        SALOON_MENU_EMPLOY_BTN = 139, //キャラクター雇用ボタン
        SALOON_EMPLOY_DONE = 140, //サモンピスール初回購入後
        SALOON_MENU_POINT_EXCHANGE_BTN = 141, //助っ人ポイント交換ボタン
        SALOON_MENU_HISTORY_BTN = 142, //過去交換履歴ボタン
        SALOON_POINT_EXCHANGE_DONE = 143, //助っ人ポイント交換ボタン　確認確定ボタン押下
        SALOON_MENU_RANKING_BTN = 144, //助っ人ポイントランキング
        SALOON_SHOW_REWARD = 145, //助っ人ランキング表示
        SALOON_MENU_TALKING = 146, //酒場メニュー　おしゃべり
        SALOON_GO_BAR_BTN = 147, //酒場からバーに移動したときの会話
        TCAMP_INTO_TOP = 148, //テンアマトップ
        TCAMP_MENU_BUY = 149, //テンアマメニュー　ブキ・購入メニュー
        TCAMP_HUMAN_WEAPON = 150, //テンアマメニュー　歩兵用ブキ
        TCAMP_TANK_WEAPON = 151, //テンアマメニュー　戦車用ブキ
        TCAMP_ANIMAL_WEAPON = 152, //テンアマメニュー　犬用ブキ
        TCAMP_HUMAN_TOOL = 153, //テンアマメニュー　キャラ用ツール
        TCAMP_TANK_TOOL = 154, //テンアマメニュー　戦車用ツール
        TCAMP_MATERIAL = 155, //テンアマメニュー　 素材
        TCAMP_DECIDE_BUYING = 156, //テンアマの購入メニュー　確定後
        TCAMP_MENU_SELL = 157, //テンアマメニュー　売却
        TCAMP_DECIDE_SELLING = 158, //テンアマの売却メニュー　確定後
        TCAMP_MENU_SUPPLY = 159, //テンアマメニュー　補給
        TCAMP_FULL_SUPPLY_DONE = 160, //テンアマ　満タンの時の補給確定
        TCAMP_SUPPLY_DONE = 161, //テンアマ　補給確定
        TCAMP_MENU_TALKING = 162, //テンアマメニュー　おしゃべり
        TCAMP_GO_MAP = 163, //テンアマからマップに戻ったときの会話
        SCENE_608_020 = 164,
        TALK_METALSHOPPER = 165,
        TALK_METALSHOPPER_TOP_TALK = 166,
    }
    public enum WEEK
    {
        /// <summary>
        /// NORMAL = 0 sits outside the weekday range 1 to 7, which keeps it apart from any day.
        /// </summary>
        NORMAL = 0,
        MONDAY = 1,
        TUESDAY = 2,
        WENDSDAY = 3,
        THURSDAY = 4,
        FRIDAY = 5,
        SATURDAY = 6,
        /// <summary>
        /// SUNDAY has no explicit value and takes 7 from SATURDAY + 1.
        /// </summary>
        SUNDAY
    }


    public enum PRESENT_TYPE
    {
        ITEM = 1,
        HUMAN_EQUIPMENT = 2,
        TANK_EQUIPMENT = 3,
        TOOL = 4,
        G = 5,
        HELPER_POINT = 6,
        MC = 7,
    }

    public enum QUEST_TYPE
    {
        NOMRAL = 1, // 修行
        DAIRY = 2, // 日替わり
        EVENT = 3, // イベント
    }

    public enum Tutorial
    {
        /// <summary>
        /// The leading zeros are plain decimal, since C# has no octal literals, so 020 is twenty.
        /// </summary>
        TP_START = 000,               // チュートリアル初めに通る
        /// <summary>
        /// TP_START + 10 evaluates to 10, keeping the ten-step spacing of the steps.
        /// </summary>
        TP_OPENING_STORY = TP_START + 10,         // オープニングストーリー
        /// <summary>
        /// Steps rise in tens so that a step can be inserted between two others, as TP_TQ3_DUNGEON2
        /// = 355 is. Comparing step values therefore gives their order.
        /// </summary>
        TP_INTRODUCTION = 020,        // 導入
        TP_INPUT_PLAYER_NAME = 030,   // プレイヤー名入力
        TP_CHARA_CREATE = 040,        // キャラメイキング
        TP_TF_TEACH = 050,            // TFから装備について教えてもらおう
        TP_TF_EQUIP = 060,            // TFから装備！
        TP_TF_CHANGE_WEAPON = 070,    // TFから武器交換（メタルフラワーズが現れる）

        TP_GO_HUNTER_OFFICE = 080,     // ハンターオフィスに行こう
        TP_TALK_OFFICER = 090,          // オペレーターにハンターオフィスで話しかける
        TP_TAKE_ON_QUEST = 100,         //  メタルフラワーズのクエストを受注する
        TP_GO_MYPAGE = 110,             // マイページに戻る	

        TP_TQ1_START = 120,             // チュートリアルクエスト１開始
        TP_TQ1_GO_MAP = 130,            // ワールドマップに行く
        TP_TQ1_MAP = 140,   //  バトル０で3回戦闘
        TP_TQ1_DUNGEON = 150,           // 森林ダンジョンへ行く
        TP_TQ1_GO_HUNTER_OFFICE = 160, // ハンターオフィスに行く
        TP_TQ1_GET_REWARD = 170,        // ハンターオフィスでの報酬
        TP_TQ1_GO_MYPAGE = 180,         // マイページに戻る
        TP_TQ1_END = 190,               // チュートリアルクエスト１終了

        TP_GO_OFFICE_TQ2 = 200,
        TP_TAKE_ON_TQ2 = 210,

        TP_TQ2_START = 220,
        TP_TQ2_MYPAGE = 230,
        TP_TQ2_MAP = 240,          // 世界の地図
        TP_TQ2_DUNGEON = 250,
        TP_TQ2_GO_HUNTER_OFFICE = 260,
        TP_TQ2_GET_REWARD = 270,
        TP_TQ2_GO_MYPAGE = 280,
        TP_TQ2_END = 290,

        TP_GO_OFFICE_TQ3 = 300,
        TP_TAKE_ON_TQ_3 = 310,

        TP_TQ3_START = 320,
        TP_TQ3_GO_MAP = 330,
        TP_TQ3_GO_DEUNGEON = 340,
        TP_TQ3_DUNGEON = 350,
        TP_TQ3_DUNGEON2 = 355,
        TP_TQ3_GO_HUNTER_OFFICE = 360,
        TP_TQ3_GET_REWARD = 370,
        TP_TQ3_GO_MYPAGE = 380,
        TP_TQ3_END = 390,

        TP_TQ_COMP = 400,  // チュートリアルクエスト終了

        /// <summary>
        /// The values must keep rising in order, because code that compares steps with &lt; or &gt;
        /// depends on it.
        /// </summary>
        TP_SELECT_OPERATOR = 410,   // ダミーオペレーター選択画面表示

        TP_TURORIAL_COMP = 420,// チュートリアル終了
        TP_END = 430,
    }

}
