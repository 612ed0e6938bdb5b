/*
 * Drives the dungeon player's CharacterController each frame through a three-state machine: idle,
 * turn toward the requested direction, then move forward. SetDir stores the desired direction in
 * local space, so the states read its x/z to get the angle relative to the current facing. Update
 * does nothing while paused or before the dungeon has loaded, then builds the state machine once.
 * After each state step it pushes the body down when it floats high and publishes the current
 * speed to DungeonInfo. The movement state also raycasts ahead and sets the shared
 * DungeonInfo.m_bDisableMoveInput flag that stops motion.
 */
using UnityEngine;

public class DungeonPlayerCharaCtrl : MonoBehaviour
{
    public float m_fRayLength = 10.0f;
	public float m_speed = 100.0f;
	public float m_speedMultiple = 1;
	public float m_angleSpeed = 400.0f;
	public bool m_bHumanOrTank = true;
	public float m_dirMaxFactor = 3;

	private CharacterController m_cc;
	private Bounds m_bo;
	private Vector3 m_dir;
	/// <summary>
	/// Read on every access, so pausing through Dungeon3dPause takes effect on the next frame
	/// without any local bookkeeping.
	/// </summary>
	private bool m_bStop { get { return Dungeon3dPause.GetPause(); } }
	private float m_saveForword = 0;
	private float m_curSpeed = 0;
	private float m_realSpeed = 0;
	/// <summary>
	/// Null until the first ReCalcRealSpeed call, which only seeds the position and reports zero
	/// speed.
	/// </summary>
	private Vector3? m_savePos = null;

	private SimpleStateMachine m_sm;

	/// <summary>
	/// Keyed on m_cc being null, so the component lookup, radar centering and state machine
	/// creation run once, on the first unpaused frame after loading.
	/// </summary>
	void _init()
	{
		if (m_cc == null) {
			m_cc = GetComponent<CharacterController>();
			m_bo = m_cc.bounds;
			m_savePos = null;
			Dungeon2D.instance.mainUIMovieClip.rader.Center(gameObject);

			//ステート初期化
			m_sm = new SimpleStateMachine();
			m_sm.Goto(S_IDLE);
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if(m_bStop) return;

		if (!Dungeon2D.loadComplete)
						return;

		_init();

		m_sm.Update();

		// This is the bottom of the controller bounds in world y; above 1.0 the body is pulled
		// down by that height, e.g. a bottom at 2.5 gives SimpleMove(2.5 * down).
		float forced_drop = m_cc.bounds.center.y - m_cc.bounds.extents.y;
		if (forced_drop > 1.0f) {
			m_cc.SimpleMove (forced_drop * Vector3.down);
		}
		ReCalcRealSpeed();

		DungeonInfo.m_curSpeed = m_curSpeed;

		DungeonSetup2.m_dbgMsg2 = "" + m_curSpeed;
	}

	/// <summary>
	/// Entering idle clears the direction and speed, so a SetDir call is needed before the player
	/// turns or moves again.
	/// </summary>
	void S_IDLE(bool bFirst)
	{
		if (bFirst) {
			m_dir = Vector3.zero;
			m_curSpeed = 0;
						return;
				}

		if (m_dir != Vector3.zero)
		{
			m_sm.Goto(S_FISTROTATE);

			// Runs the rotate state in the same frame, so turning starts without a one-frame delay
			// after input arrives.
			if (!bFirst)
				m_sm.Update();
		}
	}

	void S_FISTROTATE(bool bFirst)
	{
		if (bFirst) {
			m_curSpeed = 0;
		}

		// m_dir is local, so this is the signed yaw to the target: x=1, z=1 gives 45 degrees, and
		// straight ahead gives 0.
		float rad = Mathf.Atan2(m_dir.x, m_dir.z);
		float deg = rad * Mathf.Rad2Deg;

		if (Mathf.Abs(deg) < 1.0f)
		{
			m_sm.Goto(S_MOVE);
		}
		else
		{
			if (TQ_MainControl.DisableDrumPad)
						return;

			bool isJustRotate = false;
			Rotate(deg, ref isJustRotate);
			if (isJustRotate) {
				m_sm.Goto(S_MOVE);
			}
		}
	}

	void S_MOVE(bool bFirst)
	{
		if (bFirst) {
			m_saveForword = 0;
		}

		float forVal = m_dir.z;

		// 進行方向にレイを飛ばす
		var pos = Vector3.forward;
		RaycastHit hit;
		// The ray starts one unit above the pivot along the player's facing; hitting an object
		// whose name contains _Wall, _Water or _Clsn blocks input, while any other hit or no hit
		// clears the block.
		if (RayUtil.IsHit(out hit, this.transform.position.Affect_Y(1.0f), this.transform.TransformDirection(pos), m_fRayLength)) {
			if (hit.collider.gameObject.name.Contains("_Wall")) {
				DungeonInfo.m_bDisableMoveInput = true;
			} else if (hit.collider.gameObject.name.Contains("_Water")) {
				DungeonInfo.m_bDisableMoveInput = true;
			} else if (hit.collider.gameObject.name.Contains("_Clsn")) {
				DungeonInfo.m_bDisableMoveInput = true;
			} else {
				DungeonInfo.m_bDisableMoveInput = false;
			}
		} else {
			DungeonInfo.m_bDisableMoveInput = false;
		}

		//加速の対処
		float forCoef = (m_curSpeed>m_speed*m_speedMultiple*0.5f) ? 0.5f : 0.01f;
		
		if (DungeonInfo.m_bDisableMoveInput) {
			m_dir = Vector3.zero;
						// 速度0に変更
		} 
		if(TQ_MainControl.DisableDrumPad) {
			m_dir = Vector3.zero;
		}

		if (m_dir.magnitude == 0)
		{
			m_sm.Goto(S_IDLE);
		}
		else
		{
			float rad = Mathf.Atan2(m_dir.x, m_dir.z);
			float deg = rad * Mathf.Rad2Deg;			
			// Steering is skipped on the entry frame, which has just been handled by the rotate
			// state.
			if (!bFirst) {
				Rotate(deg);
			}

			// Forward input is scaled into the easing by m_dirMaxFactor, e.g. z=1.5 with factor 3
			// feeds 0.5, and Lerp maps the eased value onto 0..m_speed*m_speedMultiple.
			float nowDirFactor = Mathf.Lerp(0, m_speed * m_speedMultiple, MathUtil.ease01(forVal / m_dirMaxFactor, EasingType.EASEINCUBIC));
			// Speed only ratchets upward while moving; it drops back to zero only when idle or the
			// rotate state is entered.
			if (nowDirFactor > m_curSpeed) {
				m_curSpeed = nowDirFactor;
			}

			float forword = (m_curSpeed * Time.deltaTime);
			// Going through TransformPoint gives the world displacement along the facing for this
			// frame, and the y part is then removed so Move stays horizontal.
			var next = this.transform.TransformPoint(Vector3.forward * forword);
			var forward = next - this.transform.position;

			var dir = forward.Zero_Y();
			m_cc.Move(dir);
		}
	}

	void Rotate(float deg, ref bool isJustRotate)
	{
		// find best angle.
		var ax = Mathf.Abs(deg);

		// Turn rate grows with input length up to m_angleSpeed: 400 * 1.5 / 3 gives 200 degrees
		// per second, or 4 degrees at a 0.02 s frame.
		var factor = m_angleSpeed * m_dir.magnitude / m_dirMaxFactor;
		factor = Mathf.Clamp(factor, 0, m_angleSpeed);		



		var ay = factor * Time.deltaTime;
		// When the remaining angle is smaller than this frame's step, the turn lands exactly on
		// the target and isJustRotate lets the caller switch to moving.
		if(ax < ay) {
			ay = deg;
			isJustRotate = true;
		} else if (ax > ay) {
			ay = deg < 0 ? -ay : ay;
		}

		this.transform.Rotate(Vector3.up, ay);
	}

	void Rotate(float deg)
	{
		bool dontCare = false;
		Rotate(deg, ref dontCare);
	}

	/// <summary>
	/// The world-space vector is converted to local space and its length clamped, e.g. length 5
	/// with m_dirMaxFactor 3 becomes a unit direction times 3.
	/// </summary>
	public void SetDir(Vector3 absdir)
	{
		var dir = this.transform.InverseTransformDirection(absdir);

		// ベクトルの長さを0～m_dirMaxFactorの値にクランプする
		float dirFactor = Mathf.Clamp(dir.magnitude, 0, m_dirMaxFactor);


		m_dir = dir.normalized * dirFactor;
	}

	void ReCalcRealSpeed()
	{
		// 現在速度と速度の再計算		
		if (m_savePos.HasValue == false) {
			m_savePos = this.transform.position;
			m_realSpeed = 0;
			return;
		}

		var diff = (this.transform.position - m_savePos.Value);
		m_savePos = this.transform.position;
		var speed = diff.magnitude / Time.deltaTime;
		m_realSpeed = Mathf.Min(m_realSpeed, speed);
	}


	/// <summary>トリガーに当たったら呼ばれる</summary>
	/// <param name="col"></param>
	void OnTriggerEnter(Collider col)
	{
		// Only colliders tagged item play the sound and show the exclamation mark; OnTriggerExit
		// hides it again for the same tag.
		if (col.gameObject.tag == "item") {
			AudioManager.PlaySE("se_004");
			DungeonInfo.m_Player.DispExclamationMark(true);
		}
	}
	/// <summary>トリガーから離れたら呼ばれる</summary>
	void OnTriggerExit(Collider col)
	{
		if (col.gameObject.tag == "item") {
			DungeonInfo.m_Player.DispExclamationMark(false);
		}
	}
}
