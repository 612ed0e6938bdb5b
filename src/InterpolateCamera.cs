/*
 * Moves a temporary camera from a source camera's pose to a destination camera's pose over a set
 * time, then hands rendering to the destination. The constructor starts a state machine in S_INIT,
 * and the caller must call Update each frame and poll IsEnd. S_INIT disables the source and copies
 * its transform and lens settings into the new camera. S_MOVE interpolates position and rotation.
 * S_CHANGE_DST destroys the temporary camera, enables the destination and enters the empty S_END.
 */
using UnityEngine;


public class InterpolateCamera
{
    SimpleStateMachine m_sm;
    Camera m_src;
    Camera m_dst;

    float m_time;
    float m_elapsed;

    Camera m_moveCamera;

    public InterpolateCamera(Camera src, Camera dst, float time)
    {
        m_src = src;
        m_dst = dst;
        m_time = time;

        m_elapsed = 0.0f;
        m_sm = new SimpleStateMachine();
        m_sm.Goto(S_INIT);
    }

    public void Update()
    {
        m_sm.Update();
    }

    public bool IsEnd()
    {
        return m_sm.CheckState(S_END);
    }

    void S_INIT(bool bFirst)
    {
        // Setup runs only on the state's first call, which also switches straight to S_MOVE.
        if (!bFirst) return;

        m_src.enabled = false;

        var go = new GameObject("Interpolate Camera");
        m_moveCamera = go.AddComponent<Camera>();

        go.transform.position = m_src.transform.position;
        go.transform.localRotation = m_src.transform.localRotation;
        go.transform.localScale = m_src.transform.localScale;

        if (m_src.orthographic)
        {
            throw new System.ApplicationException("Unsuported!");
        }

        m_moveCamera.fieldOfView = m_src.fieldOfView;
        m_moveCamera.nearClipPlane = m_src.nearClipPlane;
        m_moveCamera.farClipPlane = m_src.farClipPlane;
        m_sm.Goto(S_MOVE);
    }

    void S_MOVE(bool bFirst)
    {
        // The first call in this state does nothing, so movement starts on the next Update.
        if (bFirst) return;

        m_elapsed += Time.deltaTime;

        // With a time of 2 and 0.5 s elapsed, t is 0.25. Once t passes 1 the state switches
        // without setting the final pose, and the enabled destination camera then shows it. A time
        // of 0 makes t infinite, so the switch happens on the first moving frame.
        var t = m_elapsed / m_time;
        if (t > 1.0f)
        {
            m_sm.Goto(S_CHANGE_DST);
            return;
        }

        // Both end cameras are read every frame, so the path follows them if they move.
        m_moveCamera.transform.position = Vector3.Lerp(
            m_src.transform.position, m_dst.transform.position, t);

        m_moveCamera.transform.localRotation = Quaternion.Lerp(
            m_src.transform.localRotation, m_dst.transform.localRotation, t);
    }

    void S_CHANGE_DST(bool bFirst)
    {
        if (!bFirst) return;

        m_moveCamera.enabled = false;
        UnityEngine.Object.Destroy(m_moveCamera.gameObject);

        m_dst.enabled = true;
        m_sm.Goto(S_END);
    }

    void S_END(bool bFist)
    {

    }
}
