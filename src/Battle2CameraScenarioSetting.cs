/*
 * Holds the battle camera's tuning values as a component whose public fields Unity serializes for
 * Inspector editing, with two nested serializable classes for per-model array entries.
 * Battle2CameraPlay2 reads it through Battle2Util.Get_CameraScenarioSetting: focus_lerp_time as
 * the focus and critical blend time, the two ground-monster values as transparency thresholds, and
 * win_time and lose_time as the lengths of its win and lose steps.
 */
using System;
using UnityEngine;

public class Battle2CameraScenarioSetting : MonoBehaviour
{
    [Serializable]
    public class ZakoGageItem
    {
        public string comment;

        public string model;

        public float y;

        public float y_diff;
    }

    [Serializable]
    public class WinCamPosition
    {
        public string model;

        public float height;
    }

    public float autoSpeed;

    public float idleWaitTime;

    public float idleCameraSpeed;

    public Vector3 idleCameraCenter;

    public float idleLimitAngle;

    public float chara_forward_time;

    public float chara_backward_time;

    public float tank_forward_time;

    public float tank_backward_time;

    public float focus_lerp_time;

    public float critical_height;

    public float critical_wait;

    public float grMonsterTrans_time;

    public float grMonsterOpaq_time;

    public float grMonsterTrans_len;

    /// <summary>
    /// Only its absolute value is used, added to grMonsterTrans_len to form the opaque threshold,
    /// so its sign does not change the result.
    /// </summary>
    public float grMonsterOpaq_magin;

    public float win_speed;

    public float win_time;

    public float win_hight;

    public float lose_speed;

    public float lose_time;

    public float lose_defeatMsgTime;

    public Color damage_flash_color;

    public Color damagemax_flash_color;

    public int cameraFrontRate;

    public float monster_damage_wait;

    public float player_guard_wait;

    public Vector3 player_damage_pos;

    public float boss_killed_wait;

    public Vector2 boss_gage_pos;

    public float boss_gage_timeToHp;

    public float zako_gage_x;

    public float zako_gage_y;

    public float zako_gage_y_diff;

    public Battle2CameraScenarioSetting.ZakoGageItem[] zako_gage_specials;

    public float cloudA1_speed;

    public float cloudA2_speed;

    public Battle2CameraScenarioSetting.WinCamPosition[] win_cam_positons;
}
