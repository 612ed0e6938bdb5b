/*
 * Orbits the attached camera around a target point in the horizontal plane at a fixed distance,
 * keeping its height, and fires timed events that change the speed or stop the orbit. SetTarget
 * sets the target, distance, start angle and speed, and must run before StartMove. SetEvent parses
 * a comma-separated event list, which S_MOVE checks against the state machine's timer on every
 * frame. Awake leaves the camera idle in S_WAIT.
 */
using UnityEngine;
using System.Collections.Generic;

public class MLTargetCamera : MonoBehaviour {
	[System.Serializable]
	public class PassingData {
		[Tooltip("スタート位置")]
		public float	start_ang;
		[Tooltip("回転速度")]
		public float	rotate_speed;
		[Tooltip("注視点からの距離")]
		public float	distance;
		[Tooltip("イベント文字列")]
		public string	event_data;
	}

	public class EventData {
		public float	time;
		public string	event_name;
		public float	val;

		public EventData(float i_time, string i_event_name, float i_val){
			time		= i_time;
			event_name	= i_event_name;
			val			= i_val;
		}
	}

	private Camera	m_cam;
	[SerializeField]
	private Vector3	m_target_pos;
	[SerializeField]
	private Vector3	m_target_to_cam;
	[SerializeField]
	private float	m_rotate_ang;
	[SerializeField]
	private float	m_rotate_speed	= 1.0f;
	[SerializeField]
	private float	m_distance;


	private SimpleStateMachineExtend	m_sm	= new SimpleStateMachineExtend();
	
	private List<EventData>	m_event_list			= new List<EventData>();

	void Awake(){
		m_sm.Goto (S_WAIT, 0, 0);
	}

	/// <summary>
	/// 移動対象の設定
	/// </summary>
	/// <description>
	///   i_cam_pos		:カメラ位置
	///   i_lookat_pos	:カメラの視点位置
	///   i_target_pos	:回転中心位置
	///   i_start_ang	:回転を開始するときの角度
	///   i_speed		:回転速度
	///   i_distance	:カメラまでの距離
	/// </description>
	public void SetTarget(Vector3 i_cam_pos, Vector3 i_lookat_pos, Vector3 i_target_pos, float i_start_ang, float i_speed, float i_distance){
		m_cam	= this.GetComponent<Camera>();
		this.gameObject.transform.position = i_cam_pos;
		this.gameObject.transform.LookAt (i_lookat_pos);
		AppUtility.Assert( m_cam != null, "Camera Component is Null", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		m_target_pos	= i_target_pos;
		// The camera is placed i_distance away along the unit direction from the target to the
		// given position; a camera at (10,0,0) with the target at the origin and a distance of 5
		// ends at (5,0,0).
		m_target_to_cam = (i_cam_pos - m_target_pos).normalized;
		transform.position = i_target_pos + i_distance * m_target_to_cam;
		// Once S_MOVE runs, the orbit position comes from this angle alone, not from the direction
		// set above.
		m_rotate_ang	= i_start_ang;
		m_rotate_speed	= i_speed;
		m_distance		= i_distance;
	}

	/// <summary>
	/// Returns the index of the first element whose text before "=" equals i_needle, so "T" in
	/// ["T=1.5","E=STOP"] gives 0; no match gives -1.
	/// </summary>
	int _IndexOfContains(string[] sary, string i_needle){
		int	is_hit	= 0;
		foreach (var s in sary) {
			var res = s.Split ('=');
			if (res [0] == i_needle) {
				return is_hit;
			}
			is_hit++;
		}
		return -1;
	}

	/// <summary>
	/// イベントの設定
	/// </summary>
	/// <description>
	///  書式	T=time_E=event_P=value
	///     T : タイマー設定(秒)
	///     E : イベント名
	///     P : イベント値(Speed[deg/frame])
	/// </description>
	public void SetEvent( string i_event_param ){
		m_event_list.Clear ();

		// Events are separated by commas and their fields by underscores, so
		// "T=1_E=CHANGESPEED_P=2,T=3_E=STOP" gives a speed change to 2 at 1 s and a stop at 3 s. A
		// missing field keeps the default of 0 or an empty name.
		var params_sary = i_event_param.Split (',');
		foreach (var s in params_sary) {
			float	time	= 0.0f;
			string	eve_s	= string.Empty;
			float	val		= 0.0f;
			var event_sary	= s.Split('_');

			// 時間
			var index	= _IndexOfContains (event_sary, "T");
			if (index >= 0) {
				var time_sary = event_sary [index].Split ('=');
				time = ParseUtil.ParseFloat (time_sary [1], true);
			}

			// イベント名
			index = _IndexOfContains (event_sary, "E");
			if (index >= 0) {
				var event_s_sary = event_sary [index].Split ('=');
				eve_s = event_s_sary [1];
			}

			// イベント値
			index = _IndexOfContains(event_sary, "P");
			if ( index >= 0 ){
				var val_sary = event_sary[index].Split('=');
				val = ParseUtil.ParseFloat( val_sary[1], true );
			}
			
			m_event_list.Add(new EventData(time, eve_s, val));
		}

		// 時間毎にソート
		m_event_list.Sort ((a, b) => (a.time - b.time <= 0) ? -1 : 1);
	}

	/// <summary>
	/// 移動開始
	/// </summary>
	public void StartMove(){
		m_sm.Goto (S_MOVE, 0, 0);
	}

	public void StopMove(){
		m_sm.Goto (S_WAIT, 0, 0);
	}

	/// <summary>
	/// 回転速度を変更する
	/// </summary>
	/// <param name="i_speed">Update 1Frameあたりの回転角度(deg/s)</param>
	public void ChangeSpeed(float i_speed){
		m_rotate_speed	= i_speed;
	}

	void Start () {
	}

	private void _CheckEvent(){
		m_event_list.ForEach ((evd) => {
			if (m_sm.CheckTimerTrg (evd.time)) {
				// Names other than CHANGESPEED and STOP are ignored.
				switch (evd.event_name) {
					// 回転速度の変更
				case "CHANGESPEED":
					ChangeSpeed (evd.val);
					break;
					// 回転停止
				case "STOP":
					StopMove ();
					break;
				default:
					break;
				}
			}
		});
	}

	void Update () {
		m_sm.Update ();
	}

	void S_WAIT(bool bFirst){
	}

	void S_MOVE(bool bFirst){
		// 方向転換
		transform.rotation = Quaternion.LookRotation(m_target_pos - transform.position);
		// 円運動
		transform.position = new Vector3(m_target_pos.x + Mathf.Cos(m_rotate_ang * Mathf.Deg2Rad) * m_distance, transform.position.y, m_target_pos.z + Mathf.Sin(m_rotate_ang * Mathf.Deg2Rad) * m_distance);
		// The angle advances by m_rotate_speed degrees per Update call rather than per second, so
		// the orbit speed depends on frame rate.
		m_rotate_ang	+= m_rotate_speed;
		//イベントチェック
		_CheckEvent ();
	}
}
