/*
 * Finds a weapon node inside a GameObject hierarchy, an effect helper node under it, and its
 * legacy Animation. It then prepares that animation so it plays only when Play is called.
 * Construct the object first, then call Play.
 */
using UnityEngine;

public class WeaponAction {
#region PARAM
	public enum WeaponType {
		TW=0x0,
        HW=0x1,
	};
#endregion
#region LOCAL_VALUE
	private long	myWeaponId;
    public Transform m_transform;
    public Transform m_helperTransform;
    public Animation m_animation;
    string  WEAPON_HELPER = "atk_eff_offset";
#endregion
#region FUNC_BASE

    public WeaponAction( GameObject obj, long weaponId ) {
        myWeaponId = weaponId;
        // Builds the name from the TW prefix and the id, for example TW12 for id 12. The search
        // includes inactive objects, and the first name containing it wins, so TW123 would also
        // match id 12.
        string twMainName = WeaponType.TW.ToString() + weaponId.ToString();
        Transform[] transforms = obj.transform.GetComponentsInChildren<Transform>(true);
        foreach(Transform t in transforms) {
            if(!string.IsNullOrEmpty(t.name) && t.name.Contains(twMainName)) {
                m_transform = t;
                break;
            }
        }
        // If no exact weapon node is found, the first node whose name contains TW is used.
        if(null == m_transform) {
            foreach(Transform t in transforms) {
                if(!string.IsNullOrEmpty(t.name) && t.name.Contains(WeaponType.TW.ToString())) {
                    m_transform = t;
                    break;
                }
            }
        }
        if(null != m_transform) {
            transforms = m_transform.GetComponentsInChildren<Transform>(true);
            foreach(Transform t in transforms) {
                if(!string.IsNullOrEmpty(t.name) && t.name.Contains(WEAPON_HELPER)) {
                    m_helperTransform = t;
                    break;
                }
            }
            // When there is no helper node, the weapon node itself serves as the effect anchor.
            if( null == m_helperTransform ) {
                m_helperTransform = m_transform;
            }
            m_animation = m_transform.animation;
            if(null != m_animation) {
                m_animation.Stop();
                // A default clip shorter than 0.4 seconds is removed and the Animation disabled.
                // Turning off automatic play means nothing plays until Play is called.
                if(null != m_animation.clip && 0.4f > m_animation.clip.length) {
                    m_animation.RemoveClip(m_animation.clip.name);
                    m_animation.enabled = false;
                }
                m_animation.playAutomatically = false;
            }
        }
    }

    /// <summary>
    /// Used when the whole object is the weapon: the helper is searched from the root and the
    /// root's Animation is used. myWeaponId stays 0.
    /// </summary>
    public WeaponAction( GameObject obj ) {
        Transform[] transforms = obj.transform.GetComponentsInChildren<Transform>(true);
        foreach(Transform t in transforms) {
            if(!string.IsNullOrEmpty(t.name) && t.name.Contains(WEAPON_HELPER)) {
                m_helperTransform = t;
                break;
            }
        }
        if(null == m_helperTransform) {
            m_helperTransform = obj.transform;
        }
        m_animation = obj.animation;
        if(null != m_animation) {
            m_animation.Stop();
            if(null != m_animation.clip && 0.4f > m_animation.clip.length) {
                m_animation.RemoveClip(m_animation.clip.name);
                m_animation.enabled = false;
            }
            m_animation.playAutomatically = false;
        }
    }

    public void Play() {
        // Applies the same 0.4-second limit, so a short clip never plays.
        if(null != m_animation && null != m_animation.clip && 0.4f <= m_animation.clip.length) {
            m_animation.Play();
        }
    }
#endregion
}
