/*
 * Provides a tolerant float comparison and two interpolators. Each interpolator moves from start
 * to goal over repeated Update(deltaTime) calls, is read with GetCur, and is finished once IsGoal
 * returns true.
 */
using UnityEngine;
using System;

// float関連
public static class FloatUtil
{
    // 誤差を含みにくいイコールによる比較
	public static bool IsEqual(float a, float b)
	{
		float sa = a - b;
		float ua = Mathf.Abs(sa); // 絶対値
		//Results are computed to 24 bits of precision (results are rounded).
		return Mathf.Approximately(a, b);
	}
	
	// 速度ベースのLerp
	[Serializable]
	public class LerpBySpeed
	{
		private float m_absSpeed;
		private float m_curLen;
		private float m_len;
		
		public LerpBySpeed(float start, float goal, float speed)
		{
			m_start = start;
			m_goal = goal;
			
			// The speed's sign is dropped, so direction comes only from start and goal.
			m_absSpeed = Mathf.Abs(speed);
			
			m_curLen = 0;
			m_len = Mathf.Abs(goal - start);
		}
		
		public float m_start {get; private set;}
		public float m_goal {get; private set;}
		
		public float GetCur()
		{
			// Distance travelled over total distance gives the fraction. For example, start 0,
			// goal 10 and speed 5 give 5/10 after 1 s of updates, which returns 5. Mathf.Lerp
			// clamps the fraction, so the value stays at goal afterwards.
			return Mathf.Lerp(m_start, m_goal, m_curLen / m_len);
		}
		
		public void Update(float deltaTime)
		{
			m_curLen += deltaTime * m_absSpeed;
		}
		
		public bool IsGoal()
		{
			return m_curLen >= m_len;
		}
	}
	
	// 速度ベースのLerp (Easing)
	[Serializable]
	public class LerpBySpeed2
	{
		private EasingType m_type;
		private float m_time;
		private float m_eplapsedTime;
		private float m_t;

		public LerpBySpeed2(float start, float goal, float aveSpeed, EasingType type) {
			m_type = type;
			
			m_start = start;
			m_goal = goal;
			
			float u_aveSpeed = Mathf.Abs(aveSpeed);
			float len = Mathf.Abs(goal - start);
			// Duration is distance over average speed, so 0 to 10 at 5 gives 2 s. The easing curve
			// chosen by type shapes progress within that time, and an UNKNOWN type makes GetCur
			// throw through ease01.
			m_time = len / u_aveSpeed;
		}
		
		public float m_start {get; private set;}
		public float m_goal {get; private set;}
		
		public float GetCur()
		{
			float t = MathUtil.ease01(m_eplapsedTime / m_time, m_type);
			return Mathf.Lerp(m_start, m_goal, t);
		}
		
		public void Update(float deltaTime)
		{
			m_eplapsedTime += deltaTime;
		}
		
		public bool IsGoal()
		{
			return m_eplapsedTime >= m_time;
		}
	}
}
