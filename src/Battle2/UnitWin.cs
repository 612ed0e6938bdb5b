/*
 * Plays the win motion for a player unit and calls __end one frame after WIN. Monster units return
 * before __start, so they get no start/end pair.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Battle2
{
    public class UnitWin: UnitActionBase
    {
        public override void ACTION(Battle2AI.BattleUnit unit, MonoBehaviour mono)
        {
            if ( unit.bPlayerOrEnemy == false ) return; // プレイヤー専用

            __start( );

            mono.StartCoroutine( _win(unit, mono) );
        }

        IEnumerator _win(Battle2AI.BattleUnit unit, MonoBehaviour mono)
        {
            Battle2ControlChara cnt = unit.m_charaData.control;
            cnt.WIN();
            yield return null;

            __end( );
        }
    }
}
