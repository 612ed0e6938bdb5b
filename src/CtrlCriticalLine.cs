using UnityEngine;

public class CtrlCriticalLine : MonoBehaviour {

	public Battle2.EffectCriticalLine m_eff;

    // Update is called once per frame
	void LateUpdate () {
		if (m_eff != null)
		{
			// Follows the effect's position with no offset.
			transform.position = new Vector3(m_eff.m_x, m_eff.m_y);
		}
	}
}
