/*
 * Drives a single boss HP gauge for the first enemy monster through a small state machine: idle
 * until STARTGAGE, then an intro state that fills the bar from 0 up to the monster's HP percent,
 * then a working state that runs every frame. The intro places the gauge once, while the working
 * state places it again each frame, hides it while the monster is dead, behind the camera or
 * switched off, and eases the shown percent toward the real one. m_bShow, set by HIDEALL and
 * SHOWALL, is read only by the working state.
 */
using UnityEngine;
using Battle2;

public class Battle2EffectBossGage : MonoBehaviour {
	/// <summary>
	/// Set on the first intro frame to the first entry of the enemy list; every later state and
	/// public method reads it, so those need the intro to have run.
	/// </summary>
	private MONSTERDATA m_monster;
	public EffectMonsterGuage m_guage;
	/// <summary>
	/// Working-state visibility switch; true from the intro on, cleared by HIDEALL and set again by
	/// SHOWALL.
	/// </summary>
	private bool m_bShow;
	private SimpleStateMachine m_sm;
	/// <summary>
	/// Seconds spent in the current fill or ease; the intro uses it for the fill, and the working
	/// state resets it whenever the shown and real percents match.
	/// </summary>
	private float m_elapsed;

	private Battle2CameraManager	m_camMan { get { return Battle2Coordinator.V.m_camMan; } }
	private Camera					m_cam { get { return m_camMan.m_curCam; } }
	private Camera					m_cam2d { get { return Battle2Coordinator.V.m_uiMan.m_effect2dCamera; } }
	private GameObject				m_target { get { return m_monster.gobj; } }

	/// <summary>
	/// Offset of the gauge from the top-left of the 2D view, used only when there is no skip button
	/// to anchor to.
	/// </summary>
	public Vector2 m_pos_from_TopLeft { get { return Battle2Util.Get_CameraScenarioSetting().boss_gage_pos; } }
	public float m_timeForHp { get { return Battle2Util.Get_CameraScenarioSetting().boss_gage_timeToHp; } }

	// Use this for initialization
	void Start() {
		// Created here, so STARTGAGE and the state methods can only run after Start.
		m_sm = new SimpleStateMachine();
		m_sm.Goto(S_IDLE);
	}

	// Update is called once per frame
	void Update() {
		m_sm.Update();
	}

	private void S_IDLE(bool bFirst) {}

	private void S_START(bool bFirst) {
		if(bFirst) {
			m_guage = EffectMonsterGuage.Create(GAUGETYPE.BOUNTY);
			m_monster = Battle2Info.enemyData.monsters[0];
			m_bShow = true;
			m_guage.Setup(m_monster.name, m_monster.level, m_monster.unitParam, 0);
			m_guage.SetGuageSpeed(0.5f);
			_initGuage();
			m_guage.ShowUp();
			m_elapsed = 0.0f;
		}
		else {
			// Fill from 0 to the monster's HP percent over m_timeForHp seconds; with 2 s and 80 %,
			// one second in gives ratio 0.5 and a bar of 40.
			float ratio = Mathf.Clamp01(m_elapsed / m_timeForHp);
			int hp = (int)Mathf.Lerp(0, m_monster.unitParam.hp_percent, ratio);
			m_guage.SetPercent(hp, m_monster.unitParam);
			// The name appears once the fill passes a tenth of its time.
			if(ratio > 0.1) {
				m_guage.DispMonsterName(true);
			}
			// Clamp01 yields exactly 1 once the time is up, so this comparison ends the intro;
			// both percent fields are synced so the working state starts with nothing to ease.
			if(ratio == 1.0f) {
				m_guage.SetPercent(m_monster.unitParam.hp_percent, m_monster.unitParam);
				m_guage.m_prev_hp_percent = m_guage.m_now_hp_percent = m_monster.unitParam.hp_percent;
				m_sm.Goto(S_WORK);
			}
			// Time is added after use, so the first frame after setup draws ratio 0.
			m_elapsed += Time.deltaTime;
		}
	}

	private void S_WORK(bool bFirst) {
		if(bFirst) {
			m_elapsed = 0.0f;
			// With both fields synced, no easing runs until the monster's HP actually changes.
			m_guage.m_prev_hp_percent = m_guage.m_now_hp_percent = m_monster.unitParam.hp_percent;
		}
		_updateGuage();
	}

	/// <summary>
	/// One-shot placement for the intro: the same visibility and corner logic as _updateGuage,
	/// without the m_bShow check or HP easing.
	/// </summary>
	private void _initGuage() {
		if(m_target == null) {
			return;
		}

		if(m_monster.monsterAlive != ALIVEDEAD.ALIVE) {
			m_guage.Hide();
			return;
		}

		Vector3 dir = m_target.transform.position - m_cam.transform.position;
		// InverseTransformDirection gives the direction in camera space; positive z means the
		// monster lies in front of the camera.
		if(m_cam.transform.InverseTransformDirection(dir).z > 0) {
			m_guage.m_visible = true;
			// has to be at top right corner of screen
			if(Battle2UI.m_btn_skip.instance != null) {
				// The skip button's stage position is converted to Unity screen space and then to
				// NGUI local space, and the gauge is placed 488 units left of it and 48 below.
				var pos = UniSwf.GetStagePos(Battle2UI.m_btn_skip.instance);
				var unitypos = UniSwf.ConvertCoordinateUniSwfToUnity(UniSwf.instance.stage, pos);
				var nguipos = MLTutorialGUI.ScreenToNguiLocalPoint(unitypos);
				const float moveX = -488;
				const float moveY = -48;
				m_guage.m_x = nguipos.x + moveX;
				m_guage.m_y = nguipos.y + moveY;
			}
			else {
				// Without the button, x is measured from the left edge (-width/2) and y down from
				// the top (orthographicSize); a 1136-wide view puts x at -568 plus the offset.
				m_guage.m_x = -SetOrthoCamera.GetValidWidth() / 2 + m_pos_from_TopLeft.x;
				m_guage.m_y = m_cam2d.orthographicSize - m_pos_from_TopLeft.y;
			}
		}
		else {
			m_guage.m_visible = false;
			m_guage.DispMonsterName(false);
		}

		// The bar is set to the real percent here, but the intro overwrites it on its next frame
		// with the filling value.
		m_guage.SetPercent(m_monster.unitParam.hp_percent, m_monster.unitParam);
		int order = m_monster.unit.GetOrderNum() + 1;
		m_guage.SetOrder(order);
		m_guage.SetAbnormal(m_monster.unitParam.abn);
	}

	private void _updateGuage() {
		if(m_target == null) {
			return;
		}
		if(m_monster.monsterAlive != ALIVEDEAD.ALIVE) {
			m_guage.Hide();
			return;
		}
		// While HIDEALL is in effect, the gauge is only switched off, and nothing else, HP easing
		// included, runs until SHOWALL.
		if(m_bShow) {
			m_guage.m_visible = true;
			m_guage.DispMonsterName(true);
		}
		else {
			m_guage.m_visible = false;
			m_guage.DispMonsterName(false);
			return;
		}

		Vector3 dir = m_target.transform.position - m_cam.transform.position;
		if(m_cam.transform.InverseTransformDirection(dir).z > 0) {
			m_guage.m_visible = true;
			m_guage.DispMonsterName(true);
			// has to be at top right corner of screen
			if(Battle2UI.m_btn_skip.instance != null) {
				var pos = UniSwf.GetStagePos(Battle2UI.m_btn_skip.instance);
				var unitypos = UniSwf.ConvertCoordinateUniSwfToUnity(UniSwf.instance.stage, pos);
				var nguipos = MLTutorialGUI.ScreenToNguiLocalPoint(unitypos);
				const float moveX = -488;
				const float moveY = -48;
				m_guage.m_x = nguipos.x + moveX;
				m_guage.m_y = nguipos.y + moveY;
			}
			else {
				m_guage.m_x = -SetOrthoCamera.GetValidWidth() / 2 + m_pos_from_TopLeft.x;
				m_guage.m_y = m_cam2d.orthographicSize - m_pos_from_TopLeft.y;
			}
		}
		else {
			m_guage.m_visible = false;
			m_guage.DispMonsterName(false);
		}

		// hp guage increasing easing
		if(m_monster.unitParam.hp_percent == m_guage.m_now_hp_percent) {
			// Nothing to ease: the timer is reset so the next HP change eases from ratio 0.
			m_elapsed = 0.0f;
			m_guage.m_now_hp_percent = m_monster.unitParam.hp_percent;
			m_guage.m_prev_hp_percent = m_monster.unitParam.hp_percent;
		}
		else if(m_monster.unitParam.hp_percent < m_guage.m_now_hp_percent) {
			// Lerp starts from the already-eased value each frame, so steps grow as the ratio
			// climbs; shown 80, real 50 and ratio 0.1 give 77. The ratio reaches 1 after
			// GuageSpeed seconds (0.5 here), which lands on the real value.
			float ratio = Mathf.Clamp01(m_elapsed / m_guage.GuageSpeed);
			m_guage.m_now_hp_percent = (int)Mathf.Lerp(m_guage.m_now_hp_percent, m_monster.unitParam.hp_percent, ratio);
			// The clamp keeps the shown value from passing the real percent.
			if(m_guage.m_now_hp_percent < m_monster.unitParam.hp_percent) {
				m_guage.m_now_hp_percent = m_monster.unitParam.hp_percent;
			}
			m_elapsed += Time.deltaTime;
			m_guage.SetPercent(m_guage.m_now_hp_percent, m_monster.unitParam);
		}
		else if(m_monster.unitParam.hp_percent > m_guage.m_now_hp_percent) {
			// Rising mirrors falling; the int cast rounds down, so shown 50, real 80 and ratio
			// 0.02 give 50.6 and stay at 50 until the ratio grows.
			float ratio = Mathf.Clamp01(m_elapsed / m_guage.GuageSpeed);
			m_guage.m_now_hp_percent = (int)Mathf.Lerp(m_guage.m_now_hp_percent, m_monster.unitParam.hp_percent, ratio);
			if(m_guage.m_now_hp_percent > m_monster.unitParam.hp_percent) {
				m_guage.m_now_hp_percent = m_monster.unitParam.hp_percent;
			}
			m_elapsed += Time.deltaTime;
			m_guage.SetPercent(m_guage.m_now_hp_percent, m_monster.unitParam);
		}

		int order = m_monster.unit.GetOrderNum() + 1;
		m_guage.SetOrder(order);
		m_guage.SetAbnormal(m_monster.unitParam.abn);
	}




	// public
	public void STARTGAGE() {
		// Starts the intro state.
		m_sm.Goto(S_START);
	}

	public void HIDEALL() {
		m_bShow = false;
	}

	public void SHOWALL() {
		m_bShow = true;
	}

	/// <summary>
	/// The turn-effect and UPDATE calls act only on a living boss and rely on the intro having set
	/// m_monster and m_guage.
	/// </summary>
	public void SHOW_TURN_EFFECT() {
		if(m_monster.monsterAlive == ALIVEDEAD.ALIVE) {
			m_guage.PlayTurnAnimation();
		}
	}

	public void HIDE_TURN_EFFECT() {
		if(m_monster.monsterAlive == ALIVEDEAD.ALIVE) {
			m_guage.StopTurnAnimation();
		}
	}

	public void UPDATE() {
		if(m_monster.monsterAlive == ALIVEDEAD.ALIVE) {
			m_guage.SetHPGauge();
		}
	}

	/// <summary>
	/// Maps a screen position to a world point through the static UI root camera, then into the
	/// local space of the root's panel.
	/// </summary>
	public static Vector3 ScreenToNguiLocalPoint(Vector3 i_ScreenPos) {
		Vector3 worldPos = UIStaticRoot.instance.m_StaticUIRootCam.ScreenToWorldPoint(i_ScreenPos);
		Vector3 localPos = UIStaticRoot.instance.GetComponent<UIPanel>().transform.InverseTransformPoint(worldPos);
		return localPos;
	}

}
