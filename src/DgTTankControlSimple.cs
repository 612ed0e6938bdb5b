/*
 * Keeps the public fields and state machine of the wheeled controller but has no wheel probes, so
 * callers can set a direction or the human flag the same way. OnEnable enters S_IDLE, which runs
 * the one-time _init and moves to S_ROTATE, while the rotate, move, late-update and Calc bodies do
 * nothing.
 */
using UnityEngine;

/// <summary>
/// 戦車／牛の車輪制御
/// 簡易式なServerPlayer用なので、探索処理や計算処理を排除したもの
/// </summary>
public class DgTTankControlSimple : MonoBehaviour
{
	// カメラ
	public Camera m_camera;
	// 走行スピード
	public float m_speed;
	// 回転スピード
	public float m_angleSpeed;
	// 重心
	public Vector3 m_botCenter;
	// 移動物オブジェクト
	public GameObject m_model;
	// 大かつみの情報まで最低どれだけの高さが必要か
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
		// Created once and restarted from S_IDLE on each enable.
		m_sm.Goto( S_IDLE, 0 );
	}

	/// 内蔵パラメータの初期化
	private void _init()
	{
		if(bDone) {
			return;
		}
		bDone = true;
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
	}

	// 移動実施
	private void S_MOVE(bool bFirst)
	{
	}
    #endregion
    

	void Update()
	{
        m_sm.Update();
	}

	/// 人間モデル動かしてみた件
	private void LateUpdate()
	{
	}

	/// 計算してみた件
	private void Calc()
	{
	}
}
