/*
 * Controllers for thrown effects. Effect3DMissile keeps turning its object so that a chosen child
 * points at a target, advancing one step per frame from Update. Effect3DThrowing turns a given
 * transform once to face a point.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ミサイル型のエフェクト制御用
/// </summary>
public class Effect3DMissile : MonoBehaviour 
{
    public Transform missile;
    private Transform _transform;
    private Transform m_transform
    {
        get
        {
            if (null == _transform)
            {
                _transform = transform;
            }
            return _transform;
        }
    }

    [ContextMenu("InitEdit")]
    public void InitMissile()
    {
        // Iterating a Transform visits only its direct children; the first child whose name
        // contains any of the three words becomes the missile. This method can also be run from
        // the inspector's context menu.
        foreach (Transform t in m_transform)
        {
            if (t.name.Contains("missile")
                || t.name.Contains("throw")
                || t.name.Contains("neneki"))
            {
                missile = t;
                break;
            }
        }
    }

    private IEnumerator updater;

    /// <summary>
    /// 発射
    /// </summary>
    public void Shoot(Vector3 lookAt)
    {
        if (null == missile)
        {
            return;
        }
        // Replaces any running tracker; with no missile child set, nothing starts.
        target = lookAt;
        updater = Move();
    }



    void Update()
    {
        if (updater != null)
        {
            updater.MoveNext();
        }
    }

    Vector3 target = Vector3.zero;


    private IEnumerator Move()
    {
        while (true)
        {
            // Each frame rotates the whole object 7% of the way toward the direction from the
            // missile child to the target. The loop has no exit, so tracking goes on until Shoot
            // starts a new one or OnDestroy clears it.
            m_transform.rotation = Quaternion.Slerp
                (
                 m_transform.rotation,
                 Quaternion.LookRotation(target - missile.position),
                 0.07f);

            yield return null;
        }
    }

    void OnDestroy()
    {
        updater = null;
    }
}

/// <summary>
/// スローイング型のエフェクト制御用
/// </summary>
public class Effect3DThrowing : MonoBehaviour
{
    public void Shoot(Transform i_obj, Vector3 i_lookAt)
    {
        if (i_obj == null)
        {
            return;
        }

        i_obj.LookAt(i_lookAt);
    }

}
