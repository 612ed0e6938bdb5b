/*
 * Moves this object onto m_target's position each LateUpdate, leaving rotation untouched.
 */
using UnityEngine;


/// <summary>
/// CT_RelTargetUpdate. 相対座標為注視の場合毎フレームポジションを更新するために.
/// </summary>
public class CT_RelTargetUpdate : MonoBehaviour
{
    public Transform m_target;
    
    void LateUpdate()
	{
        transform.position = m_target.position;
    }
}
