/*
 * Drives a TweenAlpha to fade this object. FadeInStart rewinds the tween from its end, and
 * FadeOutStart plays it from its start. Awake hooks the tween's finish event to _onFinish, which
 * calls the callback stored by the most recent start call.
 */
using UnityEngine;
using UniLinq;

public class SimpleFadeObject : MonoBehaviour
{
	////////////////////
	// public

	public void FadeInStart(System.Action i_EndCallBack=null)
	{
		m_EndCallBack = i_EndCallBack;
		m_TweenAlpha.tweenFactor = 1f;
		m_TweenAlpha.PlayReverse();
	}
	public void FadeOutStart(System.Action i_EndCallBack=null)
	{
		m_EndCallBack = i_EndCallBack;
		m_TweenAlpha.tweenFactor = 0f;
		m_TweenAlpha.PlayForward();
	}
	public void QuickIn()
	{
		m_TweenAlpha.value = 0f;
	}
	public void QuickOut()
	{
		m_TweenAlpha.value = 1f;
	}
	public bool bFadeind { get { return (m_bFading); } }

	////////////////////
	// private

	private void OnValidate()
	{
		if (null == m_TweenAlpha)
			m_TweenAlpha = GetComponent<TweenAlpha>();
		// Runs in the editor, so changing m_Alpha in the inspector sets the tween's current value
		// right away.
		m_TweenAlpha.value = m_Alpha;

	}
	void Awake()
	{
		if(null == m_TweenAlpha)
			m_TweenAlpha = GameObject.FindObjectOfType<TweenAlpha>();
		m_TweenAlpha.onFinished = null;
		var del = new System.Collections.Generic.List<NGUIEventDelegate>();
		del.Add(new NGUIEventDelegate.Callback (_onFinish));
		m_TweenAlpha.onFinished = del;
	}
	void Start ()
	{
	}
	void _onFinish()
	{
		if (null != m_EndCallBack)
			m_EndCallBack ();

	}

	private bool	m_bFading = false;
	public System.Action	m_EndCallBack = null;
	public float	m_Alpha;
	public TweenAlpha	m_TweenAlpha;
}
