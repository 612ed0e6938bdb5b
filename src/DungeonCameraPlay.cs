/*
 * Eases DungeonCamera's m_difference toward a target picked from m_data, using a state machine
 * ticked in Update. S_CHECK waits for DungeonInfo.m_displaying, records the chara/tank flag and
 * branches on m_curSpeed. Zero speed must last past m_idleThreshold before S_IDLE runs, while any
 * nonzero speed goes to S_MOVING. Both of those states start a lerp from the current distance to
 * the matching entry's value and write it back each frame. A change of the chara/tank flag returns
 * control to S_CHECK.
 */
using UnityEngine;
using System;

public class DungeonCameraPlay: MonoBehaviour {
	private SimpleStateMachine	m_sm;
	private float	m_idleEpapsed = 0f;
	public float	m_idleThreshold = 1f;
	[System.Serializable]
	public class Data {
		public	string	comment;
		public	bool	isCharaOrTank;			//true キャラ　falseタンク
		public	bool	isIdleOrMove;			//true 待機　falseプレイ中
		public	float	difference;				//プレイヤーディスプレイ間距離
		public	EasingType				easeType;
		public 	float 		playSpeed;			//プレイスピード
	}
	public	Data[]	m_data;
	private DungeonCamera	m_dc;
	/// <summary>
	/// Returns the first m_data entry whose two flags both match, or null if none does; later
	/// duplicates are never used.
	/// </summary>
	private	Data	find(bool isCharaOrTank, bool isIdleOrMove)
	{
		Data	ret = Array.Find(
			m_data
			,
			d => d.isCharaOrTank == isCharaOrTank && d.isIdleOrMove == isIdleOrMove
		);
		return ret;
	}
	private FloatUtil.LerpBySpeed2	m_lerp = null;
	void	Start() {
		m_sm = new SimpleStateMachine();
		m_dc = GetComponent<DungeonCamera>();
		m_sm.Goto(S_CHECK);
	}
	void	Update() {
		m_sm.Update();
	}
	private bool	m_bSaveCharaOrTank;		// 以前の状態
	void	S_CHECK(bool bFirst) {
		if (DungeonInfo.m_displaying) {
			m_bSaveCharaOrTank = DungeonInfo.m_charaOrTank;
			if (DungeonInfo.m_curSpeed == 0)
				m_sm.Goto(S_IDLECHECKING);
			else
				m_sm.Goto(S_MOVING);
		}
	}
	void	S_IDLECHECKING(bool bFirst) {
		if (bFirst)
			m_idleEpapsed = 0;
		if (DungeonInfo.m_curSpeed == 0) {
			m_idleEpapsed += Time.deltaTime;
			// The test is strict: with m_idleThreshold 1 and 0.4-second frames, the sum reaches
			// 1.2 on the third idle frame before S_IDLE is entered.
			if (m_idleEpapsed > m_idleThreshold)
				m_sm.Goto(S_IDLE);
		} else
			m_sm.Goto(S_MOVING);
	}
	void	S_IDLE(bool bFirst) {
		if (bFirst) {
			Data	d = find(DungeonInfo.m_charaOrTank, true);
			// When no entry matches, m_lerp is left as it was, so a lerp begun in the previous
			// state keeps driving the distance.
			if (d != null)
				m_lerp = new FloatUtil.LerpBySpeed2 (m_dc.m_difference, d.difference, d.playSpeed, d.easeType);
		} else {
			if (m_lerp != null) {
				if (m_lerp.IsGoal()) {
					m_dc.m_difference = m_lerp.m_goal;
					m_lerp = null;
				} else {
					// The value is written before the lerp advances, so the camera trails it by
					// one step; at the goal the exact m_goal is written and the lerp dropped.
					m_dc.m_difference = m_lerp.GetCur();
					m_lerp.Update(Time.deltaTime);
				}
			}
				
			// m_bSaveCharaOrTank is only refreshed in S_CHECK, so a flag change is detected here
			// and the target is looked up again from there.
			if (m_bSaveCharaOrTank != DungeonInfo.m_charaOrTank) {
				m_sm.Goto(S_CHECK);
			} else {
				if (DungeonInfo.m_curSpeed != 0)
					m_sm.Goto(S_MOVING);
			}
		}
	}
	void	S_MOVING(bool bFirst) {
		if (bFirst) {
			Data	d = find(DungeonInfo.m_charaOrTank, false);
			if (d != null) {
				m_lerp = new FloatUtil.LerpBySpeed2 (m_dc.m_difference, d.difference, d.playSpeed, d.easeType);
			}
		} else {
			if (m_lerp != null) {
				if (m_lerp.IsGoal()) {
					m_dc.m_difference = m_lerp.m_goal;
					m_lerp = null;
				} else {
					m_dc.m_difference = m_lerp.GetCur();
					m_lerp.Update(Time.deltaTime);
				}
			}
				
			if (m_bSaveCharaOrTank != DungeonInfo.m_charaOrTank) {
				m_sm.Goto(S_CHECK);
			} else {
				if (DungeonInfo.m_curSpeed == 0)
					m_sm.Goto(S_IDLECHECKING);
			}
		}
	}
}
