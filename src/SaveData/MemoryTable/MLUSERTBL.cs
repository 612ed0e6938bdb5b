namespace SaveData.MemoryTable
{
    //============================================================
    // ユーザーテーブル種別
    //============================================================
    public enum MLUSERTBL
    {
        /// <summary>
        /// Members after USER take implicit values from their position, so inserting or reordering
        /// shifts every later number.
        /// </summary>
        USER = 0,							// 固有情報
        USER_LIST,							// ユーザーリスト
        USER_SUMMARY_LIST,					// ユーザー詳細リスト
        USER_FRIEND_LIST,					// ユーザー詳細リスト
        USER_TRANSITION,					// ユーザー遷移情報
        /// <summary>
        /// Numbering stays sequential across the blank lines; the grouping is only visual.
        /// </summary>
        RANKING_EMPLOY_LIST,                // エントリーランキング

        USER_LOGIN,							// ユーザーログイン情報
        USER_PARAM,							// ユーザーパラメータ
        USER_DETAIL,						// ユーザー詳細

        USER_TEAM_LIST,						// ユーザーチーム
        USER_THUMBNAIL_LIST,				// ユーザーアバターリスト
        USER_DOPING,						// ユーザードーピング

        USER_CHARACTER_LIST,				// ユーザーキャラクター
        USER_CHARACTER_PARAM_LIST,			// ユーザーキャラクターパラメータ
        USER_CHARACTER_WEAPON_LIST,			// ユーザーキャラクター武器
        USER_CHARACTER_ARMOR_LIST,			// ユーザーキャラクター防具
        USER_CHARACTER_SKILL_LIST,			// ユーザーキャラクタースキル
        USER_TOOL_LIST,						// ユーザー所持道具

        USER_TANK_LIST,						// ユーザー戦車
        USER_TANK_BASE_LIST,				// ユーザー戦車ベース
        USER_TANK_PARTS_LIST,				// ユーザー戦車パーツ
        USER_TANK_OTHER_LIST,				// ユーザー戦車その他
        USER_TANK_SHELL_LIST,				// ユーザー戦車弾数

        USER_MAIL_LIST,						// ユーザーメール
        USER_PRESENT_LIST,					// ユーザープレゼント

        USER_MAP_LIST,						// ユーザーマップ情報
        USER_MAP_FLAG_LIST,					// ユーザーマップフラグ情報
        USER_OBJECT_DETAIL_LIST,			// ユーザーマップオブジェクト詳細
		USER_CAMP_LIST,						// ユーザーキャンプ
		USER_GUEST_LIST,					// ユーザーゲスト
		USER_TALK_LIST,						// ユーザー会話イベント
        USER_QUEST_LIST,					// ユーザークエスト
		USER_TARGET_LIST,					// ユーザードッグ報奨金進捗
		USER_WANTED_LIST,					// ユーザー賞金首
		USER_ENEMY_LIST,					// ユーザー敵情報

        USER_DEVELOP_LIST,                  // ユーザー開発リスト
        USER_DISMANTLE_LIST,                // ユーザー解体リスト
        USER_TITLE_LIST,                    // ユーザー称号リスト

        USER_DISMISSAL_LIST,                // ユーザー解雇リスト
        USER_EMPLOYED_HISTORY_LIST,         // ユーザー雇用履歴リスト
        USER_LOGIN_BONUS_HISTORY_LIST,      // ユーザーログインボーナスリスト
        USER_GACHA_COUNT_LIST,              // ユーザーガチャ回数リスト
        USER_SHOP_COUNT_LIST,               // ユーザー購買回数リスト
        USER_COUNT_LIST,                    // ユーザー回数リスト
        USER_CHARGE_TICKET_LIST,            // ユーザー課金チケット発行リスト
        USER_VOICE_PACK_LIST,               // ユーザーボイスパック一覧
        USER_GET_ITEM_LIST,                 // ユーザー取得済みアイテム一覧

        /// <summary>
        /// These two entries are beginner-progress marks, not per-user lists, yet share the same
        /// numbering.
        /// </summary>
        DUNGEON_QUEST_MARK,					//ダンジョンビギナーズ消化状態
        WANTED_QUEST_MARK,					//賞金首ビギナーズ消化状態

        /// <summary>
        /// Added at the end so no earlier value moves; new tables belong after it.
        /// </summary>
        USER_TALK_DECAL_LIST,				// ユーザー会話イベントアイコン差し替え情報
    };
}
