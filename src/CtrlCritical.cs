using UnityEngine;

public class CtrlCritical : MonoBehaviour {

	public Battle2.EffectCritical m_eff;

    // Update is called once per frame
	void LateUpdate () {
		if (m_eff != null)
		{
			// Follows the effect's position plus its offset each frame after the animation has
			// run.
			transform.position = new Vector3(m_eff.m_x + m_eff.m_dx, m_eff.m_y + m_eff.m_dy);
		}
	}
}
