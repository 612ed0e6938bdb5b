/*
 * A free-moving cut-tool camera that aims at a look-at point every frame and can orbit that point
 * or a base object. Its look-at mode, target object, fixed look-at position and base object are
 * the fields CT_DataManager stores into and restores from entries. The static V points at the live
 * instance from Start until OnDestroy.
 */
using UnityEngine;

/// <summary>
/// Cut Test・FreeMove.
/// </summary>
public class CT_FreeCam : MonoBehaviour
{
    public CT_ToolSetup m_setup;
    public CT_LOOKATMODE m_modeLookAt = CT_LOOKATMODE.NONE;
    public Transform m_lookAtObj = null;
    public Vector3 m_posLookat = Vector3.zero;
    public Transform m_baseObj = null;
    
    public Vector3? m_lookAtPos
    {
        get
        {
            // NONE gives null, so LateUpdate does not aim. OBJ falls back to m_posLookat when no
            // object is set. POSITION and any other mode give m_posLookat.
            switch (m_modeLookAt)
            {
            case CT_LOOKATMODE.NONE: return null;
            case CT_LOOKATMODE.OBJ:
                if (m_lookAtObj != null)
                {
                    return m_lookAtObj.position;
                }
                return m_posLookat;
                
            case CT_LOOKATMODE.POSITION: return m_posLookat;
            }
            return m_posLookat;
        }
    }
	
    void LateUpdate()
    {
        // Aiming is skipped while this camera's own animation plays or while CT_Runtime is
        // playing, so neither gets overridden.
        if (animation != null && animation.isPlaying)
        {
            return;
        }

        // Pause Sequence
        if (CT_Runtime.IsPlaying())
        {
            return;
        }

        if (m_lookAtPos != null)
        {
            transform.LookAt(m_lookAtPos.Value);
        }
    }
    
    public void RotateAroundLookAt(Vector3 angles)
    {
        if (m_modeLookAt == CT_LOOKATMODE.NONE)
        {
            return;
        }
        try
        {
            // Rotates through the pivot about world X, then Y, then Z. In OBJ mode with no object
            // set, the exception is swallowed and the camera does not move.
            Vector3 targetpos = (m_modeLookAt == CT_LOOKATMODE.POSITION) ? m_lookAtPos.Value : m_lookAtObj.transform.position;
	        transform.RotateAround(targetpos, Vector3.right, angles.x);
	        transform.RotateAround(targetpos, Vector3.up, angles.y);
	        transform.RotateAround(targetpos, Vector3.forward, angles.z);
        }
        catch
        {
        }
    }

    public void RotateAroundBaseObj(Vector3 angles)
    {
        if (m_baseObj == null)
        {
            return;
        }

        try
        {
            // A missing base object returns early above. Any exception during rotation is
            // swallowed.
            Vector3 targetpos = m_baseObj.transform.position;
            transform.RotateAround(targetpos, Vector3.right, angles.x);
            transform.RotateAround(targetpos, Vector3.up, angles.y);
            transform.RotateAround(targetpos, Vector3.forward, angles.z);
        }
        catch
        {
        }
    }
    // -------------------------
    // accessor
    // -------------------------
    public static CT_FreeCam V;

    // -------------------------
    // Unity interface
    // -------------------------
    void Start()
    {
        V = this;
    }

    void OnDestroy()
    {
        V = null;
    }
}
