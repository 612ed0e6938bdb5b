/*
 * Tilts the m_catapilla, m_chassi and m_turret objects by an amount derived from how m_ref moved
 * since the previous frame. OnEnable starts a SimpleStateMachineWaitTimer at S_START with a delay
 * of m_waitForMove, and LateUpdate ticks it each frame. S_START records each part's base local
 * angles and hands over to S_MOVE_TANK or S_MOVE_CHARA according to m_isCharaOrTank. Each move
 * state smooths the frame's local displacement through the two dampers and adds a clamped,
 * per-part-scaled offset to those base angles.
 */
using UnityEngine;

public class DgTInertialMotion : MonoBehaviour
{
	/// <summary>
	/// Bounds in degrees on the offset: m_axisZ_Limit caps the component driven by the m_axisZ
	/// output, m_axisX_Limit the one driven by m_axisX.
	/// </summary>
	public float		m_axisX_Limit	= 20;
	public float		m_axisZ_Limit	= 20;

	/// <summary>
	/// Per-part gains applied before clamping; at these defaults the same motion leans m_catapilla
	/// most (50) and m_turret least (20).
	/// </summary>
	public float		m_turFactor		= 20;
	public float		m_chaFactor		= 30;
	public float		m_catFactor		= 50;

	/// <summary>
	/// m_xratio scales the sideways term after damping; m_waitForMove is the delay before S_START
	/// runs.
	/// </summary>
	public float		m_xratio		= 0.1f;
	public float		m_waitForMove	= 0.5f;

	// --- public
	public GameObject	m_ref;
	public MoveUtil.Damping	m_axisX;
	public MoveUtil.Damping	m_axisZ;

	public GameObject	m_turret;
	public GameObject	m_chassi;
	public GameObject	m_catapilla;

	//--- private
	SimpleStateMachineWaitTimer	m_sm;

	// キャラタイプ
	public bool			m_isCharaOrTank;

	/// <summary>
	/// Position of m_ref at the end of the previous move frame; while null, the first move frame
	/// takes the current position, so it measures zero motion.
	/// </summary>
	Vector3?	m_savePos;
	/// <summary>
	/// Captured in S_START; every tilt is written as an offset from these, so offsets never
	/// accumulate.
	/// </summary>
	Vector3		m_orgCatapillaRot;
	Vector3		m_orgChassiRot;
	Vector3		m_orgTurretRot;

	void Start ()
	{
		// 角度
		if(m_ref == null) {
			m_ref = this.gameObject;	// 自身がそうやろ
		}
	}

	void OnEnable()
	{
		m_sm = new SimpleStateMachineWaitTimer();
		m_sm.Goto(S_START, m_waitForMove);
	}
	void LateUpdate()
	{
		m_sm.Update();
	}

	//------------------------------
	void S_START(bool bFirst)
	{
		if(bFirst) {

			// 角度を保存しておく
			if(m_catapilla != null) {
				m_orgCatapillaRot = m_catapilla.transform.localEulerAngles;
			}
			if(m_chassi != null) {
				m_orgChassiRot = m_chassi.transform.localEulerAngles;
			}
			if(m_turret != null) {
				m_orgTurretRot	= m_turret.transform.localEulerAngles;
			}

			if(!m_isCharaOrTank) {
				m_sm.Goto(S_MOVE_TANK, 0);
			}
			else {
				m_sm.Goto(S_MOVE_CHARA, 0);
			}

		}
	}

	//------------------------------
	void S_MOVE_TANK(bool bFirst)
	{
		// The entry frame does nothing; tilting starts on the next tick.
		if(bFirst) {
			return;
		}

		// 最初のアップデートは飛ばす
		if(!m_savePos.HasValue) {
			m_savePos = m_ref.transform.position;
		}

		//--- 動いた量
		Vector3	worldDiff = m_ref.transform.position - m_savePos.Value;
		// Displacement in this object's local axes, so z is forward/back and x sideways relative
		// to the body.
		Vector3	diff = transform.InverseTransformDirection(worldDiff);

		// 移動量をintertia良い感じに

		float z = m_axisZ.Update(diff.z, Time.deltaTime);

		float x = m_axisX.Update(diff.x, Time.deltaTime);

		// 横の変化率は必要
		x *= m_xratio;


		//--- わだち

		Vector3 vc = Vector3.right * z;
		// Forward motion rotates about local X, sideways about -Z. Example: damped x of 2 becomes
		// 0.2 after m_xratio 0.1, so v = (z, 0, -0.2); with m_catFactor 50 the Z offset is -10
		// degrees, inside the 20-degree limit.
		Vector3 vx = Vector3.back * x;

		Vector3 v = vc + vx;

		// 制限をかける

		Vector3 vMin = Vector3.right * -m_axisZ_Limit + Vector3.forward * -m_axisX_Limit;

		Vector3 vMax = Vector3.right * m_axisZ_Limit + Vector3.forward * m_axisX_Limit;

		//キャタ
		if(m_catapilla != null) {
			m_catapilla.transform.localEulerAngles = m_orgCatapillaRot + VectorUtil.Clamp(v * m_catFactor, vMin, vMax);
		}
		//シャシ
		if(m_chassi != null) {
			m_chassi.transform.localEulerAngles = m_orgChassiRot + VectorUtil.Clamp(v * m_chaFactor, vMin, vMax);
		}
		//タレット
		if(m_turret != null) {
			m_turret.transform.localEulerAngles = m_orgTurretRot + VectorUtil.Clamp(v * m_turFactor, vMin, vMax);
		}

		//---

		m_savePos = m_ref.transform.position;
	}

	void S_MOVE_CHARA(bool bFirst)
	{
		if(bFirst) {
			return;
		}

		// 最初のアップデートは飛ばす
		if(!m_savePos.HasValue) {
			m_savePos = m_ref.transform.position;
		}

		//--- 動いた量
		Vector3	worldDiff = m_ref.transform.position - m_savePos.Value;
		Vector3	diff = transform.InverseTransformDirection(worldDiff);

		// 移動量をintertia良い感じに

		float z = m_axisZ.Update(diff.y, Time.deltaTime);
		float x = m_axisX.Update(diff.z, Time.deltaTime);

		// 横の変化率は必要
		x *= m_xratio;


		//--- わだち

		Vector3 vc = Vector3.up * x;
		// The scaled forward term rotates about local Y and the vertical term about local Z, with
		// limits matching those axes.
		Vector3 vx = Vector3.forward * z;

		Vector3 v = vc + vx;

		// 制限をかける

		Vector3 vMin = Vector3.forward * -m_axisZ_Limit + Vector3.up * -m_axisX_Limit;

		Vector3 vMax = Vector3.forward * m_axisZ_Limit + Vector3.up * m_axisX_Limit; 

		//キャタ
		if(m_catapilla != null) {
			m_catapilla.transform.localEulerAngles = m_orgCatapillaRot + VectorUtil.Clamp(v * m_catFactor, vMin, vMax);
		}
		//シャシ
		if(m_chassi != null) {
			m_chassi.transform.localEulerAngles = m_orgChassiRot + VectorUtil.Clamp(v * m_chaFactor, vMin, vMax);
		}
		//タレット
		if(m_turret != null) {
			m_turret.transform.localEulerAngles = m_orgTurretRot + VectorUtil.Clamp(v * m_turFactor, vMin, vMax);
		}

		//---

		m_savePos = m_ref.transform.position;
	}
}
