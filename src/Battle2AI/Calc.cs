/*
 * Static helpers that read monster counts for an encounter from Battle2Util and change a
 * BattleUnit's meters. Consume picks the meter from m_bGetInTank, sending the cost to SP while the
 * unit is in a tank and to HP otherwise. The private helpers check that flag again and clamp the
 * result at zero. ReviveAllPlayerMembers walks Battle2Info.roundData.units and refills units whose
 * bPlayerOrEnemy is true and that are not ALIVE.
 */
using static MLConstantEnum;
using UnityEngine;
namespace Battle2AI
{
    /// <summary>
    /// あちこち先から手で持ってきた計算式をまとめて置く所
    /// </summary>
    public static class Calc
    {
        /// <summary>
        /// エンカウントデータから一画面に出現するのはこれだけ！という数を取る
        /// </summary>
        /// <param name="encount_detail_id">Encount detail identifier.</param>
        public static int GetMaxNumOfMonster(string encount_detail_id)
        {
            return Battle2Util.EncountGetMax(encount_detail_id);
        }
        /// <summary>
        /// エンカウントデータから一画面に出現するかもしれない最小の数を取る
        /// </summary>
        /// <returns>The minimum.</returns>
        /// <param name="encount_detail_id">Encount detail identifier.</param>
        public static int GetMinNumOfMonster(string encount_detail_id)
        {
            // Only min is returned, and the max filled by the call is discarded.
            int min, max;
            Battle2Util.EncoutGetMinMax(encount_detail_id, out min, out max);
            return min;
        }
        /// <summary>
        /// 死亡判定を行う
        /// </summary>
        /// <param name="ud">Ud.</param>
        public static void Killed(BattleUnit ud)
        {
            // Writes 0 through the int hp property of UnitAIParam, which stores it into the float
            // backing field.
            ud.m_unitParam. hp=0;
        }
        /// <summary>
        /// 消費する
        /// </summary>
        /// <param name="ud">Ud.</param>
        /// <param name="consumption">消費したい分</param>
        public static void Consume(BattleUnit ud, double consumption)
        {
            if (ud.m_bGetInTank)
            {
                ConsumeSP(ud, consumption);
            }
            else
            {
                ConsumeHP(ud, consumption);
            }
        }
        static void ConsumeHP(BattleUnit ud, double consumption)
        {
            // Does nothing for a null unit or param, or when the unit is in a tank, so calling
            // this directly cannot drain SP by mistake.
            if (null == ud || null == ud.m_unitParam || ud.m_bGetInTank) return;
            // Subtracts in float and clamps only at 0. For example, _hp 30 minus 45.5 gives 0, and
            // nothing here enforces _hp_max.
            ud.m_unitParam._hp = Mathf.Clamp((float)ud.m_unitParam._hp - (float)consumption, 0, float.MaxValue);
        }

        static void ConsumeSP(BattleUnit ud, double consumption)
        {
            if (null == ud || null == ud.m_unitParam || !ud.m_bGetInTank) return;
            ud.m_unitParam._sp = Mathf.Clamp((float)ud.m_unitParam._sp - (float)consumption, 0, float.MaxValue);
        }
        /// <summary>
        /// 全員復活させる
        /// </summary>
        [System.Obsolete]
        public static void ReviveAllPlayerMembers()
        {
            foreach (var ud in Battle2Info.roundData.units)
            {
                if (ud.bPlayerOrEnemy && ud.m_alive != Battle2.ALIVEDEAD.ALIVE)
                {
                    ud.m_unitParam._hp = ud.m_unitParam._hp_max;
                    ud.m_unitParam._sp = ud.m_unitParam._sp_max;
                    ud.m_alive = Battle2.ALIVEDEAD.ALIVE;
                }
            }
        }
    }
}
