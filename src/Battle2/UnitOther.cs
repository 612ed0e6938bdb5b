/*
 * For a monster, calls OTHER and holds __end while the monster's motion type is ATTACK. For a
 * player, the coroutine calls __end on its first step without playing anything.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Battle2
{
    public class UnitOther : UnitActionBase
    {
        public override void ACTION(Battle2AI.BattleUnit ud, MonoBehaviour mono)
        {
            __start();

            mono.StartCoroutine( _other(ud, mono) );
        }

        IEnumerator _other(Battle2AI.BattleUnit ud, MonoBehaviour mono)
        {
            if ( ud.bPlayerOrEnemy == false ) // モンスター
            {
                Battle2ControlMonster cnt = ud.m_monsterData.control;
                cnt.OTHER();

                // 00.スキル発動まで待つ
                while ( ud.m_monsterData.motionType == Battle2AI.UNITMOTIONTYPE.ATTACK )
                {
                    yield return null;
                }
            }
            __end( );
        }
    }
}
