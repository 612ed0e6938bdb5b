/*
 * Turns IT_Gesture touch-up and drag events into tap, drag and swipe callbacks, using a
 * SimpleStateMachine to decide which events count. A tap is reported only in IDLE. A drag started
 * from IDLE enters DRAG, and a short drag becomes a swipe followed by a timed SWIPE state. Events
 * are subscribed on Start or OnEnable and removed on OnDisable or OnDestroy.
 */
using UnityEngine;

/// <summary>
/// タッチイベントの処理色々
/// </summary>
public class MapTouchControl2 : MonoBehaviour
{
	SimpleStateMachine m_sm;
	bool	m_bDoneSetupEvents;

	// コールバック
	System.Action<Vector2> m_touchAction;
	System.Action<Vector2, bool> m_dragAction;		// bFirst
	System.Action<Vector2?> m_swipeAction;
	
	/// <summary>
	/// Time spent in DRAG; compared with m_drag2swipeTime at drag end to tell a swipe from a plain
	/// drag.
	/// </summary>
	float	m_dragElapsed = 0;
	public float m_drag2swipeTime = 0.35f;

	float	m_swipeElasped = 0;
	public float m_swipeTime = 0.5f;


	void S_IDLE(bool bFirst)
	{
	}


	void S_TOUCH(bool bFirsT)
	{
	}

	Vector2	m_dragStartPos;
	void S_DRAG(bool bFirsT)
	{
		if( bFirsT )
		{
			m_dragElapsed = 0;
		}
		else
		{
			m_dragElapsed += Time.deltaTime;
		}
	}

	/// <summary>
	/// After the swipe direction has been sent, each later call passes null to the swipe callback
	/// until m_swipeTime passes or any touch is on screen, then returns to IDLE.
	/// </summary>
	void S_SWIPE(bool bFirst)
	{
		if( bFirst )
		{
			m_swipeElasped = 0;
		}
		else
		{
			// 指が増えたら戻す.
			if( Input.touchCount > 0 )
			{
				m_sm.Goto(S_IDLE);
				return;
			}

			if( m_swipeAction != null )
			{
				m_swipeAction( null );
			}

			m_swipeElasped += Time.deltaTime;
			if( m_swipeElasped > m_swipeTime )
			{
				m_sm.Goto(S_IDLE);
				return;
			}
		}
	}

	//------------------


	void _init()
	{
		// Created lazily because both Start and OnEnable call this; OnEnable runs first, so the
		// machine exists before the first Update.
		if( m_sm == null )
		{
			m_sm = new SimpleStateMachine();
			m_sm.Goto(S_IDLE);
		}
	}

	void Start()
	{
		SetEvents();

		_init();
	}

	void Update()
	{
		m_sm.Update();
	}

	void OnDestroy()
	{
		DestoryEvents();
	}

	void OnEnable()
	{
		SetEvents();
		_init();
	}

	void OnDisable()
	{
		DestoryEvents();
	}


	void SetEvents() {
		// The flag prevents a second subscription when both Start and OnEnable run, and makes the
		// later of OnDisable and OnDestroy do nothing.
		if (m_bDoneSetupEvents)
			return;
		
		IT_Gesture.onTouchUpE += IT_Gesture_onTouchUpE;
		IT_Gesture.onDraggingStartE += IT_Gesture_onDraggingStartE;
		IT_Gesture.onDraggingE += IT_Gesture_onDraggingE;
		IT_Gesture.onDraggingEndE += IT_Gesture_onDraggingEndE;
		m_bDoneSetupEvents = true;
	}
	void IT_Gesture_onMouse2DownE(Vector2 pos)
	{
		IT_Gesture_onTouchUpE(pos);
	}
	void DestoryEvents()
	{
		if (!m_bDoneSetupEvents)
			return;
		
		IT_Gesture.onTouchUpE -= IT_Gesture_onTouchUpE;
		IT_Gesture.onDraggingStartE -= IT_Gesture_onDraggingStartE;
		IT_Gesture.onDraggingE -= IT_Gesture_onDraggingE;
		IT_Gesture.onDraggingEndE -= IT_Gesture_onDraggingEndE;
		m_bDoneSetupEvents = false;
	}
	void IT_Gesture_onDraggingStartE(DragInfo dragInfo)
	{
		if( m_sm.CheckState(S_IDLE) )
		{
			m_sm.Goto(S_DRAG);

			if( m_dragAction != null )
			{
				// Back-computes where the drag began by undoing the first movement: pos (110,50)
				// with delta (10,0) gives (100,50).
				m_dragStartPos = dragInfo.pos - dragInfo.delta;
				m_dragAction( m_dragStartPos, true );
				m_dragAction( dragInfo.pos, false );
			}
		}
	}
	void IT_Gesture_onDraggingEndE(DragInfo dragInfo)
	{
		if( m_sm.CheckState(S_DRAG) )
		{
			// A drag shorter than m_drag2swipeTime counts as a swipe; the start-to-end vector is
			// normalized, so (100,50) to (160,50) gives (1,0).
			if( m_dragElapsed < m_drag2swipeTime )
			{
				if( m_swipeAction != null )
				{
					Vector2 dir = dragInfo.pos - m_dragStartPos;
					m_swipeAction(dir.normalized);
				}
				m_sm.Goto(S_SWIPE);
			}
			else
			{
				m_sm.Goto(S_IDLE);
			}
		}
	}
	void IT_Gesture_onDraggingE(DragInfo dragInfo)
	{
		if( m_sm.CheckState(S_DRAG) )
		{
			m_dragElapsed += Time.deltaTime;

			if( m_dragAction != null )
			{
				m_dragAction( dragInfo.pos,false );
			}
		}
	}
	void IT_Gesture_onTouchUpE(Vector2 pos)
	{
		// Taps are reported only from IDLE, so a touch-up during a drag or the swipe window is
		// ignored.
		if( m_sm.CheckState(S_IDLE) )
		{
			if( m_touchAction != null )
			{
				m_touchAction(pos);
			}
		}
	}
	
	// Action 設定
	public void SetTouchAction(System.Action<Vector2> act) { m_touchAction = act; }
	public void SetDragAction(System.Action<Vector2, bool> act) { m_dragAction = act; }
	public void SetSwipeAction(System.Action<Vector2?> act) { m_swipeAction = act; }

}
