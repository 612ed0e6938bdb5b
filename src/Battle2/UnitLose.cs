/*
 * Plays the lose motion for a player unit and calls __end one frame after LOSE. Monster units
 * return before __start, so they never get a start/end pair.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Battle2
{
    public class UnitLose : UnitActionBase
    {
        public override void ACTION(Battle2AI.BattleUnit unit, MonoBehaviour mono)
        {
            if ( unit.bPlayerOrEnemy == false ) return; // プレイヤー専用

            __start( );

            mono.StartCoroutine( _lose(unit, mono) );
        }

        IEnumerator _lose(Battle2AI.BattleUnit unit, MonoBehaviour mono)
        {
            Battle2ControlChara cnt = unit.m_charaData.control;
            cnt.LOSE();
            yield return null;

            __end( );
        }
    }
}
