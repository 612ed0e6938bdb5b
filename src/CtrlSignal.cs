/*
 * Shows or hides a signal object and plays its Animation. Setting the public bDone flag from
 * outside replays the animation once on the next Update, and Update then clears the flag.
 */
using UnityEngine;

public class CtrlSignal : MonoBehaviour {
    [SerializeField]
    private Animation m_signal_anim;

    [SerializeField]
    private GameObject m_goSignal;

    

    public bool bDone;

    void Start()
    {
        // Falls back to an Animation on this same GameObject when none is serialized.
        if (m_signal_anim == null)
        {
            m_signal_anim = gameObject.GetComponent<Animation>();
        }
    }
	
	void Update()
    {
        if (bDone)
        {
            m_signal_anim.Play();
            bDone = false;
        }
	}

    public void Disp(bool _bDisp)
    {
        if (m_goSignal == null) return;

        m_goSignal.SetActive(_bDisp);

        if (_bDisp == true)
        {
            if (m_signal_anim == null) return;
            m_signal_anim.Play();
        }
    }
}
