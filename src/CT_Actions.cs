using UnityEngine;

public class CT_Actions
{
    static public void ChangeCamera(Camera cam, CT_CameraRawData data)
    {
        // The position is set only in ABSOLUTE mode, and only when sequence data exists. It is set
        // before LookAt, so the camera faces the target from its new position.
        if (data.m_seqData != null && data.m_seqData.m_posMode == CT_POSMODE.ABSOLUTE)
        {
            cam.transform.position = data.pos;
        }

        // If the named target is not found, the camera keeps its current facing.
        if (data.lookMode == CT_LOOKATMODE.OBJ)
        {
            var t = CT_Targets.GetTarget(data.lookAtTarget);
            if (t != null)
            {
                cam.transform.LookAt(t);
            }
        }
        else if (data.lookMode == CT_LOOKATMODE.POSITION)
        {
            cam.transform.LookAt(data.lookAtPosition);
        }
    }
}
