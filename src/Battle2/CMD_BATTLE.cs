/*
 * Declares battle enums for side, command type, gauge size, result, start mode, battle type and
 * alive state. It also declares a struct that pairs a side with a target range, and the 2D effect
 * item kinds in a separate namespace.
 */
using System;

//=============================================
//  MLHelper:Battle2:Enum
//=============================================
namespace Battle2
{
    /**
     * 味方・敵の区別
     */
    public enum PLAYERENEMY
    {
        /// <summary>
        /// NONE is member zero, so it is the value a default PLAYERENEMY holds.
        /// </summary>
        NONE,
        ENEMY,
        PLAYER,
    }

    /**
     * ST能力の対象切り替え用
     */
    public struct TARGETSELTYPE
    {
        /// <summary>
        /// In a default TARGETSELTYPE this field reads NONE, since NONE is zero.
        /// </summary>
        public PLAYERENEMY playerEnemy;
        public MLConstantEnum.TARGET_RANGE targetMode;
    }

    public enum COMMAND_SUB_MODE
    {
        /// <summary>
        /// DEFAULT is 0 and TANK_SHELL is 1.
        /// </summary>
        DEFAULT = 0,
        TANK_SHELL = 1,
    }

    /**
     * コマンドの種類
     */
    public enum COMMANDTYPE
    {
        NONE,
        ATTACK,
        RUN,
        GUARD,
        SKILL,
        ITEM,
        DIG,
        PLAY,
        PISS,
        BARK,
        AUTO,
    }

    /**
     * ゲージの種類
     */
    public enum GAUGETYPE
    {
        NONE,
        ZAKO_SMALL,     //ザコ戦・小
        ZAKO_MEDIUM,    //ザコ戦・中
        ZAKO_LARGE,     //ザコ戦・大
        BOUNTY,         //バウンティのみ
        /// <summary>
        /// MAX takes the value 5, one past BOUNTY, and follows all the real gauge kinds.
        /// </summary>
        MAX
    }

    /**
     * 左右を示す
     */
    public enum LEFTRIGHT
    {
        LEFT,
        RIGHT,
    }

    /**
     * 戦闘結果の判定
     */
    public enum RESULTTYPE
    {
        /// <summary>
        /// UNKNOWN is zero, so an unset RESULTTYPE reads as unknown rather than as any outcome.
        /// </summary>
        UNKNOWN,   /** 不明 **/
        ALIVE,     /** 戦闘の生還 **/
        LOSE,      /** 戦闘の敗北 **/
        ESCAPE,     /** 戦闘の逃走 **/
        SUICIDEBOMB,     /** 自爆 **/
    }

    /**
     * バトルの開始種別
     * なんの開始かを判断
     */
    public enum STARTMODE
    {
        /// <summary>
        /// NONE is zero, so a default STARTMODE reads as unset.
        /// </summary>
        NONE,       //未設定
        NORMAL,     //通常開始
        RESUME,     //復帰開始
    }

    public enum BATTLETYPE
    {
        ZAKO,       //雑魚戦
        MID_BOSS,   //中ボス
        RAID_BOSS,  //レイドボス
        WANTED_BOSS,//特命（WANTED）
        PVP,        //PVP
    }

    /**
     * 生死判定
     */
    public enum ALIVEDEAD
    {
        /// <summary>
        /// NONE is zero, distinct from both ALIVE and DEAD.
        /// </summary>
        NONE,
        ALIVE,
        DEAD,
    }
}

namespace Battle2Effect2D
{
    /**
     * 2Dエフェクトの表示アイテム種別
     */
    public enum ITEMTYPE
    {
        DAMAGE_NUM,         /** ダメージ数値 **/
        CRITICAL,           /** クリティカル **/
        MISS,               /** ミス **/
    }
}
