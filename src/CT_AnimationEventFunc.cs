/*
 * Keeps a child "MIX" object with its own Animation component and copies onto it this object's
 * clips whose names start with "s_". SetupMixObj or SetupRelMixObj sets m_mixObj. After that,
 * UpdateMixObj rebuilds the MIX clip set and START_SHORT_ANIMATION plays one of those clips by
 * name.
 */
using UnityEngine;

public class CT_AnimationEventFunc : MonoBehaviour {
	public CT_CameraRawData	m_data;
	
	private GameObject		m_mixObj {get; set;}

	public void UpdateMixObj()
	{
		AnimationUtil.ClearAllClips ( m_mixObj.animation );

		foreach( AnimationState anim_state in animation ){
			if(StringUtil.CheckPrefix( anim_state.clip.name, "s_" )){
                m_mixObj.animation.AddClip(anim_state.clip, anim_state.clip.name);
            }
		}
	}

	public GameObject SetupMixObj(){
		// An existing child named "MIX" is reused, so repeated calls don't create a second one.
		m_mixObj = HierarchyUtility.FindGameObject (transform, "MIX", false);
		if (m_mixObj != null) {
			return m_mixObj;
		}
		m_mixObj = new GameObject("MIX");
		m_mixObj.AddComponent<Animation> ();
		m_mixObj.transform.parent = this.transform;
		m_mixObj.transform.localPosition	= Vector3.zero;
		m_mixObj.transform.localRotation	= Quaternion.identity;
		m_mixObj.transform.localScale		= Vector3.one;

		return m_mixObj;
	}

	public void SetupRelMixObj( GameObject o ){
		m_mixObj	= o;
	}

	// Update is called once per frame
	void Update () {
	
	}

	void START_SHORT_ANIMATION(string s){
		if (m_mixObj != null) {
			m_mixObj.animation.Play (s);
		}
	}
}
