/*
 * Escape action for monsters only. ESCAPE is called, and __end waits until the monster's motion
 * type is no longer MOVE; player units return before __start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Battle2
{
    public class UnitRun : UnitActionBase
    {
        const float awayLength = 100f;
        public override void ACTION(Battle2AI.BattleUnit unit, MonoBehaviour mono)
        {
            if ( unit.bPlayerOrEnemy == true ) return; // モンスター専用

            __start();

            var md = unit.m_monsterData;
            mono.StartCoroutine( _run_co(md, mono) );
        }

        IEnumerator _run_co(MONSTERDATA md, MonoBehaviour mono)
        {
            md.control.ESCAPE();
            while ( md.motionType == Battle2AI.UNITMOTIONTYPE.MOVE )
            {
			    yield return null;
            }

            __end( );
        }
    }
}
