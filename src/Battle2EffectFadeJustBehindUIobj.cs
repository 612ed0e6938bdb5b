/*
 * Each LateUpdate, sets its renderer's material color to the scenario flash color picked by
 * m_mode, with the alpha taken from m_alpha; any other mode falls back to white.
 */
using UnityEngine;

public class Battle2EffectFadeJustBehindUIobj : MonoBehaviour {
	public enum MODE {
		DAMAGEFLASH = 0,
		DAMAGEMAXFLASH = 1,
	}

	public MODE m_mode;
	public float m_alpha;

	void LateUpdate() {
		Color c = Color.white;
		switch(m_mode) {
			case MODE.DAMAGEFLASH:		c = Battle2Util.Get_CameraScenarioSetting().damage_flash_color;		break;
			case MODE.DAMAGEMAXFLASH:	c = Battle2Util.Get_CameraScenarioSetting().damagemax_flash_color;	break;
		}

		c.a = m_alpha;
		renderer.material.SetColor("_Color", c);
	}
}
