/*
 * Moves the camera toward the model's current object through a small state machine. StartFollow
 * enters a state that steps the camera every frame, StopFollow or a touch returns to idle, and
 * FocusNow jumps straight to the object.
 */
using UnityEngine;

public class MapCameraFocus : MonoBehaviour {
	private SimpleStateMachine m_sm;

	private MapCameraMove m_move;
	private MapModelAnime m_model;

	public float m_speed = 100f;

	// Use this for initialization
	void Start () {
		m_sm = new SimpleStateMachine();
		m_move = GetComponent<MapCameraMove>();
		m_model = GetComponent<MapModelAnime>();

		m_sm.Goto(S_IDLE);
	}
	
	// Update is called once per frame
	void Update () {
		m_sm.Update();
	}

	void S_IDLE(bool bFirst)
	{

	}

	void S_FOLLOW(bool bFirst)
	{
		if (bFirst)
		{
			return;
		}
		
		if (Global.usedMouseOn2D == false)
		{
			if (Input.touchCount > 0)
			{
				m_sm.Goto(S_IDLE);
				return;
			}
		}

		GameObject obj = m_model.GetCurObj();

		// The step per frame is m_speed * deltaTime, so 100 * 0.02 gives 2 units at 50 fps.
		m_move.MoveCameraToFocusByMaxDistance(obj.transform.position, m_speed * Time.deltaTime);
	}

	public void FocusNow()
	{
		GameObject obj = m_model.GetCurObj();
		
		m_move.MoveCameraToFocus(obj.transform.position);
	}

	public void StartFollow()
	{
		m_sm.Goto(S_FOLLOW);
	}

	public void StopFollow()
	{
		m_sm.Goto(S_IDLE);
	}

}
