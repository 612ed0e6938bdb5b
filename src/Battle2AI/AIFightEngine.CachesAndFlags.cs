using System;
using System.Collections.Generic;

namespace Battle2AI
{
    /// <summary>
    /// The engine members the other parts read: cached delegates, saved state and debug flags.
    /// </summary>
    public partial class AIFightEngine
    {
        // debug log actions for MLDebug.Action (all empty but firstEnemyParamPrint), a sort order, a match and
        // look-up tables, each built on first use
        static Action noEnemyListLog, itemListMadeLog, teamStatusReadLog, leaderSetLog, member1SetLog, member2SetLog,
            helperSetLog, enemyAreasClearedLog, enemySlotsMadeLog, enemyLoadStartLog, firstEnemyParamPrint, enemyLoadEndLog,
            skillCalcDoneLog, perceptionAverageStartLog, partySurpriseLog, partySurpriseOrderLog, surpriseCancelledLog,
            enemySurpriseLog, surpriseCancelledOrderLog, noSurpriseLog, weaponUnitInactiveLog, playerWeaponIndexBadLog,
            tankWeaponIndexBadLog, registStatusLog;
        static Comparison<ENEMY_LIST> byGroupId;
        static Action beforeAttackLog, beforeAttackPartyDownLog, beforeAttackEnemiesDownLog;
        static Predicate<BATTLE_STAT> isPerfectStealthAction;
        static Action deadEnemySkippedLog, deadPlayerSkippedLog, battleEndPartyDownLog, battleEndEnemiesDownLog,
            battleGoesOnLog, turnEndLog, turnEndMidRoundLog, roundEndLog, roundEffectsLog, turnOrderRebuildLog,
            allPartyDownLog, allEnemiesDownLog;
        static Dictionary<string, int> conditionIdIndex;
        static Action restoreLoadLog, restoreMissingLog, restoreSaveLog, restoreSaveFailedLog;
        static Dictionary<string, int> battleStartEffectIndex;

        // saved with the battle (BATTLEDATA_AI, whose fields keep their old names: BinaryFormatter stores them by name);
        // set by setEscapeGarranty and the dbgSet* methods
        public static bool escapeGuaranteed;
        public static int dbgIncrease;
        public static bool dbgAbnormal;
        public static bool dbgDig;
        public static bool dbgPassive;
        public static List<string> dbgPassiveList;

        // debug flags
        public static int increaseMode;
        public static bool alwaysNyaaaan;
        public static bool alwaysAbnormal;
        public static bool forceEscape;
    }
}
