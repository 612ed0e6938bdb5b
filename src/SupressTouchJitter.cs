/*
 * Rejects world-space jumps that are out of proportion to screen movement. For example, with a
 * threshold of 0.1 a 10 px drag allows a world move of 1.0, and anything larger returns the last
 * accepted position.
 */
using UnityEngine;

public class SupressTouchJitter
{
	private Vector3 m_lastWorldPos;
	private Vector2 m_lastScreenPos;
	private readonly float m_threshold;

	public SupressTouchJitter( float threshold )
	{
		m_threshold = threshold;
	}
		 
	public Vector3 Adjust( Vector2 screenPos, Vector3 worldPos, bool bBegin=false)
	{
		if( !bBegin)
		{
			var worldDiff = ( worldPos-m_lastWorldPos );
			var screenDiff = ( screenPos-m_lastScreenPos );
			
			if( worldDiff.magnitude > screenDiff.magnitude * m_threshold )
			{
				return m_lastWorldPos;
			}
		}
		// Only begin calls and accepted moves update the baseline.
		m_lastScreenPos = screenPos;
		m_lastWorldPos = worldPos;
		return worldPos;
	}
}
