/*
 * Marks a unit dead and plays its death motion, then delays __end: 0.5 seconds for players and
 * ordinary monsters, and the camera scenario's boss_killed_wait for a boss model in a WANTED_BOSS
 * battle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Battle2
{
    public class UnitKilled : UnitActionBase
    {
        public override void ACTION(Battle2AI.BattleUnit unit, MonoBehaviour mono)
        {
            __start();

            mono.StartCoroutine( _killed(unit, mono) );
        }

        IEnumerator _killed(Battle2AI.BattleUnit unit, MonoBehaviour mono) {

            // m_alive is set before the motion starts, so the unit already counts as dead for the
            // whole wait.
            unit.m_alive = ALIVEDEAD.DEAD;
            if ( unit.bPlayerOrEnemy == true )
            {
                unit.m_charaData.control.KILLED();
                // 00.死亡モーションを待つ
                yield return new WaitForSeconds( 0.5f );                
            }
            else
            {
                unit.m_monsterData.control.KILLED();
                // 00.死亡モーションを待つ
                if(    Battle2Info.enemyData.battleType==BATTLETYPE.WANTED_BOSS
                    && unit.m_monsterData.bModelBoss==true )
                {
                    yield return new WaitForSeconds( Battle2Util.Get_CameraScenarioSetting().boss_killed_wait );
                }else{
                    yield return new WaitForSeconds( 0.5f );                
                }
            }

            __end( );
        }
    }
}
