/*
 * Replays a UIPlayTween over and over with a pause between runs. OnEnable plays it at once. Each
 * OnFinish call re-arms the timer, and Update starts the next play once more than WaitTime seconds
 * have passed.
 */
using UnityEngine;

//*************************************************************************************************
//	クラス・構造体・列挙型
//*************************************************************************************************
public class ConnectingAnim : MonoBehaviour
{
	public UIPlayTween		m_UIPlayTween;

	private bool m_bPlaying = false;
	private float m_TimeBuff = 0.0f;
	public float WaitTime = 1.0f;
	private bool m_bLoop = true;

	 // ---------- ---------- ---------- ---------- ---------- ---------- ---------- ----------
	// システム関数

	/// <summary>
	/// Start
	/// </summary>
	void Start()
	{

	}

	/// <summary>
	/// Update
	/// </summary>
	void Update()
	{
		// The timer only runs after OnFinish sets m_bLoop, so it stays idle while a tween is
		// playing.
		if( m_bLoop == false) return;

		m_TimeBuff += Time.deltaTime;
		if (m_TimeBuff > WaitTime) {
			//WaitEnd
			m_UIPlayTween.Play(true);
			m_TimeBuff = 0.0f;
			m_bLoop = false;
		}

	}

	public void OnFinish()
	{
		m_bLoop = true;
	}

	void OnEnable()
	{
		m_UIPlayTween.Play(true);
		m_TimeBuff = 0.0f;
		m_bLoop = false;
	}

	void OnDisable()
	{
		// These flags make the tween restart from its beginning when the object is enabled again
		// and OnEnable plays it.
		m_UIPlayTween.resetOnPlay =true;
		m_UIPlayTween.resetIfDisabled =true;
	}

}
