/*
 * Turns horizontal drags into left or right callbacks by summing x deltas until the sum passes a
 * threshold.
 */
using UnityEngine;

public class OperSelectInputChecker : MonoBehaviour {
	
	System.Action m_LeftCallBack;
	System.Action m_RightCallBack;

	bool m_bActive = true;

	float m_MoveBuff;	// 変化を保持しておくバッファ
	readonly float MOVE_POINT = 30.0F;	// 動いたとされる座標
	
	public System.Action LeftCallBack{
		set{ m_LeftCallBack = value;}
	}
	public System.Action RightCallBack{
		set{ m_RightCallBack = value;}
	}
	
	public bool bActive
	{
		get{ return m_bActive; }
	}
	
	public void Pause()
	{
		m_bActive = false;
	}
	public void Play()
	{
		m_bActive = true;
		_reset();
	}
	
	private void _reset()
	{
		m_MoveBuff = 0.0F;
	}

	void OnDrag( Vector2 delta ) {
		if( !m_bActive )
		{
			return;
		}
		
		// Example: deltas 12, 12 and 10 sum to 34, past 30, so the right callback runs and the sum
		// resets; with no callback set the sum keeps growing.
		m_MoveBuff += delta.x;
		

		// 右
		if( MOVE_POINT < m_MoveBuff )
		{
			if( null != m_RightCallBack )
			{
				m_RightCallBack();
				_reset();
			}
		}
		// 左
		else
		if( -MOVE_POINT > m_MoveBuff)
		{
			if( null != m_LeftCallBack )
			{
				m_LeftCallBack();
				_reset();
			}
		}
	}
}
