/*
 * Hides a player unit's character and, if present, its tank, and starts and ends the action in the
 * same call. Monster units return before __start.
 */
using UnityEngine;

namespace Battle2
{
    public class UnitWaitPosition : UnitActionBase
    {
        public override void ACTION(Battle2AI.BattleUnit unit, MonoBehaviour mono)
        {
            if ( unit.bPlayerOrEnemy == false ) return; // プレイヤー用なので、即放り投げる

            __start();

            unit.m_charaData.control.HIDE();

            // Both tankData and its control are null-checked, so a character with no tank, or a
            // tank with no control yet, is skipped safely.
            if ( unit.m_charaData.tankData != null )
            {
                if ( unit.m_charaData.tankData.control != null )
                {
                    unit.m_charaData.tankData.control.HIDE();
                }
            }

            __end( );
        }
    }
}
