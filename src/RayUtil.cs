/*
 * Wraps Physics.Raycast for a ray cast from a point or from the mouse cursor, and draws debug
 * lines for rays cast from a point.
 */
using UnityEngine;

public static class RayUtil
{
    /// <summary>
    /// レイが当たったかどうか判定する( len>0のときは当たり判定の長さを指定できる)
    /// </summary>
    public static bool IsHit(out RaycastHit hitinfo, Vector3 origin, Vector3 dir, float len = 0)
    {
        Ray ray = new Ray(origin, dir);

        // A len of 0 casts without a distance limit and draws the direction vector in red for 5
        // seconds; otherwise both the ray and the drawn line are len long.
        if (len == 0)
        {
            Debug.DrawRay(origin, dir, Color.red, 5);
            if (Physics.Raycast(ray, out hitinfo))
            {
                return true;
            }
        }
        else
        {
            Debug.DrawLine(origin, origin + dir.normalized * len);
            if (Physics.Raycast(ray, out hitinfo, len))
            {
                return true;
            }
        }
        return false;
    }

    public static RaycastHit? GetHitObject(Camera cam = null)
    {
        if (cam == null)
        {
            cam = UnityEngine.Camera.main;
        }


        var ray = cam.ScreenPointToRay(Input.mousePosition);

        RaycastHit hitinfo;

        if (Physics.Raycast(ray, out hitinfo))
        {
            return hitinfo;
        }
        return null;
    }
}
