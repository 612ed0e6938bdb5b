/*
 * Drives one monster's on-screen side of a Unity battle: it plays animation clips, spawns effects
 * and sounds, fades the model's materials and turns the model toward the team or the camera.
 * Callers use the upper-case action methods, which write the shared unit's motion type and start
 * coroutines that later set it back to IDLE, so outside logic can poll the motion type, and
 * OTHER_isDone, to learn when an action has ended. Each frame Update syncs status effects, steps a
 * hand-driven idle enumerator and, once isBattleBegin is set, advances any facing rotation
 * reserved by the static setReserved methods. Attack-like actions pass through _guardoff, which
 * first plays a guard-off clip when leaving guard and only then runs the action body.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Most members read m_monstData and its unit without null checks, so m_monstData must be assigned
/// before any action method is called; ABNORMAL is the one per-frame path that returns early while
/// it is missing.
/// </summary>
public class Battle2ControlMonster : MonoBehaviour
{
	// モンスター迎撃開始Frame数
	private const int delayLookAtPlayersFrmRange = 4;

	// カメラへの迎撃開始Frame数
	private const int delayLookAtCameraFrmRange = 0;

	// プレイヤーに向く用の迎撃補間倍率
	private const float lookAtPlayersSlerpTime = 0.35f;

	// カメラに向く用の迎撃補間倍率
	private const float lookAtCameraSlerpTime = 1.0f;

	// 迎撃の球面補間終了時の回転誤差
	private const float lookAtSlerpProgressFinish = 0.0125f;


	/*
	 * Public
	 */
	public Battle2.MONSTERDATA m_monstData;


	/*
	 * Private
	 */
	private Animation _anim;
	/// <summary>
	/// Cached result of the m_efnode search; once set it is never searched again.
	/// </summary>
	private GameObject __efnode;
	private Transform __efnodeTransform;
	private Transform __transform;
	/// <summary>
	/// Status effects now playing, keyed by the enum name, so StartEffect never plays the same one
	/// twice and StopEffect can find it.
	/// </summary>
	private Dictionary<string, Battle2.EffectPlayBase> __ef_bs;
	/// <summary>
	/// Passive effects created in INIT; they are stopped in OnDestroy and when a suicide attack
	/// fades the monster out.
	/// </summary>
	private List<Battle2.EffectPlayBase> efs_passive;
	/// <summary>
	/// Stepped by hand in Update, not started with StartCoroutine, so StopAllCoroutines does not
	/// touch it; callers cancel it by setting it to null.
	/// </summary>
	private IEnumerator IdleChecker;
	/// <summary>
	/// Materials whose _Alpha and _Light SetFade writes; filled once by the first fade coroutine.
	/// </summary>
	private List<Material> __list;
	/// <summary>
	/// Last action type read through _getActionType. GUARD and the HIDE types make isAmationWait
	/// true, which holds the current pose against idle and damage clips; _guardoff resets GUARD to
	/// NONE.
	/// </summary>
	private MLConstantEnum.BATTLE_ACTION_TYPE actType;


	/*
	 * Accessor
	 */
	private Battle2AI.BattleUnit m_unit { get { return m_monstData.unit; } }
	/// <summary>
	/// Writes through to the shared battle unit, so the battle logic sees every state change made
	/// here.
	/// </summary>
	public Battle2AI.UNITMOTIONTYPE m_motionType { get { return m_unit.motionType; } set { m_unit.motionType = value; } }
	// Memo : 油断してるからか、終了とか呼ばれてもこっちはまだ破棄されてないなんてことが多々ある.
	public Animation m_anim { get { if (_anim == null) { _anim = m_monstData == null || m_monstData.gobj == null ? null : m_monstData.gobj.GetComponentInChildren<Animation>(); } return _anim; } }
	private GameObject m_gobj { get { return m_monstData.gobj; } }
	/// <summary>
	/// Looks under this transform for "effect", then "touch", and falls back to this GameObject, so
	/// after the first call the result is not null and is cached.
	/// </summary>
	public GameObject m_efnode
	{
		get
		{
			if (__efnode != null)
			{
				return __efnode;
			}
			GameObject e = HierarchyUtility.FindGameObjectContains(this.transform, "effect");
			if (e == null)
			{
				e = HierarchyUtility.FindGameObjectContains(this.transform, "touch");
			}
			if (e == null)
			{
				e = this.gameObject;
			}
			__efnode = e;

			return __efnode;
		}
	}
	private Transform m_efnodeTransform { get { if (__efnodeTransform == null) { __efnodeTransform = m_efnode.transform; } return __efnodeTransform; } }
	private Transform m_transform { get { if (__transform == null) { __transform = gameObject.transform; } return __transform; } }
	/// <summary>
	/// Created on first use so StartEffect and StopEffect need no null check.
	/// </summary>
	private Dictionary<string, Battle2.EffectPlayBase> ef_bs { get { if (__ef_bs == null) { __ef_bs = new Dictionary<string, Battle2.EffectPlayBase>(); } return __ef_bs; } }
	/// <summary>
	/// Never returns null, so the fade coroutines' null test on it always passes through to the
	/// Count test.
	/// </summary>
	private List<Material> m_list { get { if (__list == null) { __list = new List<Material>(); } return __list; } }
	// 消し始め・消し終わりの所要時
	public float m_time_for_transparent { get { return Battle2Util.Get_CameraScenarioSetting().grMonsterTrans_time; } }
	public float m_time_for_opaque { get { return Battle2Util.Get_CameraScenarioSetting().grMonsterOpaq_time; } }
	/// <summary>
	/// True for the guard and hide action types; while true, _idle queues no idle clip, DAMAGE
	/// plays no damage clip and _other skips its final _idle call.
	/// </summary>
	private bool isAmationWait
	{
		get
		{
			return actType.Equals(MLConstantEnum.BATTLE_ACTION_TYPE.GUARD)
				|| actType.Equals(MLConstantEnum.BATTLE_ACTION_TYPE.HIDE_1)
				|| actType.Equals(MLConstantEnum.BATTLE_ACTION_TYPE.HIDE_2)
				|| actType.Equals(MLConstantEnum.BATTLE_ACTION_TYPE.NEW_HIDE);
		}
	}

	/// <summary>
	/// Checked by the last _EffectPlay of an attack to kill and fade out the monster instead of
	/// returning it to idle.
	/// </summary>
	private bool isSuicide
	{
		get
		{
			return actType.Equals(MLConstantEnum.BATTLE_ACTION_TYPE.SUICIDE_BOMB);
		}
	}

	/// <summary>
	/// _damage checks this so a kill arriving during the damage clip is not overwritten with IDLE.
	/// </summary>
	private bool isKilled
	{
		get
		{
			return m_motionType.Equals(Battle2AI.UNITMOTIONTYPE.KILLED);
		}
	}



	/*
	 * Control(Monster)の迎撃/未迎撃をSetするAPI
	 */
	public static void setReservedMonstersLookAtPlayers()
	{
		// Progress is reset to 1 so Update keeps slerping until it decays below 0.0125; each slerp
		// step multiplies it by 0.65 (1, 0.65, 0.4225, ...), so the eleventh step (about 0.0087)
		// ends the turn with one direct LookAt. Null entries and entries without a control are
		// skipped.
		Battle2Info.enemyData.monsters.ForEach(
			(i) =>
			{
				if (i == null || i.control == null)
				{
					return;
				}
				i.control.isReservedLookAtPlayers = true;
				i.control.isReservedLookAtCamera = false;
				i.control.lookAtSlerpProgress = 1.0f;
			}
		);
	}
	public static void setReservedMonstersLookAtCamera()
	{
		Battle2Info.enemyData.monsters.ForEach(
			(i) =>
			{
				if (i == null || i.control == null)
				{
					return;
				}
				// Clearing the move-start flag and seeding the last position with the current
				// camera target means the first lookAtCamera sees zero movement, so the monster
				// does not turn until the camera moves more than 0.001.
				i.control.isReservedLookAtPlayers = false;
				i.control.isReservedLookAtCamera = true;
				i.control.lookAtSlerpProgress = 1.0f;
				i.control.lookAtCameraIsMoveStart = false;
				i.control.beforeFrmLookAtPos = i.control.getLookAtCameraTargetPos();
			}
		);
	}

	// 全モンスターのisBattleBeginを合わせる
	// 1匹でもtrueならホーム画面に戻る前に直ってた，という場合なのでtrueをSetして返す
	public static bool getAlreadyIsBattleBegin()
	{
		// Stays false when the list is empty or no control has the flag; the method only reads
		// flags, and Start is what copies a true result into isBattleBegin.
		bool alreadyIsBattleBegin = false;
		Battle2Info.enemyData.monsters.ForEach(
			(i) =>
			{
				if (i == null || i.control == null)
				{
					return;
				}
				if (i.control.isBattleBegin)
				{
					alreadyIsBattleBegin = true;
				}
			}
		);
		return alreadyIsBattleBegin;
	}


	/*
	 * 迎撃
	 */
	private Vector3 beforeFrmLookAtPos = Vector3.zero;
	public void lookAtPlayers(bool isDirectRotation = false)
	{
		// Flattened to the monster's own height so LookAt and LookRotation turn it only around the
		// vertical axis.
		Vector3 targetPos = Battle2Info.currentTeamMemberPos;
		targetPos.y = transform.position.y;

		float currentMoveDist = Vector3.Distance(beforeFrmLookAtPos, targetPos);
		// The move-start flag is shared with lookAtCamera; here any target movement above 0.001
		// between calls restarts the delay with a fresh RandomUtil.Mod draw over the 4-frame
		// range, so monsters do not all start turning on the same frame.
		if (!lookAtCameraIsMoveStart && currentMoveDist > 0.001f)
		{
			lookAtCameraIsMoveStart = true;
		}
		if (lookAtCameraIsMoveStart && currentMoveDist > 0.001f)
		{
			lookAtWaitFrm = RandomUtil.Mod(delayLookAtPlayersFrmRange);
		}

		// While the delay is above zero each call only counts it down and leaves the rotation
		// alone.
		if (lookAtWaitFrm <= 0)
		{
			if (isDirectRotation)
			{
				transform.LookAt(targetPos);
				// A direct snap leaves no remaining rotation, so progress drops to 0.
				lookAtSlerpProgress = 0.0f;
			}
			else
			{
				// Covers 35% of the remaining angle per call, and progress tracks the fraction
				// left: 1, then 0.65, then 0.4225.
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(targetPos-transform.position), lookAtPlayersSlerpTime);
				lookAtSlerpProgress = lookAtSlerpProgress * (1.0f - lookAtPlayersSlerpTime);
			}
		}
		else
		{
			lookAtWaitFrm -= 1;
		}

		// Stored for the next call's movement test.
		beforeFrmLookAtPos = targetPos;
	}
	/// <summary>
	/// Unlike lookAtPlayers it snaps with LookAt on every frame the camera moves; once the camera
	/// has moved and then stays still for a frame, progress becomes 0 and Update ends the
	/// reservation.
	/// </summary>
	public void lookAtCamera()
	{
		Vector3 targetPos = getLookAtCameraTargetPos();

		float currentMoveDist = Vector3.Distance(beforeFrmLookAtPos, targetPos);
		if (!lookAtCameraIsMoveStart && currentMoveDist > 0.001f)
		{
			lookAtCameraIsMoveStart = true;
		}
		if (lookAtCameraIsMoveStart)
		{
			if (currentMoveDist > 0.001f)
			{
				transform.LookAt(targetPos);
			}
			else
			{
				lookAtSlerpProgress = 0.0f;
			}
		}

		beforeFrmLookAtPos = targetPos;
	}
	private bool lookAtCameraIsMoveStart = false;
	public Vector3 getLookAtCameraTargetPos()
	{
		// The camera's position at the monster's height, so the turn stays horizontal; also used
		// to seed beforeFrmLookAtPos when the camera reservation is set.
		Vector3 targetPos = Battle2Coordinator.V.m_camMan.m_curCam.transform.position;
		targetPos.y = transform.position.y;

		return targetPos;
	}

	/*
	 * Base
	 */
	private void Start()
	{
		// When another monster already has isBattleBegin, this one starts in the same state and
		// turns once toward the team.
		if (getAlreadyIsBattleBegin())
		{
			// バンクからゲームに戻った時に真っ先に動くことができる
			isBattleBegin = true;
			lookAtPlayers();
		}
	}
	/// <summary>
	/// Name of the damage clip DAMAGE started, or null when none matched; _damage only waits for
	/// the clip when it is set.
	/// </summary>
	private string m_playingDamangeAnimation = null;
	private void Update()
	{
		// Status effects are synced before anything else each frame.
		ABNORMAL();

		if (IdleChecker != null)
		{
			// One step per frame: _idle_anim yields while any clip plays and then starts the idle
			// clip; later steps return false and do nothing.
			IdleChecker.MoveNext();
		}

		// 全員触ってOKになるフレームから、プレイヤーに向く
		if (isBattleBegin)
		{
			if (isReservedLookAtPlayers)
			{
				// Keep slerping while the remaining rotation is above the finish threshold, then
				// snap once and drop the reservation.
				if (lookAtSlerpProgress > lookAtSlerpProgressFinish)
				{
					lookAtPlayers();
				}
				else
				{
					lookAtPlayers(true);
					isReservedLookAtPlayers = false;
				}
			}

			// The camera reservation ends as soon as lookAtCamera has driven progress to 0.
			if (isReservedLookAtCamera)
			{
				if (lookAtSlerpProgress > lookAtSlerpProgressFinish)
				{
					lookAtCamera();
				}
				else
				{
					isReservedLookAtCamera = false;
				}
			}
		}
	}
	private void OnDestroy()
	{
		if (efs_passive != null)
		{
			foreach (Battle2.EffectPlayBase i in efs_passive)
			{
				i.STOP();
			}
		}
	}
	/// <summary>
	/// Gates all facing logic in Update; set from outside or by Start.
	/// </summary>
	public bool isBattleBegin = false;
	public bool isReservedLookAtPlayers = false;
	public bool isReservedLookAtCamera = false;
	/// <summary>
	/// Frames left before lookAtPlayers may rotate.
	/// </summary>
	private int lookAtWaitFrm = 0;
	/// <summary>
	/// Fraction of the turn still to go: 1 when a reservation is set, 0 when finished.
	/// </summary>
	private float lookAtSlerpProgress = 0f;



	/*
	 * Action
	 */
	public void INIT()
	{
		// IDLE
		// 初期アニメーション：ランダム時間から始める
		if (m_monstData.bModelBoss)
		{
			// Starts the idle clip at a random time within its length so several monsters of the
			// same model do not move in step.
			float len1 = m_anim["bm0002"].length;
			float random1 = UnityEngine.Random.Range(0f, len1);
			m_anim["bm0002"].time = random1;
		}
		else
		{
			float len2 = m_anim["stand"].length;
			float random2 = UnityEngine.Random.Range(0f, len2);
			m_anim["stand"].time = random2;
		}
		Renderer[] renderers = m_gobj.GetComponentsInChildren<Renderer>();
		foreach (Renderer renderer in renderers)
		{
			// sharedMaterials is the shared asset, so the shader change reaches every renderer
			// using a material whose name contains "_perablade".
			Material[] materials = renderer.sharedMaterials;
			foreach (Material m in materials)
			{
				if (m.name.Contains("_perablade"))
				{
					m.shader = Shader.Find("Mobile/Transparent/Vertex Color");
				}
			}
		}

		// passive効果　インスタンス予約
		efs_passive = MonsterModelAPI.AddPassiveEffect(m_gobj);

		// UVanimation 動作速度変更
		MonsterModelAPI.AddUVAnimation(m_gobj);
	}
	/// <summary>
	/// Hides the model at once with no fade and leaves the motion type at IDLE.
	/// </summary>
	public void HIDE()
	{
		m_motionType = Battle2AI.UNITMOTIONTYPE.IDLE;

		if (m_gobj != null)
		{
			m_gobj.SetActive(false);
		}
	}
	public void IDLE()
	{
		m_motionType = Battle2AI.UNITMOTIONTYPE.IDLE;

		// IDLE
		_idle();
	}
	/// <summary>
	/// Does not play anything now; it queues IdleChecker, which Update steps until the current clip
	/// ends. Nothing is queued while the object is inactive or a guard or hide pose is held.
	/// </summary>
	private void _idle()
	{
		if (m_anim == null)
		{
			return;
		}
		if (this.gameObject.activeSelf && !isAmationWait)
		{
			if (m_monstData.bModelBoss)
			{
				IdleChecker = _idle_anim("bm0002");
			}
			else
			{
				IdleChecker = _idle_anim("stand");
			}
		}
	}
	private IEnumerator _idle_anim(string anm)
	{
		// isPlaying is true while any clip plays, so the idle clip waits for whatever is running.
		while (m_anim.isPlaying)
		{
			yield return null;
		}

		m_anim.Play(anm);
	}
	public void DAMAGE()
	{
		if (m_anim == null)
		{
			return;
		}
		// Cancels pending attack and fade coroutines on this component; IdleChecker is cleared by
		// hand because it is not a coroutine.
		StopAllCoroutines();
		IdleChecker = null;
		m_motionType = Battle2AI.UNITMOTIONTYPE.DAMAGE;

		string st = "damage";
		// The boss damage name "bm0016" is also the boss fallback in _getAnimationName_for_attack.
		if (m_monstData.bModelBoss)
		{
			st = "bm0016";
		}

		m_playingDamangeAnimation = null;
		if (!isAmationWait)
		{
			// animation
			foreach (AnimationState anim_clip in m_anim)
			{
				// Matching is a case-insensitive substring test, and the first matching clip in
				// the Animation's enumeration wins.
				if (anim_clip.name.ToLower().Contains(st))
				{
					m_anim.Play(anim_clip.name);
					m_playingDamangeAnimation = anim_clip.name;
					break;
				}
			}
		}

		// 攻撃した際の相手の演出
		Battle2AI.BattleUnit player__unit = Battle2Coordinator.V.m_roundcntl.m_curUnit;
		// With no acting unit there is no effect to play, so the motion ends at once.
		if (player__unit == null)
		{
			m_motionType = Battle2AI.UNITMOTIONTYPE.IDLE;
			return;
		}
		if (Battle2Util.CheckPlayEffect(player__unit.opponent_effect))
		{
			Battle2.EffectAction.Play(player__unit.opponent_effect, m_monstData.getTouchColliderPos(), false);
		}
		if (!string.IsNullOrEmpty(player__unit.opponent_effect_se))
		{
			AudioManager.PlaySE(player__unit.opponent_effect_se);
		}

		// StartCoroutine needs an active GameObject; when inactive the motion is ended directly so
		// callers waiting for IDLE are not stuck.
		if (this.gameObject != null && this.gameObject.activeSelf)
		{
			StartCoroutine("_damage");
		}
		else
		{
			m_motionType = Battle2AI.UNITMOTIONTYPE.IDLE;
		}
	}
	/// <summary>
	/// Waits while any clip plays, at most 10 seconds, then returns to IDLE unless KILLED has set
	/// the motion meanwhile.
	/// </summary>
	private IEnumerator _damage()
	{
		if (m_playingDamangeAnimation != null)
		{
			float bgn_time = Time.time;
			while (m_anim != null && m_anim.isPlaying)
			{
				float anim_time = Time.time - bgn_time;
				if (anim_time > 10f)
				{
					// Memo : Animationのタイムが一定時間経っても終了しないケースで無限ループしないようにする
					break;
				}
				yield return null;
			}
		}
		if (!isKilled)
		{
			m_motionType = Battle2AI.UNITMOTIONTYPE.IDLE;
		}
	}
	public void SKILL()
	{
		ATTACK();
	}
	public void ATTACK()
	{
		if (m_anim == null)
		{
			return;
		}
		IdleChecker = null;
		StopAllCoroutines();
		// The body runs at once, or after the guard-off clip ends when the monster is leaving
		// guard.
		_guardoff(
			() =>
			{
				actType = (MLConstantEnum.BATTLE_ACTION_TYPE)_getActionType();

				m_motionType = Battle2AI.UNITMOTIONTYPE.ATTACK;
				if (m_monstData.target_players != null)
				{
					foreach (int i in m_monstData.target_players)
					{
						Battle2.CHARADATA player = Battle2Util.GetCharaData(i);
						if (player != null)
						{
							Battle2Coordinator.V.m_uiMan.SetMark(player.character_id);
						}
					}
				}
				string st = _getAnimationName_for_attack();

				// With motion data, one _EffectPlay per detail runs in parallel and only the last
				// is final, so only it handles suicide or the return to IDLE; an empty detail list
				// returns to IDLE at once.
				MonsterAnimationData motdata = MonsterModelAPI.PlayAnimation(m_anim, st, m_monstData.model);
				if (motdata != null)
				{
					bool effect = false;
					int motCount = motdata.deteils.Count;
					for (int i = 0; i < motCount; i++)
					{
						bool isFinal = i == motCount - 1;
						effect = true;
						StartCoroutine(_EffectPlay(motdata.deteils[i], isFinal));
					}
					if (effect == false)
					{
						m_motionType = Battle2AI.UNITMOTIONTYPE.IDLE;
					}
				}
				else
				{
					// 後方互換
					foreach (AnimationState anim_clip in m_anim)
					{
						// Fallback: the first clip whose name contains "attack" is rewound and
						// played, one _EffectPlay runs with default timings as the final one, and
						// _idle queues the idle clip for after it.
						if (anim_clip.name.ToLower().Contains("attack"))
						{
							m_anim[anim_clip.name].time = 0f;

							m_anim.Play(anim_clip.name);
							break;
						}
					}
					StartCoroutine(_EffectPlay());

					_idle();
				}
			}
		);
	}
	private IEnumerator _EffectPlay(MonsterAnimationDeteil deteil = null, bool finalAttack = true)
	{
		string st_effect, st_se, act_effect, act_se, effect, eff_se;
		bool validSpecialEffect;
		// In auto-command mode every special effect and its waits are skipped, so the coroutine
		// goes straight to the reaction call and end handling.
		if (Battle2Info.validAautoCommand)
		{
			// 演出の簡易化：特殊攻撃演出は省く
			st_effect = null;
			st_se = null;
			act_effect = null;
			act_se = null;
			effect = null;
			eff_se = null;
			validSpecialEffect = false;
		}
		else
		{
			validSpecialEffect = Battle2.EffectAction.GetEffectAndSE_Monster(
				m_monstData.battle_action_param,
				out st_effect, out st_se, out act_effect, out act_se, out effect, out eff_se);
		}
		if (validSpecialEffect)
		{
			// Without detail data both waits default to 0.7 seconds; with it, effectFrame,
			// hitFrame and effectEndFrame from the detail are used, the first two as seconds.
			float controllWait = 0.7f;
			float wait = 0.7f;
			float endFlame = 0f;
			Transform helper = m_efnode.transform;
			if (deteil != null)
			{
				wait = deteil.effectFrame;
				controllWait = deteil.hitFrame;
				endFlame = deteil.effectEndFrame;
				helper = MonsterModelAPI.GetHelper(m_transform, deteil.helperName);
			}
			// Same effect, touch, self fallback as m_efnode, used when the detail names a helper
			// that GetHelper does not return.
			if (null == helper)
			{
				GameObject e = HierarchyUtility.FindGameObjectContains(this.transform, "effect");
				if (e == null)
				{
					e = HierarchyUtility.FindGameObjectContains(this.transform, "touch");
				}
				if (e == null)
				{
					e = this.gameObject;
				}
				if (e != null)
				{
					helper = e.transform;
				}
			}

			if (Battle2Util.CheckPlayEffect(st_effect))
			{
				Battle2.EffectAction.Play(st_effect, helper.position, m_transform.rotation, 0);
			}
			if (!string.IsNullOrEmpty(st_se))
			{
				AudioManager.PlaySE(st_se);
			}

			yield return new WaitForSeconds(wait);

			if (Battle2Util.CheckPlayEffect(act_effect))
			{
				// A helper whose name contains "_p" gets the effect attached to its transform; any
				// other gets it spawned at the helper's current position.
				if (helper.name.Contains("_p"))
				{
					Battle2.EffectAction.Play(act_effect, helper, m_transform.rotation, endFlame);
				}
				else
				{
					Battle2.EffectAction.Play(act_effect, helper.position, m_transform.rotation, endFlame);
				}
			}
			if (!string.IsNullOrEmpty(act_se))
			{
				AudioManager.PlaySE(act_se);
			}

			// 攻撃終了時のTimingで待機の反応が起きないようにする.
			Battle2.UnitAttack ua = m_unit == null ? null :
				m_unit.uact == null || m_unit.uact.GetType() != typeof(Battle2.UnitAttack) ?
					null : (Battle2.UnitAttack)m_unit.uact;
			if (ua != null)
			{
				ua.m_bFireAttackEffect = true;
			}

			yield return new WaitForSeconds(controllWait);

		}

		// The scenario player's reaction callback runs after every detail, not only the final one.
		if (Battle2Coordinator.V.m_snrPlyr.m_reactionFunc != null)
		{
			Battle2Coordinator.V.m_snrPlyr.m_reactionFunc();
		}

		if (finalAttack)
		{
			if (isSuicide)
			{
				// 自爆だけは直ではなくワンテンポ置きたい
				Battle2AI.Calc.Killed(m_monstData.unit);

				// Fade speed 0.5 makes elapsed grow at half rate, so with a 1 second transparent
				// time the fade lasts 2 seconds before passive effects stop.
				StartCoroutine(_FadeOut(0.5f, () =>
				{
					if (efs_passive != null)
					{
						foreach (Battle2.EffectPlayBase i in efs_passive)
						{
							i.STOP();
							MonsterModelAPI.RemoveShadow(m_gobj);
						}
					}
					m_motionType = Battle2AI.UNITMOTIONTYPE.IDLE;
				}
					)
				);
			}
			else
			{
				{
					// Non-suicide attacks hold for half a second before returning to IDLE and
					// queuing the idle clip.
					yield return new WaitForSeconds(0.5f);
				}
				m_motionType = Battle2AI.UNITMOTIONTYPE.IDLE;
				_idle();
			}
		}
	}

	/*
	 * Animation Eventからコールされる処理
	 */
	public void HITDAMAGE(string hit_eff)
	{
		if (Battle2Util.CheckPlayEffect(hit_eff))
		{
		}
		DAMAGE();
	}

	/// <summary>
	/// Marks the unit KILLED and registers the kill at once; the model only hides after the fade,
	/// and a boss takes the longer explosion path.
	/// </summary>
	public void KILLED()
	{
		IdleChecker = null;

		m_motionType = Battle2AI.UNITMOTIONTYPE.KILLED;
		Battle2AI.Calc.Killed(m_monstData.unit);

		if (m_monstData.bModelBoss)
		{
			_boss_killed();
		}
		else
		{
			Battle2.EffectAction.Play("fx_gold_00", m_transform.position, false);

			// Fade speed 2 halves the fade time; the callback then hides the model and sets
			// engine_index to -1.
			StartCoroutine(_FadeOut(2f,
				() =>
				{
					if (null != m_gobj)
					{
						m_gobj.SetActive(false);

						m_motionType = Battle2AI.UNITMOTIONTYPE.IDLE; // KILLED に Settするので上書き
						m_monstData.unit.engine_index = -1;
					}
				}));
		}
	}
	/// <summary>
	/// Immediate removal: registers the kill, hides the model and clears engine_index, with no
	/// effect, sound or fade.
	/// </summary>
	public void DEAD()
	{
		Battle2AI.Calc.Killed(m_monstData.unit);

		if (m_gobj != null)
		{
			m_gobj.SetActive(false);
		}

		m_monstData.unit.engine_index = -1;
	}
	private void _boss_killed()
	{
		Vector3 point = m_monstData.getTouchColliderPos();
		// Anchor at the touch collider's x and y but the model's z, parented to the model so it
		// follows it while the explosion plays.
		explosionPoint = new GameObject();
		explosionPoint.transform.position = new Vector3(point.x, point.y, m_transform.position.z);
		explosionPoint.transform.parent = m_gobj.transform;
		Battle2.EffectPlayBase bomeff = Battle2.EffectAction.Play("fx_h_explosion_90", explosionPoint.transform.position, 7f);
		StartCoroutine(
			_boss_kill_effect(explosionPoint.transform, bomeff, () =>
				{
					Battle2.EffectAction.Play("fx_shockwave_00", m_monstData.getTouchColliderPos(), false);
					// FallPoint is a fixed point 100 units above the world origin.
					Battle2.EffectAction.Play("fx_f_teinkle_00", FallPoint, 50);
					Battle2.EffectAction.Play("fx_gold_00", m_transform.position, false);

					StartCoroutine(_FadeOut(2f,
						() =>
						{
							if (null != m_gobj)
							{
								m_gobj.SetActive(false);

								m_motionType = Battle2AI.UNITMOTIONTYPE.IDLE; // KILLED に Settするので上書き
							}
						}));
				})
			);
	}
	private GameObject explosionPoint;
	private Vector3 FallPoint = new Vector3(0f, 100f, 0f);
	/// <summary>
	/// Plays its sound, counts 2.5 seconds of frame time, then runs the callback with the
	/// shockwave, sparkle, gold and fade steps.
	/// </summary>
	private IEnumerator _boss_kill_effect(Transform point,Battle2.EffectPlayBase bom, System.Action collback)
	{
		float time = 2.5f;
		AudioManager.PlaySE("se_106");

		while (0f < time)
		{
			time -= Time.deltaTime;

			yield return null;
		}
		collback();
	}

	/// <summary>
	/// False while OTHER or ESCAPE's _other runs and true when it ends; read through OTHER_isDone.
	/// </summary>
	private bool m_bOtherDone = false;
	public void ESCAPE()
	{
		// Sets MOVE before the guard-off step, and unlike ATTACK it does not stop running
		// coroutines.
		m_motionType = Battle2AI.UNITMOTIONTYPE.MOVE;
		IdleChecker = null;

		_guardoff(() =>
		{
			actType = (MLConstantEnum.BATTLE_ACTION_TYPE)_getActionType();

			AudioManager.PlaySE("se_037");
			// An inactive monster ends at once with IDLE and the reaction call, so the scenario
			// does not wait on a monster that cannot run coroutines.
			if (this.gameObject.activeSelf)
			{
				m_bOtherDone = false;
				string st = _getAnimationName_for_attack();
				MonsterAnimationData motdata = MonsterModelAPI.PlayAnimation(m_anim, st, m_monstData.model);
				if (motdata != null)
				{
					int motCount = motdata.deteils.Count;
					for (int i = 0; i < motCount; i++)
					{
						StartCoroutine(_EffectPlay(motdata.deteils[i]));
					}
				}
				else
				{
					foreach (AnimationState anim_clip in m_anim)
					{
						// Here the test is the reverse of DAMAGE's: a clip matches when its name
						// is contained in the requested motion name.
						if (st.Contains(anim_clip.name))
						{
							m_anim.Play(anim_clip.name);
							break;
						}
					}
					StartCoroutine(_other());

					// Fade speed 1.5, then the model is hidden, set to IDLE and the reaction
					// callback runs.
					StartCoroutine(_FadeOut(1.5f,()=>
					{
						if (null != m_gobj)
						{
							m_gobj.SetActive(false);
							m_motionType = Battle2AI.UNITMOTIONTYPE.IDLE;

							if (Battle2Coordinator.V.m_snrPlyr.m_reactionFunc != null)
							{
								Battle2Coordinator.V.m_snrPlyr.m_reactionFunc();
							}
						}
					}));
				}
			}
			else
			{
				m_motionType = Battle2AI.UNITMOTIONTYPE.IDLE;

				if (Battle2Coordinator.V.m_snrPlyr.m_reactionFunc != null)
				{
					Battle2Coordinator.V.m_snrPlyr.m_reactionFunc();
				}
			}
		});
	}

	public void REVIVE()
	{
		// モデルを表示状態にする
		if (null != m_gobj)
		{
			// The model is shown first so the fade-in coroutine can run on it.
			m_gobj.SetActive(true);
		}

		// fade_in
		StartCoroutine(_FadeIn(1, null));
	}
	public void FADE_OUT()
	{
		// fade_out
		StartCoroutine(_FadeOut(1.0f));
	}
	public void FADE_IN()
	{
		// fade_in
		StartCoroutine(_FadeIn(1.0f));
	}
	public void FADE_OUT_NOTIME()
	{
		// Alpha and light both 0 hide the model at once; FADE_IN_NOTIME writes 1 and 1.
		SetFade(0f, 0f);
	}
	public void FADE_IN_NOTIME()
	{
		SetFade(1f, 1f);
	}
	private IEnumerator _FadeOut(float fade_speed, System.Action collback = null)
	{
		// On the first fade the material list is filled from the unit's model hierarchy; later
		// fades reuse it.
		if (m_list == null || 0 >= m_list.Count)
		{
			if (m_monstData.unit.m_monsterData != null)
			{
				HierarchyUtility.TraverseMaterial(m_monstData.unit.m_monsterData.gobj.transform, (m) =>
				{
					m_list.Add(m);
				});
			}
		}
		float alpha = 1.0f;
		float light = alpha * 2.0f;

		float elapsed = 0.0f;
		float t = 0.0f;
		while (t < 1.0f)
		{
			// t is elapsed over the transparent time, clamped to 0..1; with a 1 second time, speed
			// 1 and 0.1 second frames, alpha goes 1, 0.9, ... and light starts at 2 and falls
			// twice as fast in absolute terms.
			t = Mathf.Clamp01(elapsed / m_time_for_transparent);

			alpha = 1f - t;
			light = alpha * 2.0f;

			// change
			SetFade(alpha, light);

			elapsed += Time.deltaTime * fade_speed;
			// The value set in the frame where t reaches 1 is alpha 0, and the loop exits after
			// that frame, so the fade always ends fully transparent.
			yield return null;
		}
		if(collback!=null)	collback();
	}
	private IEnumerator _FadeIn(float fade_speed,System.Action collback = null)
	{
		if (m_list == null || 0 >= m_list.Count)
		{
			if (m_monstData.unit.m_monsterData != null)
			{
				HierarchyUtility.TraverseMaterial(m_monstData.unit.m_monsterData.gobj.transform, (m) =>
				{
					m_list.Add(m);
				});
			}
		}
		// Fade-in drives alpha and light together from 0 to 1, so light ends at 1, not the 2 a
		// fade-out starts from.
		float alpha = 0.0f;
		float light = alpha;

		float elapsed = 0.0f;
		float t = 0.0f;
		while (t < 1.0f)
		{
			t = Mathf.Clamp01(elapsed / m_time_for_transparent);

			alpha = t;
			light = alpha;

			// change
			SetFade(alpha, light);

			elapsed += Time.deltaTime * fade_speed;
			yield return null;
		}
		if(collback!=null)	collback();
	}
	/// <summary>
	/// Writes both shader properties on every cached material; with an empty list it does nothing.
	/// </summary>
	private void SetFade(float a, float l)
	{
		// alpha blend
		foreach (Material m in m_list)
		{
			m.SetFloat("_Alpha", a);
			m.SetFloat("_Light", l);
		}
	}
	public bool IS_ACTIVE()
	{
		return m_gobj != null && m_gobj.activeSelf;
	}

	public void ITEM()
	{
	}
	/// <summary>
	/// Sets ATTACK before the guard-off step so callers see the monster as busy; running coroutines
	/// are not stopped.
	/// </summary>
	public void OTHER()
	{
		m_motionType = Battle2AI.UNITMOTIONTYPE.ATTACK;
		IdleChecker = null;

		_guardoff(() =>
		{
			m_bOtherDone = false;

			MLConstantEnum.BATTLE_ACTION_TYPE newActType = (MLConstantEnum.BATTLE_ACTION_TYPE)_getActionType();
			// Still guarding after a guard-off success: no clip is played and _other only runs its
			// 2 second wait and the reaction call.
			if (newActType.Equals(actType) && newActType.Equals(MLConstantEnum.BATTLE_ACTION_TYPE.GUARD))
			{
				// TimingGuardOffサクセスにより、ガードが解除されている状況
				StartCoroutine(_other(null));
				return;
			}
			actType = newActType;

			string st = _getAnimationName_for_attack();
			MonsterAnimationData motdata = MonsterModelAPI.PlayAnimation(m_anim, st, m_monstData.model);
			if (motdata != null)
			{
				int motCount = motdata.deteils.Count;
				for (int i = 0; i < motCount; i++)
				{
					// One _other per detail runs in parallel, and the first to finish sets
					// m_bOtherDone.
					StartCoroutine(_other(motdata.deteils[i], motdata));
				}
			}
			else
			{
				foreach (AnimationState anim_clip in m_anim)
				{
					if (st.Contains(anim_clip.name))
					{
						m_anim.Play(anim_clip.name);
						break;
					}
				}
				StartCoroutine(_other(null));
			}
		});
	}
	/// <summary>
	/// Mirrors _EffectPlay's start and act effects, but the wait before the act effect defaults to
	/// 0 and there is no hit wait.
	/// </summary>
	private IEnumerator _other(MonsterAnimationDeteil deteil = null, MonsterAnimationData data = null)
	{
		string st_effect = null, st_se = null, act_effect = null, act_se = null, effect = null, eff_se = null;
		bool validSpecialEffect;
		if (Battle2Info.validAautoCommand)
		{
			validSpecialEffect = false; // 演出簡略化
		}
		else
		{
			validSpecialEffect = Battle2.EffectAction.GetEffectAndSE_Monster(
				m_monstData.battle_action_param,
				out st_effect, out st_se, out act_effect, out act_se, out effect, out eff_se);
		}
		if (validSpecialEffect)
		{
			float wait = 0f;
			float endFlame = 0f;
			Transform helper = m_efnode.transform;
			if (deteil != null)
			{
				wait = deteil.effectFrame;
				endFlame = deteil.effectEndFrame;
				helper = MonsterModelAPI.GetHelper(m_transform, deteil.helperName);
			}
			if (null == helper)
			{
				GameObject e = HierarchyUtility.FindGameObjectContains(this.transform, "effect");
				if (e == null)
				{
					e = HierarchyUtility.FindGameObjectContains(this.transform, "touch");
				}
				if (e == null)
				{
					e = this.gameObject;
				}
				if (e != null)
				{
					helper = e.transform;
				}
			}

			if (Battle2Util.CheckPlayEffect(st_effect))
			{
				Battle2.EffectAction.Play(st_effect, helper.position, m_transform.rotation, 0);
			}
			if (!string.IsNullOrEmpty(st_se))
			{
				AudioManager.PlaySE(st_se);
			}

			yield return new WaitForSeconds(wait);

			if (Battle2Util.CheckPlayEffect(act_effect))
			{
				if (helper.name.Contains("_p"))
				{
					Battle2.EffectAction.Play(act_effect, helper, m_transform.rotation, endFlame);
				}
				else
				{
					Battle2.EffectAction.Play(act_effect, helper.position, m_transform.rotation, endFlame);
				}
			}
			if (!string.IsNullOrEmpty(act_se))
			{
				AudioManager.PlaySE(act_se);
			}

			// 攻撃終了時のTimingで待機の反応が起きないようにする.
			Battle2.UnitAttack ua = m_unit == null ? null :
				m_unit.uact == null || m_unit.uact.GetType() != typeof(Battle2.UnitAttack) ?
					null : (Battle2.UnitAttack)m_unit.uact;
			if (ua != null)
			{
				ua.m_bFireAttackEffect = true;
			}
		}

		// A 2 second budget: with detail data it waits while any clip plays, up to 2 seconds;
		// without it, it always waits the full 2 seconds.
		float time = 2f;
		while(0f < time && deteil!=null && m_anim.isPlaying)
		{
			time -= Time.deltaTime;
			yield return null;
		}
		if (deteil == null)
		{
			while (0f < time)
			{
				time -= Time.deltaTime;
				yield return null;
			}
		}

		if (Battle2Coordinator.V.m_snrPlyr.m_reactionFunc != null)
		{
			Battle2Coordinator.V.m_snrPlyr.m_reactionFunc();
		}

		// The idle clip is queued only when no guard or hide pose should be held; the motion
		// returns to IDLE either way.
		if (!isAmationWait)
		{
			_idle();
		}
		m_motionType = Battle2AI.UNITMOTIONTYPE.IDLE;
		m_bOtherDone = true;
	}
	public bool OTHER_isDone()
	{
		return m_bOtherDone;
	}

	/*
	 * Effect
	 */
	private Battle2AI.ABNSTATE m_saveAbnState = new Battle2AI.ABNSTATE();
	private void ABNORMAL()
	{
		if (m_monstData == null || m_monstData.unitParam == null)
		{
			return;
		}
		Battle2AI.ABNSTATE new_abn = m_monstData.unitParam.abn;
		// An inactive model clears the state, so its effects are stopped rather than left running.
		if (!m_gobj.activeSelf)
		{
			new_abn.Clear();
		}

		Battle2AI.ABNSTATE current_abn = m_saveAbnState;
		// Unchanged status means no work this frame.
		if (current_abn.IsEqual(new_abn))
		{
			return;
		}

		// Only the continuous status drives a visible effect here: the old one's effect is stopped
		// before the new one's starts.
		if (current_abn.StatusContinuous != new_abn.StatusContinuous)
		{
			StopEffect(current_abn.StatusContinuous);
			StartEffect(new_abn.StatusContinuous);
		}
		if (current_abn.StatusContinuous != new_abn.StatusContinuous)
		{
			StopEffect(current_abn.StatusContinuous);
			StartEffect(new_abn.StatusContinuous);
		}
		if (current_abn.StatusContinuous != new_abn.StatusContinuous)
		{
			StopEffect(current_abn.StatusContinuous);
			StartEffect(new_abn.StatusContinuous);
		}

		// Remembered so later frames only react to changes.
		m_saveAbnState = new_abn;
	}

	private void StartEffect(MLConstantEnum.STATUS_ABNORMAL effect)
	{
		// A status already showing is not started twice.
		if (ef_bs.ContainsKey(effect.ToString()))
		{
			return;
		}
		Battle2.EffectPlayBase ept = Effect3DAPI.m_manager.GetEffectPlay(effect);
		if (ept != null)
		{
			// Placed at the touch collider and played with this component passed in; when no
			// effect exists for the status nothing is stored, so a later change retries.
			ept.m_obj.transform.position = m_monstData.getTouchColliderPos();
			ept.PLAY(this);
			ef_bs[effect.ToString()] = ept;
		}
	}

	private void StopEffect(MLConstantEnum.STATUS_ABNORMAL effect)
	{
		string st = effect.ToString();
		// Stopping a status that has no effect is a no-op.
		if (ef_bs.ContainsKey(st))
		{
			ef_bs[st].STOP();
			ef_bs.Remove(st);
		}
	}
	public void ABNORMALCANCEL()
	{
		// Plays at the effect node, so it appears where m_efnode resolved.
		Battle2.EffectAction.Play("fx_treatment_10", m_efnodeTransform.position, false);
		AudioManager.PlaySE("se_036");
	}
	/// <summary>
	/// Plays the acting unit's opponent effect and sound as DAMAGE does, but at the model's root
	/// and with no clip or motion change.
	/// </summary>
	public void STANDBY()
	{
		Battle2AI.BattleUnit player__unit = Battle2Coordinator.V.m_roundcntl.m_curUnit;
		Battle2.EffectAction.Play(player__unit.opponent_effect, m_transform.position, false);
		if (!string.IsNullOrEmpty(player__unit.opponent_effect_se))
		{
			AudioManager.PlaySE(player__unit.opponent_effect_se);
		}
	}
	public void RECOVERY()
	{
		Battle2.EffectAction.Play("fx_recovery_hp_10", m_efnodeTransform.position,false);
		AudioManager.PlaySE("se_036");
	}

	/*
	 * private
	 */
	private void _guardoff(System.Action collback)
	{
		// ガード状態
		if (actType.Equals(MLConstantEnum.BATTLE_ACTION_TYPE.GUARD) && !MLConstantEnum.BATTLE_ACTION_TYPE.GUARD.Equals((MLConstantEnum.BATTLE_ACTION_TYPE)_getActionType()))
		{
			// Guard-off happens only when the last type was GUARD and the master data no longer
			// says GUARD; the type is reset to NONE so a second call does not replay the clip, and
			// the body waits until the first clip matching "guardoff", or "bm0020" for bosses,
			// stops. In every other case the body runs synchronously.
			actType = MLConstantEnum.BATTLE_ACTION_TYPE.NONE;

			string st;
			if (m_monstData.bModelBoss)
			{
				st = "bm0020";
			}
			else
			{
				st = "guardoff";
			}
			// Stays empty when no clip matches.
			string playSt = string.Empty;
			foreach (AnimationState anim_clip in m_anim)
			{
				if (anim_clip.name.ToLower().Contains(st))
				{
					m_anim.Play(anim_clip.name);
					playSt = anim_clip.name;
					break;
				}
			}
			StartCoroutine(_guardoff_endCheck(playSt, collback));
		}
		else
		{
			collback();
		}
	}
	private IEnumerator _guardoff_endCheck(string motionName, System.Action collback)
	{
		// Polls every frame until the named clip stops, then runs the action body.
		while (m_anim.IsPlaying(motionName))
		{
			yield return null;
		}

		collback();
	}
	private string _getAnimationName_for_attack()
	{
		// Only an action set whose exact type is MonsterActionSet is used; a subclass or null
		// falls through.
		Battle2AI.EngineLogParser.MonsterActionSet useActionSet = m_unit == null || m_unit.actionset == null ||
			m_unit.actionset.GetType() != typeof(Battle2AI.EngineLogParser.MonsterActionSet) ?
			null : (Battle2AI.EngineLogParser.MonsterActionSet)m_unit.actionset;
		if (useActionSet != null)
		{
			Battle2DB.BattleActionData useActionSetData = m_unit.m_monsterData.battle_action_param;
			string st = useActionSetData.motion_name;
			NR_parts_mst_battle_action param = Global.param.master.GetMstBattleActionData(useActionSetData.battle_action_id);
			// A non-empty motion name from the battle action data wins; otherwise bosses get
			// "bm0016" and other monsters "attack".
			if (!string.IsNullOrEmpty(st))
			{
				return st;
			}
		}
		return m_monstData.bModelBoss ? "bm0016" : "attack";
	}
	private int _getActionType()
	{
		// Any missing link in unit, monster data or action param gives a null id.
		string actionID = m_unit == null || m_unit.m_monsterData == null || m_unit.m_monsterData.battle_action_param == null ? null : m_unit.m_monsterData.battle_action_param.battle_action_id;
		if (actionID != null)
		{
			NR_parts_mst_battle_action param = Global.param.master.GetMstBattleActionData(actionID);
			if (param != null)
			{
				return param.battle_action_type;
			}
		}
		// 0 when the id is null or the master data has no entry; callers cast the result to the
		// action type enum.
		return 0;
	}
}
