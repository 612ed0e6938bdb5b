
namespace Battle2AI
{
    /** エネミーノモーションタイプ */
    public enum UNITMOTIONTYPE {
        /** ニュートラル */
        IDLE,
        /** こうげき */
        ATTACK,
        /** ダメージ */
        DAMAGE,
        /** 移動 */
        MOVE,
        /** きぜつ */
        KILLED,
    }

    /**
     * 戦闘シーン初期化時の演出挙動タイプ
     * 仕様上はいくつかのパターンがあるが
     * プログラム上は大まかに2パターンに分岐する
     */
    public enum RESUMEPATTERN
    {
        //復帰処理は行わない
        NOTUSE,
        //基本：味方の攻撃演出から始まる
        START,
        //復帰時：味方の入力待ちから始まる（手持ちコマンドを再セットする、コマドロの時は１秒回復を動かす）
        AFTER_INPUT,
    }

    /// <summary>
    /// 戦闘シーンの進行処理の状態
    /// </summary>
    public enum ROUNDCONTROLSTATE
    {
        /// <summary>
        /// Members take implicit values by position, starting at zero, so NONE is the default.
        /// Inserting a state shifts the value of every state after it.
        /// </summary>
        NONE,
        START,                  // 本当にスタートだーーー２回目以降はラウンドの終わり方に依存

        //ここから復帰時の状態
        RESTORE_AFTER_INPUT,

        //ここから共通状態
        BATTLETYPE_CHECK,       //戦闘タイプ判定
        WANTED_PLAY,            //WANTED限定の特殊状態
        BATTLE_BEGIN,
        BATTLE_END,             //戦闘終了
        RESULT_LOSING,          //敗北
        RESULT_WIN,             //勝利 / 逃走
        RESULT_UNDEFINED,       //未決定

        CONTINUE,
        CONTINUE_YES,
        ROUND_BEGIN,
        ROUND_END,              //リザルトチェック
        SURPRISE_ROUND_BEGIN,   //奇襲処理

        //ここから新ロジック ここから
        ACTIONVALUE_CONFIRM,    //AVを行動順に降順ソートする

        /// <summary>
        /// The PLAYER_ACTION states run in declared order, once per character.
        /// </summary>
        PLAYER_ACTION,          //この六つは1キャラ分のAV進行処理である
        PLAYER_ACTION_FOCUS,
        PLAYER_ACTION_INPUT,    //コマンド入力状態
        PLAYER_ACTION_SAVE,     //コマンド入力終了から、処理までの間、次のキャラクターが入力している間進行を止める感じ
        PLAYER_ACTION_PROCESS,  //コマンド実行処理
        PLAYER_ACTION_END,      //コマンド実行終了

        ENEMY_ACTION,           //この四つは1キャラ分のAV進行処理である
        ENEMY_ACTION_INPUT,
        ENEMY_ACTION_PROCESS,
        ENEMY_ACTION_END,

        DISPLAY_RESULT,
        END,

        //デバッグ
        DEBUG_PRIZE,            // エンド後の戦利品表示
        SKIP,
    }

    /**
     * 勝敗の判断
     */
    public enum WINLOSE
    {
        /// <summary>
        /// UNDECIDED is zero, so an unset WINLOSE field reads as UNDECIDED until a result is
        /// written.
        /// </summary>
        UNDECIDED,  //未判定（対象外だった場合の初期値にもなってる）
        WIN,        //勝利 or 逃走
        LOSE,       //敗北
    }

    /// <summary>
    /// 状態異常のフェーズ
    /// </summary>
    public enum ABNORMAL_PHASE
    {
        UNKNOWN,    // 不明
        ATTACKED,   // 攻撃された
        AFFECTING,  // 影響を受けている
        RECOVERED,  // 回復した
    }

    /**
     * スキルでのユニット移動ポジション指定
     */
    public enum PLAYERPOSITIONMODE
    {
        NONE,               // 操作なし
        WAITING,            // 待機位置
        LEFT_ATTACKPOSITION,    // 攻撃位置・左
        RIGHT_ATTACKPOSITION,   // 攻撃位置・右
    }

    /// <summary>
    /// Debug overrides for battle outcomes. NONE is zero, so an unset field keeps normal behaviour.
    /// </summary>
    public enum DBG_AICHEAT
    {
        NONE,                            // 正常動作

        // 確実に死亡
        KILL_ENEMY_BY_ONE_SHOT,          // 敵を確実に一撃で殺す
        KILL_PLAYER_BY_ONE_SHOT,         // プレイヤーキャラを確実に一撃で殺す

        // ２・ダメージを受けても、常にダメージ０
        EVERY_DAMAGE_IS_ZERO,            // クリティカルでない攻撃はすべてダメージ０
        EVERY_DAMAGE_IS_ZERO_WITH_CRITICAL, // クリティカルの攻撃であっても、ダメージ０
        EVERY_DAMAGE_IS_MISS,               // すべての攻撃が回避される

        // ３・常に攻撃命中
        PLAYER_ALL_ATTACKS_SUCCESS,   // プレイヤーのすべての攻撃が確実に命中する
        PLAYER_ALL_ATTACKS_FAILD,     // プレイヤーのすべての攻撃が確実に回避される
        ENEMY_ALL_ATTACKS_SUCCESS,    // 敵のすべての攻撃が確実に命中する
        ENEMY_ALL_ATTACKS_FAILD,      // 敵のすべての攻撃が確実に回避される

        // ４・逃走必中
        PLAYER_ESCAPE_SUCCESS,        // 逃走成功
    }
}
