/*
 * Runs a player unit's item use in a coroutine. ITEM is called on the tank control or the
 * character control, and __end waits while the matching motion type is ATTACK. For a monster
 * nothing plays, and __end runs on the coroutine's first step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Battle2
{
    public  class UnitItem : UnitActionBase
    {
        public override void ACTION(Battle2AI.BattleUnit unit, MonoBehaviour mono)
        {
           __start();

           mono.StartCoroutine( _item(unit, mono) );
        }

        IEnumerator _item(Battle2AI.BattleUnit unit, MonoBehaviour mono) {
            if ( unit.bPlayerOrEnemy == true )
            {
                // The motionType that is polled must belong to the model that was told to act;
                // otherwise the wait checks the wrong model.
                if ( unit.m_bGetInTank == true )
                {
                    unit.m_charaData.tankData.control.ITEM();
                    // 00.スキル発動まで待つ
                    while ( unit.m_charaData.tankData.motionType == Battle2AI.UNITMOTIONTYPE.ATTACK )
                    {
                        yield return null;
                    }
                }
                else
                {
                    // The character path passes false to ITEM, while the tank path takes no
                    // argument.
                    unit.m_charaData.control.ITEM( false );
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
