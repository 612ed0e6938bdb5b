/*
 * Shakes the current battle camera by playing one of two animation clips on this object. While a
 * clip plays, the animated local position is copied onto the camera's parent; when it stops, that
 * position is set back to zero. Start registers both clips under their own names, which the
 * Vibrate methods then use for lookup.
 */
using UnityEngine;
using Battle2;

//アニメーションを使ったバイブレーション
public class Battle2CameraVibration : MonoBehaviour
{
	//==========================================
	// public
	//==========================================
	
	public AnimationClip m_normal;
	public AnimationClip m_critical;

	public void Vibrate_normal()
	{
		// Stopping, rewinding to time 0 and then calling Sample puts the first frame in place at
		// once, so a new shake restarts even while one is running.
		animation.Stop();
		animation[ m_normal.name ].speed = 1.0f;
		animation[ m_normal.name ].weight = 1.0f;
		animation[ m_normal.name ].normalizedTime = 0.0f;
		animation[ m_critical.name ].enabled = true;

		animation.Sample();

		animation.Play( m_normal.name );
	}

	public void Vibrate_critical()
	{
		animation.Stop();
		animation[ m_critical.name ].speed = 1.0f;
		animation[ m_critical.name ].weight = 1.0f;
		animation[ m_critical.name ].normalizedTime = 0.0f;
		animation[ m_critical.name ].enabled = true;

		animation.Sample();

		animation.Play( m_critical.name );
	}

	public bool IsPlaying()
	{
		return	animation.isPlaying;
	}
	
	//==========================================
	// Unityイベント
	//==========================================
	void	Start()
	{
		animation.AddClip( m_normal , m_normal.name );
		animation.AddClip( m_critical , m_critical.name );

	}

	void LateUpdate()
	{
		if( animation.isPlaying )	{
			// The offset goes to the camera's parent, so the camera's own transform is left for
			// other code.
			m_camera.transform.parent.localPosition = transform.localPosition;
		}else	{
			m_camera.transform.parent.localPosition = Vector3.zero;
		}

	}
	//==========================================
	// internal
	//==========================================
	
	Camera	m_camera
	{
		get
		{
			return	Battle2Coordinator.V.m_camMan.m_curCam;
		}
	}
}
