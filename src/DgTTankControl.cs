/*
 * Moves a body that rides on four wheel probes. The state machine cycles between a turn state and
 * a move state, and each acts only on its first call (bFirst) before handing over to the other.
 * The turn state steers toward the direction set through SetDir, then Calc recomputes the wheel
 * center in local space and places m_model there. The move state reads each DgTTireControl's
 * m_touchGround to stop forward travel at an edge in front and backward travel at an edge behind.
 * OnEnable restarts the cycle from S_IDLE, whose first entry pushes m_maxDistanceFromGround to all
 * four wheels once.
 */
using UnityEngine;

/// <summary>
/// 戦車／牛の車輪制御
/// </summary>
public class DgTTankControl : MonoBehaviour
{
	// カメラ
	public Camera m_camera;
	// 走行スピード
	public float m_speed;
	// 回転スピード
	public float m_angleSpeed;
	// 重心
	public Vector3 m_botCenter;
	// 左　車輪　前
	public DgTTireControl m_leftFront;
	// 左　車輪　後
	public DgTTireControl m_leftBack;
	// 右　車輪　前
	public DgTTireControl m_rightFront;
	// 右　車輪　後
	public DgTTireControl m_rightBack;
	// 移動物オブジェクト
	public GameObject m_model;
	/// <summary>
	/// Ray length copied to every wheel in _init; it caps how far below a wheel ground is searched
	/// for.
	/// </summary>
	public float m_maxDistanceFromGround = 200f;

	// 移動方向
	private Vector3 m_dir;
	// 回転値（デグリー）
	private float m_deg;
	// ヒューマン系のモデル移動フィルが
	public bool m_isHumanModel;

    // 状態遷移
    private SimpleStateMachineWaitCnt m_sm;
	// 初期化ずみフラグ
	private bool bDone;
	
	#region LIFE_CYCLE
	/// activeになる
	private void OnEnable()
	{
		if( m_sm == null )
		{
			m_sm = new SimpleStateMachineWaitCnt();
		}
		// The state machine is created only once, so it survives disable and enable, but every
		// enable restarts it from S_IDLE.
		m_sm.Goto( S_IDLE, 0 );
	}

	/// 内蔵パラメータの初期化
	private void _init()
	{
		// bDone limits the wheel setup to the first S_IDLE entry, even though OnEnable sends the
		// machine back to S_IDLE each time.
		if(bDone) {
			return;
		}
		bDone = true;
		
		// 車輪の下方向の長さ
		m_leftFront.m_maxDistance = m_maxDistanceFromGround;
		m_leftBack.m_maxDistance = m_maxDistanceFromGround;
		m_rightFront.m_maxDistance = m_maxDistanceFromGround;
		m_rightBack.m_maxDistance = m_maxDistanceFromGround;
	}
	#endregion


	/// 人型モデルとして認識させる
	public void SetHumanType()
	{
		m_isHumanModel = true;
	}

	/// 移動方向の設定
	public void SetDir( Vector3 dir )
	{
		m_dir = dir;
	}


    #region STATE_MACHINE
	/// 待機
	private void S_IDLE( bool bFirst )
	{
		if(bFirst) {
			_init();
			m_sm.Goto( S_ROTATE, 0 );
		}
	}

	// 回転実施
	private void S_ROTATE(bool bFirst)
	{
		if( bFirst )
		{
			m_deg = 0;
			if( m_dir!=Vector3.zero )
			{
				// Atan2(x, z) gives the heading of m_dir measured from local forward: (1,0,1)
				// gives 45 degrees and (0,0,-1) gives 180.
				float radian = Mathf.Atan2( m_dir.x, m_dir.z );
				m_deg = radian * Mathf.Rad2Deg;
				// 若干カクカク感を減らす
				if( Mathf.Abs(m_deg) < 0.01f )
				{
					m_deg = 0f;
				}
				// The turn is capped at m_angleSpeed*deltaTime degrees per step. With m_angleSpeed
				// 90 and deltaTime 0.02 the cap is 1.8, so a heading of 45 turns 1.8, -45 turns
				// -1.8, and 1 turns exactly 1. m_deg keeps the full heading, not the step, and
				// S_MOVE reads it.
				if( m_deg != 0 )
				{
					float abs = Mathf.Abs( m_deg );
					float diff = m_angleSpeed * Time.deltaTime;
					if( abs < diff )
					{
						diff = m_deg;
					}else if( abs > diff )
					{
						if( m_deg < 0 )
						{
							diff = -diff;
						}
					}

					// 回転
					transform.Rotate( Vector3.up, diff );
				}
			}

			// Runs after the turn, so the wheel center and model placement use the rotated
			// transform.
			Calc();

			m_sm.Goto( S_MOVE, 0 );
		}
	}

	// 移動実施
	private void S_MOVE(bool bFirst)
	{
		if( bFirst )
		{
			// Only the z component of m_dir drives travel; x only affects the heading computed in
			// S_ROTATE.
			float forwardSpeed = m_dir.z;
			// A front wheel without ground blocks positive z travel. Rear wheels are checked, and
			// can block negative z travel, only when both front wheels touch ground.
			if ( ( !m_leftFront.m_touchGround ) || ( !m_rightFront.m_touchGround ) )
			{
				// がけ状態
				if( forwardSpeed > 0f )
				{
					// 背後がカメラ側になっていた場合は切り替える処理追加！！
					if( transform.TransformDirection( Vector3.forward ).z < 0.0f ){
						// Reached when the body's forward axis points toward world -z; the object
						// named TopCamera, if found, receives a Change message.
						GameObject go = GameObject.Find("TopCamera");
						if( go != null ){
							go.SendMessage("Change");
						}
					}
					forwardSpeed = 0f;
				}
			}else if ((!m_leftBack.m_touchGround) || (!m_rightBack.m_touchGround))
			{
				// がけ状態
				if( forwardSpeed < 0f )
				{
					forwardSpeed = 0f;
				}
			}

			// 移動
			if( forwardSpeed != 0f )
			{
				// がけを上がるときはちょっとスピードアップ
				float sp = (m_deg==0)? 1f: 0.2f;
				// sp is 1 only when m_deg is 0, meaning m_dir had x near 0 and positive z, or was
				// zero. With m_dir (0,0,1), m_speed 10 and deltaTime 0.02 the step is 0.2 units;
				// any remaining heading cuts it to 0.04.
				float diff = forwardSpeed * m_speed * Time.deltaTime * sp;
				transform.Translate( Vector3.forward * diff );
			}

			// Returns to S_ROTATE, closing the turn and move loop.
			m_sm.Goto( S_ROTATE, 0 );
		}
	}
    #endregion
    

	void Update()
	{
        // All turning and moving happens inside the state machine; OnEnable must have created it
        // first.
        m_sm.Update();
	}

	/// 人間モデル動かしてみた件
	private void LateUpdate()
	{
		// Runs after the Update steps. For human models it keeps m_model's world y from dropping
		// below m_botCenter.y.
		if( m_model == null )
		{
			return;
		}

		if( m_isHumanModel )
		{
			// 地面の下を行かないように
			if( m_model.transform.position.y < m_botCenter.y )
			{
				m_model.transform.position = VectorUtil.Set_Y(m_model.transform.position, m_botCenter.y );
			}
		}
	}


	/// 計算してみた件
	private void Calc()
	{
		// For human models, any wheel below world y 0 is lifted to 0 before the wheels are
		// averaged.
		if( m_isHumanModel )
		{
			// 車輪が地面の下を行かないように
			if( m_leftFront.transform.position.y < 0f )
			{
				m_leftFront.transform.position = VectorUtil.Zero_Y( m_leftFront.transform.position );
			}
			if( m_rightFront.transform.position.y < 0f )
			{
				m_rightFront.transform.position = VectorUtil.Zero_Y( m_rightFront.transform.position );
			}
			if( m_leftBack.transform.position.y < 0f )
			{
				m_leftBack.transform.position = VectorUtil.Zero_Y( m_leftBack.transform.position );
			}
			if( m_rightBack.transform.position.y < 0f )
			{
				m_rightBack.transform.position = VectorUtil.Zero_Y( m_rightBack.transform.position );
			}
		}

		// ワールド座標を、ローカル座標に変換する方法
		Vector3 pointLF = transform.InverseTransformPoint( m_leftFront.transform.position );
		Vector3 pointRF = transform.InverseTransformPoint( m_rightFront.transform.position );
		Vector3 pointLB = transform.InverseTransformPoint( m_leftBack.transform.position );
		Vector3 pointRB = transform.InverseTransformPoint( m_rightBack.transform.position );

		// The model goes to the average of the four wheel positions in this transform's local
		// space; wheels at local y 1, 1, 0, 0 put it at y 0.5.
		m_botCenter = ( pointLF + pointRF + pointLB + pointRB ) / 4f;
		m_model.transform.localPosition = m_botCenter;

		// 前後の傾きを求める
		Vector3 pointF = ( pointLF + pointRF ) / 2f;
		Vector3 difF = pointF - m_botCenter;
		float rdF = Mathf.Atan2( difF.y, difF.z );
		float degF = rdF * Mathf.Rad2Deg;
		degF = -degF;

		// 左右の傾きを求める
		Vector3 pointR = ( pointRF + pointRB ) / 2f;
		Vector3 difR = pointR - m_botCenter;
		float rdR = Mathf.Atan2( difR.y, difR.x );
		float degR = rdR * Mathf.Rad2Deg;
	}
}
