/*
 * Drives the on-screen presentation of one battle character: showing and hiding, death, victory
 * and defeat poses, movement, weapon, item and skill attacks, damage reactions, weapon swaps and
 * status-abnormality effects. Outside code calls the upper-case public methods, and each sets the
 * unit's motion type and plays an animation through AvatarAssemblerAPI. Action methods also start
 * a coroutine that waits for timing values, plays effects and sounds, stores the hit effect and SE
 * on the unit, calls the scenario player's reaction callback, waits for the animation (capped) and
 * returns the motion type to IDLE. Update compares the unit's abnormal-status flags each frame
 * with the last seen copy, starting and stopping looped effects kept in a dictionary. IsIdle reads
 * the shared motion type so callers can tell when an action has finished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Battle2;
using UnityEngine;
using Battle2AI;

/// <summary>
///	バトルキャラご自由せいぎょクラス
/// </summary>
public class Battle2ControlChara : MonoBehaviour
{
	/// <summary>
	/// Holds all per-character state: the unit whose position mode and motion type this class reads
	/// and writes, the ids passed to AvatarAssemblerAPI, and the user character used for voices. It
	/// must be assigned before use, because only ABNORMAL checks it for null.
	/// </summary>
	public CHARADATA m_charaData;

	public LEFTRIGHT m_leftRight
	{
		get {
			// Only LEFT_ATTACKPOSITION gives LEFT. Every other mode gives RIGHT, including NONE,
			// which _setDeath assigns.
			return m_charaData.unit.positioMode == PLAYERPOSITIONMODE.LEFT_ATTACKPOSITION ? LEFTRIGHT.LEFT : LEFTRIGHT.RIGHT;
		}
	}
	public bool m_bGetInTank
	{
		get {
			return m_charaData.bGetInTank;
		}
	}

	private BattleUnit m_unit
	{
		get {
			return m_charaData.unit;
		}
	}

	/// <summary>
	/// Reads and writes the motion type on the unit itself, so other code looking at the unit sees
	/// the change. With no unit, reads report IDLE and writes are dropped.
	/// </summary>
	private UNITMOTIONTYPE m_motionType
	{
		get { return m_unit == null ? UNITMOTIONTYPE.IDLE : m_unit.motionType; }
		set { if (m_unit != null) {m_unit.motionType = value;} }
	}

	private GameObject __obj;
	/// <summary>
	/// Lazily caches the first child, which holds the visible model. HIDE and SHOW toggle this
	/// child while the root stays active. GetChild(0) requires at least one child.
	/// </summary>
	private GameObject m_obj
	{
		get {
			if (__obj == null)
			{
				__obj = this.transform.GetChild(0).gameObject;
			}

			return __obj;
		}
	}

	private Transform __transform;
	/// <summary>
	/// Transform of the model child, used as the origin and rotation for effects. WIN and LOSE move
	/// the root, not this child.
	/// </summary>
	private Transform m_transform
	{
		get {
			if (__transform == null)
			{
				__transform = this.m_obj.transform;
			}

			return __transform;
		}
	}
	/// <summary>
	/// Current weapon model name, where empty means no model. It is passed to every weapon-aware
	/// animation, and CHANGEWEAPON compares against it so the same model is not loaded twice.
	/// </summary>
	public string m_weaponModelName = string.Empty;

	private Transform __weapon_attach_node;
	private Transform m_weapon_attach_node
	{
		get {
			if (__weapon_attach_node != null)
			{
				return __weapon_attach_node;
			}

			// Searches the whole hierarchy under the root. A hit is cached, but a miss is not, so
			// the next access searches again.
			var o = HierarchyUtility.FindGameObject(this.transform, "Bhlp_Ha_a", false);

			if (o != null)
			{
				__weapon_attach_node = o.transform;
			}

			return __weapon_attach_node;
		}
	}

	private Dictionary<string, EffectPlayBase> __ef_bs;
	/// <summary>
	/// Looped status effects now playing, keyed by the STATUS_ABNORMAL name. StartEffect adds
	/// entries, StopEffect removes them, and ABNORMAL moves them to follow the model.
	/// </summary>
	private Dictionary<string, EffectPlayBase> ef_bs {
		get {
			if (__ef_bs == null)
			{
				__ef_bs = new Dictionary<string, EffectPlayBase>();
			}

			return __ef_bs;
		}
	}

	public Animation m_anim
	{
		// Legacy Animation of the model child. The coroutines poll its isPlaying to wait for a
		// clip to end.
		get { return this.m_obj.animation; }
	}

	#region 初期化処理

	//	開始処理
	void Start()
	{
	}

	#endregion



	#region 更新

	//	更新
	void Update()
	{
		// Polls abnormal status every frame, so status effects follow flag changes without an
		// explicit call.
		this.ABNORMAL();
	}

	#endregion



	#region 外部メソッド

	/// <summary>
	///	キャラを（隠し）ます
	/// </summary>
	public void HIDE()
	{
		if (this.m_obj == null)
		{
			return;
		}

		this.m_obj.SetActive(false);

		// Resetting to IDLE lets IsIdle report true for a hidden character that was mid-action.
		this.m_motionType = UNITMOTIONTYPE.IDLE;
	}

	/// <summary>
	///	キャラが死にます
	/// </summary>
	public void KILLED()
	{
		// KILLED differs from DEAD only in recording this unit as the round's latest dead player
		// and playing the death voice. The KILLED motion here is transient, because _setDeath
		// below overwrites it with IDLE.
		this.m_motionType = UNITMOTIONTYPE.KILLED;
		if (this.m_obj != null)
			this.m_obj.SetActive(false);

		Calc.Killed(this.m_charaData.unit);
		Battle2Coordinator.V.m_roundcntl.m_latestDeadPlayer = this.m_charaData.unit;

		AudioManager.PlayBattleVoice(m_charaData.user_character, AudioManager.BattleVoice.Dead);

		this._setDeath();
	}

	/// <summary>
	///	キャラが死んだ状態にします
	/// </summary>
	public void DEAD()
	{
		this.m_motionType = UNITMOTIONTYPE.KILLED;

		Calc.Killed(this.m_charaData.unit);

		if (this.m_obj != null)
			this.m_obj.SetActive(false);

		this._setDeath();
	}

	/// <summary>
	///	キャラが死んだ状態にします
	/// </summary>
	private void _setDeath()
	{
		// After this, m_leftRight reports RIGHT, because NONE is not the left position mode.
		this.m_unit.positioMode = PLAYERPOSITIONMODE.NONE;
		this.m_unit.attack_timestamp = 0;
		this.m_motionType = UNITMOTIONTYPE.IDLE;
	}

	public bool IS_ACTIVE()
	{
		// Uses activeSelf, so a model whose parent is inactive still counts as active here.
		return (this.m_obj != null && this.m_obj.activeSelf);
	}

	/// <summary>
	///	キャラを（見せ）ます
	/// </summary>
	public void SHOW()
	{
		if (this.m_obj == null)
		{
			return;
		}

		this.m_obj.SetActive(true);

		// When SETWEAPON_IFNEED starts a weapon change, that change plays the weapon-get pose and
		// then idles. Only when no change is needed does the idle pose play directly here.
		if( !this.SETWEAPON_IFNEED() ) {
			this._idle();
		}

		//	影を出します
		AvatarAssemblerAPI.GetShadow(m_charaData.character_id);

	}

	/// <summary>
	///	キャラが勝利します
	/// </summary>
	public void WIN()
	{
		if (this.m_obj == null)
		{
			return;
		}

		//	タンクにいる場合は武器を消す

		if(m_bGetInTank)
		{
			// Inside a tank the weapon is hidden and the name cleared, so the win pose below is
			// played with an empty weapon name.
			AvatarAssemblerAPI.HideWeapon(m_obj);
			m_weaponModelName = string.Empty;
		}


		// Moves the root to the world origin. m_transform belongs to the child and keeps its local
		// offset.
		this.transform.position = Vector3.zero;


		this.m_obj.SetActive(true);
		AvatarAssemblerAPI.GetShadow(m_charaData.character_id);
		this.m_motionType = UNITMOTIONTYPE.IDLE;

		if (m_charaData.is_animal)
		{
			// Animals use a different pose type and the fixed weapon name "XX" instead of the
			// current weapon.
			AvatarAssemblerAPI.PlayAnimation(m_charaData.character_id, AvatarAssemblerAPI.AnimationType._hoe02, "XX");
		}
		else
		{
			AvatarAssemblerAPI.PlayAnimation(
				m_charaData.character_id,
				AvatarAssemblerAPI.AnimationType._posewin,
				m_weaponModelName);
		}

		AudioManager.PlayBattleVoice(m_charaData.user_character, AudioManager.BattleVoice.Win);
	}

	/// <summary>
	///	キャラが敗北します
	/// </summary>
	public void LOSE()
	{
		this.transform.position = Vector3.zero;

		// Unlike WIN, there is no check for a missing model here.
		this.m_obj.SetActive(true);
		AvatarAssemblerAPI.GetShadow(m_charaData.character_id);
		this.m_motionType = UNITMOTIONTYPE.IDLE;

		AvatarAssemblerAPI.PlayAnimation(
			m_charaData.character_id,
			AvatarAssemblerAPI.AnimationType._posedead,
			m_weaponModelName);
	}

	/// <summary>
	///	キャラが待機します
	/// </summary>
	public void IDLE()
	{
		this.m_motionType = UNITMOTIONTYPE.IDLE;
		this._idle();
	}

	/// <summary>
	///	キャラが待機します
	/// </summary>
	private void _idle()
	{
		AvatarAssemblerAPI.PlayAnimation(
			m_charaData.character_id,
			AvatarAssemblerAPI.AnimationType._weaponwait,
			m_weaponModelName);
	}

	/// <summary>
	///	キャラが移動を始めます
	/// </summary>
	public void WALK()
	{
		// WALK and RUN differ only in the clip. No coroutine follows, so the motion stays MOVE
		// until another method changes it.
		this.m_motionType = UNITMOTIONTYPE.MOVE;
		AvatarAssemblerAPI.PlayAnimation(
			m_charaData.character_id, AvatarAssemblerAPI.AnimationType._walk, m_weaponModelName);
	}

	/// <summary>
	///	キャラが移動を始めます
	/// </summary>
	public void RUN()
	{
		this.m_motionType = UNITMOTIONTYPE.MOVE;
		AvatarAssemblerAPI.PlayAnimation(
			m_charaData.character_id, AvatarAssemblerAPI.AnimationType._run, m_weaponModelName);
	}

	/// <summary>
	///	キャラが攻撃を始めます
	/// </summary>
	public void ATTACK()
	{
		// Branches are checked in order: animal, then a chosen tool (a thrown item), then a chosen
		// character skill, then a plain weapon attack.
		if (m_charaData.is_animal)
		{
			ANIMAL_ATTACK();
			return;
		}

		if(Battle2Info.inputcmd.user_tool_id != 0)
		{
			ITEM(true);
			return;
		}

		// Sets the motion on m_charaData rather than through m_motionType.
		m_charaData.motionType = UNITMOTIONTYPE.ATTACK;

		var weapon = m_weaponModelName;

		if(Battle2Info.inputcmd.user_character_skill_id != 0)
		{
			var s = Battle2Info.inputcmd.Get_user_character_skill();
			var skill = Global.param.master.GetMstSkillDetailDataByLevel(s.skill_id, s.skill_level);

			if(skill != null)
			{
				// A skill's own model takes priority. Failing that, a skill whose skill_effect_id
				// matches a USE_WEAPON_SKILL member uses the model of the weapon picked in the
				// input command. Otherwise the current weapon is kept.
				if( !string.IsNullOrEmpty(skill.model) ){
					weapon = skill.model;
				}
				else if(
					Enum.IsDefined(
						typeof(USE_WEAPON_SKILL), skill.skill_effect_id)){

					var uw = Global.param.user.GetUserCharacterWeaponData(
						Battle2Info.inputcmd.user_character_weapon_id);
							
					if(uw != null)
					{
						weapon = uw.master_data.model;
					}
				}

				// The animations and the _attackSkill coroutine start only when GetWeapon's
				// callback runs. The return skips the plain path. A null skill falls through to
				// the plain attack below.
				AvatarAssemblerAPI.GetWeapon(m_charaData.character_id, weapon, ()=>{
					AvatarAssemblerAPI.PlayAnimation(
						m_charaData.character_id, AvatarAssemblerAPI.AnimationType._attack, weapon);
					AvatarAssemblerAPI.PlayWeaponAnimation(
						m_charaData.character_id, weapon);

					this.StartCoroutine(
						this._attackSkill(skill, weapon));

				});

				return;
			}
		}

		AvatarAssemblerAPI.PlayAnimation(
			m_charaData.character_id, AvatarAssemblerAPI.AnimationType._attack, weapon);
		AvatarAssemblerAPI.PlayWeaponAnimation(
			m_charaData.character_id, weapon);

		this.StartCoroutine(this._attack());
	}

	private void ANIMAL_ATTACK()
	{
		m_charaData.motionType = UNITMOTIONTYPE.ATTACK;

		// Falls back to the generic attack when no action is chosen, no action parameters exist,
		// or the motion name contains "attack". Otherwise the named motion plays directly and
		// _animalSkill gets the first timing detail for this body type, or null.
		if (AnimalInput.m_action_id == 0 ||
			AnimalInput.m_db_action_param == null ||
			AnimalInput.m_db_action_param.motion_name.Contains("attack"))
		{
			AvatarAssemblerAPI.PlayAnimation(m_charaData.character_id, AvatarAssemblerAPI.AnimationType._attack, m_weaponModelName);
			AvatarAssemblerAPI.PlayWeaponAnimation(m_charaData.character_id, m_weaponModelName);

			this.StartCoroutine(this._attack());
			return;
		}

		AvatarAssemblerAPI.PlayAnimation(m_obj, AnimalInput.m_db_action_param.motion_name);

		var d = AvatarDataUtil.Instance.GetNoHumanAnimationData(
			m_charaData.bodyType.ToString(), AnimalInput.m_db_action_param.motion_name);

		if (d != null)
		{
			this.StartCoroutine(this._animalSkill(d.deteils[0]));
			return;
		}

		this.StartCoroutine(this._animalSkill(null));
	}
	
	/// <summary>
	///	キャラが攻撃を始めます
	/// </summary>
	private IEnumerator _attack()
	{
		// Defaults: 0.66 s until the effect, 0.2 s more until the hit reaction, and weapon kind 1
		// for the melee voice. When animation data is found, its effectFrame and hitFrame replace
		// the first two and are passed straight to WaitForSeconds as seconds.
		float waitTime = 0.66f;
		float hitTime = 0.2f;
		int weaponType = 1;

		NR_parts_user_character_weapon weapon = null;

			// Finds this character's UI entry by character id to learn the weapon in use. With no
			// entry or no weapon, all defaults stay.
			var _cp = Battle2Coordinator.V.m_uiMan.GetCharacterParamList().Find(i => i.m_user_character_id == m_charaData.character_id);

			if (_cp != null)
			{
				weapon = Global.param.user.GetUserCharacterWeaponData(_cp.m_use_weapon_id);

				if (weapon != null)
				{
					NR_parts_user_character userCharacter = this.m_charaData.user_character;

					string model = ((MLConstantEnum.AVATAR_BODY_TYPE) userCharacter.body).ToString();
					MonsterAnimationData data = AvatarDataUtil.Instance.GetHumanAttackAnimationData(model, weapon.master_data);
					if (data != null)
					{
						waitTime = data.deteils[0].effectFrame;
						hitTime = data.deteils[0].hitFrame;
					}
				}
			}


		string attack_eff = null;
		string hit_eff = null;
		string attack_se = null;
		string hit_se = null;
		
		// Runs even when weapon is null, filling the attack and hit effect and SE names.
		var b = EffectAction.GetEffectAndSE_Chara(weapon, out attack_eff, out hit_eff, out attack_se, out hit_se);

		if (weapon != null)
		{
			weaponType = weapon.master_data.kind;
		}

		// Kind 2 selects the ranged voice. Every other kind, including the default 1, selects the
		// melee voice.
		if (weaponType.Equals(2))
		{
			AudioManager.PlayBattleVoice(m_charaData.user_character, AudioManager.BattleVoice.Attack_range);
		}
		else
		{
			AudioManager.PlayBattleVoice(m_charaData.user_character, AudioManager.BattleVoice.Attack_mell);
		}

		yield return new WaitForSeconds(waitTime);

		//	エフェクトを出す位置
		var helperPoint = AvatarAssemblerAPI.GetEffectHelper(m_charaData.character_id, m_weaponModelName);
		if (null == helperPoint)
		{
			// Without an effect helper on the weapon, the effect starts from the model's own
			// position.
			helperPoint = m_obj.transform;
		}

		// DAMAGE and STANDBY read these from the round's current unit, so they are stored before
		// the reaction callback below fires.
		m_unit.opponent_effect = hit_eff;
		m_unit.opponent_effect_se = hit_se;


		//	攻撃エフェクトを発生
		if (Battle2Util.CheckPlayEffect(attack_eff))
		{
			// The effect is aimed at the center of the targeted monsters.
			var pos = Battle2Info.enemyData.GetCenterOfTargetMonsters();
			EffectAction.Play(attack_eff, helperPoint.position, m_transform.rotation, pos);
			// In this path the attack SE plays only when the attack effect plays.
			if (string.IsNullOrEmpty(attack_se) == false)
			{
				AudioManager.PlaySE(attack_se);
			}
		}

		yield return new WaitForSeconds(hitTime);




		// Tells the scenario player that the hit moment has been reached.
		if(Battle2Coordinator.V.m_snrPlyr.m_reactionFunc != null){
			Battle2Coordinator.V.m_snrPlyr.m_reactionFunc();
		}

		//	アニメが終わるまで待つ
		float limit = Time.time + 5.0f;
		// Waits for the clip to end, capped at 5 s. A looping clip therefore holds ATTACK for at
		// most about 5 s.
		while (m_anim.isPlaying && Time.time < limit)
		{
			yield return null;
		}


		m_motionType = UNITMOTIONTYPE.IDLE;
	}

	/// <summary>
	///	キャラが攻撃を始めます
	/// </summary>
	private IEnumerator _attackSkill(NR_parts_mst_skill_detail skill, string weapon)
	{
		float waitTime = 0.66f;
		float hitTime = 0.2f;

		string attack_eff = null;
		string hit_eff = null;
		string attack_se = null;
		string hit_se = null;

		// Skill-specific effects come first. If that lookup returns false, the weapon lookup fills
		// the names instead.
		var b = EffectAction.GetEffectAndSE_Skill(skill, out attack_eff, out hit_eff, out attack_se, out hit_se);

		if (!b)
		{
			b = EffectAction.GetEffectAndSE_Chara(weapon, out attack_eff, out hit_eff, out attack_se, out hit_se);
		}


		NR_parts_user_character userCharacter = this.m_charaData.user_character;
		string model = ((MLConstantEnum.AVATAR_BODY_TYPE) userCharacter.body).ToString();

		// Timing is looked up by the weapon model name actually used, which may be the skill's
		// model. The defaults remain if there is no data.
		MonsterAnimationData data = AvatarDataUtil.Instance.GetHumanAttackAnimationData(model, weapon);
		if (data != null)
		{
			waitTime = data.deteils[0].effectFrame;
			hitTime = data.deteils[0].hitFrame;
		}

		// Plays the skill voice whatever the weapon kind.
		AudioManager.PlayBattleVoice(m_charaData.user_character, AudioManager.BattleVoice.Skill);


		yield return new WaitForSeconds(waitTime);

		//	エフェクトを出す位置
		var helperPoint = AvatarAssemblerAPI.GetEffectHelper(m_charaData.character_id, weapon);
		if (null == helperPoint)
		{
			helperPoint = m_obj.transform;
		}

		m_unit.opponent_effect = hit_eff;
		m_unit.opponent_effect_se = hit_se;

		//	攻撃エフェクトを発生
		if (Battle2Util.CheckPlayEffect(attack_eff))
		{
			var pos = Battle2Info.enemyData.GetCenterOfTargetMonsters();
			EffectAction.Play(attack_eff, helperPoint.position, m_transform.rotation, pos);
		}
		// Unlike _attack, the attack SE plays even when the effect check fails.
		if (!string.IsNullOrEmpty(attack_se))
		{
			AudioManager.PlaySE(attack_se);
		}

		yield return new WaitForSeconds(hitTime);

		if(Battle2Coordinator.V.m_snrPlyr.m_reactionFunc != null){
			Battle2Coordinator.V.m_snrPlyr.m_reactionFunc();
		}

		//	アニメが終わるまで待つ
		float limit = Time.time + 5.0f;
		while (m_anim.isPlaying && Time.time < limit)
		{
			yield return null;
		}

		// When the skill brought its own model, the regular weapon is re-requested with a
		// weapon-get pose and a wait of up to 2 s. Both branches end in IDLE and the idle pose.
		if (!string.IsNullOrEmpty(skill.model))
		{
			AvatarAssemblerAPI.GetWeapon(this.m_charaData.character_id, this.m_weaponModelName, ()=>{
				AvatarAssemblerAPI.PlayAnimation(
					m_charaData.character_id,
					AvatarAssemblerAPI.AnimationType._weaponget,
					m_weaponModelName);
			});


			limit = Time.time + 2.0f;
			while (m_anim.isPlaying && Time.time < limit)
			{
				yield return null;
			}

			m_motionType = UNITMOTIONTYPE.IDLE;
			_idle();
		}
		else
		{
			m_motionType = UNITMOTIONTYPE.IDLE;
			_idle();
		}
	}

	private IEnumerator _animalSkill(MonsterAnimationDeteil deteil = null)
	{
		string st_effect = null;
		string st_se = null;
		string act_effect = null;
		string act_se = null;
		string effect = null;
		string eff_se = null;

		float wait = 0.66f;

		Transform helper = null;

		// Only helperName from the detail is used. An unknown name or a null detail falls back to
		// the model transform.
		if (null != deteil)
		{
			if( m_animal_helpers.ContainsKey(deteil.helperName) ){
				helper = m_animal_helpers[deteil.helperName];
			}
		}

		if (null == helper)
		{
			helper = m_obj.transform;
		}

		AudioManager.PlayBattleVoice(m_charaData.user_character, AudioManager.BattleVoice.Skill);
		// When the auto command is valid, the lookup is skipped and all six names stay null. No
		// effects or sounds play then, but the reaction callback and the return to idle still run.
		bool b = (Battle2Info.validAautoCommand == false) ?
			EffectAction.GetEffectAndSE_Monster(
				AnimalInput.m_db_action_param, out st_effect, out st_se, out act_effect, out act_se, out effect, out eff_se
			) : false;

		m_unit.opponent_effect = effect;
		m_unit.opponent_effect_se = eff_se;

		if (Battle2Util.CheckPlayEffect(st_effect))
		{
			EffectAction.Play(st_effect, helper.position, m_transform.rotation, 0.0f);
		}

		if (!string.IsNullOrEmpty(st_se))
		{
			AudioManager.PlaySE(st_se);
		}

		// A fixed 0.66 s wait, not the detail's timing values.
		yield return new WaitForSeconds(wait);

		if (Battle2Util.CheckPlayEffect(act_effect) && helper != null && m_transform != null)
		{
			EffectAction.Play(act_effect, helper.position, m_transform.rotation, 0.0f);
		}

		if (!string.IsNullOrEmpty(act_se))
		{
			AudioManager.PlaySE(act_se);
		}

		if(Battle2Coordinator.V.m_snrPlyr.m_reactionFunc != null){
			Battle2Coordinator.V.m_snrPlyr.m_reactionFunc();
		}

		// A fixed 3 s wait instead of polling the animation, then idle.
		yield return new WaitForSeconds(3.0f);

		m_motionType = UNITMOTIONTYPE.IDLE;
		_idle();
	}

	/// <summary>
	///	キャラがダメージモーションに切り替わります
	/// </summary>
	public void DAMAGE()
	{
		Battle2Util.PlayAnime_weapon_and_action(this.m_anim, this.m_weaponModelName, "_damage");

		// The SE comes from the unit whose turn it is, stored there by that attacker's coroutine.
		var p = Battle2Coordinator.V.m_roundcntl.m_curUnit;

		AudioManager.PlayBattleVoice(m_charaData.user_character, AudioManager.BattleVoice.Damage);

		if (string.IsNullOrEmpty(p.opponent_effect_se) == false)
		{
			AudioManager.PlaySE(p.opponent_effect_se);
		}

		// StartCoroutine fails on an inactive object. In that case the motion type is left as it
		// is.
		if (this.gameObject != null && this.gameObject.activeSelf)
		{
			this.StartCoroutine(this._damage());
		}
	}

	/// <summary>
	///	キャラがダメージモーションに切り替わります
	/// </summary>
	private IEnumerator _damage()
	{
		// A fixed 0.5 s damage reaction before returning to IDLE.
		yield return new WaitForSeconds(0.5f);
		this.m_motionType = UNITMOTIONTYPE.IDLE;
	}

	/// <summary>
	///	武器を交換します
	/// </summary>
	public void CHANGEWEAPON(string model)
	{
		// Same-name models are skipped, so no reload, sound or pose plays.
		if (m_weaponModelName == model)
		{
			return;
		}

		// Stops a pending _changeWeapon so its later idle pose does not cut into the new
		// weapon-get pose. routineWork is only set inside the load callback, so a load still in
		// progress is not cancelled.
		if( this.routineWork != null)
		{
			StopCoroutine(this.routineWork);
		}

		// The name is updated before the load finishes, so animations in between already use the
		// new name.
		m_weaponModelName = model;
		AvatarAssemblerAPI.GetWeapon(m_charaData.character_id, model, () =>
		{
			AvatarAssemblerAPI.PlayAnimation(
				m_charaData.character_id,
				AvatarAssemblerAPI.AnimationType._weaponget,
				m_weaponModelName);
			
			AudioManager.PlaySE("se_056");
			
			// The handle is kept so the next weapon change can stop this coroutine.
			this.routineWork = this._changeWeapon();
			this.StartCoroutine(this.routineWork);
		});
	}

	/// <summary>
	///	武器を交換（クイックタイム用）
	/// </summary>
	public void CHANGEWEAPON_QUICKTIME(string model)
	{
		// Same as CHANGEWEAPON but without the weapon-get pose or the follow-up idle. Only the SE
		// plays once the load finishes.
		if (m_weaponModelName == model)
		{
			return;
		}

		if( this.routineWork != null)
		{
			StopCoroutine(this.routineWork);
		}

		m_weaponModelName = model;
		AvatarAssemblerAPI.GetWeapon(m_charaData.character_id, model, () =>
		{
			AudioManager.PlaySE("se_056");
		});
	}


	/// <summary>
	///	武器を交換します
	/// </summary>
	private IEnumerator _changeWeapon()
	{
		// Humans hold the weapon-get pose for 1 s before idling. Animals idle at once.
		if (!m_charaData.is_animal)
		{
			yield return new WaitForSeconds(1.0f);
			_idle();
		}
		else
		{
			_idle();
		}
	}

	/// <summary>
	/// ATTACK passes true for a thrown tool, and other callers default to using the item.
	/// Requesting an empty model name before starting swaps out the weapon model.
	/// </summary>
	public void ITEM(bool attak = false)
	{
		m_charaData.motionType = UNITMOTIONTYPE.ATTACK;

		AvatarAssemblerAPI.GetWeapon(m_charaData.character_id, string.Empty, () =>
		{
			this.StartCoroutine(this._itemAction(attak));
		});
	}

	/// <summary>
	///	アイテム使用時の演出
	/// </summary>
	private IEnumerator _itemAction(bool isAttack)
	{
		List<int> tgs = Battle2Info.inputcmd.Get_Targets();
		TARGETSELTYPE tstype = Battle2Info.inputcmd.Get_TargetMode();
		NR_parts_mst_tool tool = Battle2Info.inputcmd.Get_user_tool().master_data;

		// A joint on the model is the effect origin, with m_transform as the fallback.
		var helperPoint = AvatarAssemblerAPI.GetJoint(this.m_obj.transform);
		float wait = 0.0f;
		float hitWait = 0.2f;

		// Throwing waits 0.66 s and then 0.2 s. Using an item waits 1.32 s and then 0.5 s.
		if (isAttack)
		{
			wait = 0.66f;
			AvatarAssemblerAPI.PlayAnimation(
					m_charaData.character_id,
					AvatarAssemblerAPI.AnimationType._throwing,
					"XX");
		}
		else
		{
			wait = 1.32f;
			hitWait = 0.5f;
			AvatarAssemblerAPI.PlayAnimation(
					m_charaData.character_id,
					AvatarAssemblerAPI.AnimationType._useitem,
					"XX");
		}

		if (null == helperPoint)
		{
			helperPoint = m_transform;
		}

		yield return new WaitForSeconds(wait);

		string attack_eff = null;
		string hit_eff = null;
		string attack_se = null;
		string hit_se = null;

		var b = EffectAction.GetEffectAndSE_Item(tool.tool_id, out attack_eff, out hit_eff, out attack_se, out hit_se);


		m_unit.opponent_effect = hit_eff;
		m_unit.opponent_effect_se = hit_se;


		//	攻撃エフェクトを発生
		if (Battle2Util.CheckPlayEffect(attack_eff))
		{
			var pos = Battle2Info.enemyData.GetCenterOfTargetMonsters();
			EffectAction.Play(attack_eff, helperPoint.position, helperPoint.rotation, pos);
		}
		if (!string.IsNullOrEmpty(attack_se))
		{
			AudioManager.PlaySE(attack_se);
		}

		yield return new WaitForSeconds(hitWait);


		if(Battle2Coordinator.V.m_snrPlyr.m_reactionFunc != null){
			Battle2Coordinator.V.m_snrPlyr.m_reactionFunc();
		}

		// For a used item, the hit effect also plays on this character when its unitIndex is among
		// the targets. The hit SE plays whether or not it is targeted.
		if(isAttack == false){
			if (tgs.FindIndex(i => i == this.m_charaData.unitIndex) >= 0)
			{
				EffectAction.Play(hit_eff, m_transform.position, m_transform.rotation, 0.0f);
			}

			if (string.IsNullOrEmpty(hit_se) == false)

			{
				AudioManager.PlaySE(hit_se);
			}
		}

		//	アニメが終わるまで待つ
		float limit = Time.time + 5.0f;
		while (m_anim.isPlaying && Time.time < limit)
		{
			yield return null;
		}
		
		// The motion becomes IDLE only in the GetWeapon callback, so IsIdle stays false until the
		// regular weapon has loaded again.
		this._idle();
		AvatarAssemblerAPI.GetWeapon(this.m_charaData.character_id, this.m_weaponModelName, () => {
			m_motionType = UNITMOTIONTYPE.IDLE;
		});
	}

	public void SKILL()
	{
		m_charaData.motionType = UNITMOTIONTYPE.ATTACK;
		this.StartCoroutine(this._skillAction());
	}

	/// <summary>
	///	スキル使用時の演出
	/// </summary>
	private IEnumerator _skillAction()
	{
		List<int> tgs = Battle2Info.inputcmd.Get_Targets();
		TARGETSELTYPE tstype = Battle2Info.inputcmd.Get_TargetMode();
		NR_parts_user_character_skill s = Battle2Info.inputcmd.Get_user_character_skill();
		NR_parts_mst_skill_detail skill = Global.param.master.GetMstSkillDetailDataByLevel(s.skill_id, s.skill_level);

		// If the skill lookup fails, the animation and effects are skipped, but the 0.2 s wait,
		// the reaction callback and the return to IDLE still run.
		if (skill != null)
		{
			float wait = 1.32f;
			AvatarAssemblerAPI.PlayAnimation(
				m_charaData.character_id,
				AvatarAssemblerAPI.AnimationType._useitem,
				"XX");
			
			AudioManager.PlayBattleVoice(m_charaData.user_character, AudioManager.BattleVoice.Skill);

			yield return new WaitForSeconds(wait);

			string attack_eff = null;
			string hit_eff = null;
			string attack_se = null;
			string hit_se = null;
			bool b = EffectAction.GetEffectAndSE_Skill(skill.skill_detail_id, out attack_eff, out hit_eff, out attack_se, out hit_se);

			//	エフェクトを出す位置
			var helperPoint = m_transform;

			m_unit.opponent_effect = hit_eff;
			m_unit.opponent_effect_se = hit_se;

			//	攻撃エフェクトを発生
			if (Battle2Util.CheckPlayEffect(attack_eff))
			{
				var pos = Battle2Info.enemyData.GetCenterOfTargetMonsters();
				EffectAction.Play(attack_eff, helperPoint.position, helperPoint.rotation ,pos);
			}
			if (!string.IsNullOrEmpty(attack_se))
			{
				AudioManager.PlaySE(attack_se);
			}
		}

		yield return new WaitForSeconds(0.2f);

		if(Battle2Coordinator.V.m_snrPlyr.m_reactionFunc != null){
			Battle2Coordinator.V.m_snrPlyr.m_reactionFunc();
		}

		//	アニメが終わるまで待つ
		float limit = Time.time + 5.0f;
		while (m_anim.isPlaying && Time.time < limit)
		{
			yield return null;
		}

		// Unlike _attackSkill, the idle pose is not replayed here.
		m_motionType = UNITMOTIONTYPE.IDLE;

	}

	/// <summary>
	/// The abnormal state seen last frame, compared with the current flags and replaced at the end
	/// of each change.
	/// </summary>
	private ABNSTATE m_saveAbnState;
	
	private void ABNORMAL()
	{
		// Does nothing until the character data and its parameters are assigned.
		if (m_charaData == null || m_charaData.unitParam == null)
		{
			return;
		}

		var abnFlgs = m_charaData.unitParam.abn;

		// While the model is hidden, the flags are cleared, so any playing status effect is
		// stopped as a change.
		if (!m_obj.activeSelf)
		{
			abnFlgs.Clear();
		}

		var saveFlgs = m_saveAbnState;
		// With no change, each of the three slots (continuous, temporary and gas) that has a
		// playing effect keeps it at the model's position.
		if (saveFlgs.IsEqual(abnFlgs))
		{
			if (abnFlgs.StatusContinuous != MLConstantEnum.STATUS_ABNORMAL.NONE && ef_bs.ContainsKey(abnFlgs.StatusContinuous.ToString()))
			{
				var ep = ef_bs[abnFlgs.StatusContinuous.ToString()];
				ep.m_obj.transform.position = m_transform.position;
			}

			if (abnFlgs.StatusTemporary != MLConstantEnum.STATUS_ABNORMAL.NONE && ef_bs.ContainsKey(abnFlgs.StatusTemporary.ToString()))
			{
				var ep = ef_bs[abnFlgs.StatusTemporary.ToString()];
				ep.m_obj.transform.position = m_transform.position;
			}

			if (abnFlgs.StatusGas != MLConstantEnum.STATUS_ABNORMAL.NONE && ef_bs.ContainsKey(abnFlgs.StatusGas.ToString()))
			{
				var ep = ef_bs[abnFlgs.StatusGas.ToString()];
				ep.m_obj.transform.position = m_transform.position;
			}
		}
		else
		{
			// For each changed slot, the old effect stops and the new one starts. Keys are status
			// names, so if two slots hold the same status they share one effect, and a change in
			// either slot stops it.
			if (saveFlgs.StatusContinuous != abnFlgs.StatusContinuous)
			{
				StopEffect(saveFlgs.StatusContinuous);
				StartEffect(abnFlgs.StatusContinuous);
			}

			if (saveFlgs.StatusTemporary != abnFlgs.StatusTemporary)
			{
				StopEffect(saveFlgs.StatusTemporary);
				StartEffect(abnFlgs.StatusTemporary);
			}

			if (saveFlgs.StatusGas != abnFlgs.StatusGas)
			{
				StopEffect(saveFlgs.StatusGas);
				StartEffect(abnFlgs.StatusGas);
			}

			// Stored only on change. An effect that StartEffect skipped is therefore not retried
			// until a slot changes again.
			m_saveAbnState = abnFlgs;
		}
	}

	private void StartEffect(MLConstantEnum.STATUS_ABNORMAL effect)
	{
		// Skipped when an effect with this name is already playing or the unit is not ALIVE.
		if (ef_bs.ContainsKey(effect.ToString()) || !Battle2.ALIVEDEAD.ALIVE.Equals(this.m_unit.m_alive))
		{
			return;
		}

		// Nothing is recorded while the model is hidden.
		if (m_obj.activeSelf)
		{
			var k = effect.ToString();
			var x = Effect3DAPI.m_manager.GetEffectPlay(effect);

			if (x != null)
			{
				x.m_obj.transform.position = m_transform.position;
				x.PLAY(this);
				ef_bs[k] = x;
			}
		}
	}

	private void StopEffect(MLConstantEnum.STATUS_ABNORMAL effect)
	{
		var k = effect.ToString();
		if (ef_bs.ContainsKey(k))
		{
			ef_bs[k].STOP();
			ef_bs.Remove(k);
		}
	}

	public void ABNORMALCANCEL()
	{
		if (m_obj.activeSelf)
		{
			// A one-shot effect that is not stored in ef_bs. The SE plays even when the model is
			// hidden.
			var x = Effect3DAPI.m_manager.GetEffectPlay("fx_treatment_00");

			if (x != null)
			{
				x.m_obj.transform.position = m_transform.position;
				x.PLAY(this);
			}
		}

		AudioManager.PlaySE("se_036");
	}

	//	待機エフェクトを出す
	public void STANDBY()
	{
		// Plays the effect that the current turn's unit left in opponent_effect on this character,
		// such as a buff from an item or skill.
		var p = Battle2Coordinator.V.m_roundcntl.m_curUnit;

		if (m_obj.activeSelf)
		{
			var x = Effect3DAPI.m_manager.GetEffectPlay(p.opponent_effect);

			if (x != null)
			{
				x.m_obj.transform.position = m_transform.position;
				x.PLAY(this);
			}
		}

		if (string.IsNullOrEmpty(p.opponent_effect_se) == false)
		{
			AudioManager.PlaySE(p.opponent_effect_se);
		}
	}

	//	回復エフェクトを出す
	public void RECOVERY()
	{
		if (m_obj.activeSelf)
		{
			// A one-shot recovery effect at the model. The SE plays whether or not the model is
			// visible.
			var x = Effect3DAPI.m_manager.GetEffectPlay("fx_recovery_hp_00");

			if (x != null)
			{
				x.m_obj.transform.position = m_transform.position;
				x.PLAY(this);
			}
		}

		AudioManager.PlaySE("se_036");
	}

	//	ガードエフェクトを出す
	public void GUARD()
	{
		//	エフェクトを出す位置
		var pos = m_transform.position;
		// The recursive search for "guard_point" under the model falls back to the model's own
		// position. The position is captured now, and _guard plays the effect one frame later.
		var helper = HierarchyUtility.FindGameObject(m_transform, "guard_point", true);
		if (helper != null)
		{
			pos = helper.transform.position;
		}

		this.StartCoroutine(this._guard(pos));
	}

	private IEnumerator _guard(Vector3 pos)
	{
		yield return null;
		EffectAction.Play("fx_guard_00", pos, false);
	}

	/// <summary>
	///	キャラが待機します
	/// </summary>
	public void ANIMAL(bool bSuccess)
	{
		m_charaData.motionType = UNITMOTIONTYPE.ATTACK;
		
		// Same as the non-attack animal branch of ANIMAL_ATTACK, but with no fallback.
		// m_db_action_param must be set.
		AvatarAssemblerAPI.PlayAnimation(m_obj, AnimalInput.m_db_action_param.motion_name);
		
		var d = AvatarDataUtil.Instance.GetNoHumanAnimationData(
			m_charaData.bodyType.ToString(), AnimalInput.m_db_action_param.motion_name);
		
		if (d != null)
		{
			this.StartCoroutine(this._animalSkill(d.deteils[0]));
			return;
		}
		
		this.StartCoroutine(this._animalSkill(null));
	}

	public bool SETWEAPON_IFNEED()
	{
		// The model comes from the user's weapon and then its master data. If either lookup fails,
		// the model is empty. For example, a current "" against a weapon whose master model is
		// non-empty starts CHANGEWEAPON and returns true. A null current name always returns
		// false.
		string model = string.Empty;
		var uw = Global.param.user.GetUserCharacterWeaponData(m_unit.user_character_weapon_id);
		var cw = (uw == null) ? null : Global.param.master.GetMstCharacterWeaponData(uw.character_weapon_id);

		if( cw != null ){
			model = cw.model;
		}

		if (m_weaponModelName != null && !m_weaponModelName.Equals(model))
		{
			CHANGEWEAPON(model);
			return true;
		}

		return false;
	}

	public bool IsIdle()
	{
		// A missing model or a character that is not alive counts as idle, so callers waiting on
		// IsIdle do not wait on dead characters.
		if( this.m_obj == null || this.m_charaData.charaAlive != Battle2.ALIVEDEAD.ALIVE ){
			return true;
		}

		return this.m_motionType == UNITMOTIONTYPE.IDLE;
	}

	#endregion

	#region Private

	/// <summary>
	/// The running _changeWeapon coroutine, kept so a later weapon change can stop it.
	/// </summary>
	private IEnumerator routineWork;
	private Vector3 LOCK_DEFAULT = new Vector3(0f, 40f, 200f);
	
	/// <summary>
	/// Used only with Enum.IsDefined in ATTACK, to pick skills that swing the equipped weapon
	/// instead of a skill model.
	/// </summary>
	private enum USE_WEAPON_SKILL
	{
		multiple_attack = 0,
		atk_adddmg_diffhp = 1,
		atk_weapon_shoot = 2
	}
	
	/// <summary>
	/// Maps helper names to transforms used as effect origins by _animalSkill.
	/// </summary>
	private Dictionary<string, Transform> m_animal_helpers = new Dictionary<string, Transform>();

	//	パッシブスキル前提クリア時にエフェクトを再生する
	public void PASSIVESKILL_EFFECT(string skill_detail_id)
	{
		var skillDetailData = Global.param.master.GetMstSkillDetailData(skill_detail_id);
		var effect = skillDetailData.hit_effect;
		var se = skillDetailData.action_se;

		// The hit effect plays at the model only when the model is visible and an effect name is
		// present. The action SE plays independently.
		if( m_obj != null && m_obj.activeSelf && !string.IsNullOrEmpty(effect) ){
			EffectAction.Play(effect, m_transform.position, false);
		}
		
		if( !string.IsNullOrEmpty(se) ){
			AudioManager.PlaySE(se);
		}
	}
		
	#endregion
}
