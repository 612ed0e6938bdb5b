/*
 * Drives the on-screen tank model of one battle unit, the first child of this object. It shows,
 * hides and moves that model through TankAssemblerAPI, and runs a coroutine per command (attack,
 * shell, item, skill). Each coroutine picks its effects and sounds, stores the hit effect and SE
 * on the unit, fires the scenario player's reaction callback, and finally sets the motion type to
 * IDLE. Every frame, Update brings the status-abnormality and wreck effects in line with the
 * unit's parameters. Those spawned effects are kept in one keyed dictionary so they can follow the
 * model and be stopped later. m_tankData must be assigned before almost any member is used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;


public class Battle2ControlTank : MonoBehaviour
{
    // data
    public Battle2.TANKDATA m_tankData = null;
    /// <summary>
    /// LEFT_ATTACKPOSITION gives LEFT and every other position mode gives RIGHT; reading it needs
    /// m_tankData and its unit.
    /// </summary>
    public Battle2.LEFTRIGHT m_leftRight { get { return m_tankData.unit.positioMode == Battle2AI.PLAYERPOSITIONMODE.LEFT_ATTACKPOSITION ? Battle2.LEFTRIGHT.LEFT : Battle2.LEFTRIGHT.RIGHT; } }

    private Battle2AI.BattleUnit m_unit { get { return m_tankData.unit; } }
    /// <summary>
    /// Reads as IDLE while no unit is attached, and writes are dropped in that case, so HIDE and
    /// IDLE can set motion without a null check.
    /// </summary>
    private Battle2AI.UNITMOTIONTYPE m_motionType { get { return m_unit == null ? Battle2AI.UNITMOTIONTYPE.IDLE : m_unit.motionType; }
        set { if (m_unit != null) { m_unit.motionType = value; } }
    }

    private GameObject __obj = null;
    private GameObject m_obj 
    {
        get 
        {
            // The first child is fetched once and cached; it is the model object that gets
            // activated, deactivated and positioned, so this object needs at least one child.
            if (__obj == null) { __obj = transform.GetChild(0).gameObject; }
            return __obj;
        }
    }

    private Transform __transform = null;
    private Transform m_transform
    {
        get
        {
            if (__transform == null) { __transform = m_obj.transform; }
            return __transform;
        }
    }


    /// <summary>
    /// Effects spawned by this tank, keyed by abnormality enum name or by the wreck effect name;
    /// the key check stops a second copy being spawned and lets later frames move or stop the right
    /// one.
    /// </summary>
    Dictionary<string, Battle2.EffectPlayBase> __ef_bs = null;
    Dictionary<string, Battle2.EffectPlayBase> ef_bs { get { if (__ef_bs == null) { __ef_bs = new Dictionary<string, Battle2.EffectPlayBase>(); } return __ef_bs; } }
    /// <summary>
    /// Abnormal state recorded at the last change; ABNORMAL compares each frame against it to find
    /// which slots changed.
    /// </summary>
    private Battle2AI.ABNSTATE m_saveAbnState;
    
    //-----------------//
    // public
    // ▼前後移動
    public void FORWARD()
    {
        if (m_tankData != null)
        {
            // A move speed of 10 drives the model forward; BACKWARD uses -10 and _idle uses 0 to
            // stop it.
            TankAssemblerAPI.PlayMoveAnimation( m_tankData.tank_id, 10f );
        }
    }
    public void BACKWARD()
    {
        TankAssemblerAPI.PlayMoveAnimation( m_tankData.tank_id, -10f );
    }
    // ▲前後移動

    public void HIDE()
    {
        // Animation stops before the model is deactivated; on the next Update, ABNORMAL and BROKEN
        // see the inactive model and stop the effects attached to it.
        TankAssemblerAPI.StopAnimation(m_tankData.tank_id);
        m_obj.SetActive(false);
        m_motionType = Battle2AI.UNITMOTIONTYPE.IDLE;
    }

    public void IDLE()
    {
        _idle();
        m_motionType = Battle2AI.UNITMOTIONTYPE.IDLE;
    }
    
    private void _idle()
    {
        TankAssemblerAPI.PlayAnimation(m_tankData.tank_id, TankAssemblerAPI.AnimationType.idling);
        TankAssemblerAPI.PlayMoveAnimation(m_tankData.tank_id, 0f);
    }
    
    Vector3 LOCK_DEFAULT = new Vector3(0f, 40f, 200f);

    public void SHOW()
    {
        m_obj.SetActive(true);
        TankAssemblerAPI.GetShadow(m_obj);
        // Stopping first makes sure an unfinished animation from before the hide doesn't carry on,
        // and _idle then starts idling at zero speed.
        TankAssemblerAPI.StopAnimation(m_tankData.tank_id);
        _idle();
    }
    public bool IS_ACTIVE(){ return m_obj != null && m_obj.activeSelf; }
    
    public void WIN()
    {
        // The root is placed on the named win point, and only the model is activated.
        this.transform.position = Battle2Util.GetPlaceTrans( "posewin_charapoint" ).position;
        m_obj.SetActive(true);
    }
    
	//-----//
	public void ATTACK()
	{
        // Exactly one path runs, in this priority: active character skill, selected shell, item
        // command, plain attack; each one starts its work and returns.
        m_tankData.motionType = Battle2AI.UNITMOTIONTYPE.ATTACK;
        TankAssemblerAPI.StopAnimation(m_tankData.tank_id);
        // ▼武器スキルで使用する武器かチェック
        // 戦車でスキル発動している場合
        if( Battle2Info.inputcmd.user_character_skill_id != 0L ) {
            // A nonzero skill id means a character skill is being used with this attack.
            NR_parts_user_character_skill skill = Global.param.user.GetUserCharacterSkillData( Battle2Info.inputcmd.user_character_skill_id, false );
            long weaponId = 0L;
            // 対象武器
            if( Battle2Info.bPlayerMultiAttack == true ) {
                weaponId = Battle2Info.inputcmd.user_tank_weapon_id;
            }
            // その他
            else if( skill != null ) {
                NR_parts_mst_skill_detail skill_detail = Global.param.master.GetMstSkillDetailDataByLevel( skill.skill_id, skill.skill_level, true );
                if( skill_detail != null && Enum.IsDefined( typeof(USE_WEAPON_SKILL), skill_detail.skill_effect_id ) == true ) {
                    weaponId = Battle2Info.inputcmd.user_tank_weapon_id;
                }
            }
            //
            AudioManager.PlayBattleVoice(m_tankData.charaData.user_character, AudioManager.BattleVoice.Skill);
            base.StartCoroutine( _attack( weaponId ) );
            return;
        }
        // ▲武器スキルで使用する武器かチェック
        // シェル攻撃が選択されている場合
        if (Battle2Info.inputcmd.tank_shell_id != null)
        {
            // A selected shell outranks the item command.
            AudioManager.PlayBattleVoice(m_tankData.charaData.user_character, AudioManager.BattleVoice.Attack_rice);
            base.StartCoroutine(_attack_by_shell(Battle2Info.inputcmd.tank_shell_id));
            return;
        }
        // アイテム[スポット処理]選択されている場合
        else  if( Battle2Info.inputcmd.command == Battle2.COMMANDTYPE.ITEM ){
            // ITEM checks for a shell again, but that check fails here, so ITEM sets ATTACK and
            // runs _itemAction.
            ITEM();
            return;
        }
        AudioManager.PlayBattleVoice(m_tankData.charaData.user_character, AudioManager.BattleVoice.Attack_rice);
        base.StartCoroutine( _attack() );
	}

    IEnumerator _attack( long weaponId = 0L )
    {
        // ▼ティーガーII簡易版UI用 //
        if( weaponId == 0L ) {
            // 該当武器を取得する
            UIBattleCharacterParam cp = Battle2Coordinator.V.m_uiMan.GetCharacterParamList().Find( ( i ) => { return i.m_is_ride == true && i.m_user_character_id == m_tankData.character_id; } );
            // 戦車で乗っているキャラで通常攻撃
            if( cp != null ) {
                weaponId = cp.m_tank_param.m_use_weapon_id;
            }
        }
        // ▲ティーガーII簡易版UI用 //
        NR_parts_user_tank_parts weapon = null;
		if (weaponId != 0L)
		{
			weapon = Global.param.user.GetUserTankPartsData(weaponId, false);
			// The weapon is kept only when its type equals 1; any other part, or a failed lookup,
			// is treated as no weapon, which selects the lunge and drift motions below.
			if (weapon == null || !1.Equals(weapon.type))
			{
				weapon = null;
			}
		}
		string attack_eff;
		string hit_eff;
		string attack_se;
		string hit_se;
		bool flag = Battle2.EffectAction.GetEffectAndSE_Tank(weapon, out attack_eff, out hit_eff, out attack_se, out hit_se);

		// A failed effect lookup ends the coroutine before anything plays, and motionType keeps
		// the ATTACK value set by ATTACK.
		if ( !flag )
		{
			yield break;
		}
        // Stored on the unit so that STANDBY can play the hit effect and SE on the receiving tank,
        // reading them back through the round controller's current unit.
        m_unit.opponent_effect = hit_eff;
        m_unit.opponent_effect_se = hit_se;
		// The attack animation plays only when the attack effect name is a member of
		// AttackAnimationEffects. Otherwise a weaponless attack lunges: speed -7 for 0.12s, stop
		// for 0.09s, +8 for 0.16s, then stop, 0.37s in all.
		if (!string.IsNullOrEmpty(attack_eff) && Enum.IsDefined(typeof(TankAssemblerAPI.AttackAnimationEffects), attack_eff))
		{
			TankAssemblerAPI.PlayAnimation(m_tankData.tank_id, TankAssemblerAPI.AnimationType.attack);
		}
		else if (weapon == null)
		{
			TankAssemblerAPI.PlayAnimation(m_tankData.tank_id, TankAssemblerAPI.AnimationType.blow);
			TankAssemblerAPI.PlayMoveAnimation(m_tankData.tank_id, -7f);
			yield return new WaitForSeconds(0.12f);
			TankAssemblerAPI.PlayMoveAnimation(m_tankData.tank_id, 0f);
			yield return new WaitForSeconds(0.09f);
			TankAssemblerAPI.PlayMoveAnimation(m_tankData.tank_id, 8f);
			yield return new WaitForSeconds(0.16f);
			TankAssemblerAPI.PlayMoveAnimation(m_tankData.tank_id, 0f);
		}
		TankAssemblerAPI.PlayWeaponAnimation(m_tankData.tank_id, weaponId);
		
		// The effect starts at the weapon's helper point; if there is none, it starts at the model
		// root.
		Transform transform = TankAssemblerAPI.GetEffectHelper(m_tankData.tank_id, weaponId);
		if (null == transform)
		{
			transform = m_obj.transform;
		}

		// The reaction callback is called twice per attack: once at launch, and again after the
		// closing waits.
		if (Battle2Coordinator.V.m_snrPlyr.m_reactionFunc != null)
		{
			Battle2Coordinator.V.m_snrPlyr.m_reactionFunc();
		}

		if (Battle2Util.CheckPlayEffect(attack_eff))
        {
			// The attack effect is aimed at the center of the targeted monsters.
			Vector3? value = Battle2Info.enemyData.GetCenterOfTargetMonsters();
			Battle2.EffectAction.Play(attack_eff, transform.position, transform.rotation, value);
		}
		if (!string.IsNullOrEmpty(attack_se))
		{
            AudioManager.PlaySE(attack_se);
		}
		if (weapon == null)
		{
			// A weaponless attack drifts at 0.7 for 0.24s after a 0.27s pause, so its second
			// reaction comes 0.71s after launch, against 0.2s with a weapon.
			yield return new WaitForSeconds(0.27f);
			TankAssemblerAPI.PlayMoveAnimation(m_tankData.tank_id, 0.7f);
			yield return new WaitForSeconds(0.24f);
			TankAssemblerAPI.PlayMoveAnimation(m_tankData.tank_id, 0f);
		}
		yield return new WaitForSeconds(0.2f);

		if (Battle2Coordinator.V.m_snrPlyr.m_reactionFunc != null)
		{
			Battle2Coordinator.V.m_snrPlyr.m_reactionFunc();
		}
        m_tankData.motionType = Battle2AI.UNITMOTIONTYPE.IDLE; 
	}
    
    IEnumerator _attack_by_shell(string shell)
    {
        string attack_eff;
        string hit_eff;
        string attack_se;
        string hit_se;
        bool flag = Battle2.EffectAction.GetEffectAndSE_TankShell(shell, out attack_eff, out hit_eff, out attack_se, out hit_se);
        if (!flag)
        {
            yield break;
        }
        m_unit.opponent_effect = hit_eff;
        m_unit.opponent_effect_se = hit_se;
        
        if (Enum.IsDefined(typeof(TankAssemblerAPI.AttackAnimationEffects), attack_eff))
        {
            TankAssemblerAPI.PlayAnimation(m_tankData.tank_id, TankAssemblerAPI.AnimationType.attack);
        }

        long weaponID = Battle2Info.inputcmd.user_tank_weapon_id;
        // As in _attack, this falls back to the model root if no helper point is found.
        Transform transform = TankAssemblerAPI.GetEffectHelper(m_tankData.tank_id, weaponID);
        if (null == transform)
        {
            transform = m_obj.transform;
        }
        
        if (Battle2Coordinator.V.m_snrPlyr.m_reactionFunc != null)
        {
            Battle2Coordinator.V.m_snrPlyr.m_reactionFunc();
        }

        if (Battle2Util.CheckPlayEffect(attack_eff))
        {
            // Aims at the current target monster's position, so a target monster with a control
            // must exist.
            Vector3? pos = Battle2Info.enemyData.GetTargetMonster().control.transform.position;
            Battle2.EffectAction.Play(attack_eff, transform.position, transform.rotation, pos);
        }
        if (!string.IsNullOrEmpty(attack_se))
        {
            AudioManager.PlaySE(attack_se);
        }
        yield return new WaitForSeconds(0.2f);
        if (Battle2Coordinator.V.m_snrPlyr.m_reactionFunc != null)
        {
            Battle2Coordinator.V.m_snrPlyr.m_reactionFunc();
        }
        m_tankData.motionType = Battle2AI.UNITMOTIONTYPE.IDLE; 
    }    

	//-----//
	public void ITEM()
	{
        // アイテム実行
		if (Battle2Info.inputcmd.tank_shell_id != null)
        {
            AudioManager.PlayBattleVoice(m_tankData.charaData.user_character, AudioManager.BattleVoice.Attack_rice);
            base.StartCoroutine(_attack_by_shell(Battle2Info.inputcmd.tank_shell_id));
            return;
        }

        m_tankData.motionType = Battle2AI.UNITMOTIONTYPE.ATTACK;
        base.StartCoroutine( _itemAction() );
	}
	
	IEnumerator _itemAction()
	{
        List<int> tgs = Battle2Info.inputcmd.Get_Targets();
        Battle2.TARGETSELTYPE tstype = Battle2Info.inputcmd.Get_TargetMode();
        NR_parts_mst_tool tool = Battle2Info.inputcmd.Get_user_tool().master_data;
        
		string attack_eff;
		string hit_eff;
		string attack_se;
		string hit_se;
		bool flag = Battle2.EffectAction.GetEffectAndSE_Item(tool.tool_id, out attack_eff, out hit_eff, out attack_se, out hit_se);
        // Item and skill effects start at the avatar joint under the model, or at the model root
        // when no joint is found.
        Transform helperPoint = AvatarAssemblerAPI.GetJoint(m_obj.transform);
		if (null == helperPoint)
		{
			helperPoint = m_obj.transform;
		}

        m_unit.opponent_effect = hit_eff;
        m_unit.opponent_effect_se = hit_se;
        
		// The launch effect is skipped when the debug GUI disables effects, when there is no
		// attack effect, or when an auto command is active; the SE still plays.
		if (!Battle2DbgGUI.V.m_disableEffect && attack_eff != null && !Battle2Info.validAautoCommand)
		{
			Vector3? value = Battle2Info.enemyData.GetCenterOfTargetMonsters();
			Battle2.EffectAction.Play(attack_eff, helperPoint.position, helperPoint.rotation, value);
		}
		if (!string.IsNullOrEmpty(attack_se))
		{
            AudioManager.PlaySE(attack_se);
		}
		yield return new WaitForSeconds(0.2f);
		if (Battle2Coordinator.V.m_snrPlyr.m_reactionFunc != null)
		{
			Battle2Coordinator.V.m_snrPlyr.m_reactionFunc();
		}
        // When this tank's own unit index is among the targets, the hit effect also plays on this
        // tank, 0.2s after launch.
        if (tgs.FindIndex((int i) => { return i == m_tankData.charaData.unitIndex; }) >= 0)
        {
            Battle2.EffectAction.Play(hit_eff, m_transform.position, m_transform.rotation, 0f);
        }
		// The hit SE plays whether or not this tank was a target.
		if (!string.IsNullOrEmpty(hit_se))
		{
            AudioManager.PlaySE(hit_se);
        }
        m_tankData.motionType = Battle2AI.UNITMOTIONTYPE.IDLE;
    }

	//-----//
	public void SKILL()
	{
        m_tankData.motionType = Battle2AI.UNITMOTIONTYPE.ATTACK;
        base.StartCoroutine( _skillAction() );
	}

	IEnumerator _skillAction()
	{
        List<int> tgs = Battle2Info.inputcmd.Get_Targets();
        Battle2.TARGETSELTYPE tstype = Battle2Info.inputcmd.Get_TargetMode();
        NR_parts_user_character_skill s = Battle2Info.inputcmd.Get_user_character_skill();
        // With no skill detail at this level, nothing plays, but the coroutine still waits 0.2s
        // and returns to IDLE; this path never calls the reaction callback.
        NR_parts_mst_skill_detail skill = Global.param.master.GetMstSkillDetailDataByLevel(s.skill_id, s.skill_level, false);
		if (skill != null)
		{
			string attack_eff;
			string hit_eff;
			string attack_se;
			string hit_se;
			bool flag = Battle2.EffectAction.GetEffectAndSE_Skill(skill.skill_detail_id, out attack_eff, out hit_eff, out attack_se, out hit_se);

			Transform helperPoint = AvatarAssemblerAPI.GetJoint(m_obj.transform);
			if (null == helperPoint)
			{
				helperPoint = m_obj.transform;
			}

            m_unit.opponent_effect = hit_eff;
            m_unit.opponent_effect_se = hit_se;
            
			if (Battle2Util.CheckPlayEffect(attack_eff))
			{
				Vector3? value = Battle2Info.enemyData.GetCenterOfTargetMonsters();
				Battle2.EffectAction.Play(attack_eff, helperPoint.position, helperPoint.rotation, value);
			}
			if (!string.IsNullOrEmpty(attack_se))
			{
                AudioManager.PlaySE(attack_se);
			}

		}
		yield return new WaitForSeconds(0.2f);
        m_tankData.motionType = Battle2AI.UNITMOTIONTYPE.IDLE; 
    }



    void Start()
    {
    }
    
    void Update()
    {
        // Abnormal effects are updated before the wreck effect; each returns at once while the
        // tank data or its unit parameters are missing.
        ABNORMAL();
        BROKEN();
    }
    
    /// <summary>
    /// Names of skill effects that use the equipped weapon; ATTACK tests a skill's effect id
    /// against them.
    /// </summary>
    private enum USE_WEAPON_SKILL
    {
        atk_equip_weapon_sub_select_up_damage,
        atk_equip_weapon_main_select_up_damage,
        atk_equip_weapon_se_select_up_damage,
    }
    
    private void ABNORMAL()
    {
        if( m_tankData == null || m_tankData.unitParam == null ) { return; }
        
        Battle2AI.ABNSTATE abnState = m_tankData.unitParam.abn_tank;
        // A hidden model is treated as having no abnormality, so any effect still recorded is
        // stopped by the change handling below.
        if( !m_obj.activeSelf ) { abnState.Clear();	}
        
        Battle2AI.ABNSTATE saveAbn = m_saveAbnState;
        // With no change, the live effects only follow the model's position, and the saved state
        // is left as it is.
        if( saveAbn.IsEqual(abnState) ) {
            // 位置は常に同期
            // ▼持続性
            if( abnState.StatusContinuous != MLConstantEnum.STATUS_ABNORMAL.NONE &&
                ef_bs.ContainsKey( abnState.StatusContinuous.ToString() ) ) {
                Battle2.EffectPlayBase eb = ef_bs[ abnState.StatusContinuous.ToString() ];
                eb.m_obj.transform.position = m_transform.position;
            }
            // ▲持続性
            // ▼一時性
            if( abnState.StatusTemporary != MLConstantEnum.STATUS_ABNORMAL.NONE &&
                ef_bs.ContainsKey( abnState.StatusTemporary.ToString() ) ) {
                Battle2.EffectPlayBase eb = ef_bs[ abnState.StatusTemporary.ToString() ];
                eb.m_obj.transform.position = m_transform.position;
            }
            // ▲一時性
            // ▼ガスかかっている
            if( abnState.StatusGas != MLConstantEnum.STATUS_ABNORMAL.NONE &&
                ef_bs.ContainsKey( abnState.StatusGas.ToString() ) ) {
                Battle2.EffectPlayBase eb = ef_bs[ abnState.StatusGas.ToString() ];
                eb.m_obj.transform.position = m_transform.position;
            }
            // ▲ガスかかっている
            return;
        }
        
        // Each of the three slots is handled on its own. For example, a continuous slot going from
        // NONE to a status stops the NONE key (absent, so nothing happens) and starts the new one.
        if( saveAbn.StatusContinuous != abnState.StatusContinuous ) {
            StopEffect( saveAbn.StatusContinuous );
            StartEffect( abnState.StatusContinuous );
        }
        if( saveAbn.StatusTemporary != abnState.StatusTemporary ) {
            StopEffect( saveAbn.StatusTemporary );
            StartEffect( abnState.StatusTemporary );
        }
        if( saveAbn.StatusGas != abnState.StatusGas ) {
            StopEffect( saveAbn.StatusGas );
            StartEffect( abnState.StatusGas );
        }
        
        // Saved only after a change has been handled, so the next unchanged frame takes the
        // follow-only branch.
        m_saveAbnState = abnState;
    }
    
    private void StartEffect( MLConstantEnum.STATUS_ABNORMAL effect )
    {
        // At most one effect per status name, and nothing is spawned or recorded while the model
        // is hidden.
        if( ef_bs.ContainsKey( effect.ToString() ) ) { return; }
        
        if( m_obj.activeSelf ) {
            Battle2.EffectPlayBase eb = Effect3DAPI.m_manager.GetEffectPlay( effect, true );
            if( eb != null ) {
                eb.m_obj.transform.position = m_transform.position;
                eb.PLAY( this );
                ef_bs[ effect.ToString() ] = eb;
            }
        }
    }
    
    private void StopEffect( MLConstantEnum.STATUS_ABNORMAL effect )
    {
        string key = effect.ToString();
        
        // Nothing happens when the key is absent; otherwise the effect is stopped and forgotten so
        // a later StartEffect can spawn it again.
        if( ef_bs.ContainsKey( key ) ) { ef_bs[ key ].STOP(); ef_bs.Remove( key ); }
    }
    
    private string BRECK_EFFECT = "fx_bs_wreck_00";
    
    /// <summary>
    /// The wreck effect shows while remaining SP is at or below this percent of the maximum.
    /// </summary>
    private float BREAKRATIO = 20f;
    
    private void BROKEN()
    {
        if( m_tankData == null || m_tankData.unitParam == null ) { return; }
        
        bool contains = ef_bs.ContainsKey( BRECK_EFFECT );
        // For example, 15 of 100 gives 15, which shows the wreck; 30 of 100 gives 30, which
        // removes it. A zero maximum gives infinity (removes) or, when SP is also 0, NaN, which
        // fails both comparisons and leaves the effect as it is.
        double ratio = ( m_tankData.unitParam._sp / ( double ) m_tankData.unitParam._sp_max ) * 100.0f;
        if( contains ) {
            // The wreck stops when the model is hidden or SP rises above the threshold; otherwise
            // it follows the model and is replayed once it finishes.
            if( !m_obj.activeSelf || ratio > BREAKRATIO ) {
                // ブレイクしていないorゲームルール変更ブレイク解除
                ef_bs[ BRECK_EFFECT ].STOP();
                ef_bs.Remove( BRECK_EFFECT );
            } else {
                // 位置は常に同期
                Battle2.EffectPlayBase eb = ef_bs[ BRECK_EFFECT ];
                eb.m_obj.transform.position = m_transform.position;
                // 再生は再生していないときのみ
                if( ! ( ef_bs[ BRECK_EFFECT ] ).isPlay() ) { ( ef_bs[ BRECK_EFFECT ] ).PLAY( this ); }
            }
        } else {
            // The wreck starts only on a visible model at or below the threshold, and is recorded
            // so it is not spawned twice.
            if( m_obj.activeSelf && ratio <= BREAKRATIO ) {
                // ゲームルール変更ブレイク設定
                Battle2.EffectPlayBase eb = Effect3DAPI.m_manager.GetEffectPlay( BRECK_EFFECT );
                if( eb != null ) {
                    eb.m_obj.transform.position = m_transform.position;
                    eb.PLAY( this );
                    ef_bs[ BRECK_EFFECT ] = eb;
                }
            }
        }
    }
    
    //個別の異常回復
    public void ABNORMALCANCEL()
    {
        // The effect plays only on a visible model; the SE plays either way.
        if( m_obj.activeSelf ) {
            Battle2.EffectPlayBase eb = Effect3DAPI.m_manager.GetEffectPlay( "fx_treatment_10" );
            if( eb != null ) {
                eb.m_obj.transform.position = m_transform.position;
                eb.PLAY( this );
            }
        }
        AudioManager.PlaySE("se_036");//アイテムのSEと同じ訳なので
    }
    
    public void STANDBY()
    {
        // Plays the hit effect and SE that the acting unit's attack coroutine stored, at this
        // tank's position; the SE plays even when the model is hidden.
        Battle2AI.BattleUnit unit = Battle2Coordinator.V.m_roundcntl.m_curUnit;
        if( m_obj.activeSelf ) {
            Battle2.EffectPlayBase eb = Effect3DAPI.m_manager.GetEffectPlay( unit.opponent_effect );
            if( eb != null ) {
                eb.m_obj.transform.position = m_transform.position;
                eb.PLAY( this );
            }
        }
        if( !string.IsNullOrEmpty( unit.opponent_effect_se ) ) {
            AudioManager.PlaySE(unit.opponent_effect_se);
        }
    }
    
    // 個別の回復
    public void RECOVERY()
    {
        if( m_obj.activeSelf ) {
            Battle2.EffectPlayBase eb = Effect3DAPI.m_manager.GetEffectPlay( "fx_recovery_hp_10" );
            if( eb != null ) {
                eb.m_obj.transform.position = m_transform.position;
                eb.PLAY( this );
            }
        }
        AudioManager.PlaySE("se_036");
    }
    
    // 防御
    public void GUARD()
    { 
        Vector3 pos = m_transform.position;
        // The guard effect goes to a child named guard_point when one exists, else to the model
        // position.
        GameObject obj = HierarchyUtility.FindGameObject( m_transform, "guard_point", true );
        if( obj != null ) {
            pos = obj.transform.position;
        }
        base.StartCoroutine( _guard(pos) );
    }
    
    private IEnumerator _guard( Vector3 pos )
    {
        // Waits one frame before the guard effect plays.
        yield return null;  // set_up_effect
        Battle2.EffectAction.Play( "fx_guard_00", pos, false );
    }

    // パッシブスキルのエフェクト再生
    public void PASSIVESKILL_EFFECT( string skill_detail_id )
	{
        NR_parts_mst_skill_detail skillDetail = Global.param.master.GetMstSkillDetailData(skill_detail_id, false);
        string hit_effect = skillDetail.hit_effect;
        string action_se = skillDetail.action_se;
        // エフェクト
		if ( null != m_obj && m_obj.activeSelf && !string.IsNullOrEmpty(hit_effect)) {
			Battle2.EffectAction.Play( hit_effect, m_transform.position, false );
		}
        // SE
        if ( !string.IsNullOrEmpty(action_se) ) {
            AudioManager.PlaySE( action_se );
        }

	}
}
