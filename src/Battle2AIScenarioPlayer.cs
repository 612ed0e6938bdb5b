/*
 * Replays one turn that the AI fight engine has already resolved, turning it into animation,
 * camera work, damage numbers and messages. START_ACTION stores a parsed engine log and jumps a
 * state machine, driven from Update, to a branch chosen by whether the acting unit is on the
 * player side or the enemy side. Each branch counts its action sets in the log, then walks them by
 * index. For each set it picks a command or motion mode, has Battle2SequencePlay play it, and then
 * hands the set's damage entries to LOGACTION_DEFAULT for per-entry effects. The states share the
 * current action set, its grouped damage entries, the set index, an elapsed-time counter and
 * reaction flags. IS_DONE turns true once the machine is back in _init with nothing pending.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Battle2;
using Battle2AI;
using PARM_DAMAGE = Battle2AI.EngineLogParser.DamageParam;

/// <summary>
/// Works as a MonoBehaviour: Start builds the state machine and Update advances it each frame, so
/// the component must be active for a turn to play.
/// </summary>
public class Battle2AIScenarioPlayer : MonoBehaviour
{
    /// <summary>
    /// Each of these properties reads the coordinator's singleton on every access and caches
    /// nothing, so it always returns whatever the coordinator holds at that moment.
    /// </summary>
    Battle2StageManager m_stageMan { get { return Battle2Coordinator.V.m_stageMan; } }
    Battle2CameraManager m_camMan { get { return Battle2Coordinator.V.m_camMan; } }
    Battle2TeamManager m_teamMan { get { return Battle2Coordinator.V.m_teamMan; } }
    Battle2EnemyManager m_enemyMan { get { return Battle2Coordinator.V.m_enemyMan; } }
    Battle2UIManager m_uiMan { get { return Battle2Coordinator.V.m_uiMan; } }
    Battle2LoadInstantStage m_ldInsStg { get { return Battle2Coordinator.V.m_ldInsStg; } }
    Battle2ABLoadMonsters m_abloadMons { get { return Battle2Coordinator.V.m_abloadMons; } }
    Battle2AIRoundControl m_roundcntl { get { return Battle2Coordinator.V.m_roundcntl;  } }
    Battle2InstantMonsters m_instmonst { get { return Battle2Coordinator.V.m_instmonst; } }
    Battle2SequencePlay m_seqPlay { get { return Battle2Coordinator.V.m_seqPlay; } }

    /// <summary>
    /// XOR key for the stored action-set count; the count is kept only in masked form in the field
    /// below.
    /// </summary>
    const int NUM_OF_ACTIONSETS_KEY = -1006653119;
    int m_num_of_actionsets_masked;
    /// <summary>
    /// Setting stores KEY ^ value and getting returns KEY ^ stored, so setting 3 reads back 3. The
    /// field starts at 0, so until the first assignment a read returns the key itself, not 0.
    /// </summary>
    int num_of_actionsets { get { return NUM_OF_ACTIONSETS_KEY ^ m_num_of_actionsets_masked; } set { m_num_of_actionsets_masked = NUM_OF_ACTIONSETS_KEY ^ value; } }

    public EngineLogParser m_snr { get; private set; }
    /// <summary>
    /// Alias for num_of_actionsets; both names read and write the same masked field.
    /// </summary>
    int m_num_of_actionsets { get { return num_of_actionsets; } set { num_of_actionsets = value; } }
    /// <summary>
    /// Index of the action set being played, counted within one kind (player or monster). It is
    /// reset to 0 when a turn starts and raised only in the CHECK states.
    /// </summary>
    int m_curIndex_of_actionset;
    /// <summary>
    /// Damage entries for the current action set, grouped into lists. They are fetched from the log
    /// position just after the set's own entry, and LOGACTION_DEFAULT, both FindLog_InEngineLog
    /// overloads and GetInfo_FromEngineLog all read them.
    /// </summary>
    public List<List<PARM_DAMAGE>> m_snr_actionList { get; private set; }
    /// <summary>
    /// Assigned by each action state as it starts; the shown code only writes it.
    /// </summary>
    Battle2ST.ActionType.MOTIONMODE m_actionTypeMode;
    private EngineLogParser.PlayerActionSet m_snr_player_actionset;
    private EngineLogParser.MonsterActionSet m_snr_monster_actionset;

    /// <summary>
    /// Both are filled from the acting monster's data at the start of each monster action set.
    /// </summary>
    public Battle2DB.BattleActionData m_action_param;
    public NR_parts_mst_battle_action m_action_detail;

    /// <summary>
    /// The attack states set this to a lambda that raises their reaction flag, and the timeouts in
    /// those states also raise the flag. Because it is public, another component can call it. _init
    /// clears it.
    /// </summary>
    public Action m_reactionFunc;

    BattleUnit m_curUnit { get { return m_roundcntl.m_curUnit; } }
    /// <summary>
    /// Created in Start; Update, START_ACTION and IS_DONE all call into it, so it must exist before
    /// any of them runs.
    /// </summary>
    SimpleStateMachineNonWait m_sm = null;
    AIFightEngine.LOG_LIST m_group_at;
    /// <summary>
    /// The command the player entered, saved at turn start because each action set overwrites
    /// Battle2Info.inputcmd.command. The last set can restore a saved ITEM or SKILL from here.
    /// </summary>
    Battle2.COMMANDTYPE m_saveCommand; // player‚ÌŸ‚Ìó•t
    /// <summary>
    /// Shared timeout counter. The player attack state gives up waiting after 5 seconds, and the
    /// player check and monster start states after 10. Each state resets it on entry.
    /// </summary>
    float m_elapsed = 0;
    bool m_bPlayer_start_reaction = false;
    /// <summary>
    /// Chosen at random for each player attack. It selects the front or back attack sequence and,
    /// when true, moves the camera to the enemy once the reaction starts.
    /// </summary>
    bool m_bFront = false;
    bool m_bMonster_start_reaction = false;
    /// <summary>
    /// Like the manager properties, this re-reads the setting on every access.
    /// </summary>
    Battle2CameraScenarioSetting setting { get { return Battle2Util.Get_CameraScenarioSetting(); } }

    //================================================================================
    // ƒƒCƒ“ƒNƒ‰ƒX
    //================================================================================
    void Start()
    {
        m_sm = new SimpleStateMachineNonWait();
        // _init is the idle state; START_ACTION leaves it and every END state returns to it.
        m_sm.Goto(_init);
    }

    void Update()
    {
        m_sm.Update();
    }

    /// <summary>
    /// Entry point for one unit's turn. It stores the log and switches to S_STARTACTION at once,
    /// whatever state is current.
    /// </summary>
    public void START_ACTION(EngineLogParser snr)
    {
        if (!m_sm.CheckState(_init))
        {
        }
        this.m_snr = snr;
        m_sm.GotoNow(S_STARTACTION);
    }

    public bool IS_DONE()
    {
        // True only when the machine sits in _init and has no queued next state, so a caller
        // polling right after START_ACTION sees false.
        return m_sm.HasNextFunc() == false && m_sm.CheckState(_init);
    }

    //================================================================================
    void _init(bool bFirst)
    {
        if (bFirst)
        {
            // Dropping the callback means a lambda left from an earlier turn can no longer raise a
            // reaction flag after the turn ends.
            m_reactionFunc = null;
        }
    }

    void S_STARTACTION(bool bFirst)
    {
        if (bFirst)
        {
            // Cleared at the start of every turn; in the shown code only S_PLAYERACTION_SKILL sets
            // it again.
            Battle2Info.bPlayerMultiAttack = false;
            // bPlayerOrEnemy is true for player-side units, which take the player branch; enemy
            // units take the monster branch.
            if (m_curUnit.bPlayerOrEnemy)
            {
                m_sm.GotoNow(S_PLAYERACTION);
            }
            else
            {
                m_sm.GotoNow(S_MONSTERACTION);
            }
        }
    }


    //================================================================================
    // ƒvƒŒƒCƒ„[s“®
    //================================================================================
    void S_PLAYERACTION(bool bFirst)
    {
        if(bFirst)
        {
            // Saved before S_PLAYERACTIONSET_START overwrites the shared input command for each
            // set.
            m_saveCommand = Battle2Info.inputcmd.command;

            num_of_actionsets = 0;
            // The count is the number of PLAYER_ACTIONSET entries in the log; a log with three
            // such entries gives three sets, indexed 0 to 2.
            m_snr.m_list.ForEach(i => { if (i.api == EngineLogParser.ApiType.PLAYER_ACTIONSET) { num_of_actionsets++; } });
            m_curIndex_of_actionset = 0;
            m_sm.GotoNow(S_PLAYERACTIONSET_START);
        }
    }

    // 1ƒZƒbƒgB
    void S_PLAYERACTIONSET_START(bool bFirst)
    {
        if (bFirst)
        {
            // A missing set ends the player turn at once instead of trying to play it.
            m_snr_player_actionset = m_snr.Get_PARM_PLAYER_ACTIONSET(m_curIndex_of_actionset);
            if(m_snr_player_actionset == null)
            {
                m_sm.GotoNow(S_PLAYERACTIONSET_END);
                return;
            }

            // The damage entries for a set start at the log position after the set entry, hence
            // pdata.index + 1.
            m_snr_actionList = m_snr.Get_PARM_DAMAGE_multilist(m_snr_player_actionset.pdata.index + 1);

            // Runs only through MLDebug and dumps the set and every damage entry; it does not
            // change any state.
            MLDebug.Action(()=>
            {
                m_snr_player_actionset.DumpLog();
                if(m_snr_actionList != null)
                {
                    foreach (List<PARM_DAMAGE> l in m_snr_actionList)
                    {
                        foreach (PARM_DAMAGE dp in l)
                        {
                            dp.DumpLog();
                        }
                    }
                }
                return;
            });

            // ‰®ŽºƒƒbƒZ[ƒW
            m_seqPlay.PLAY_DEBUGMSG(GetInfo_FromEngineLog());
            // ƒeƒXƒg—p‚ÉSKILL‚Ü‚½‚ÍITEM‚Ì“oêî‚ÅUŒ‚‚ð‘I‚ÔB
            Battle2Info.inputcmd.command = Battle2.COMMANDTYPE.NONE;
            // On the last set a saved ITEM or SKILL takes priority over the animal rules. With
            // three sets and a saved SKILL, an animal unit uses the animal rules on sets 0 and 1
            // and the skill on set 2. A non-animal unit with a log present reaches the final else
            // on earlier sets and gets the saved command there too.
            if (m_curIndex_of_actionset + 1 == num_of_actionsets && (m_saveCommand == Battle2.COMMANDTYPE.ITEM || m_saveCommand == Battle2.COMMANDTYPE.SKILL))
            {
                Battle2Info.inputcmd.command = m_saveCommand;
            }
            else if (m_curUnit != null && m_curUnit.m_charaData != null && m_curUnit.m_charaData.is_animal)
            {
                // „•¨
                if(m_snr_player_actionset.IsLogParam(AIFightEngine.LP.ATTACK))
                {
                    // ATTACK is only the starting value; the entry lookups below can replace it.
                    Battle2Info.inputcmd.command = Battle2.COMMANDTYPE.ATTACK;
                }
                if(m_snr_player_actionset.IsLogParam(AIFightEngine.LP.COMBAT))
                {
                    // The COMBAT entry's p1 is stored one higher as the animal action id, so p1 =
                    // 0 becomes id 1.
                    Battle2.AnimalInput.m_action_id = m_snr_player_actionset.log.p1 + 1;
                }

                // Checks this unit's entries in a fixed order and the first match wins, overriding
                // ATTACK. The order is EXCLUSION (which clears the command to NONE), GUARD,
                // ESCAPE, DIG, PEE, PLAYFUL, BARK.
                if (null != FindLog_InEngineLog(AIFightEngine.LP.EXCLUSION, m_curUnit))
                {
                    Battle2Info.inputcmd.command = Battle2.COMMANDTYPE.NONE;
                }
                else if (null != FindLog_InEngineLog(AIFightEngine.LP.GUARD, m_curUnit))
                {
                    Battle2Info.inputcmd.command = Battle2.COMMANDTYPE.GUARD;
                }
                else if (null != FindLog_InEngineLog(AIFightEngine.LP.ESCAPE, m_curUnit))
                {
                    Battle2Info.inputcmd.command = Battle2.COMMANDTYPE.RUN;
                }
                else if (null != FindLog_InEngineLog(AIFightEngine.LP.DIG, m_curUnit))
                {
                    Battle2Info.inputcmd.command = Battle2.COMMANDTYPE.DIG;
                }
                else if (null != FindLog_InEngineLog(AIFightEngine.LP.PEE, m_curUnit))
                {
                    Battle2Info.inputcmd.command = Battle2.COMMANDTYPE.PISS;
                }
                else if (null != FindLog_InEngineLog(AIFightEngine.LP.PLAYFUL, m_curUnit))
                {
                    Battle2Info.inputcmd.command = Battle2.COMMANDTYPE.PLAY;
                }
                else if (null != FindLog_InEngineLog(AIFightEngine.LP.BARK, m_curUnit))
                {
                    Battle2Info.inputcmd.command = Battle2.COMMANDTYPE.BARK;
                }
            }
            else if (m_saveCommand == Battle2.COMMANDTYPE.AUTO || m_snr_player_actionset.log == null)
            {
                // Used for AUTO input or when the set has no log. Later checks overwrite earlier
                // ones, so if the unit has both an ESCAPE and a GUARD entry, the command ends as
                // GUARD.
                if (m_snr_player_actionset.IsLogParam(AIFightEngine.LP.ATTACK))
                {
                    Battle2Info.inputcmd.command = Battle2.COMMANDTYPE.ATTACK;
                }
                var regist_kill = FindLog_InEngineLog(AIFightEngine.LP.ESCAPE, m_curUnit);
                if (null != regist_kill)
                {
                    Battle2Info.inputcmd.command = Battle2.COMMANDTYPE.RUN;
                }

                var rand_guard = FindLog_InEngineLog(AIFightEngine.LP.GUARD, m_curUnit);
                if (null != rand_guard)
                {
                    Battle2Info.inputcmd.command = Battle2.COMMANDTYPE.GUARD;
                }
            }
            else
            {
                // SaveCommand ŽÀsB
                Battle2Info.inputcmd.command = m_saveCommand;
            }

            // Moves to the state for the chosen command. PLAY and BARK both use the attack state.
            // Any command not listed here, including NONE, falls through to the default playback
            // below.
            switch (Battle2Info.inputcmd.command)
            {
                case Battle2.COMMANDTYPE.ATTACK:
                    m_sm.GotoNow(S_PLAYERACTION_ATTACK);
                    return;
                case Battle2.COMMANDTYPE.RUN:
                    m_sm.GotoNow(S_PLAYERACTION_RUN);
                    return;
                case Battle2.COMMANDTYPE.GUARD:
                    m_sm.GotoNow(S_PLAYERACTION_GUARD);
                    return;
                case Battle2.COMMANDTYPE.SKILL:
                    m_sm.GotoNow(S_PLAYERACTION_SKILL);
                    return;
                case Battle2.COMMANDTYPE.ITEM:
                    m_sm.GotoNow(S_PLAYERACTION_ITEM);
                    return;
                case Battle2.COMMANDTYPE.DIG:
                    m_sm.Goto(S_PLAYERACTION_ANIMAL_DIG);
                    return;
                case Battle2.COMMANDTYPE.PLAY:
                    m_sm.Goto(S_PLAYERACTION_ATTACK);
                    return;
                case Battle2.COMMANDTYPE.PISS:
                    m_sm.Goto(S_PLAYERACTION_ANIMAL_PISS);
                    return;
                case Battle2.COMMANDTYPE.BARK:
                    m_sm.Goto(S_PLAYERACTION_ATTACK);
                    return;
            }

            // Default
            LOGACTION_DEFAULT();
            // With no command-specific animation, the default path plays only the per-entry
            // effects, waits on the sequence player, and then moves to the set check.
            m_seqPlay.PLAY_2DPLAY_WAIT(); // LOGACTION_DEFAULT‚Å0”­‚Å—™‚«‚½ê‡‚Ì‘Î‰ž
            m_sm.GotoNow(S_PLAYERACTIONSET_CHECK);
        }
    }

    /// <summary>
    /// Plays every non-animation effect of the current set. For each group it plays a cover first,
    /// then the damage numbers, then runs each entry through every handler in a fixed order. Each
    /// handler tests its own log parameter, so most do nothing for a given entry. Every action
    /// state calls this once its main animation is done.
    /// </summary>
    void LOGACTION_DEFAULT()
    {
        if (m_snr_actionList != null)
        {
            foreach (List<PARM_DAMAGE> l in m_snr_actionList)
            {
                _PLAYER_COVER_IFNEED(l);
                _ACTION_DAMAGE_NUM(l);
                foreach (PARM_DAMAGE dp in l)
                {
                    var ud = Battle2Util.GetUnitData(dp.unit_index);
                    _PLAYER_ABNORMAL_IFNEED(ud, dp);
                    _PLAYER_RECOVER_IFNEED(dp);
                    _PLAYER_WEAPONSEL_IFNEED(ud, dp);

                    _MONSTER_ESCAPE_IFNEED(dp);
                    _MONSTER_INCREASE_IN_PLAYERACTION(dp);

                    _ANIMAL_BARK_PLAY_MISS_MESSAGE_IFNEED(dp);

                    _DISPMSG_IFNEED(dp);
                    _PASSIVESKILL_MSG_SFX_SE_IFNEED(dp);
                }
            }
        }
    }

    // •s’è’l
    bool _PLAYER_ABNORMAL_IFNEED(BattleUnit ud, PARM_DAMAGE dp)
    {
        // Called for every entry without any test; the entry's abnormal state and phase go
        // straight to the sequence player.
        m_seqPlay.PLAY_PLAYER_ABNORMAL(ud, dp.abnr_state, dp.abnr_phase);
        return true;
    }

    // ¢À“V“Œ—ò
    bool _PLAYER_COVER_IFNEED(List<PARM_DAMAGE> l)
    {
        // Only the first COVER entry in a group is used, and only when its unit is on the player
        // side.
        var dp = l.Find(i => i.IsLogParam(AIFightEngine.LP.COVER));
        if (dp != null)
        {
            var ud = Battle2Util.GetUnitData(dp.unit_index);
            if (dp.GetUnitFromLog().bPlayerOrEnemy == true)
            {
                m_seqPlay.PLAY_PLAYER_COVER(ud, dp);
                return true;
            }
        }
        return false;
    }

    // ‰ñ•œ
    bool _PLAYER_RECOVER_IFNEED(PARM_DAMAGE dp)
    {
        bool bPlay = false;

        // At most one of these plays. The checks run in order RECOVERY, then ABNORMAL with p2 of
        // -1, then RESURECT, and the first match is used.
        if (dp.IsLogParam(AIFightEngine.LP.RECOVERY))
        {
            m_seqPlay.PLAY_PLAYER_RECOVER(dp);
            bPlay = true;
        }
        else if (dp.IsLogParam(AIFightEngine.LP.ABNORMAL) && dp.log.p2 == -1)
        {
            m_seqPlay.PLAY_PLAYER_RECOVER_FROM_ABNORMAL(dp);
            bPlay = true;
        }
        else if (dp.IsLogParam(AIFightEngine.LP.RESURECT))
        {
            m_seqPlay.PLAY_PLAYER_RESURECT(dp);
            bPlay = true;
        }
        return bPlay;
    }

    // U–à•ÏX
    bool _PLAYER_WEAPONSEL_IFNEED(BattleUnit ud, PARM_DAMAGE dp)
    {
        if (dp.IsLogParam(AIFightEngine.LP.WEAPONSEL))
        {
            // The entry's p1 is a selection value that GetSelectWeapon turns into a weapon id. The
            // id is written to the tank or the character field depending on whether the unit is in
            // a tank.
            int weapon_sel = dp.log.p1;
            var wpid = Battle2.AIFightQuery.GetSelectWeapon(ud, weapon_sel);
            if (ud.m_bGetInTank)
            {
                Battle2Info.inputcmd.user_tank_weapon_id = wpid;
            }
            else
            {
                Battle2Info.inputcmd.user_character_weapon_id = wpid;
            }
            m_seqPlay.PLAY_PLAYER_WEAPON_CHANGE(ud);
            return true;
        }
        return false;
    }

    // ŒŽ¿“Ë
    bool _MONSTER_ESCAPE_IFNEED(PARM_DAMAGE dp)
    {
        // “G‚Ì¶–½ŒŽ‚ð“¯‚¶UŒ‚‚ÅŒ¸‚ç‚·UŽž‚É“G‚Ì¶–½ŒŽ‚¾‚¯À’E‚³‚¹‚éB
        if (!m_curUnit.bPlayerOrEnemy)
        {
            // Only runs during a player-side turn; a monster's own escape is played through
            // _run_action instead.
            return false;
        }

        if (dp.IsLogParam(AIFightEngine.LP.ESCAPE))
        {
            var monster = dp.GetUnitFromLog();
            // Only enemy-side units get the run animation here, so an ESCAPE entry for a player
            // unit is ignored.
            if(monster != null && monster.bPlayerOrEnemy == false)
            {
                m_seqPlay.PLAY_ENEMY_RUN(monster);
                return true;
            }
        }
        return false;
    }

    // ”½Œ‹r“‹rüŠÛI—ŸŒ©‚ß‚¯‚Ó@
    bool _MONSTER_INCREASE_IN_PLAYERACTION(PARM_DAMAGE dp)
    {
        if (!m_curUnit.bPlayerOrEnemy)
        {
            return false;
        }

        // INCREASE entries during a player turn play an enemy being added, using the unit and log
        // that the entry refers to.
        if (dp.IsLogParam(AIFightEngine.LP.INCREASE))
        {
            m_seqPlay.PLAY_ENEMY_ADD(dp.GetUnitFromLog(), dp.log);
            return true;
        }
        return false;
    }

    bool _DISPMSG_IFNEED(PARM_DAMAGE dp)
    {
        if (dp.IsLogParam(AIFightEngine.LP.MESSAGE))
        {
            // The message text is carried in the entry's s1 string.
            string msg = dp.log.s1;
            m_seqPlay.PLAY_DISPLAYMSG(msg);
            return true;
        }
        return false;
    }

    bool _ANIMAL_BARK_PLAY_MISS_MESSAGE_IFNEED(PARM_DAMAGE dp)
    {
        bool b = dp.IsLogParam(AIFightEngine.LP.BARK) || dp.IsLogParam(AIFightEngine.LP.PLAYFUL);
        // A BARK or PLAYFUL entry with p1 of 0 plays the configured wait and then the shared
        // animal failure text, if it has one. It returns true even when no text is shown.
        if (b && dp.log.p1 == 0) // Ž¸”s
        {
            m_seqPlay.WAIT(Battle2Util.Get_WaitSetting().time_ANIMAL_BARK_MISS_MESSAGE_IFNEED);
            var s = Battle2.AnimalInput.m_desctiption_fail;
            if (string.IsNullOrEmpty(s) == false)
            {
                m_seqPlay.PLAY_DISPLAYMSG(s);
            }
            return true;
        }
        return false;
    }

    bool _PLAY_NUMICONS(PARM_DAMAGE dp)
    {
        // Plays numbers only for damage-type entries. The player or enemy variant is chosen by the
        // target's side, and a missing unit is skipped but still counts as handled.
        if (dp.IsLogDamageAll())
        {
            BattleUnit ud = Battle2Util.GetUnitData(dp.unit_index);
            if(ud == null) return true;

            if (ud.bPlayerOrEnemy)
            {
                m_seqPlay.PLAY_PLAYER_DAMAGE_NUMICONS2(ud, dp);   // Œ¸
            }
            else
            {
                m_seqPlay.PLAY_ENEMY_DAMAGE_NUMICONS2(ud, dp); // •‰H, “G“¯Žm‚ÌˆÚ“®
            }
            return true;
        }
        return false;
    }

    // Å‘å1O’ñ
    // ‹ZŠÃ—eA’×M‘@•ÏACT2‰ñ•œ
    bool _PASSIVESKILL_MSG_SFX_SE_IFNEED(PARM_DAMAGE dp)
    {
        // Handles only SKILL entries; the skill id comes from s1. Unknown skills, and skills whose
        // timing_1 is not 1, are skipped without any message or effect.
        if ( !dp.IsLogParam(AIFightEngine.LP.SKILL)) { return false; }

        var unit = dp.GetUnitFromLog();
        string skill_id = dp.log.s1;
        var skill = Global.param.master.GetMstSkillDetailData(skill_id, false);
        if (skill == null) { return false; }
        if (skill.timing_1 != 1) { return false; } // Œ‹‰Ê‚ª1‚Å‚È‚¯‚ê‚Îƒers“®‘’Tƒ‰ƒC[—p‚Æ‚µ‚Äˆµ‚í‚È‚¢

        string name = unit.name;
        // Null unless the unit is in a tank. The tank data is read only in that case.
        string tankname = unit.m_bGetInTank == false ? null : unit.m_charaData.tankData.name;

        switch (skill_id)
        {
            case "regist_kill": // ‘@•ÏŒ©——‚ê
                if (unit.m_bGetInTank) name = tankname;
                break;
            case "occur_avoidance": // ‘×M‘@•Ï
                name = tankname;
                break;
            case "occur_critical":   // ŒÂŒÝ
                if (unit.m_bGetInTank) name = tankname;
                break;
            case "recover_fire_roundend_maxvalue ": // ACT2‰ñ•œ
                name = tankname;
                break;
        }

        // p1 of 1 selects the success text; any other value selects the failure text.
        string message = dp.log.p1 == 1 ? skill.use_description : skill.fail_description;

        if (string.IsNullOrEmpty(message) == false)
        {
            // Any [name] placeholder is replaced. If the name or unit is null the whole message
            // becomes null, so no half-filled text is shown.
            if (message.Contains("[name]")) message = name == null || unit == null ? null : message.Replace("[name]", name);
            if (message?.Contains("[target]") == true)
            {
                BattleUnit target = null;
                // A target is taken from the input command only when the skill's target_1 is 1.
                // Otherwise target stays null, and a message containing [target] is dropped.
                if (skill.target_1 == 1) target = Battle2Info.inputcmd.Get_TargetUnit();

                message = target == null ? null : message.Replace("[target]", target.name);
            }

            if (message != null)
            {
                m_seqPlay.PLAY_DISPMSG_NOWAIT(message); // OŒÂ‚Ü‚Å‹Z‚ÌŽg—p•’Ê‚ÌUŒ‚ƒƒbƒZ[ƒW
            }
        }
        // The passive-skill effect plays even when the message was empty or dropped.
        m_seqPlay.PLAY_PASSIVE_SKILLEFFCT(unit, skill_id);

        return true;
    }

    //El
    bool _TURNEND_IFNEED(PARM_DAMAGE dp)
    {
        // Only TURNEND entries count; for them the configured turn-end wait is queued and true is
        // returned.
        if (!dp.IsLogParam(AIFightEngine.LP.TURNEND))
        {
            return false;
        }
        m_seqPlay.WAIT(Battle2Util.Get_WaitSetting().time_TURNEND);
        return true;
    }

    // UŒ‚
    void S_PLAYERACTION_ATTACK(bool bFirst)
    {
        // Without a current unit there is nothing to animate, so playback moves straight to the
        // set check.
        if (m_curUnit == null)
        {
            m_sm.Goto(S_PLAYERACTIONSET_CHECK);
            return;
        }

        if (bFirst)
        {
            m_actionTypeMode = Battle2ST.ActionType.MOTIONMODE.ATTACK;
            m_bPlayer_start_reaction = false;
            // The reaction lambda raises the flag that the polling branch below waits for before
            // showing damage.
            m_reactionFunc = () =>
            {
                m_bPlayer_start_reaction = true;
            };

            m_curUnit.actionset = m_snr_player_actionset;
            m_elapsed = 0;

            // cameraFrontRate works as a threshold against RandomUtil.Mod(100), so a higher rate
            // picks the front sequence more often.
            m_bFront = RandomUtil.Mod(100) < Battle2Util.Get_CameraScenarioSetting().cameraFrontRate;
            if (m_bFront)
            {
                m_seqPlay.PLAY_PLAYER_ATTACK_FRONT(m_curUnit);
            }
            else
            {
                m_seqPlay.PLAY_PLAYER_ATTACK_BACK(m_curUnit);
            }
            // For an animal attack the target name comes from the PLAYFUL entry, or from BARK if
            // there is none. Its p2 is an engine unit index, and "?" is used when no unit matches.
            if (Battle2.AnimalInput.m_isAnimalAttack)
            {
                var _l = m_snr.Find(AIFightEngine.LP.PLAYFUL);
                if(_l == null)
                {
                    _l = m_snr.Find(AIFightEngine.LP.BARK);
                }
                if (null != _l)
                {
                    var targett = AIFightInterpreter.GetUnitByEngineIndex(_l.p2);
                    Battle2.AnimalInput.m_targetName = targett == null ? "?" : targett.name;
                }
            }
        }
        else
        {
            // Fallback so the state cannot wait forever: after 5 seconds the reaction starts even
            // if the callback was never called.
            m_elapsed += Time.deltaTime;
            if (m_elapsed > 5.0f)
            {
                m_bPlayer_start_reaction = true;
            }

            if (m_bPlayer_start_reaction)
            {
                if (m_bFront)
                {
                    m_seqPlay.PLAY_CAMERA_TO_ENEMY(m_curUnit);
                }

                // For each group holding any damage entry, every target of the set plays an enemy
                // damage animation if the group has a non-miss hit or an ability hit on it. With
                // targets 4 and 5, a hit on 4 and a miss on 5, only unit 4 plays. One wait follows
                // each such group.
                if (null != m_snr_actionList && null != m_snr_player_actionset)
                {
                    foreach (List<PARM_DAMAGE> l in m_snr_actionList)
                    {
                        if (l.Find(i => i.IsLogDamageAll()) != null)
                        {
                            if (m_snr_player_actionset.target_unit_indexes != null)
                            {
                                foreach (int idx in m_snr_player_actionset.target_unit_indexes)
                                {
                                    BattleUnit ud = Battle2Util.GetUnitData(idx);
                                    bool bPlay = false;
                                    // This test matches on the index of the unit resolved from the
                                    // log, while the ability test below matches on the entry's raw
                                    // unit_index.
                                    if( l.FindIndex(dp => dp.GetUnitFromLog() != null && dp.IsLogDamageNoIncludeMiss() && dp.GetUnitFromLog().index == idx ) >= 0 )
                                    { bPlay = true; }
                                    else if (l.FindIndex(dp => dp.IsLogDamageAbility(true) && dp.unit_index == idx) >= 0)
                                    { bPlay = true; }

                                    if (bPlay)
                                    {
                                        m_seqPlay.PLAY_ENEMY_DAMAGE(ud);
                                    }
                                }
                            }

                            m_seqPlay.WAIT(Battle2Util.Get_CameraScenarioSetting().monster_damage_wait);
                        }
                    }
                }

                LOGACTION_DEFAULT();
                m_seqPlay.PLAY_2DPLAY_WAIT(); // LOGACTION_DEFAULT‚Å0”­‚Å—™‚«‚½ê‡‚Ì‘Î‰ž
                m_sm.Goto(S_PLAYERACTIONSET_CHECK);
            }
        }
    }

    /// <summary>
    /// Plays the damage numbers for one group. A debug setting other than NONE repeats the group
    /// that many times, cycling with the modulo. Two entries A and B with a factor of 3 play
    /// A,B,A,B,A,B. A single entry A with a factor of 2 plays A, a wait, then A. An empty group
    /// gives a count of 0, so the modulo never runs.
    /// </summary>
    void _ACTION_DAMAGE_NUM(List<PARM_DAMAGE> l)
    {
        if (Battle2DbgGUI.V.m_dbgDamageNum != Battle2DbgGUI.DAMAGENUM.NONE)
        {
            // Inside this branch the setting is never NONE, so the count is always l.Count times
            // the factor.
            int loopCount = Battle2DbgGUI.V.m_dbgDamageNum == Battle2DbgGUI.DAMAGENUM.NONE ? l.Count : l.Count * (int)Battle2DbgGUI.V.m_dbgDamageNum;
            int oldTargetIdx = -1;
            for (int i = 0; i < loopCount; i++)
            {
                var dp = l[i % l.Count];
                // ’x‚ç‚¹‚é
                if (oldTargetIdx == dp.unit_index && i > 0)
                {
                    // Waits only between consecutive hits on the same unit, so repeated hits on
                    // one target can be told apart.
                    m_seqPlay.WAIT(Battle2Util.Get_Effect2dSetting().m_multipleDamageWaitTime);
                }
                oldTargetIdx = dp.unit_index;

                // ”ŽšA•ö”­i
                _PLAY_NUMICONS(dp);
            }
        }
        else
        {
            foreach (PARM_DAMAGE dp in l)
            {
                // ”ŽšA•ö”­i
                _PLAY_NUMICONS(dp);
            }
        }
    }

    // “¦‘–
    void S_PLAYERACTION_RUN(bool bFirst)
    {
        if (bFirst)
        {
            m_actionTypeMode = Battle2ST.ActionType.MOTIONMODE.RUN;

            // The first entry of the first group decides the run: a miss plays the failed run,
            // otherwise the success run plays and the round is marked as the player having run
            // away. With no entries no run animation plays, but the default effects still do.
            if (null != m_snr_actionList && 0 < m_snr_actionList.Count && 0 < m_snr_actionList[0].Count)
            {
                var dp = m_snr_actionList[0][0];
                if (dp.bMiss)
                {
                    m_seqPlay.PLAY_PLAYER_RUN_FAILD(m_curUnit);
                }
                else
                {
                    m_seqPlay.PLAY_PLAYER_RUN_SUCCESS(m_curUnit);
                    Battle2Info.roundData.playerRunAway = true;
                }
            }

            LOGACTION_DEFAULT();
            m_seqPlay.PLAY_2DPLAY_WAIT(); // LOGACTION_DEFAULT‚Å0”­‚Å—™‚«‚½ê‡‚Ì‘Î‰ž
            m_sm.Goto(S_PLAYERACTIONSET_CHECK);
        }
    }

    // ‘Ò‹@
    void S_PLAYERACTION_GUARD(bool bFirst)
    {
        if (bFirst)
        {
            m_actionTypeMode = Battle2ST.ActionType.MOTIONMODE.STAND;
            // Guard plays its sequence on entry, and the later frames wait for the sequence player
            // to finish before the remaining effects play.
            m_seqPlay.PLAY_PLAYER_GUARD(m_curUnit);
        }
        else
        {
            if (m_seqPlay.m_isDone)
            {
                LOGACTION_DEFAULT();
                m_seqPlay.PLAY_2DPLAY_WAIT(); // LOGACTION_DEFAULT‚Å0”­‚Å—™‚«‚½ê‡‚Ì‘Î‰ž
                m_sm.Goto(S_PLAYERACTIONSET_CHECK);
            }
        }
    }

    // skill
    void S_PLAYERACTION_SKILL(bool bFirst)
    {
        if (bFirst)
        {
            // The skill's use description is shown without waiting, before the state picks how to
            // animate the skill.
            string sd = Battle2Info.inputcmd.Get_skill_use_description();
            if (!string.IsNullOrEmpty(sd))
            {
                m_seqPlay.PLAY_DISPMSG_NOWAIT(sd);
            }

            // The multi-attack paths apply only when the debug switch USE_TANK_MULTIATTACK is on.
            // Otherwise a skill that hits an enemy in the log uses the normal attack state, and
            // any other skill plays as a stand-still skill.
            if (MLDebugPrimary.USE_TANK_MULTIATTACK.m_use && Battle2Info.inputcmd.Is_MultiAttackTankSkill())
            {
                Battle2Info.bPlayerMultiAttack = true;
                m_sm.Goto(S_PLAYERACTION_TANKMULTIATTACK);
            }
            else if (MLDebugPrimary.USE_TANK_MULTIATTACK.m_use && Battle2Info.inputcmd.Is_MultiAttackCharaSkill())
            {
                Battle2Info.bPlayerMultiAttack = true;
                m_sm.Goto(S_PLAYERACTION_CHARAMULTIATTACK);
            }
            else if(m_snr.IsAttackEnemy()) // Œö‹¤Œ‹Ê
            {
                m_sm.Goto(S_PLAYERACTION_ATTACK);
            }
            else
            {
                m_sm.Goto(S_PLAYERACTION_SKILL_ONLY);
            }
        }
    }

    // s“®
    void S_PLAYERACTION_SKILL_ONLY(bool bFirst)
    {
        if (bFirst)
        {
            m_actionTypeMode = Battle2ST.ActionType.MOTIONMODE.STAND;
            m_seqPlay.PLAY_PLAYER_SKILL(m_curUnit);
            m_seqPlay.PLAY_PLAYER_SKILL_WAIT(m_curUnit);
        }
        else
        {
            // Continues only after the sequence finishes and the unit is idle again, so the
            // effects do not overlap the skill motion.
            if (m_seqPlay.m_isDone && Battle2Util._checkIdle(m_curUnit))
            {
                LOGACTION_DEFAULT();

                m_seqPlay.PLAY_2DPLAY_WAIT(); // LOGACTION_DEFAULT‚Å0”­‚Å—™‚«‚½ê‡‚Ì‘Î‰ž
                m_sm.Goto(S_PLAYERACTIONSET_CHECK);
            }
        }
    }

    // ƒAƒCƒeƒ€
    void S_PLAYERACTION_ITEM(bool bFirst)
    {
        if (bFirst)
        {
            string sd = Battle2Info.inputcmd.Get_tool_use_description();
            if (!string.IsNullOrEmpty(sd))
            {
                m_seqPlay.PLAY_DISPLAYMSG(sd);
            }

            // Šó•úƒAƒCƒeƒ€‚¾‚Á‚½ê‡‚ÍUŒ‚‚·‚é
            if (Battle2Info.inputcmd.Get_mst_tool() != null && Battle2Info.inputcmd.Get_mst_tool().kind == 2)
            {
                // Tools of kind 2 are animated through the attack state; all other tools play the
                // stand-still item sequence.
                m_sm.Goto(S_PLAYERACTION_ATTACK);
            }
            else
            {
                m_sm.Goto(S_PLAYERACTION_ITEM_ONLY);
            }
        }
    }

    // ƒAƒCƒeƒ€UŒ‚
    void S_PLAYERACTION_ITEM_ONLY(bool bFirst)
    {
        if (bFirst)
        {
            m_actionTypeMode = Battle2ST.ActionType.MOTIONMODE.STAND;
            m_seqPlay.PLAY_PLAYER_ITEM(m_curUnit);
            // Both play calls are queued on entry, and the later frames wait for them and for the
            // unit to go idle.
            m_seqPlay.PLAY_PLAYER_ITEM_WAIT(m_curUnit);  // KILLER_ITEM‚Ìê‡‚ÍAŽí•Ê•ÏX‚Ì‚½‚ßŽÀs‚µ‚È‚¢B

            var tool_effect_id = Battle2Info.inputcmd.Get_mst_tool() == null ? null : Battle2Info.inputcmd.Get_mst_tool().tool_effect_id;
            // These two tool effects set a flag on the unit; the shown code only sets it.
            if (tool_effect_id == "regain_skill_count_max" || tool_effect_id == "full_hp_skill_count_max")
            {
                m_curUnit.bRegain_skill_count_max = true;
            }
        }
        else
        {
            if (m_seqPlay.m_isDone && Battle2Util._checkIdle(m_curUnit))
            {
                LOGACTION_DEFAULT();
                m_seqPlay.PLAY_2DPLAY_WAIT(); // LOGACTION_DEFAULT‚Å0”­‚Å—™‚«‚½ê‡‚Ì‘Î‰ž
                m_sm.Goto(S_PLAYERACTIONSET_CHECK);
            }
        }
    }

    // ƒAƒcƒ–ŠÙˆÓ–¼‚Ì“®‚«
    void S_PLAYERACTION_ANIMAL_DIG(bool bFirst)
    {
        if (bFirst)
        {
            m_actionTypeMode = Battle2ST.ActionType.MOTIONMODE.STAND;
            // Looks up the first DIG entry for any unit, and p1 of 1 is passed to the dig
            // animation as true.
            var l = FindLog_InEngineLog(AIFightEngine.LP.DIG);
            m_seqPlay.PLAY_PLAYER_ANIMAL_DIG(m_curUnit, l.p1 == 1);
        }
        else
        {
            if (m_seqPlay.m_isDone)
            {
                LOGACTION_DEFAULT();
                m_seqPlay.PLAY_2DPLAY_WAIT(); // LOGACTION_DEFAULT‚Å0”­‚Å—™‚«‚½ê‡‚Ì‘Î‰ž
                m_sm.Goto(S_PLAYERACTIONSET_CHECK);
            }
        }
    }

    // ‰»‚¯–âoŒ‚‚Ì“®‚«
    void S_PLAYERACTION_ANIMAL_PISS(bool bFirst)
    {
        if (bFirst)
        {
            m_actionTypeMode = Battle2ST.ActionType.MOTIONMODE.STAND;
            // Like DIG, this plays its animation on entry and waits for the sequence player before
            // the remaining effects play.
            m_seqPlay.PLAY_PLAYER_ANIMAL_PISS(m_curUnit);
        }
        else
        {
            if (m_seqPlay.m_isDone)
            {
                LOGACTION_DEFAULT();
                m_seqPlay.PLAY_2DPLAY_WAIT(); // LOGACTION_DEFAULT‚Å0”­‚Å—™‚«‚½ê‡‚Ì‘Î‰ž
                m_sm.Goto(S_PLAYERACTIONSET_CHECK);
            }
        }
    }

    /// <summary>
    /// Plays every remaining player set in one pass, from the current index to the end, then goes
    /// straight to END instead of the per-set check. Each set plays its target damage and its
    /// default effects. Afterwards the current set and damage list refer to the last set played.
    /// </summary>
    void S_PLAYERACTION_TANKMULTIATTACK(bool bFirst)
    {
        if (m_curUnit == null)
        {
            m_sm.Goto(S_PLAYERACTIONSET_END);
            return;
        }

        if (bFirst)
        {
            m_actionTypeMode = Battle2ST.ActionType.MOTIONMODE.ATTACK;
            m_seqPlay.PLAY_PLAYER_TANK_MULTI_ATTACK(m_curUnit, m_snr.m_engineLog);
            m_seqPlay.PLAY_CAMERA_TO_ENEMY(m_curUnit);

            // The loop reloads the shared set and damage list on each pass, so these fields change
            // as it goes.
            for (int setIndex = m_curIndex_of_actionset; setIndex < m_num_of_actionsets; setIndex++)
            {
                m_snr_player_actionset = m_snr.Get_PARM_PLAYER_ACTIONSET(setIndex);
                m_snr_actionList = m_snr.Get_PARM_DAMAGE_multilist(m_snr_player_actionset.pdata.index + 1);

                if (null != m_snr_actionList && null != m_snr_player_actionset)
                {
                    foreach (List<PARM_DAMAGE> l in m_snr_actionList)
                    {
                        if (l.Find(i => i.IsLogDamageAll()) != null)
                        {
                            if (m_snr_player_actionset.target_unit_indexes != null)
                            {
                                foreach (int idx in m_snr_player_actionset.target_unit_indexes)
                                {
                                    BattleUnit ud = Battle2Util.GetUnitData(idx);
                                    bool bPlay = false;
                                    if (l.FindIndex(dp => dp.GetUnitFromLog() != null && dp.IsLogDamageNoIncludeMiss() && dp.GetUnitFromLog().index == idx) >= 0)
                                    { bPlay = true; }
                                    else if (l.FindIndex(dp => dp.IsLogDamageAbility(true) && dp.unit_index == idx) >= 0)
                                    { bPlay = true; }

                                    if (bPlay)
                                    {
                                        m_seqPlay.PLAY_ENEMY_DAMAGE_FOR_TANKMULTIATTACK(ud, m_snr_player_actionset);
                                    }
                                }
                            }
                        }
                    }
                }
                LOGACTION_DEFAULT();
            }
            m_seqPlay.PLAY_2DPLAY_WAIT(); // LOGACTION_DEFAULT‚Å0”­‚Å—™‚«‚½ê‡‚Ì‘Î‰ž
        }
        else
        {
            if (m_seqPlay.m_isDone)
            {
                m_sm.Goto(S_PLAYERACTIONSET_END);
            }
        }
    }

    /// <summary>
    /// Same flow as the tank multi-attack, using the character multi-attack sequence and damage
    /// calls.
    /// </summary>
    void S_PLAYERACTION_CHARAMULTIATTACK(bool bFirst)
    {
        if (m_curUnit == null)
        {
            m_sm.Goto(S_PLAYERACTIONSET_END);
            return;
        }

        if (bFirst)
        {
            m_actionTypeMode = Battle2ST.ActionType.MOTIONMODE.ATTACK;
            m_seqPlay.PLAY_PLAYER_CHARA_MULTI_ATTACK(m_curUnit, m_snr.m_engineLog);
            m_seqPlay.PLAY_CAMERA_TO_ENEMY(m_curUnit);

            for (int setIndex = m_curIndex_of_actionset; setIndex < m_num_of_actionsets; setIndex++)
            {
                m_snr_player_actionset = m_snr.Get_PARM_PLAYER_ACTIONSET(setIndex);
                m_snr_actionList = m_snr.Get_PARM_DAMAGE_multilist(m_snr_player_actionset.pdata.index + 1);

                if (null != m_snr_actionList && null != m_snr_player_actionset)
                {
                    foreach (List<PARM_DAMAGE> l in m_snr_actionList)
                    {
                        if (l.Find(i => i.IsLogDamageAll()) != null)
                        {
                            if (m_snr_player_actionset.target_unit_indexes != null)
                            {
                                foreach (int idx in m_snr_player_actionset.target_unit_indexes)
                                {
                                    BattleUnit ud = Battle2Util.GetUnitData(idx);
                                    bool bPlay = false;
                                    if (l.FindIndex(dp => dp.GetUnitFromLog() != null && dp.IsLogDamageNoIncludeMiss() && dp.GetUnitFromLog().index == idx) >= 0)
                                    { bPlay = true; }
                                    else if (l.FindIndex(dp => dp.IsLogDamageAbility(true) && dp.unit_index == idx) >= 0)
                                    { bPlay = true; }

                                    if (bPlay)
                                    {
                                        m_seqPlay.PLAY_ENEMY_DAMAGE_FOR_CHARAMULTIATTACK(ud, m_snr_player_actionset);
                                    }
                                }
                            }
                        }
                    }
                }
                LOGACTION_DEFAULT();
            }

            m_seqPlay.PLAY_2DPLAY_WAIT(); // LOGACTION_DEFAULT‚Å0”­‚Å—™‚«‚½ê‡‚Ì‘Î‰ž
        }
        else
        {
            if (m_seqPlay.m_isDone)
            {
                m_sm.Goto(S_PLAYERACTIONSET_END);
            }
        }
    }

    void S_PLAYERACTIONSET_CHECK(bool bFirst)
    {
        if (bFirst)
        {
            m_elapsed = 0;
        }
        else
        {
            // A set is finished when every unit is dead, has no unit action, or has a finished
            // action. If not, the check gives up after 10 seconds so playback cannot hang.
            bool bDone = Battle2Info.roundData.units.TrueForAll(u => u.m_alive != ALIVEDEAD.ALIVE || u.uact == null || (u.uact != null && u.uact.bDone));
            if (!bDone)
            {
                m_elapsed += Time.deltaTime;
                // 1•bˆø‚ÌƒIƒyƒVƒXƒeƒŒƒIƒLƒƒƒ“ƒZƒ‹(„³‚·‚©)
                if (m_elapsed > 10)
                {
                    bDone = true;
                }
            }

            if (bDone)
            {
                // Moves to the next set or ends the turn. With three sets, index 2 becomes 3,
                // which is not below 3, so the turn ends.
                m_curIndex_of_actionset++;
                if (m_curIndex_of_actionset < m_num_of_actionsets)
                {
                    m_sm.GotoNow(S_PLAYERACTIONSET_START);
                }
                else
                {
                    m_sm.GotoNow(S_PLAYERACTIONSET_END);
                }
            }
        }
    }

    void S_PLAYERACTIONSET_END(bool bFirst)
    {
        if (bFirst)
        {
        }
        else
        {
            // ŠÈˆÕs“®ƒbƒZƒ[ƒW‚ð•\Ž¦‚·‚é
            if (m_seqPlay.m_isDone)
            {
                // Returning to _init lets IS_DONE report true once no further state is queued.
                m_sm.Goto(_init);
            }
        }
    }

    //================================================================================
    // “Gs“®
    //================================================================================
    void S_MONSTERACTION(bool bFirst)
    {
        if (bFirst)
        {
            // Counts MONSTER_ACTIONSET entries the same way the player branch counts its sets.
            num_of_actionsets = 0;
            m_snr.m_list.ForEach(i => { if (i.api == EngineLogParser.ApiType.MONSTER_ACTIONSET) { num_of_actionsets++; } });
            m_curIndex_of_actionset = 0;

            // Cleared each monster turn; a GROUP_AT entry found in a set replaces it.
            m_group_at = null;

            m_sm.GotoNow(S_MONSTERACTIONSET_START);
        }
    }

    // 1ƒZƒbƒgB
    void S_MONSTERACTIONSET_START(bool bFirst)
    {
        // A unit with no monster data skips to the check, which still raises the set index.
        if (m_curUnit == null || m_curUnit.m_monsterData == null)
        {
            m_sm.GotoNow(S_MONSTERACTIONSET_CHECK);
            return;
        }

        var md = m_curUnit.m_monsterData;
        if (bFirst)
        {
            m_snr_monster_actionset = m_snr.Get_PARM_MONSTER_ACTIONSET(m_curIndex_of_actionset);
            if (m_snr_monster_actionset == null)
            {
                m_sm.Goto(S_MONSTERACTIONSET_END);
                return;
            }
            m_snr_actionList = m_snr.Get_PARM_DAMAGE_multilist(m_snr_monster_actionset.pdata.index + 1);
            // The set's player targets and selected action are written into the monster data, and
            // the action parameters and details are read back from it.
            md.target_players = m_snr.Get_PlayerTargets(m_snr_monster_actionset);
            md.battle_action_select           = m_snr_monster_actionset.select_action;

            m_action_param  = md.battle_action_param;
            m_action_detail = Battle2DB.Get_BattleAction(md.battle_action_id);

            // ‰®ŽºƒƒbƒZ[ƒW
            m_seqPlay.PLAY_DEBUGMSG(GetInfo_FromEngineLog());

            // The first GROUP_AT entry is kept for the turn. It is also passed to the enemy attack
            // sequence when the motion mode is ATTACK.
            var l = this.FindLog_InEngineLog(AIFightEngine.LP.GROUP_AT);
            if (null != l)
            {
                m_group_at = l; // ƒOƒ‹[ƒv‚ÍŽƒó‚¯“n‚·
            }

            // A set with no log plays nothing and goes on to the next set.
            if (m_snr_monster_actionset.log == null)
            {
                m_sm.Goto(S_MONSTERACTIONSET_CHECK);
                return;
            }

            if (m_snr_monster_actionset.log == null) { }
            else if (m_action_detail == null)
            {
                // With no action detail record, the enemy plays the "none" sequence with its
                // configured wait.
                m_seqPlay.PLAY_ENEMY_NONE(m_curUnit,  Battle2Util.Get_WaitSetting().time_S_MONSTERACTIONSET_START_ENEMY_NONE_1);
            }
            else
            {
                m_actionTypeMode = Battle2ST.ActionType.GetMotionMode(m_action_detail.battle_action_type);
                m_bMonster_start_reaction = false;
                m_reactionFunc = () =>
                {
                    m_bMonster_start_reaction = true;
                };

                m_curUnit.actionset = m_snr_monster_actionset;

                var mode = md.battle_motion_mode;
                // These action types always play as OTHER, whatever motion mode the monster data
                // holds; every other type keeps that mode.
                switch (m_action_detail.battle_action_type)
                {
                    case 0:// ƒo[ƒXƒgB
                    case 1:// ˆÚ“®B
                    case 9:// ‹CŠÏ‚·‚é(ŽQÆ‚Í‘¼‚É‚à‚ ‚èACompleted‘Ò‚¿)
                    case 10:// ‰¹ŠÙ(ƒˆƒOƒ‚[ƒVƒ‡ƒ“—p)
                    case 11:// ‰¹ŠÙ(‰¹ŠÙ–¼—p)
                    case 12:// ‰¹ŠÙ(‰¹ŠÙƒŒƒxƒ‹—p)
                    case 13:// GJ‚ÌŽg—p(PHP‚ÌG—p)
                    case 14:// ‹C‘»‚Ì‹}ã¸?(ŒŽ¿‚ÌG—p)
                    case 15:// ‰¹ŠÙ(¨’ù‚Á‚Ï—p)
                    case 26:// ‚»‚ÌŽž‚Ì‹CŠ´‚¿ŠÙ‚ÌŒ¾—t
                    case 27:// Ž€‚Ò
                    case 28:// ‰º‹~Ž~’…
                    case 29:// “R‚¦•œŠˆ
                    case 30:// ‚È‚É‚àÀŽ{‚µ‚È‚¢
                        mode = Battle2ST.ActionType.MOTIONMODE.OTHER;
                        break;
                    default:
                        break;
                }
                // Each motion mode picks its enemy sequence. GUARD, EXCLUDE, OTHER, HIDE and
                // EMERGE all share the generic sequence, and an unlisted mode gets the "none"
                // sequence with a wait.
                switch (mode)
                {
                    case Battle2ST.ActionType.MOTIONMODE.STAND:
                        m_seqPlay.PLAY_ENEMY_STAND(m_curUnit);
                        break;
                    case Battle2ST.ActionType.MOTIONMODE.RUN:
                        _run_action();
                        break;
                    case Battle2ST.ActionType.MOTIONMODE.ATTACK:
                        m_seqPlay.PLAY_ENEMY_ATTACK(m_curUnit, l);
                        // Only the local variable is cleared; m_group_at still holds the entry.
                        l = null;
                        break;
                    case Battle2ST.ActionType.MOTIONMODE.GUARD:   // hƒ‚[ƒVƒ‡ƒ“–³‚µAˆÚ“®‚»‚Ì‚à‚Ì‚ª–³‚¢‚Ì‚Å‹ó‹Ì“®‚«‚Æ‚µ‚Äˆµ‚¤B
                    case Battle2ST.ActionType.MOTIONMODE.EXCLUDE: // e‰ð‚Ü‚¾Žg‚Á‚Ä‚È‚¢‚½‚ßŽó‚¯•¥‚¢
                    case Battle2ST.ActionType.MOTIONMODE.OTHER:
                    case Battle2ST.ActionType.MOTIONMODE.HIDE:
                    case Battle2ST.ActionType.MOTIONMODE.EMERGE:
                        m_seqPlay.PLAY_ENEMY_OTHER(m_curUnit);
                        break;
                    case Battle2ST.ActionType.MOTIONMODE.ADD:
                        m_seqPlay.PLAY_ENEMY_ADD(m_curUnit, FindLog_InEngineLog(AIFightEngine.LP.INCREASE));
                        break;
                    default:
                        m_seqPlay.PLAY_ENEMY_NONE(m_curUnit, Battle2Util.Get_WaitSetting().time_S_MONSTERACTIONSET_START_ENEMY_NONE_2);
                        break;
                }
            }
            m_elapsed = 0;
        }
        else
        {
            // This tests the monster data's mode, not the overridden local mode. So an action type
            // forced to OTHER still waits for the reaction, or 10 seconds, when its data says
            // ATTACK. Any other mode continues on the next poll.
            if (md.battle_motion_mode == Battle2ST.ActionType.MOTIONMODE.ATTACK)
            {
                m_elapsed += Time.deltaTime;
                if (m_elapsed > 10)             // NOTE: Animation‚Ìoœ‚ª‚¤‚Ü‚­‚¨‚±‚È‚¦‚È‚©‚Á‚½ê‡‚ÉŽÀs‚³‚ê‚È‚¢‚æ‚¤‚ÉHangup–hŽ~
                {
                    m_bMonster_start_reaction = true;
                }
            }
            else
            {
                m_bMonster_start_reaction = true;
            }

            if (m_bMonster_start_reaction)
            {
                if (m_snr_actionList != null)
                {
                    foreach (List<PARM_DAMAGE> l in m_snr_actionList)
                    {
                        if (m_snr_monster_actionset.target_unit_indexes != null)
                        {
                            foreach (int idx in m_snr_monster_actionset.target_unit_indexes)
                            {
                                var ud = Battle2Util.GetUnitData(idx);
                                bool bPlay = false;
                                // For monster turns both tests match on the entry's unit_index,
                                // and a hit plays the player damage animation with no wait between
                                // groups.
                                if (l.FindIndex(dp => dp.IsLogDamageNoIncludeMiss() && dp.unit_index == idx) >= 0)
                                { bPlay = true; }
                                else if (l.FindIndex(dp => dp.IsLogDamageAbility(true) && dp.unit_index == idx) >= 0)
                                { bPlay = true; }

                                if (bPlay)
                                {
                                    m_seqPlay.PLAY_PLAYER_DAMAGE(ud);
                                }
                            }
                        }
                    }
                }

                LOGACTION_DEFAULT();
                m_sm.Goto(S_MONSTERACTIONSET_CHECK);
            }
        }
    }

    /// <summary>
    /// Runs only on entry and does not wait for unit actions, unlike the player check. It raises
    /// the index and goes to the next set or to END.
    /// </summary>
    void S_MONSTERACTIONSET_CHECK(bool bFirst)
    {
        if (bFirst)
        {
            m_curIndex_of_actionset++;
            if (m_curIndex_of_actionset < m_num_of_actionsets)
            {
                m_sm.Goto(S_MONSTERACTIONSET_START);
            }
            else
            {
                m_sm.Goto(S_MONSTERACTIONSET_END);
            }
        }
    }

    void S_MONSTERACTIONSET_END(bool bFirst)
    {
        if (bFirst)
        {
        }
        else
        {
            // The turn ends only when the sequence player, the UI's 2D playback and the camera
            // shake have all finished.
            if (m_seqPlay.m_isDone && m_uiMan.IsDone_2DPlay() && m_camMan.IsDoneVibrating())
            {
                m_sm.Goto(_init);
            }
        }
    }

    //================================================================================

    void _run_action()
    {
        // As for the player run, the first damage entry decides: a miss plays the failed run,
        // otherwise the enemy runs.
        if (null != m_snr_actionList && 0 < m_snr_actionList.Count && 0 < m_snr_actionList[0].Count)
        {
            var dp = m_snr_actionList[0][0];
            if (dp.bMiss)
            {
                m_seqPlay.PLAY_ENEMY_RUN_FAILD(m_curUnit);
            }
            else
            {
                m_seqPlay.PLAY_ENEMY_RUN(m_curUnit);
            }
        }
    }

    // Target‚ÍŒÅ’è‚Å‚ ‚éB“Gs“®‚ªªŒû‰š‰‰‚Å‚ ‚éB
    public AIFightEngine.LOG_LIST FindLog_InEngineLog(AIFightEngine.LP state)
    {
        // Returns the log of the first entry with the given parameter across all groups, for any
        // unit, or null if there are none.
        if (m_snr_actionList == null) return null;

        foreach (List<PARM_DAMAGE> l in m_snr_actionList)
        {
            foreach (PARM_DAMAGE dp in l)
            {
                if (dp.IsLogParam(state))
                {
                    return dp.log;
                }
            }
        }
        return null;
    }

    public AIFightEngine.LOG_LIST FindLog_InEngineLog(AIFightEngine.LP state, BattleUnit ud)
    {
        // Like the overload above but also filtered by unit; the groups are scanned in order and
        // the first match is returned.
        if (m_snr_actionList == null) return null;
        foreach (List<PARM_DAMAGE> l in m_snr_actionList)
        {
            foreach (PARM_DAMAGE dp in l)
            {
                // The match is by reference identity between ud and the engine's unit for the log
                // entry, so it only matches when both refer to the same BattleUnit instance.
                if (dp.IsLogParam(state) && (object)ud == (object)AIFightInterpreter.GetUnitByEngineIndex(dp.unit_index))
                {
                    return dp.log;
                }
            }
        }
        return null;
    }


    /// <summary>
    /// Builds the debug text for the current set. Each entry with a log adds "unit_id param p1 p2",
    /// then " s1" when s1 is non-empty, then ";". Groups are joined by ", ". A separator is added
    /// only after some text exists, so the result is null when no entry has a log.
    /// </summary>
    public string GetInfo_FromEngineLog()
    {
        // ‚±‚±‚©‚ç
        if (m_snr_actionList == null || m_snr_actionList.Count == 0)
        {
            // A null or empty damage list gives this fixed text instead of null.
            return "-no log-";
        }

        string str = null;
        for (int i = 0; i < m_snr_actionList.Count; i++)
        {
            if (str != null) str += ", ";
            List<PARM_DAMAGE> l = m_snr_actionList[i];

            foreach (PARM_DAMAGE dp in l)
            {
                if (dp.log != null)
                {
                    str += string.Format("{0} {1} {2} {3}", dp.log.unit_id, dp.log.param.ToString(), dp.log.p1.ToString(), dp.log.p2.ToString());
                    if (string.IsNullOrEmpty(dp.log.s1) == false)
                    {
                        str += " " + dp.log.s1;
                    }
                    str += ";";
                }
            }
        }

        return str;
    }
}
