/*
 * Drives the round control as a chain of state functions, each called with true on entry and with
 * false on each later pass. SetNext queues a function and its state, but the switch happens only
 * after JumpNext has ended the current state. With skip on, Update runs up to 5000 passes or until
 * about 1/30 s of real time has gone by.
 */
using UnityEngine;
using System;
using Battle2AI;

public class Battle2RoundControlStateMachine
{
	public Battle2RoundControlStateMachine(Battle2AIRoundControl rc)
	{
		m_rc = rc;
	}
	public void Update()
	{
		// The real-time deadline for this frame's passes.
		float maxTimeSec = Time.realtimeSinceStartup + 1 / 30f;
		for (int iii = 0; iii < 5000; ++iii)			// エラーで止まるのを防ぐために繰り返し回数を限定しておく
		{
			// A queued state waits until the current one has ended through JumpNext.
			if (!m_inState && m_nextFunc != null)
			{
				m_elapsed = 0f;

				// Player and enemy parameters are refreshed before each new state is entered.
				if (Battle2Info.m_readyUseInfo)
				{
					if (Battle2Info.plyrData != null && Battle2Info.plyrData.bReady)
						Battle2Info.plyrData.UpdateParameters();

					if (Battle2Info.enemyData != null && Battle2Info.enemyData.bReady)
						Battle2Info.enemyData.UpdateParameters();
				}

				MLDebug.Action(
					() =>
					{
					}
				);

				m_curFunc = m_nextFunc;
				m_rc.m_state = m_nextState;
				// Clears the queue, so a SetNext made during the entry call queues the state after
				// this one.
				m_nextFunc = null;
				m_nextState = ROUNDCONTROLSTATE.NONE;
				m_inState = true;
				// Entry call; the same pass then also calls it with false.
				m_curFunc(true);
			}

			if (m_curFunc != null)
			{
				m_curFunc(false);
			}

			// With skip off, only one pass runs per Update.
			if (!m_bSkip)
				break;

			if (Time.realtimeSinceStartup > maxTimeSec)
				break;
		}

		// Reset on each state entry, so this is the time spent in the current state.
		m_elapsed += Time.deltaTime;
	}
	/// <summary>
	/// 他の状態から強制的に抜け出すことができます
	/// </summary>
	public void JumpNext()
	{
		m_inState = false;
	}
	public void SetNext(Action<bool> nextFunc, ROUNDCONTROLSTATE state)
	{
		m_nextFunc = nextFunc;
		m_nextState = state;
	}

	public string GetNowFuncName()
	{
		return  m_curFunc == null ? string.Empty : m_curFunc.Method.Name;
	}

	public void SetSkip(bool b)
	{
		m_bSkip = b;
	}

	private Battle2AIRoundControl m_rc;
	private Action<bool> m_curFunc = null;
	private Action<bool> m_nextFunc = null;
	private ROUNDCONTROLSTATE m_nextState;
	private bool m_inState;
	private bool m_bSkip;
	private float m_elapsed;
}
