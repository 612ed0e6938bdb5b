using System;
using System.Collections.Generic;

namespace Battle2AI
{
    /// <summary>
    /// The engine members the other parts read: cached delegates, saved state and debug flags.
    /// </summary>
    public partial class AIFightEngine
    {
        static Action ebm, ebo, ebp, ebq, ebr, ebs, ebt, ebu, ebv, ebw, ebx, eby, ebz, eca, ecb, ecc, ecd, ece, ecf, ecg, ech, eci, ecj, eck;
        static Comparison<ENEMY_LIST> ebn;
        static Action ehl, ehm, ehn;
        static Predicate<BATTLE_STAT> eho;
        static Action ein, eio, eip, eiq, eir, eis, eit, eiu, eiv, eiw, eiy, eiz;
        static Dictionary<string, int> eix;
        static Action eja, ejb, ejc, ejd;
        static Dictionary<string, int> erh;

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
