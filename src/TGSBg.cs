/*
 * Fades its material's _Alpha in at start and then holds, while Update cycles _Base between two
 * colors on a sine wave. FADEOUT switches the state machine to a fade back down to zero alpha.
 */
using UnityEngine;

public class TGSBg : MonoBehaviour
{
	public Color m_startColor;
	public Color m_goalColor;
	public float m_timeForFadeIn;
	public float m_timeForFadeOut;
	public float m_speed;

	private SimpleStateMachine m_sm;
	private float m_elapsed;

	private void Start()
	{
		renderer.material.SetFloat("_Alpha", 0.0f);
		m_sm = new SimpleStateMachine();
		m_sm.Goto( S_FADEIN );
	}

	private void Update()
	{
		m_sm.Update();

		// One full color cycle takes m_speed seconds, with the sine mapped from -1..1 to 0..1. At
		// Time.time = m_speed/4 the color is m_goalColor; at 3*m_speed/4 it is m_startColor.
		float theta = Time.time / m_speed * 2.0f * Mathf.PI;
		float s = Mathf.Clamp01( (Mathf.Sin(theta) + 1)  / 2.0f );
		Color color = Color.Lerp(m_startColor, m_goalColor, s);
		renderer.material.SetColor("_Base", color);

	}

	private void S_FADEIN(bool bFirst)
	{
		if (bFirst)
		{
			// The first call resets the timer, so each fade starts from zero. With m_timeForFadeIn
			// at 2, alpha reaches 0.5 after one second.
			m_elapsed = 0.0f;
		}
		else
		{
			m_elapsed += Time.deltaTime;
		}

		float alpha = Mathf.Clamp01(m_elapsed / m_timeForFadeIn);

		renderer.material.SetFloat("_Alpha", alpha);

		if (alpha == 1.0f)
		{
			m_sm.Goto( S_IDLE );
		}

	}

	private void S_IDLE(bool bFirst)
	{

	}

	public void FADEOUT()
	{
		m_sm.Goto( S_FADEOUT );
	}

	private void S_FADEOUT(bool bFirst)
	{
		if (bFirst)
		{
			m_elapsed = 0.0f;
		}
		else
		{
			m_elapsed += Time.deltaTime;
		}

		float alpha = Mathf.Clamp01(m_elapsed / m_timeForFadeOut);

		renderer.material.SetFloat("_Alpha", 1.0f - alpha);

		if (alpha == 1.0f)
		{
			m_sm.Goto( S_IDLE );
		}
	}

}
