/*
 * Plays one list of tweens once, then replays a second list on a repeating delay. The delay timer
 * restarts only after every tween in the current batch reports completion. Initilaize must run
 * before Play, because it builds the timer that the completion callbacks start, resets the tween
 * factors and snaps the fade object out. When the timer fires it stops itself and calls Replay,
 * which plays m_ReplayList and arms the timer again, so the loop repeats. FadeIn runs the fade at
 * most once per Initilaize.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UniLinq;

public class MLLogoManager : MonoBehaviour
{
	//-----------------------------------------------.
	//	Fade Object.
	//-----------------------------------------------.
	public SimpleFadeObject m_FadeObject;

	//-----------------------------------------------.
	//	Member Value.
	//-----------------------------------------------.
	public List<MLTweenPlayer> m_TweenPlayerList = new List<MLTweenPlayer>();
	public List<MLTweenPlayer> m_ReplayList = new List<MLTweenPlayer>();

	/// <summary>
	/// Counts completions in the current batch; it is compared against m_CountMax, which is set to
	/// the batch size before any tween starts.
	/// </summary>
	private int m_PlayCount;
	private int m_CountMax;

	//	Timer Value.
	private MLTimer m_Timer;
	/// <summary>
	/// Copied into the timer only inside Initilaize, so changing it later has no effect until
	/// Initilaize runs again.
	/// </summary>
	public int Interval = 15000;

	//	Fade.
	private bool m_bFade;
	

	//-----------------------------------------------.
	private void Update()
	{
		if (m_Timer != null)
		{
			m_Timer.Update( Time.deltaTime );
		}
	}

	//-----------------------------------------------.
	public void Initilaize()
	{
		m_bFade = false;

		m_Timer = new MLTimer();
		m_Timer.Interval = Interval;
		// The timer stops before Replay, so only the last completion callback of the replayed
		// batch starts it again.
		m_Timer.TimerAction = ( object res ) =>
		{
					m_Timer.Stop();
					Replay();
		};

		//	Tween Init.
		m_TweenPlayerList.Do( player => 
		{
			player.InitFacter();
		});

		//	Fade.
		m_FadeObject.QuickOut();

	}

	//-----------------------------------------------.
	//	Play.
	public void Play()
	{
		if (null != m_TweenPlayerList)
		{
			m_CountMax = m_TweenPlayerList.Count;
			m_PlayCount = 0;
			m_TweenPlayerList.Do( tween =>
			{
				tween.PlayForward( () =>
				{
					m_PlayCount ++;
					// With three tweens, the third completion makes m_PlayCount 3 and starts the
					// timer; an empty list fires no callback, so the timer is never started.
					if( m_CountMax <= m_PlayCount )
					{
						m_Timer.Start( true );
					}
				});

			});
		}


	}

	//-----------------------------------------------.
	//	Replay.
	public void Replay()
	{
		if (null != m_TweenPlayerList)
		{
			// The batch size comes from m_ReplayList, so two replay entries need two completion
			// callbacks before the timer restarts.
			m_CountMax = m_ReplayList.Count;
			m_PlayCount = 0;
			m_ReplayList.Do( tween =>
			{
				tween.PlayForward( () =>
				{
					m_PlayCount ++;
					if( m_CountMax <= m_PlayCount )
					{
						m_Timer.Start( true );
					}
				});
				
			});
		}
	}

	//-----------------------------------------------.
	//	Stop.
	public void Stop()
	{
	}

	//-----------------------------------------------.
	//	Fade In.
	public void FadeIn()
	{
		// Repeated calls do nothing; only Initilaize clears m_bFade.
		if( m_bFade )
		{
			return;
		} 
		if( null != m_FadeObject )
		{
			m_FadeObject.FadeInStart( null );
		}
		m_bFade = true;
	}
}
