/*
 * Probes ground and obstacles for one wheel of the wheeled body. Each Update picks a corner offset
 * from m_pos, casts down to snap the wheel height, and casts forward or back to record a wall.
 * DgTTankControl writes m_maxDistance and reads m_touchGround to stop at edges.
 */
using UnityEngine;

/// <summary>
/// 戦車／牛の車輪制御
/// </summary>
public class DgTTireControl : MonoBehaviour
{
	// 自分がどの位置にあるか
	public TIREPOS m_pos;
	// 地面に接地中フラグ
	public bool m_touchGround;
	// 前方の壁に当たっているかのフラグ
	public bool m_touchWall;
	// 前方の壁ま距離
	public float m_distanceWall;

	// 車輪枠の大きさ
	private float m_tireBoxWidth { get { return transform.localScale.y; } }
	// どれだけの範囲で当たり判定とっていくか
	public float m_maxDistance;
	
	void Update()
	{
		// タイヤ球の表面に重心を移動する
		float d = 0.5f;
		Vector3 dif = Vector3.zero;
		switch( m_pos )
		{
		case TIREPOS.FRONTLEFT:
			// Half a unit on each axis in local space, so after TransformPoint it is the upper
			// outer corner of this wheel's scaled box on its own side.
			dif = Vector3.up * d + Vector3.left * d + Vector3.forward * d;
			break;
		case TIREPOS.FRONTRIGHT:
			dif = Vector3.up * d + Vector3.right * d + Vector3.forward * d;
			break;
		case TIREPOS.BACKLEFT:
			dif = Vector3.up * d + Vector3.left *  d + Vector3.back *  d;
			break;
		case TIREPOS.BACKRIGHT:
			dif = Vector3.up * d + Vector3.right * d + Vector3.back *  d;
			break;
		}
		Vector3 pos = transform.TransformPoint( dif );
		CheckTouchGround( pos );
		CheckTochWall( pos );
	}

	/// 地面に接地中かを判定する
	private void CheckTouchGround( Vector3 top )
	{
		m_touchGround = false;

		Ray ray = new Ray( top, Vector3.down );
		RaycastHit hitInfo;
		// The ground ray skips the MARKER and MLCharacter layers.
		int layerMask = 1 << LayerMask.NameToLayer( "MARKER" ) | 1 << LayerMask.NameToLayer( "MLCharacter" );
		if ( Physics.Raycast( ray, out hitInfo, m_maxDistance, ~layerMask ) )
		{
			// 地面のすこし上に持ち上げる（がけ過ぎたらかくかくしそう）
			if( hitInfo.distance < m_tireBoxWidth )
			{
				// Moves the wheel so the hit ends exactly m_tireBoxWidth below the probe point:
				// with localScale.y 2, a hit at 1.5 lifts it 0.5 and a hit at 3 lowers it 1.
				transform.position += Vector3.up * ( m_tireBoxWidth - hitInfo.distance );
			}
			else if( hitInfo.distance > m_tireBoxWidth )
			{
				transform.position += Vector3.down * ( hitInfo.distance - m_tireBoxWidth );
			}
			m_touchGround = true;
		}
	}

	/// 前方に障害物があるか？
	private void CheckTochWall( Vector3 top )
	{
		Vector3 dir = Vector3.zero;
		switch( m_pos )
		{
		case TIREPOS.FRONTLEFT:
			dir = Vector3.forward;
			break;
		case TIREPOS.FRONTRIGHT:
			dir = Vector3.forward;
			break;
		case TIREPOS.BACKLEFT:
			dir = Vector3.back;
			break;
		case TIREPOS.BACKRIGHT:
			dir = Vector3.back;
			break;
		}

		m_touchWall = false;

		Ray ray = new Ray( top, transform.TransformDirection( dir ) );
		RaycastHit hitInfo;
		// The wall ray has a fixed length of 10 and no layer mask; m_distanceWall keeps its last
		// value when nothing is hit.
		if( Physics.Raycast( ray, out hitInfo, 10f ) )
		{
			m_distanceWall = hitInfo.distance;
			m_touchWall = true;
		}
	}
}
