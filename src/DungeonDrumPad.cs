/*
 * Drives an on-screen virtual stick from touch drags, and reports the stick's offset through
 * GetCur. A drag start places the base where the finger first went down, each drag event moves the
 * top toward the finger, and a drag end hides both. A SimpleStateMachine starts in S_IDLE;
 * StartEvent, called after Start and only while idle, moves it to S_SETEVENT, which subscribes the
 * gesture handlers and then switches to S_CHECKING. While no drag is showing, S_CHECKING flashes a
 * separate pair of marker copies at each new touch. The m_is_lock flag makes the handlers and the
 * checking state do nothing.
 */
using UnityEngine;

public  class DungeonDrumPad : MonoBehaviour {

  /// <summary>
  /// When true, the drag handlers and S_CHECKING return at once, so the stick neither appears nor
  /// moves.
  /// </summary>
  public bool    m_is_lock {get; private set;}

  SimpleStateMachine  m_sm;

  GameObject  m_base_touch;
  GameObject  m_top_touch;
  GameObject  m_base;
  GameObject  m_top;
  Vector3     m_startPos;
  /// <summary>
  /// Stick offset divided by the scaled radius, or null while no drag is in progress. It is not
  /// clamped, so a finger beyond the radius gives a length above 1.
  /// </summary>
  Vector3?    m_cur;

  /// <summary>
  /// Radius in local units; MoveTop multiplies it by the pad's x scale, so 33 at scale 2 gives 66.
  /// </summary>
  public float m_radius = 33.0f;

  /// <summary>
  /// Time.time at which the touch markers shown by S_CHECKING are hidden again.
  /// </summary>
  float   m_timeOut;

  public void SetLock(bool _is_lock)
  {
    m_is_lock = _is_lock;
  }

  public bool IsActive()
  {
    return m_base.activeSelf;
  }

  /// <summary>
  /// Hides every visual and clears the offset, but leaves the state and the event subscriptions as
  /// they are.
  /// </summary>
  public void Reset()
  {
    m_base_touch.SetActive(false);
    m_top_touch .SetActive(false);
    m_base      .SetActive(false);
    m_top       .SetActive(false);

    m_cur       = null;
  }

	// Use this for initialization
  void Start()
  {
    // The machine must exist before StartEvent is called; StartEvent returns early while m_sm is
    // still null.
    m_sm = new SimpleStateMachine();
    m_sm.Goto( S_IDLE );

    m_base = transform.FindChild("Base").gameObject;
    m_top  = transform.FindChild("Top").gameObject;

    m_base.SetActive(false);
    m_top.SetActive(false);

    // The copies are made after the originals are deactivated, and they are used only as touch
    // markers in S_CHECKING.
    m_base_touch      = (GameObject)Object.Instantiate(m_base);
    m_top_touch       = (GameObject)Object.Instantiate(m_top);

    m_base_touch.SetActive(false);
    m_top_touch.SetActive(false);

    Material mate;
    // Each copy has its own renderer, so all four materials are switched to the UI/Default shader
    // one by one.
    mate = m_base.renderer.material;
    if(mate != null)  mate.shader=Shader.Find("UI/Default");

    mate = m_top.renderer.material;
    if(mate != null)  mate.shader=Shader.Find("UI/Default");

    mate = m_base_touch.renderer.material;
    if(mate != null)  mate.shader=Shader.Find("UI/Default");

    mate = m_top_touch.renderer.material;
    if(mate != null)  mate.shader=Shader.Find("UI/Default");
  }

  void SetEvent()
  {
    IT_Gesture.onDraggingStartE += IT_Gesture_onDraggingStartE;
    IT_Gesture.onDraggingE      += IT_Gesture_onDraggingE;
    IT_Gesture.onDraggingEndE   += IT_Gesture_onDraggingEndE;
  
    // Clears any offset left from before the subscription, so GetCur cannot report a stale value.
    m_cur = null;
  }

  /// <summary>
  /// Public so that callers can detach the pad early; removing a handler that was never added does
  /// nothing.
  /// </summary>
  public void ClearEvent()
  {
    IT_Gesture.onDraggingStartE -= IT_Gesture_onDraggingStartE;
    IT_Gesture.onDraggingE      -= IT_Gesture_onDraggingE;
    IT_Gesture.onDraggingEndE   -= IT_Gesture_onDraggingEndE;
  }

  void IT_Gesture_onDraggingStartE(DragInfo dragInfo)
  {
    if(Global.usedMouseOn2D) return;
    if(Dungeon2D.instance.baseModalManager.isOpenModal) return;

    if(m_is_lock) return;
	// The flag is set before the DisableDrumPad check, so it is set even when the stick stays
	// hidden.
	TQ_MainControl.Dungeon_2_2_Done = true;

    // The current position minus the delta gives the screen point where the drag began, which
    // becomes the base position.
    Vector2 pos0 = dragInfo.pos - dragInfo.delta;
    m_startPos = VectorUtil.Affect_Z(VectorUtil.ToVector3( SetOrthoCamera.GetOrthoPointFromScreenPoint(pos0) ), m_base.transform.position.z);
    m_base.transform.position = m_startPos;

    Vector2 pos = dragInfo.pos; 
    // Runs even when DisableDrumPad returns below. m_cur is then set, but GetCur still returns
    // null because the top stays inactive.
    MoveTop(m_startPos, VectorUtil.Affect_Z(VectorUtil.ToVector3( SetOrthoCamera.GetOrthoPointFromScreenPoint(pos) ), m_top.transform.position.z) );

    if (TQ_MainControl.DisableDrumPad)
    {
      return;
    }

    m_base.SetActive(true);
    m_top.SetActive(true);
  }
  void IT_Gesture_onDraggingE(DragInfo dragInfo)
  {
    if(m_is_lock) return;
    Vector2 pos = dragInfo.pos;
    MoveTop(m_startPos, VectorUtil.Affect_Z(VectorUtil.ToVector3( SetOrthoCamera.GetOrthoPointFromScreenPoint(pos) ), m_top.transform.position.z) );
  }
  /// <summary>
  /// Deactivating the top is what makes GetCur return null afterwards.
  /// </summary>
  void IT_Gesture_onDraggingEndE(DragInfo dragInfo)
  {
    if(m_is_lock) return;
    m_base.SetActive(false);
    m_top.SetActive(false);
    m_cur = null;

    TQ_MainControl.Dungeon_2_3_Done = true;
  }

  public void StartEvent()
  {
    if(m_sm == null) return;
    // Calling this in any other state is treated as a usage error and throws.
    if(!m_sm.CheckState(S_IDLE))  throw new System.Exception();
    m_sm.Goto(S_SETEVENT);
  }

  public Vector3? GetCur()
  {
    // Checks the top's visibility rather than m_cur, so a hidden stick always reads as no input.
    if(!m_top.activeSelf) return null;

    return m_cur;
  }

 
	// Update is called once per frame
  void Update()
  {
    // While DisableDrumPad is set, these objects are hidden every frame before the state machine
    // runs.
    if ( TQ_MainControl.DisableDrumPad )
    {
      m_base_touch.SetActive( false );
      m_base.SetActive( false );
      m_top.SetActive( false );
    }
    m_sm.Update();
  }

  void S_IDLE(bool bFirst)
  {
  }

  void S_SETEVENT(bool bFirst)
  {
    if(bFirst)
    {
      SetEvent();
      m_sm.Goto(S_CHECKING);
    }
  }

  void S_CHECKING(bool bFirst)
  {
    if(m_is_lock) return;
    // Touch markers appear only while no drag stick is showing; during a drag they are hidden in
    // the else branch.
    if(!m_base.activeSelf)
    {
      if(Global.usedMouseOn2D) return;
      if(Dungeon2D.instance.baseModalManager.isOpenModal) return;

      Vector2? pos = InputUtil.GetTouchPosition(TouchPhase.Began);
      if(pos.HasValue)
      {
        Vector3 pos3  = VectorUtil.Affect_Z(VectorUtil.ToVector3( SetOrthoCamera.GetOrthoPointFromScreenPoint(pos.Value) ), m_base.transform.position.z);
        Vector3 pos3t = VectorUtil.Affect_Z(pos3, m_top.transform.position.z);

        m_base_touch .transform.position = pos3;
        m_base_touch .SetActive(true);

        m_top_touch .transform.position = pos3t;
        m_top_touch      .SetActive(true);

        // Each new touch extends the marker display to 0.7 seconds after that touch.
        m_timeOut = Time.time + 0.7f;
      }
      if(m_timeOut < Time.time)
      {
        m_base_touch.SetActive(false);
        m_top_touch .SetActive(false);
      }
    }
    else
    {
      m_base_touch.SetActive(false);
      m_top_touch .SetActive(false);
    }
  }

  void MoveTop(Vector3 startPos, Vector3 curPos)
  {
    // Example: with m_radius 33 and a local x scale of 2, trueRadius is 66. A drag of (132,0)
    // places the top 66 units out but sets m_cur to (2,0).
    float trueRadius = m_radius * this.transform.localScale.x;

    Vector3 dir = curPos - startPos; ;
    // Only the x and y offset counts; the z difference between the start and current points is
    // dropped.
    dir = VectorUtil.Zero_Z(dir);

    m_top.transform.position = VectorUtil.Affect_Z(startPos + (dir.magnitude < trueRadius ? (dir): (dir.normalized * trueRadius)) , m_top.transform.position.z);
    // This equals dir / trueRadius. A zero drag gives a zero vector, because normalized returns
    // zero for it.
    m_cur = dir.normalized * dir.magnitude / trueRadius;
  }

  void OnDestroy()
  {
    ClearEvent();
  }

  void OnGUI()
  {
    if(!DungeonInfo.m_bGUI) return;
  }
}
