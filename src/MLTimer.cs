/*
 * Timer driven by frames: the owner calls Update with elapsed seconds, and when the total reaches
 * Interval milliseconds as seconds, the action runs with m_ActionArg, which nothing in this class
 * sets. For example, 30000 means 30.0 s; a tick reaching 30.02 fires and restarts from zero,
 * dropping the extra time. With AutoReset false it fires once and goes inactive.
 */
using UnityEngine;

public class MLTimer
{
	int m_Interval;	// ミリ秒で設定
	float m_TimeBuff;
	
	object m_ActionArg;
	System.Action<object> m_TimerAction;	// イベント

	bool m_bActive;
	bool m_bAutoReset = true;
	
	
	public System.Action<object> TimerAction
	{
		set
		{
			m_TimerAction = value;
		}
	}
	
	public bool AutoReset
	{
		get
		{
			return m_bAutoReset;
		}
		
		set
		{
			m_bAutoReset = value;
		}
	}
	
	public int Interval
	{
		get
		{
			return m_Interval;
		}
		
		set
		{
			m_Interval = value;
		}
	}
	
	public bool Active
	{
		get
		{
			return m_bActive;
		}
	}
	
	public void Update(float i_DeltaTime)
	{
		if(m_bActive)
		{
			m_TimeBuff += i_DeltaTime;
			
			float durationTime = float.Parse(m_Interval.ToString()) / 1000.0f;
			
			if(m_TimeBuff >= durationTime)
			{
				m_TimeBuff = 0.0f;
				
				if(null != m_TimerAction)
				{
					m_TimerAction(m_ActionArg);
				}
				
				// Inactive timers keep m_TimeBuff at zero after firing, so the next Start begins
				// fresh.
				if(!m_bAutoReset)
				{
					m_bActive = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Without a reset, Start continues from the time built up before Stop.
	/// </summary>
	public void Start(bool i_bReset = false)
	{
		if(i_bReset)
		{
			m_TimeBuff = 0.0f;
		}
		
		m_bActive = true;
	}
	
	public void Stop()
	{
		m_bActive = false;
	}
	
	public void Destroy()
	{
		// Only the action is detached; a restarted timer would fire with no effect.
		m_TimerAction = null;
	}
}
