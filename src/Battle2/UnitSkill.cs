/*
 * Runs a player unit's skill in a coroutine. SKILL is called on the tank control when m_bGetInTank
 * is set and on the character control otherwise, then __end waits while that model's motion type
 * is ATTACK. A monster plays nothing and ends on the first step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Battle2
{
    public class UnitSkill : UnitActionBase
    {
        public override void ACTION(Battle2AI.BattleUnit unit, MonoBehaviour mono)
        {
            __start();

            mono.StartCoroutine( _skill(unit, mono) );
        }

        IEnumerator _skill(Battle2AI.BattleUnit unit, MonoBehaviour mono) {

            if ( unit.bPlayerOrEnemy == true ) // 02.プレイヤ
            {
                // The tank branch polls tankData.motionType and the foot branch polls the
                // character's motionType, each matching the control that received SKILL.
                if ( unit.m_bGetInTank == true )
                {
                    unit.m_charaData.tankData.control.SKILL();
                    // 00.スキル発動まで待つ
                    while ( unit.m_charaData.tankData.motionType == Battle2AI.UNITMOTIONTYPE.ATTACK )
                    {
                        yield return null;
                    }
                }
                else
                {
                    unit.m_charaData.control.SKILL();
                    // 00.スキル発動まで待つ
                    while ( unit.m_charaData.motionType == Battle2AI.UNITMOTIONTYPE.ATTACK )
                    {
                        yield return null;
                    }
                }
            }

            __end( );
        }
    }
}
