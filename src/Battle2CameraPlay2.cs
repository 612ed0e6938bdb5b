/*
 * Drives the battle camera by turning high-level commands into steps on a SimpleSequencer that
 * Update ticks every frame. Each public command records the name of the call and a target unit,
 * then queues step callbacks. A clip step starts a camera clip on the coordinator's camera manager
 * when called with t equal to 0, and on later calls it ends itself through SetTerminate once that
 * clip's completion callback has set m_bDone. Clip names are chosen from the unit kind, its
 * position mode, the enemy layout and monster size data. Update also uses the recorded target to
 * switch ground monsters between transparent and opaque by camera distance.
 */
using System;
using UnityEngine;

public class Battle2CameraPlay2 : MonoBehaviour
{
    /// <summary>
    /// Same value as the 100 subtracted from a monster's touch-collider z when the focus, attack
    /// and critical steps offset a clip toward that monster.
    /// </summary>
    public const float BASE_Z = 100f;

    /// <summary>
    /// Queue of camera steps. It is created in Start and ticked at the top of Update, so IsDone and
    /// every command need Start to have run first.
    /// </summary>
    private SimpleSequencer m_seq;

    /// <summary>
    /// Unit whose distance to the 3D camera decides ground-monster transparency in Update. Only
    /// RecordTarget with a non-null unit and ClearTarget change it.
    /// </summary>
    private Battle2AI.BattleUnit m_targetUnit;

    private Camera m_cam;

    /// <summary>
    /// Single completion flag shared by every clip step. Each step clears it when started, the
    /// callback passed to the camera manager sets it, and the step's later calls end the step by
    /// passing this flag to SetTerminate.
    /// </summary>
    private bool m_bDone;

    /// <summary>
    /// Current acting unit from the round data, or null before round data exists. The step methods
    /// read it when they run, not when the command was issued.
    /// </summary>
    private Battle2AI.BattleUnit curUnit
    {
        get
        {
            return (!(Battle2Info.roundData != null)) ? null : Battle2Info.roundData.GetCurUnit();
        }
    }

    /// <summary>
    /// Set once a front player action clip starts. The next FOCUS or REAR_ACTION_PLAYER clears it
    /// and first inserts a scene mask and a short wait.
    /// </summary>
    public bool m_ReplayFrontAttackCamera;

    /// <summary>
    /// Name of the last camera command issued, written at the start of each command except
    /// BATTLESTART.
    /// </summary>
    private string m_saveCameraFunc;

    private Battle2AI.BattleUnit m_saveFocusUnit;

    /// <summary>
    /// Unit passed to CRITICAL_MONSTER, kept so the queued step uses that unit rather than whatever
    /// curUnit is when the step runs.
    /// </summary>
    private Battle2AI.BattleUnit m_ciritalMonsterUnit;

    /// <summary>
    /// Resolves to null when the coordinator or its camera manager is missing, which makes Update
    /// skip the transparency logic.
    /// </summary>
    private Camera m_3dCam
    {
        get
        {
            return ((!(Battle2Coordinator.V != null)) ? null : ((!(Battle2Coordinator.V.m_camMan != null)) ? null : Battle2Coordinator.V.m_camMan.m_3dCam));
        }
    }

    private Battle2CameraScenarioSetting setting
    {
        get
        {
            return Battle2Util.Get_CameraScenarioSetting();
        }
    }

    public bool IsDone()
    {
        return this.m_seq.IsDone();
    }

    private void SaveCameraFunc(string f)
    {
        this.m_saveCameraFunc = f;
    }

    private void Start()
    {
        this.m_seq = new SimpleSequencer();
    }

    private float m_transPoint
    {
        get
        {
            return Battle2Util.Get_CameraScenarioSetting().grMonsterTrans_len;
        }
    }

    private float m_opaqMagin
    {
        get
        {
            return Battle2Util.Get_CameraScenarioSetting().grMonsterOpaq_magin;
        }
    }

    /// <summary>
    /// Distance beyond which ground monsters turn opaque again. Taking the absolute value of the
    /// margin keeps this at or above m_transPoint whatever the margin's sign: with a transparency
    /// length of 10 and a margin of -2 it is 12.
    /// </summary>
    private float m_opaquePoint
    {
        get
        {
            return this.m_transPoint + Mathf.Abs(this.m_opaqMagin);
        }
    }

    private void ClearTarget()
    {
        this.m_targetUnit = null;
    }

    /// <summary>
    /// A null unit is ignored, so commands that pass null here (all-enemy close-up, win, lose) keep
    /// the previous target. Only ClearTarget empties it.
    /// </summary>
    private void RecordTarget(Battle2AI.BattleUnit tu)
    {
        if (tu != null)
        {
            this.m_targetUnit = tu;
        }
    }

    private void Update()
    {
        // The sequencer advances before the camera checks, so queued steps keep running even when
        // no 3D camera is available.
        this.m_seq.Update();
        if (this.m_3dCam == null)
        {
            return;
        }
        if (Battle2Coordinator.V.m_camMan == null)
        {
            return;
        }
        bool flag = false;
        bool flag2 = false;
        if (this.m_targetUnit == null)
        {
            flag2 = true;
        }
        else if (this.m_targetUnit.m_bSkyMonster)
        {
            // Stays 0 when the target has no monster data or touch collider, which then counts as
            // close whenever the transparency length is positive.
            float num = 0f;
            if (this.m_3dCam != null)
            {
                if (this.m_targetUnit != null)
                {
                    if (this.m_targetUnit.m_monsterData != null)
                    {
                        if (this.m_targetUnit.m_monsterData.gobj_touch_collider != null)
                        {
                            num = (this.m_3dCam.transform.position - this.m_targetUnit.m_monsterData.getTouchColliderPos()).magnitude;
                        }
                    }
                }
            }
            // Two thresholds give a dead band. Closer than m_transPoint makes ground monsters
            // transparent, farther than m_opaquePoint makes them opaque, and in between neither
            // call is made, so the current state holds. With thresholds 10 and 12, a distance of
            // 11 changes nothing.
            if (num < this.m_transPoint)
            {
                flag = true;
            }
            else if (num > this.m_opaquePoint)
            {
                flag2 = true;
            }
        }
        else
        {
            flag2 = true;
        }
        // A null target, or one that is not a sky monster, forces all ground monsters opaque every
        // frame.
        if (flag2)
        {
            Battle2Coordinator.V.m_camMan.OpaqueAllGrMonsters();
        }
        else if (flag)
        {
            Battle2Coordinator.V.m_camMan.TranparentAllGrMonsters();
        }
    }

    public void BATTLESTART()
    {
        this.ClearTarget();
        this.m_seq.Order(new Action<float>(this.S_BATTLESTART), 0f);
    }

    /// <summary>
    /// Only logs and ends on its first call. No clip is played.
    /// </summary>
    private void S_BATTLESTART(float t)
    {
        if (t == 0f)
        {
            MLDebug.Action(delegate
            {
                this.DbgGUILog(base.GetType() + ".S_BATTLESTART");
            });
            this.m_seq.SetTerminate(true);
        }
    }

    public void CLOSEUP_ALL_ENEMIES()
    {
        this.SaveCameraFunc("CLOSEUP_ALL_ENEMIES");
        this.RecordTarget(null);
        this.m_seq.OrderW(new Action<float>(this.S_CLOSEUP_ALL_ENEMIES));
    }

    private void S_CLOSEUP_ALL_ENEMIES(float t)
    {
        if (t == 0f)
        {
            MLDebug.Action(delegate
            {
                this.DbgGUILog(base.GetType() + ".S_CLOSEUP_ALL_ENEMIES");
            });
            this.m_bDone = false;
            string clipName = "EN_CLOSEUP_C";
            // The ground check comes after the air check, so if both encounter flags are set the
            // ground clip EN_CLOSEUP_C_GR wins.
            if (Battle2Info.enemyData.encount_pattern_all_in_air)
            {
                clipName = "EN_CLOSEUP_C_SK";
            }
            if (Battle2Info.enemyData.encount_pattern_all_on_ground)
            {
                clipName = "EN_CLOSEUP_C_GR";
            }
            Battle2Coordinator.V.m_camMan.PLAYCAMERA(clipName, delegate
            {
                this.m_bDone = true;
            }, false, 0f, 0f);
        }
        else
        {
            this.m_seq.SetTerminate(this.m_bDone);
        }
    }

    /// <summary>
    /// Targets the first monster of the enemy data, so the monster list must hold at least one
    /// entry. _adoptModel indexes it as well.
    /// </summary>
    public void CLOSEUP_BOSS()
    {
        this.SaveCameraFunc("CLOSEUP_BOSS");
        this.RecordTarget(Battle2Info.enemyData.monsters[0].unit);
        this.m_seq.OrderW(new Action<float>(this.S_CLOSEUP_BOSS));
    }

    private void S_CLOSEUP_BOSS(float t)
    {
        if (t == 0f)
        {
            MLDebug.Action(delegate
            {
                this.DbgGUILog(base.GetType() + ".S_CLOSEUP_BOSS");
            });
            this.m_bDone = false;
            string text = null;
            bool bRight = false;
            // Cases 1 and 2 use the same left clip, but case 2 passes bRight as true to
            // PLAYCAMERA.
            switch (RandomUtil.Mod(3))
            {
                case 0:
                    text = "BOSS_CLOSEUP_C";
                    break;
                case 1:
                    text = "BOSS_CLOSEUP_L";
                    break;
                case 2:
                    text = "BOSS_CLOSEUP_L";
                    bRight = true;
                    break;
            }
            // Appends _SK when the first monster is a sky monster, before the model suffix is
            // applied. For example, case 2 with a sky boss gives BOSS_CLOSEUP_L_SK here.
            if (Battle2Info.enemyData.monsters != null)
            {
                if (Battle2Info.enemyData.monsters.Count > 0)
                {
                    if (Battle2Info.enemyData.monsters[0].bSkyMonster)
                    {
                        text += "_SK";
                    }
                }
            }
            text = this._adoptModel(text);
            Battle2Coordinator.V.m_camMan.PLAYCAMERA(text, delegate
            {
                this.m_bDone = true;
            }, bRight, 0f, 0f);
        }
        else
        {
            this.m_seq.SetTerminate(this.m_bDone);
        }
    }

    /// <summary>
    /// Swaps the ending of a clip name for its W variant when the first enemy's model name starts
    /// with mz. Other models get the name back unchanged. Only the first matching ending is
    /// replaced, tested as _C, then _L, then _SK: BOSS_CLOSEUP_C becomes BOSS_CLOSEUP_CW and
    /// BOSS_CLOSEUP_L_SK becomes BOSS_CLOSEUP_L_SKW. A name with none of these endings is returned
    /// as is.
    /// </summary>
    private string _adoptModel(string p)
    {
        string result = p;
        Battle2.MONSTERDATA monsterDATA = Battle2Info.enemyData.monsters[0];
        if (monsterDATA.model.StartsWith("mz"))
        {
            if (p.EndsWith("_C"))
            {
                result = p.Substring(0, p.Length - 2) + "_CW";
            }
            else if (p.EndsWith("_L"))
            {
                result = p.Substring(0, p.Length - 2) + "_LW";
            }
            else if (p.EndsWith("_SK"))
            {
                result = p.Substring(0, p.Length - 3) + "_SKW";
            }
        }
        return result;
    }

    /// <summary>
    /// Does nothing for units whose bPlayerOrEnemy is false. Otherwise it switches to the play
    /// camera at once, before any queued step runs. It then queues one of four rear steps, chosen
    /// by the character's bGetInTank flag and by whether its position mode is LEFT_ATTACKPOSITION.
    /// </summary>
    public void REAR_NON_COMMAND(Battle2AI.BattleUnit ud)
    {
        if (!ud.bPlayerOrEnemy)
        {
            return;
        }
        this.SaveCameraFunc("REAR_NON_COMMAND");
        this.RecordTarget(ud);
        Battle2Coordinator.V.m_camMan.Change_to_PlayCamera();
        if (ud.m_charaData.bGetInTank)
        {
            if (ud.positioMode == Battle2AI.PLAYERPOSITIONMODE.LEFT_ATTACKPOSITION)
            {
                this.m_seq.OrderW(new Action<float>(this.S_REAR_NON_COMMAND_TANK_L));
            }
            else
            {
                this.m_seq.OrderW(new Action<float>(this.S_REAR_NON_COMMAND_TANK_R));
            }
        }
        else if (ud.positioMode == Battle2AI.PLAYERPOSITIONMODE.LEFT_ATTACKPOSITION)
        {
            this.m_seq.OrderW(new Action<float>(this.S_REAR_NON_COMMAND_CHARA_L));
        }
        else
        {
            this.m_seq.OrderW(new Action<float>(this.S_REAR_NON_COMMAND_CHARA_R));
        }
    }

    private void S_REAR_NON_COMMAND_CHARA_L(float t)
    {
        if (t == 0f)
        {
            MLDebug.Action(delegate
            {
                this.DbgGUILog(base.GetType() + ".S_REAR_NON_COMMAND_CHARA_L");
            });
            this.m_bDone = false;
            Battle2Coordinator.V.m_camMan.PLAYCAMERA_LERP(0.2f, this.__getClipNameByEnemies("BATTLESTART_CHARA_L"), delegate
            {
                this.m_bDone = true;
            }, false, 0f, 0f);
        }
        else
        {
            this.m_seq.SetTerminate(this.m_bDone);
        }
    }

    /// <summary>
    /// Plays the same left clip as the _L step but with the right flag set, and the tank pair below
    /// works the same way. All four pass 0.2 as the first argument of PLAYCAMERA_LERP, where
    /// S_FOCUS passes focus_lerp_time.
    /// </summary>
    private void S_REAR_NON_COMMAND_CHARA_R(float t)
    {
        if (t == 0f)
        {
            MLDebug.Action(delegate
            {
                this.DbgGUILog(base.GetType() + ".S_REAR_NON_COMMAND_CHARA_R");
            });
            this.m_bDone = false;
            Battle2Coordinator.V.m_camMan.PLAYCAMERA_LERP(0.2f, this.__getClipNameByEnemies("BATTLESTART_CHARA_L"), delegate
            {
                this.m_bDone = true;
            }, true, 0f, 0f);
        }
        else
        {
            this.m_seq.SetTerminate(this.m_bDone);
        }
    }

    private void S_REAR_NON_COMMAND_TANK_L(float t)
    {
        if (t == 0f)
        {
            MLDebug.Action(delegate
            {
                this.DbgGUILog(base.GetType() + ".S_REAR_NON_COMMAND_TANK_L");
            });
            this.m_bDone = false;
            Battle2Coordinator.V.m_camMan.PLAYCAMERA_LERP(0.2f, this.__getClipNameByEnemies("BATTLESTART_TANK_L"), delegate
            {
                this.m_bDone = true;
            }, false, 0f, 0f);
        }
        else
        {
            this.m_seq.SetTerminate(this.m_bDone);
        }
    }

    private void S_REAR_NON_COMMAND_TANK_R(float t)
    {
        if (t == 0f)
        {
            MLDebug.Action(delegate
            {
                this.DbgGUILog(base.GetType() + ".S_REAR_NON_COMMAND_TANK_R");
            });
            this.m_bDone = false;
            Battle2Coordinator.V.m_camMan.PLAYCAMERA_LERP(0.2f, this.__getClipNameByEnemies("BATTLESTART_TANK_L"), delegate
            {
                this.m_bDone = true;
            }, true, 0f, 0f);
        }
        else
        {
            this.m_seq.SetTerminate(this.m_bDone);
        }
    }

    /// <summary>
    /// Aims the camera at the current unit. After a front player action, the replay flag routes it
    /// through the scene mask: the mask is shown, a wait of 0.06666667 is queued, S_FOCUS2 cuts
    /// straight to the clip, and W_SCN_MASK_DONE waits for the mask to finish. Otherwise S_FOCUS
    /// blends into the clip.
    /// </summary>
    public void FOCUS()
    {
        this.m_saveFocusUnit = this.curUnit;
        MLDebug.Action(delegate
        {
            Battle2DbgGUI.V.Log("FOCUS TO :" + this.curUnit.name);
        });
        this.SaveCameraFunc("FOCUS");
        this.RecordTarget(this.curUnit);
        if (this.m_ReplayFrontAttackCamera)
        {
            this.m_ReplayFrontAttackCamera = false;
            this.m_seq.OrderI(new Action<float>(this.I_SCN_MASK));
            this.m_seq.OrderWait(0.06666667f);
            this.m_seq.OrderW(new Action<float>(this.S_FOCUS2));
            this.m_seq.OrderW(new Action<float>(this.W_SCN_MASK_DONE));
        }
        else
        {
            this.m_seq.OrderW(new Action<float>(this.S_FOCUS));
        }
    }

    /// <summary>
    /// Gets the clip and side from __getClipNameForFocus. A monster unit with a touch collider goes
    /// through LEARPCAMERA_HEADOFCLIP with an offset taken from the collider. Every other unit, and
    /// a monster without a collider, gets PLAYCAMERA_LERP with zero offset. Both blend over
    /// focus_lerp_time.
    /// </summary>
    public void S_FOCUS(float t)
    {
        if (t == 0f)
        {
            MLDebug.Action(delegate
            {
                this.DbgGUILog(base.GetType() + ".S_FOCUS");
            });
            this.m_bDone = false;
            this.m_cam = Battle2Coordinator.V.m_camMan.Change_to_PlayCamera();
            string clipname;
            bool right;
            this.__getClipNameForFocus(this.curUnit, this.m_cam, out clipname, out right);
            float num = 0f;
            float num2 = 0f;
            if (this.curUnit != null && !this.curUnit.bPlayerOrEnemy && this.curUnit.m_monsterData != null && this.curUnit.m_monsterData.gobj_touch_collider != null)
            {
                if (!Battle2DbgSelScene.m_dbg_notUse_touchCollider_forCamera)
                {
                    Vector3 touchColliderPos = this.curUnit.m_monsterData.getTouchColliderPos();
                    num = touchColliderPos.x;
                    // The offset is the collider's x and its z minus 100, so a collider at (3, 0,
                    // 130) gives x 3 and z 30. With m_dbg_notUse_touchCollider_forCamera set, both
                    // stay 0 but the head-of-clip call is still used.
                    num2 = this.curUnit.m_monsterData.getTouchColliderPos().z - 100f;
                }
                Battle2Coordinator.V.m_camMan.LEARPCAMERA_HEADOFCLIP(this.setting.focus_lerp_time, clipname, delegate
                {
                    this.m_bDone = true;
                }, right, num, num2);
            }
            else
            {
                Battle2Coordinator.V.m_camMan.PLAYCAMERA_LERP(this.setting.focus_lerp_time, clipname, delegate
                {
                    this.m_bDone = true;
                }, right, num, num2);
            }
        }
        else
        {
            this.m_seq.SetTerminate(this.m_bDone);
        }
    }

    /// <summary>
    /// Cut-in version of S_FOCUS used behind the scene mask, where PLAYCAMERA starts the clip
    /// without a blend. It also repositions team members for the chosen side. Reserved monsters
    /// turn toward the camera when the unit is a monster, or toward the players otherwise, and only
    /// the monster case takes the collider offset.
    /// </summary>
    public void S_FOCUS2(float t)
    {
        if (t == 0f)
        {
            MLDebug.Action(delegate
            {
                this.DbgGUILog(base.GetType() + ".S_FOCUS2");
            });
            this.m_bDone = false;
            this.m_cam = Battle2Coordinator.V.m_camMan.Change_to_PlayCamera();
            string clipName;
            bool right;
            this.__getClipNameForFocus(this.curUnit, this.m_cam, out clipName, out right);
            float x = 0f;
            float z = 0f;
            if (!this.curUnit.bPlayerOrEnemy)
            {
                Battle2Info.UpdateCurrentTeamMemberPos(false, right);
                Battle2ControlMonster.setReservedMonstersLookAtCamera();
                if (!Battle2DbgSelScene.m_dbg_notUse_touchCollider_forCamera)
                {
                    Vector3 touchColliderPos = this.curUnit.m_monsterData.getTouchColliderPos();
                    x = touchColliderPos.x;
                    z = this.curUnit.m_monsterData.getTouchColliderPos().z - 100f;
                }
                Battle2Coordinator.V.m_camMan.PLAYCAMERA(clipName, delegate
                {
                    this.m_bDone = true;
                }, right, x, z);
            }
            else
            {
                Battle2Info.UpdateCurrentTeamMemberPos(false, right);
                Battle2ControlMonster.setReservedMonstersLookAtPlayers();
                Battle2Coordinator.V.m_camMan.PLAYCAMERA(clipName, delegate
                {
                    this.m_bDone = true;
                }, right, 0f, 0f);
            }
        }
        else
        {
            this.m_seq.SetTerminate(this.m_bDone);
        }
    }

    /// <summary>
    /// Queues three steps: start the front action clip, wait for any scene play to finish, then
    /// wait for the clip's completion flag.
    /// </summary>
    public void FRONT_ACTION_PLAYER()
    {
        this.SaveCameraFunc("FRONT_ACTION_PLAYER");
        this.RecordTarget(this.curUnit);
        this.m_seq.OrderI(new Action<float>(this.I_FRONT_ACTION_PLAYER));
        this.m_seq.OrderW(new Action<float>(this.W_SCN_MASK_DONE));
        this.m_seq.OrderW(new Action<float>(this.W_WAIT_FRONT_ACITON_PALYER_DONE));
    }

    private void I_FRONT_ACTION_PLAYER(float t)
    {
        if (t == 0f)
        {
            MLDebug.Action(delegate
            {
                this.DbgGUILog(base.GetType() + ".S_FRONT_ACTION_PLAYER");
            });
            this.m_bDone = false;
            this.m_cam = Battle2Coordinator.V.m_camMan.Change_to_PlayCamera();
            bool flag = Battle2Util.IsWantedBattle();
            bool flag2 = this.curUnit.m_charaData != null && this.curUnit.m_charaData.is_animal;
            Battle2AI.BattleUnit unit = this.curUnit;
            string text = null;
            // Tank takes precedence over the animal check, and animals and other characters get
            // separate front clips. A unit in RIGHT_ATTACKPOSITION gets the right flag both for
            // team repositioning and for the clip.
            if (unit.m_bGetInTank)
            {
                text = "BATTLECOM_TANK_L_FRONT";
            }
            else
            {
                text = ((!flag2) ? "BATTLECOM_CHARA_L_FRONT" : "BATTLECOM_ANIMAL_L_FRONT");
            }
            Battle2Info.UpdateCurrentTeamMemberPos(false, unit.positioMode == Battle2AI.PLAYERPOSITIONMODE.RIGHT_ATTACKPOSITION);
            Battle2ControlMonster.setReservedMonstersLookAtPlayers();
            Battle2Coordinator.V.m_camMan.PLAYCAMERA(text, delegate
            {
                this.m_bDone = true;
            }, unit.positioMode == Battle2AI.PLAYERPOSITIONMODE.RIGHT_ATTACKPOSITION, 0f, 0f);
            // Makes the next FOCUS or REAR_ACTION_PLAYER cover the cut away from this front shot
            // with the scene mask.
            this.m_ReplayFrontAttackCamera = true;
        }
    }

    private void W_WAIT_FRONT_ACITON_PALYER_DONE(float t)
    {
        this.m_seq.SetTerminate(this.m_bDone);
    }

    /// <summary>
    /// When a front action preceded it, shows the scene mask and waits before starting the rear
    /// clip. In both cases it then waits for the mask and then for the clip.
    /// </summary>
    public void REAR_ACTION_PLAYER()
    {
        this.SaveCameraFunc("REAR_ACTION_PLAYER");
        this.RecordTarget(this.curUnit);
        if (this.m_ReplayFrontAttackCamera)
        {
            this.m_ReplayFrontAttackCamera = false;
            this.m_seq.OrderI(new Action<float>(this.I_SCN_MASK));
            this.m_seq.OrderWait(0.06666667f);
        }
        this.m_seq.OrderI(new Action<float>(this.I_REAR_ACTION_PLAYER));
        this.m_seq.OrderW(new Action<float>(this.W_SCN_MASK_DONE));
        this.m_seq.OrderW(new Action<float>(this.W_REAR_ACTION_PLAYER_DONE));
    }

    private void I_REAR_ACTION_PLAYER(float t)
    {
        if (t == 0f)
        {
            MLDebug.Action(delegate
            {
                this.DbgGUILog(base.GetType() + ".S_REAR_ACTION_PLAYER");
            });
            this.m_bDone = false;
            this.m_cam = Battle2Coordinator.V.m_camMan.Change_to_PlayCamera();
            Battle2AI.BattleUnit unit = this.curUnit;
            bool flag = Battle2Util.AreMonstersOnGroundAndShortHeight();
            bool flag2 = Battle2Util.IsWantedBattle();
            string text;
            // The clip comes from three choices: tank or character, wanted battle or not (the
            // latter adds ZAKO), and short ground monsters (which add a trailing 2). A tank in a
            // non-wanted battle against short ground monsters gives BATTLECOM_ZAKO_TANK_L_REAR2.
            if (unit.m_bGetInTank)
            {
                if (flag2)
                {
                    text = ((!flag) ? "BATTLECOM_TANK_L_REAR" : "BATTLECOM_TANK_L_REAR2");
                }
                else
                {
                    text = ((!flag) ? "BATTLECOM_ZAKO_TANK_L_REAR" : "BATTLECOM_ZAKO_TANK_L_REAR2");
                }
            }
            else if (flag2)
            {
                text = ((!flag) ? "BATTLECOM_CHARA_L_REAR" : "BATTLECOM_CHARA_L_REAR2");
            }
            else
            {
                text = ((!flag) ? "BATTLECOM_ZAKO_CHARA_L_REAR" : "BATTLECOM_ZAKO_CHARA_L_REAR2");
            }
            Battle2Info.UpdateCurrentTeamMemberPos(false, unit.positioMode == Battle2AI.PLAYERPOSITIONMODE.RIGHT_ATTACKPOSITION);
            Battle2ControlMonster.setReservedMonstersLookAtPlayers();
            Battle2Coordinator.V.m_camMan.PLAYCAMERA(text, delegate
            {
                this.m_bDone = true;
            }, unit.positioMode == Battle2AI.PLAYERPOSITIONMODE.RIGHT_ATTACKPOSITION, 0f, 0f);
        }
    }

    private void W_REAR_ACTION_PLAYER_DONE(float t)
    {
        this.m_seq.SetTerminate(this.m_bDone);
    }

    /// <summary>
    /// Only shows the scene play and never calls SetTerminate. The W_SCN_MASK_DONE step queued
    /// later is what waits for it.
    /// </summary>
    private void I_SCN_MASK(float t)
    {
        if (t == 0f)
        {
            MLDebug.Action(delegate
            {
                this.DbgGUILog(base.GetType() + ".S_SCN_MASK");
            });
            Battle2Coordinator.V.m_uiMan.ShowScnPlay();
        }
    }

    /// <summary>
    /// Hides the scene play and ends as soon as it is no longer playing. If none was started, it
    /// hides and ends on its first call.
    /// </summary>
    private void W_SCN_MASK_DONE(float t)
    {
        if (!Battle2Coordinator.V.m_uiMan.IsPlayingScnPlay())
        {
            Battle2Coordinator.V.m_uiMan.HideScnPlay();
        }
        this.m_seq.SetTerminate(!Battle2Coordinator.V.m_uiMan.IsPlayingScnPlay());
    }

    public void ATTACK_MONSTER()
    {
        this.SaveCameraFunc("ATTACK_MONSTER");
        this.RecordTarget(this.curUnit);
        this.m_seq.OrderW(new Action<float>(this.S_ATTACK_MONSTER));
    }

    /// <summary>
    /// Always uses the left side. The clip comes from the unit's monster size data, and the camera
    /// is offset by the touch collider as in S_FOCUS. A player unit gets a null clip name from
    /// __getClipNameForMonsterAttack.
    /// </summary>
    private void S_ATTACK_MONSTER(float t)
    {
        if (t == 0f)
        {
            MLDebug.Action(delegate
            {
                this.DbgGUILog(base.GetType() + ".S_ATTACK_MONSTER");
            });
            this.m_bDone = false;
            this.m_cam = Battle2Coordinator.V.m_camMan.Change_to_PlayCamera();
            Battle2AI.BattleUnit ud = this.curUnit;
            bool right = false;
            Battle2Info.UpdateCurrentTeamMemberPos(false, right);
            Battle2ControlMonster.setReservedMonstersLookAtCamera();
            float x = 0f;
            float z = 0f;
            if (ud != null && ud.m_monsterData != null && ud.m_monsterData.gobj_touch_collider != null && !Battle2DbgSelScene.m_dbg_notUse_touchCollider_forCamera)
            {
                Vector3 touchColliderPos = ud.m_monsterData.getTouchColliderPos();
                x = touchColliderPos.x;
                z = ud.m_monsterData.getTouchColliderPos().z - 100f;
            }
            Battle2Info.UpdateCurrentTeamMemberPos(false, right);
            Battle2ControlMonster.setReservedMonstersLookAtCamera();
            string clipname = __getClipNameForMonsterAttack(ud);
            Battle2Coordinator.V.m_camMan.PLAYCAMERA(clipname, delegate
            {
                this.m_bDone = true;
            }, right, x, z);
        }
        else
        {
            this.m_seq.SetTerminate(this.m_bDone);
        }
    }

    public void CRITICAL_MONSTER(Battle2AI.BattleUnit ud)
    {
        this.SaveCameraFunc("CRITICAL_MONSTER");
        this.RecordTarget(ud);
        this.m_ciritalMonsterUnit = ud;
        this.m_seq.OrderW(new Action<float>(this.S_CRITICAL_MONSTER));
    }

    private void S_CRITICAL_MONSTER(float t)
    {
        if (t == 0f)
        {
            MLDebug.Action(delegate
            {
                this.DbgGUILog(base.GetType() + ".S_CRITICAL_MONSTER");
            });
            this.m_bDone = false;
            this.m_cam = Battle2Coordinator.V.m_camMan.Change_to_PlayCamera();
            string clipname = this.__getClipNameForMonsterAttack(this.m_ciritalMonsterUnit);
            bool right = false;
            float x = 0f;
            float z = 0f;
            if (this.m_ciritalMonsterUnit != null)
            {
                if (this.m_ciritalMonsterUnit.m_monsterData != null)
                {
                    if (this.m_ciritalMonsterUnit.m_monsterData.gobj_touch_collider != null)
                    {
                        if (!Battle2DbgSelScene.m_dbg_notUse_touchCollider_forCamera)
                        {
                            Vector3 touchColliderPos = this.m_ciritalMonsterUnit.m_monsterData.getTouchColliderPos();
                            x = touchColliderPos.x;
                            z = this.m_ciritalMonsterUnit.m_monsterData.getTouchColliderPos().z - 100f;
                        }
                    }
                }
            }
            // Blends to the head of the clip over focus_lerp_time, even when the unit has no
            // collider and the offset stays zero.
            Battle2Coordinator.V.m_camMan.LEARPCAMERA_HEADOFCLIP(this.setting.focus_lerp_time, clipname, delegate
            {
                this.m_bDone = true;
            }, right, x, z);
        }
        else
        {
            this.m_seq.SetTerminate(this.m_bDone);
        }
    }

    private float m_win_wait
    {
        get
        {
            return Battle2Util.Get_CameraScenarioSetting().win_time;
        }
    }

    public void WIN()
    {
        this.SaveCameraFunc("WIN");
        this.RecordTarget(null);
        this.m_seq.OrderW(new Action<float>(this.S_WIN));
    }

    /// <summary>
    /// The win camera call takes no completion callback, so this step is timed by win_time instead
    /// of m_bDone.
    /// </summary>
    private void S_WIN(float t)
    {
        if (t == 0f)
        {
            MLDebug.Action(delegate
            {
                this.DbgGUILog(base.GetType() + ".S_WIN");
            });
            Battle2Coordinator.V.m_camMan.WinCamera();
        }
        else
        {
            // Ends the step once the sequencer's t reaches win_time. The same holds for lose_time
            // in S_LOSE.
            this.m_seq.SetTerminate(t >= this.m_win_wait);
        }
    }

    private float m_lose_wait
    {
        get
        {
            return Battle2Util.Get_CameraScenarioSetting().lose_time;
        }
    }

    public void LOSE()
    {
        this.SaveCameraFunc("LOSE");
        this.RecordTarget(null);
        this.m_seq.OrderW(new Action<float>(this.S_LOSE));
    }

    private void S_LOSE(float t)
    {
        if (t == 0f)
        {
            MLDebug.Action(delegate
            {
                this.DbgGUILog(base.GetType() + ".S_LOSE");
            });
            Battle2Coordinator.V.m_camMan.LoseCamera();
        }
        else
        {
            this.m_seq.SetTerminate(t >= this.m_lose_wait);
        }
    }

    /// <summary>
    /// Returns false with a null clip only for a null unit. For a unit whose bPlayerOrEnemy is
    /// true, the side follows its position mode and the clip is the tank or character start clip
    /// adjusted by __getClipNameByEnemies. For a monster, the side stays left and the clip is the
    /// monster attack clip.
    /// </summary>
    private bool __getClipNameForFocus(Battle2AI.BattleUnit ud, Camera cam, out string clipname, out bool bRight)
    {
        clipname = null;
        bRight = false;
        if (ud == null)
        {
            return false;
        }
        if (ud.bPlayerOrEnemy)
        {
            Battle2.CHARADATA charaData = ud.m_charaData;
            bRight = (ud.positioMode == Battle2AI.PLAYERPOSITIONMODE.RIGHT_ATTACKPOSITION);
            clipname = ((!charaData.bGetInTank) ? this.__getClipNameByEnemies("BATTLESTART_CHARA_L") : this.__getClipNameByEnemies("BATTLESTART_TANK_L"));
        }
        else
        {
            clipname = this.__getClipNameForMonsterAttack(ud);
        }
        return true;
    }

    private string __getClipNameForMonsterAttack(Battle2AI.BattleUnit ud)
    {
        if (ud == null || ud.bPlayerOrEnemy)
        {
            return null;
        }
        string sizePlace = ud.m_monsterData.sizePlace;
        // The first letter of the size code picks the clip, with GR and UN codes sharing ground
        // clips and SK codes using their own. Codes starting with h go to the helpers below, which
        // can take a camera name from animation data.
        switch (sizePlace)
        {
            case "sGR":
            case "sUN":
                return "ATTACK_EN_SGR_02";
            case "mGR":
            case "mUN":
                return "ATTACK_EN_MGR_02";
            case "lGR":
            case "lUN":
                return "ATTACK_EN_LGR_02";
            case "hGR":
            case "hUN":
                return this.___getClipNameForHGR(ud);
            case "sSK":
                return "ATTACK_EN_SSK_02";
            case "mSK":
                return "ATTACK_EN_MSK_02";
            case "lSK":
                return "ATTACK_EN_LSK_02";
            case "hSK":
                return this.___getClipNameForHSK(ud);
        }
        // Any other size code, including a null one, falls back to the same enemy close-up choice
        // as S_CLOSEUP_ALL_ENEMIES, where the ground flag overrides the air flag.
        string result = "EN_CLOSEUP_C";
        if (Battle2Info.enemyData.encount_pattern_all_in_air)
        {
            result = "EN_CLOSEUP_C_SK";
        }
        if (Battle2Info.enemyData.encount_pattern_all_on_ground)
        {
            result = "EN_CLOSEUP_C_GR";
        }
        return result;
    }

    /// <summary>
    /// Starts from ATTACK_EN_HGR_02, or ATTACK_EN_HGR_10 for the two listed models. It replaces
    /// that with the camera named in the first detail of the monster's motion animation data if
    /// that name is usable.
    /// </summary>
    private string ___getClipNameForHGR(Battle2AI.BattleUnit ud)
    {
        string result = "ATTACK_EN_HGR_02";
        if (ud.m_monsterData == null)
        {
            return result;
        }
        string model = ud.m_monsterData.model;
        if (model == "bs0029" || model == "bs2507")
        {
            result = "ATTACK_EN_HGR_10";
        }
        if (ud.m_monsterData.battle_action_param == null)
        {
            return result;
        }
        Battle2DB.BattleActionData battle_action_param = ud.m_monsterData.battle_action_param;
        MonsterAnimationData animationData = MonsterModelAPI.GetAnimationData(battle_action_param.motion_name);
        if (animationData == null || animationData.deteils == null || animationData.deteils.Count == 0)
        {
            return result;
        }
        string text = animationData.deteils[0].useCamera;
        // The length test runs on the untrimmed text, so a name needs at least 5 characters
        // counting spaces. It is then trimmed and accepted only if CT_Util.RUNTIME_GET_ANIMATION
        // finds an animation for it; otherwise the default stays.
        if (string.IsNullOrEmpty(text) || text.Length < 5)
        {
            return result;
        }
        text = text.Trim();
        if (CT_Util.RUNTIME_GET_ANIMATION(text) != null)
        {
            return text;
        }
        return result;
    }

    /// <summary>
    /// Same lookup as the ground helper, with ATTACK_EN_HSK_02 as default and no per-model case.
    /// Missing monster data or action parameters return the default at once.
    /// </summary>
    private string ___getClipNameForHSK(Battle2AI.BattleUnit ud)
    {
        string result = "ATTACK_EN_HSK_02";
        if (ud.m_monsterData == null || ud.m_monsterData.battle_action_param == null)
        {
            return result;
        }
        string model = ud.m_monsterData.model;
        Battle2DB.BattleActionData battle_action_param = ud.m_monsterData.battle_action_param;
        string motion_name = battle_action_param.motion_name;
        MonsterAnimationData animationData = MonsterModelAPI.GetAnimationData(motion_name);
        if (animationData == null || animationData.deteils == null || animationData.deteils.Count == 0)
        {
            return result;
        }
        string text = animationData.deteils[0].useCamera;
        if (string.IsNullOrEmpty(text) || text.Length < 5)
        {
            return result;
        }
        text = text.Trim();
        if (CT_Util.RUNTIME_GET_ANIMATION(text) != null)
        {
            return text;
        }
        return result;
    }

    private void DbgGUILog(string s)
    {
    }

    /// <summary>
    /// Adjusts the two start clip names for the battle type and enemy layout and returns any other
    /// name unchanged. Wanted battles keep the base name, others insert ZAKO, and short ground
    /// monsters add a trailing 2. For example, BATTLESTART_CHARA_L in a non-wanted battle with
    /// short ground monsters becomes BATTLESTART_ZAKO_CHARA_L2.
    /// </summary>
    private string __getClipNameByEnemies(string refer)
    {
        bool flag = Battle2Util.IsWantedBattle();
        bool flag2 = Battle2Util.AreMonstersOnGroundAndShortHeight();
        if (refer == "BATTLESTART_TANK_L")
        {
            if (flag)
            {
                return (!flag2) ? refer : "BATTLESTART_TANK_L2";
            }
            return (!flag2) ? "BATTLESTART_ZAKO_TANK_L" : "BATTLESTART_ZAKO_TANK_L2";
        }
        else
        {
            if (!(refer == "BATTLESTART_CHARA_L"))
            {
                return refer;
            }
            if (flag)
            {
                return (!flag2) ? refer : "BATTLESTART_CHARA_L2";
            }
            return (!flag2) ? "BATTLESTART_ZAKO_CHARA_L" : "BATTLESTART_ZAKO_CHARA_L2";
        }
    }
}
