/*
 * Plays full-screen overlays on a child object through a queued sequencer: two damage flashes
 * driven by animation clips on a child component, and black fades driven by a coroutine that sets
 * the child's material alpha. Each public call appends steps, so effects run one after another,
 * and IS_DONE reports when the queue has drained. Each step function treats t 0 as its first call
 * and then ends itself through SetTerminate once its clip stops or m_bDone is set.
 */
using UnityEngine;
using System.Collections;

public class Battle2EffectFadeJustBehindUI : MonoBehaviour {
	private SimpleSequencer m_seq;
	private bool m_bDone;
	private GameObject m_obj;
	private Battle2EffectFadeJustBehindUIobj __uiobj;

	private Battle2EffectFadeJustBehindUIobj m_uiobj {
		get {
			if(__uiobj == null) {
				__uiobj = GetComponentInChildren<Battle2EffectFadeJustBehindUIobj>();
			}
			return __uiobj;
		}
	}

	public float m_timeToFade = 1.0f;

	// Use this for initialization
	void Start () {
		m_seq = new SimpleSequencer();
		// The first child is the overlay; it stays inactive until a step needs it.
		m_obj = transform.GetChild(0).gameObject;
		m_obj.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		m_seq.Update();
	}

	[ContextMenu("DAMAGE_FLASH")]
	public void DAMAGE_FLASH() {
		m_seq.OrderW(S_DAMAGEFLASH);
	}

	[ContextMenu("DAMAGEMAX_FLASH")]
	public void DAMAGEMAX_FLASH() {
		m_seq.OrderW(S_DAMAGEMAXFLASH);
	}

	[ContextMenu("FADE OUTIN")]
	public void FADE_OUTIN() {
		m_seq.OrderW(S_FADEOUT);
		// Fade to black, hold 0.2 seconds, then fade back.
		m_seq.OrderWait(0.2f);
		m_seq.OrderW(S_FADEIN);
	}

	[ContextMenu("FADE OUT")]
	public void FADE_OUT() {
		m_seq.OrderW(S_FADEOUT);
	}

	[ContextMenu("FADE IN")]
	public void FADE_IN() {
		m_seq.OrderW(S_FADEIN);
	}

	public bool IS_DONE() {
		return m_seq.IsDone();
	}



	private void S_DAMAGEFLASH(float t) {
		if(t == 0.0f) {
			m_bDone = false;
			m_obj.SetActive(true);
			m_uiobj.m_mode = Battle2EffectFadeJustBehindUIobj.MODE.DAMAGEFLASH;
			 // Rewinding to 0 restarts the clip even after an earlier play.
			 m_uiobj.animation["damage_flash"].normalizedTime = 0.0f;
			 m_uiobj.animation.Play("damage_flash");
		}
		else {
			if(!m_uiobj.animation.isPlaying) {
				m_obj.SetActive(false);
				m_bDone = true;
			}
			// The step ends on the first frame the clip is no longer playing, right after the
			// overlay is switched off.
			m_seq.SetTerminate(!m_uiobj.animation.isPlaying);
		}
	}
	
	private void S_DAMAGEMAXFLASH(float t) {
		if(t == 0.0f) {
			m_bDone = false;
			m_obj.SetActive(true);
			m_uiobj.m_mode = Battle2EffectFadeJustBehindUIobj.MODE.DAMAGEMAXFLASH;
			m_uiobj.animation["damagemax_flash"].normalizedTime = 0.0f;
			 m_uiobj.animation.Play("damagemax_flash");
		}
		else {
			if(!m_uiobj.animation.isPlaying) {
				m_obj.SetActive(false);
				m_bDone = true;
			}
			m_seq.SetTerminate(!m_uiobj.animation.isPlaying);
		}
	}

	private void S_FADEOUT(float t) {
		if(t == 0.0f) {
			m_bDone = false;
			// The coroutine does the fade; this step only waits for it to set m_bDone.
			StartCoroutine(_fadeout());
		}
		else {
			m_seq.SetTerminate(m_bDone);
		}
	}

	private IEnumerator _fadeout() {
		_setA(0.0f);
		m_obj.SetActive(true);
		// Interpolates x from 0 to 1 over m_timeToFade seconds into the alpha; the overlay stays
		// active and opaque black afterwards, so a FADE_IN is needed to clear it.
		MoveUtil.Interpolate ip = new MoveUtil.Interpolate(this, (v)=>{_setA(v.x);}, Vector3.zero, Vector3.one, m_timeToFade);
		while(!ip.IsEnd()) {
			yield return null;
		}
		m_bDone = true;
	}

	private void S_FADEIN(float t) {
		if(t == 0.0f) {
			m_bDone = false;
			StartCoroutine(_fadein());
		}
		else {
			m_seq.SetTerminate(m_bDone);
		}
	}
	
	private IEnumerator _fadein() {
		_setA(1.0f);
		m_obj.SetActive(true);
		MoveUtil.Interpolate ip = new MoveUtil.Interpolate(this, (v)=>{_setA(v.x);}, Vector3.one, Vector3.zero, m_timeToFade);
		while(!ip.IsEnd()) {
			yield return null;
		}
		// Only the fade-in switches the overlay off, once it is fully transparent.
		m_obj.SetActive(false);
		m_bDone = true;
	}

	private void _setA(float a) {
		// This method always sets black and varies only the alpha; the flash colors come from the
		// child component instead.
		m_obj.renderer.material.SetColor("_Color", new Color(0,0,0,a));
	}
}
