/*
 * While this component is enabled and the front character rides a tank, each frame plays that
 * tank's move animation, with a speed argument taken from the sibling DungeonPlayer's movement
 * vector.
 */
using System;
using UnityEngine;

public class DungeonTankAnimation : MonoBehaviour {

    DungeonPlayer _player = null;
    DungeonPlayer m_player {
        get {
            if (_player == null) {
                _player = transform.parent.GetComponentInChildren<DungeonPlayer>();
            }
            return _player;
        }
    }
    
    bool bDone = false;

	void Update () {
        if (!bDone) return;        
        if(!MLLocalCharaData.front_user_character.bRideTank) return;
        var tank_id = MLLocalCharaData.front_user_character.user_tank_id;
        var player = m_player;        
        if (player == null) return;
        // Magnitude times 20, clamped to 0..20. A magnitude of 0.5 gives 10, and any magnitude of
        // 1 or more gives 20.
        var arg = Mathf.Clamp( player.m_absDir.magnitude * 20.0f,0f,20f);
        if(!tank_id.Equals(0)) TankAssemblerAPI.PlayMoveAnimation(tank_id,arg);        
	}
    void OnEnable() {
        bDone = true;
    }
    void OnDisable() {
        bDone = false;
    }
}
