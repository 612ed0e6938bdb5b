/*
 * Computes decaying drag inertia. Sample records recent movement vectors and averages them into a
 * force. Update, called each frame, returns that force scaled down linearly over m_holdTime, or
 * null while no inertia applies.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapInertiaMove
{
	/// 慣性機構が次の計算まで保持する時間
	public static float m_holdTime = 1.0f;
	/// 慣性機構を有効にする最低移動距離
	public static float m_thresholdLen = 5.0f;
	/// 慣性の減衰率
	public static float m_decline = 0.1f;
	// サンプリング数
	public static int m_historyMax = 5;

	List<Vector2> m_history;
	bool m_bSampling;
	float m_elapsed;
	Vector2 m_force;

	public MapInertiaMove()
	{
		Reset();
	}

	public void Reset()
	{
		m_history = new List<Vector2>();
		m_bSampling = false;
		m_elapsed = 0.0f;
		m_force = Vector2.zero;
	}

	public void Sample(Vector2 pos)
	{
		// 最大数に達したら最古のサンプルをクリア
		if (m_history.Count > m_historyMax) {
			m_history.RemoveAt(0);
		}

		m_history.Add(pos);
		m_bSampling = true;
		m_elapsed = 0.0f;
		m_force = Vector2.zero;

		if (m_history.Count > 1) {
			Vector2 culm = Vector2.zero;
			m_history.ForEach((v)=>{
				culm += v;
			});

			// Inertia starts only when the summed movement is longer than m_thresholdLen. A sum of
			// (3,4) has length 5, which is not over 5, so it gives no force.
			if (culm.magnitude > m_thresholdLen) {
				m_force = culm / m_history.Count;
			}
		}
	}

	public Vector2? Update(float delta)
	{
		// The first Update after a Sample returns null, so inertia begins only once sampling has
		// stopped.
		if (m_bSampling) {
			m_bSampling = false;
			return null;
		}
		if (m_elapsed > m_holdTime) {
			return null;
		}
		
		m_elapsed += delta;
		// With m_holdTime 1 and delta 0.25, the first decaying frame returns 0.75 of the force.
		float remain = 1.0f - (m_elapsed / m_holdTime);
		Vector2 dir = m_force * remain;

		if (m_elapsed > m_holdTime) {
			// reset
			Reset();
		}

		return dir;
	}
}
