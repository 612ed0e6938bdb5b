/*
 * Puts a unit into its idle motion: a player in a tank uses the tank's control, a player on foot
 * uses the character control, and a monster uses its monster control. The action starts and ends
 * in the same call, with no coroutine.
 */
using UnityEngine;

namespace Battle2
{
    public class UnitIdle : UnitActionBase
    {
        public override void ACTION(Battle2AI.BattleUnit ud, MonoBehaviour mono)
        {
            __start( );

            if ( ud.bPlayerOrEnemy == true ) // 02.プレイヤ
            {
                var chara = ud.m_charaData;
                if ( chara.bGetInTank == true )
                {
                    chara.tankData.control.IDLE( );
                }
                else
                {
                    chara.control.IDLE( );
                }
            }
            else // モンスタ
            {
                var mon = ud.m_monsterData;
                mon.control.IDLE();
            }

            // 何もしない
            __end( );
        }
    }
}
