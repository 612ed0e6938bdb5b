/*
 * Swings the current battle camera back and forth around a set center while the player sits idle
 * at action input, then puts it back. Update drives a two-state machine: S_WATCH times idleness,
 * S_IDLECAMERA orbits. The settings are reread from the camera scenario setting on each access.
 */
using UnityEngine;

public class Battle2CameraIdling : MonoBehaviour
{
	private SimpleStateMachine		m_sm;

	UnityEngine.Camera m_cam
	{
		get
		{
			return Battle2Coordinator.V.m_camMan.m_curCam;
		}
	}
	
	float m_startTime
	{
		get{
			return Battle2Util.Get_CameraScenarioSetting().idleWaitTime;
		}
	}
	float m_speed
	{
		get{
			return Battle2Util.Get_CameraScenarioSetting().idleCameraSpeed;
		}
	}
	Vector3 m_center
	{
		get{
			return Battle2Util.Get_CameraScenarioSetting().idleCameraCenter;
		}
	}
	float m_limitAngle
	{
		get{
			return Battle2Util.Get_CameraScenarioSetting().idleLimitAngle;
		}
	}

	void Start()
	{
		m_sm = new SimpleStateMachine();
		m_sm.Goto( S_WATCH );
	}
	
	void Update()
	{
		m_sm.Update();
	}
	
	
	float	m_elapsed;
	
	/// <summary>
	/// A touch resets the timer. Outside action input or under auto command the timer pauses, so
	/// orbiting starts after more than idleWaitTime seconds without touch.
	/// </summary>
	void S_WATCH( bool bFirst )
	{
		if( bFirst ) {
			m_elapsed = 0;
		}

		if( Battle2Coordinator.V.m_roundcntl.m_state != Battle2AI.ROUNDCONTROLSTATE.PLAYER_ACTION_INPUT ) {
			return;
		}
		if( Battle2Info.validAautoCommand ) {
			return;
		}

		if( InputUtil.GetTouchPosition().HasValue ) {
			m_elapsed = 0;
			return;
		}
		
		
		m_elapsed += Time.deltaTime;
		if( m_elapsed > m_startTime ) {
			m_sm.Goto( S_IDLECAMERA );
			return;
		}
	}

	Vector3 m_savePos;
	Quaternion m_saveRot;
	
	/// <summary>
	/// Orbit direction. It starts false and is kept between idle sessions.
	/// </summary>
	bool m_forward;

	void S_IDLECAMERA( bool bFirst )
	{
		if( bFirst ) {
			// The entry frame only records the pose. Each exit below writes it back before
			// returning to S_WATCH.
			m_savePos = m_cam.transform.position;
			m_saveRot = m_cam.transform.rotation;
		}
		else {
			if( Battle2Coordinator.V.m_roundcntl.m_state != Battle2AI.ROUNDCONTROLSTATE.PLAYER_ACTION_INPUT ) {
				m_cam.transform.position = m_savePos;
				m_cam.transform.rotation = m_saveRot;
				m_sm.Goto( S_WATCH );
				return;
			}

			if( InputUtil.GetTouchPosition().HasValue ) {
				m_cam.transform.position = m_savePos;
				m_cam.transform.rotation = m_saveRot;
				m_sm.Goto( S_WATCH );
				return;
			}
			if( Battle2Info.validAautoCommand ) {
				m_cam.transform.position = m_savePos;
				m_cam.transform.rotation = m_saveRot;
				m_sm.Goto( S_WATCH );
				return;
			}
			// Yaw is read in 0 to 360. With a limit of 30, going forward reverses once yaw lies in
			// (30,180), and going back reverses once it lies in (180,330), so the swing stays near
			// yaw 0.
			m_cam.transform.RotateAround( m_center, Vector3.up, ( m_forward ? 1.0f : -1.0f ) * m_speed * Time.deltaTime ); 
			float f = m_cam.transform.eulerAngles.y;
			
			if( m_forward ) {
				if( f < 180 && f > Mathf.Abs( m_limitAngle ) ) {
					m_forward = false;
				}
			}
			else {
				if( f > 180 && f < ( 360 - Mathf.Abs( m_limitAngle ) ) ) {
					m_forward = true;
				}
			}
		}
	}

}
