/*
 * Keeps the camera's starting offset and follows the target's X and Z each frame. It then moves
 * the camera by m_difference along the line from its start position toward the world origin.
 */
using UnityEngine;

public class DungeonCamera : MonoBehaviour {

    public GameObject m_target;

    public float m_difference;

    private Vector3 m_orgPos;
    private Vector3 m_dir;

	// Use this for initialization
	void Start ()
    {
        m_orgPos = transform.position;
        // Unit vector from the start position toward the origin. For a start of (0, 10, -10) it is
        // about (0, -0.707, 0.707), so a positive m_difference moves the camera closer along that
        // line.
        m_dir = -m_orgPos.normalized;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (m_target != null)
        {
            transform.position = m_orgPos + Vector3.right * m_target.transform.position.x + Vector3.forward * m_target.transform.position.z;
            transform.position += m_dir * m_difference;
        }
	}
}
