/*
 * Points a GameObject toward a position and resets a Transform's world position, world rotation
 * and local scale.
 */
using UnityEngine;


public static class TransformUtil
{
    public static void LookAt_AxisY(GameObject obj, Vector3 pos)
    {
        obj.transform.LookAt(VectorUtil.Zero_Y(pos));
    }
    public static void Identity(Transform t)
    {
        t.rotation = Quaternion.identity;
        t.position = Vector3.zero;
        t.localScale = Vector3.one;
    }
}
