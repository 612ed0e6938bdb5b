/*
 * Each frame copies the CharacterController's rotation, and its position passed through Zero_Y,
 * onto this object, retrying the lookup of the object named PlayerCharaCtrl until the controller
 * is found.
 */
using UnityEngine;              // MonoBehaviour

public class DungeonTankNophisics : MonoBehaviour
{
    public CharacterController m_cc;

    void Update()
    {
        if (m_cc == null)
        {
            var go = HierarchyUtility.FindGameObject(null, "PlayerCharaCtrl");
            if (go != null)
            {
                m_cc = go.GetComponent<CharacterController>();
            }
        }
        if (m_cc != null)
        {
            this.transform.position = m_cc.transform.position.Zero_Y();
            this.transform.rotation = m_cc.transform.rotation;
        }
    }
}
