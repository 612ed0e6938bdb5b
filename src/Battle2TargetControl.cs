/*
 * Shows enemy target markers while the player picks a command target and reports which units end
 * up targeted. TARGET_ON reads the target mode from the current input command and starts the state
 * machine. On its first pass the machine builds or resets a pool of marker items, gathers living
 * enemies into m_enemyInfo and marks one enemy, one group or all of them. On later frames a touch
 * near an enemy either moves the selection or, when it lands on the current selection, fires the
 * callback. TARGET_OFF hides the markers and keeps their unit indices in m_selected, which
 * GET_TARGETS returns after checking them again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class Battle2TargetControl : MonoBehaviour
{
	//---------------------------------------------------------------
	//---------------------------------------------------------------
	SimpleStateMachineWaitTimer m_sm;

	/// <summary>
	/// Side and range of the command, read again on each TARGET_ON call.
	/// </summary>
	public Battle2.TARGETSELTYPE m_seltype;
	/// <summary>
	/// Reset to null on every TARGET_ON, then set by the mode handling in S_TARGETON_SHOWUP.
	/// </summary>
	public int? m_select_unit_index;

	/// <summary>
	/// Survives across TARGET_ON calls, so ONE and GROUP reopen on the last target. It is cleared
	/// when that monster is no longer alive, and each touch frame overwrites it so _showTarget can
	/// tell whether the selection changed.
	/// </summary>
	public int? m_prev_select_unit_index;

	/// <summary>
	/// Called when the player touches the current selection, or any enemy in ALL mode.
	/// </summary>
	Action m_callback;

	/// <summary>
	/// Pool of BattleDef.ENEMY_MAX markers, created once and reused; valid marks the ones in use.
	/// </summary>
	public List<TARGETITEM> m_targetList;
	public List<ENMYINFO> m_enemyInfo;
	/// <summary>
	/// Snapshot taken by TARGET_OFF. While it is null, GET_TARGETS reads the live markers instead.
	/// </summary>
	List<int> m_selected;

	/// <summary>
	/// When true, each marker reveal plays the sound effect.
	/// </summary>
	bool m_bSound;

	/// <summary>
	/// True while __showTarget_co is still revealing markers. Touching the same selection again
	/// replays the reveal only after it has finished.
	/// </summary>
	bool m_bShowingTarget;


	public Battle2AI.BattleUnit m_select_unit
	{
		get
		{
			return (m_select_unit_index == null) ? null : Battle2Util.GetUnitData(m_select_unit_index.Value);
		}
	}

	public int m_select_group
	{
		get
		{
			// -1 when nothing is selected or the unit has no monster data.
			return (m_select_unit == null || m_select_unit.m_monsterData == null) ? -1 : m_select_unit.m_monsterData.group;
		}
	}


	//---------------------------------------------------------------
	Battle2UIManager m_uiMan { get { return Battle2Coordinator.V.m_uiMan; } }

	/// <summary>
	/// List.Find returns null once every pool item is in use.
	/// </summary>
	TARGETITEM _find_unused_target()
	{
		return m_targetList.Find(i => !i.valid);
	}




	//---------------------------------------------------------------
	void Start()
	{
		m_sm = new SimpleStateMachineWaitTimer();

		m_targetList = null;
		m_enemyInfo = null;

		m_select_unit_index = null;
		m_prev_select_unit_index = null;
	}

	void Update()
	{
		m_sm.Update();


		if (m_targetList != null)
		{
			// Markers are repositioned every frame so they follow their enemies as the camera
			// moves.
			m_targetList.ForEach(i => i.Update());
		}
	}

	/// <summary>
	/// Largest screen-space distance between a touch and an enemy's screen position that still
	/// selects that enemy.
	/// </summary>
	float m_valid_length = 100f;

	//---------------------------------------------------------------
	public void TARGET_ON()
	{
		m_callback = null;
		// Clearing the snapshot makes GET_TARGETS follow the live markers until TARGET_OFF.
		m_selected = null;

		m_seltype = Battle2Info.inputcmd.Get_TargetMode();

		m_sm.Goto(S_TARGETON_CHECKTYPE);
	}

	public void TARGET_ON(Action cb)
	{
		m_callback = cb;
		m_selected = null;
		

		m_seltype = Battle2Info.inputcmd.Get_TargetMode();
		m_sm.Goto(S_TARGETON_CHECKTYPE);
	}

	public void TARGET_OFF()
	{
		if(m_targetList != null) 
		{
			// The snapshot is taken before the markers are invalidated, since afterwards they no
			// longer record the targets.
			m_selected = new List<int>();
			foreach(var i in m_targetList) 
			{
				if(i.valid) 
				{
					m_selected.Add(i.unit_index);
				}

				i.Hide();
				i.valid = false;
			}
		}
		else 
		{
			// Calling TARGET_OFF before any marker exists leaves GET_TARGETS returning null.
			m_selected = null;
		}
	}

	public List<int> GET_TARGETS()
	{
		if (m_selected != null)
		{
			// The snapshot may name a unit that died after TARGET_OFF; this replaces it.
			_check_and_next_selected();

			return m_selected;
		}
		else if (m_targetList == null)
		{
			return null;
		}

		List<int> list = new List<int>();
		m_targetList.ForEach(i =>
		{
			// Skips unused markers and dead, zero-HP or non-monster units. For example, three
			// marked enemies with one at 0 HP give two indices.
			if(i.valid && i.unit_index >= 0) 
			{
				var unitdata = Battle2Util.GetUnitData(i.unit_index);
				if(unitdata.m_monsterData != null && unitdata.m_alive == Battle2.ALIVEDEAD.ALIVE && unitdata.m_unitParam.hp != 0) 
				{
					list.Add(i.unit_index);
				}
			}
		});

		return list;
	}


	//---------------------------------------------------------------
	void S_IDLE(bool bFirst)
	{
	}

	//----
	void S_TARGETON_CHECKTYPE(bool bFirst)
	{
		// All setup happens on the first pass, because the state changes right away.
		if (bFirst)
		{
			m_select_unit_index = null;

			if (m_targetList == null) 
			{
				m_targetList = new List<TARGETITEM>();

				// 6体分
				for (int i=0; i<BattleDef.ENEMY_MAX; i++)
				{
					TARGETITEM item = new TARGETITEM(this);
					item.valid = false;

					item.mark = Battle2.EffectTargetMark.Create();

					item.group = -1;
					item.unit_index = -1;

					m_targetList.Add(item);
				}
			}
			else 
			{
				// Clears markings left over from the previous targeting.
				m_targetList.ForEach(i => { i.valid = false; });
			}

			// invalidをやってるのでここに
			if (m_seltype.playerEnemy == Battle2.PLAYERENEMY.PLAYER)
			{
				// 味方
				m_sm.Goto(S_IDLE);
				return;
			}

			if (m_seltype.targetMode == MLConstantEnum.TARGET_RANGE.NONE)
			{
				// OFF
				m_sm.Goto(S_IDLE);
				return;
			}



			// ターゲットON表示
			m_sm.Goto(S_TARGETON_SHOWUP);
		}
	}

	void S_TARGETON_SHOWUP(bool bFirst)
	{
		if (bFirst)
		{
			m_bSound = false;


			// エネミー情報を作る
			m_enemyInfo = new List<ENMYINFO>();
			// Only living monsters are listed. If the remembered selection has died it is
			// forgotten, so ONE and GROUP fall back to the first living enemy.
			foreach (var monster in Battle2Info.enemyData.monsters)
			{
				if(monster.monsterAlive != Battle2.ALIVEDEAD.ALIVE) 
				{
					if(m_prev_select_unit_index == monster.unitIndex) 
					{
						m_prev_select_unit_index = null;
					}

					continue;
				}


				// The touch collider's transform is preferred, both for hit testing and for
				// placing the marker.
				var tr = (monster.gobj_touch_collider == null) ? monster.gobj.transform : monster.gobj_touch_collider.transform;
				m_enemyInfo.Add(new ENMYINFO
					{
						unit_index = monster.unitIndex,
						group = monster.group,
						tr = tr,
					});
			}





			// マーク表示
			if (m_prev_select_unit_index == null)
			{
				// A fresh targeting with no remembered selection always plays the sound.
				m_bSound = true;
			}



			// Every living enemy is marked, and the first becomes the selection.
			if (m_seltype.targetMode == MLConstantEnum.TARGET_RANGE.ALL)
			{
				foreach (var i in m_enemyInfo)
				{
					TARGETITEM item = _find_unused_target();

					item.valid = true;
					item.unit_index = i.unit_index;

					if (m_select_unit_index == null)
					{
						m_select_unit_index = i.unit_index;
					}
				}
			}
			else if (m_seltype.targetMode == MLConstantEnum.TARGET_RANGE.ONE)
			{
				// ONE mode only ever uses marker 0.
				if (m_prev_select_unit_index != null)
				{
					m_targetList[0].valid = true;
					m_targetList[0].unit_index =  m_prev_select_unit_index.Value;

					m_select_unit_index = m_prev_select_unit_index;
				}
				else if (m_enemyInfo.Count > 0)
				{
					m_targetList[0].valid = true;
					m_targetList[0].unit_index = m_enemyInfo[0].unit_index;
					
					m_select_unit_index = m_enemyInfo[0].unit_index;
				}

			}
			else if (m_seltype.targetMode == MLConstantEnum.TARGET_RANGE.GROUP)
			{
				if (m_prev_select_unit_index != null)
				{
					// ターゲットを変えることはできない
					m_select_unit_index = m_prev_select_unit_index;

					// ターゲットと同じグループをすべてマーキングする
					foreach (var i in m_enemyInfo)
					{
						if (i.group == m_select_group)
						{
							TARGETITEM item = _find_unused_target();

							item.valid = true;
							item.group = i.group;
							item.unit_index = i.unit_index;
						}
					}
				}
				else if (m_enemyInfo.Count > 0)
				{
                    // The group of the first living enemy decides what is marked. Groups [2,2,3]
                    // mark the first two enemies.
                    m_select_unit_index = m_enemyInfo[0].unit_index;

					// 最初のgroup
					foreach (var i in m_enemyInfo)
					{
						if (i.group == m_select_group)
						{
							TARGETITEM item = _find_unused_target();

							item.valid = true;
							item.group = i.group;
							item.unit_index = i.unit_index;
						}
					}
				}
			}

			_showTarget();
		}
		else
		{
			// Recorded before the touch is handled, so _showTarget plays the sound only on a
			// change.
			m_prev_select_unit_index = m_select_unit_index;

			// -1 means there is no usable touch this frame.
			int pos = _checkTouchPositon();

			if(pos < 0) 
			{
				return;
			}

			if (m_seltype.targetMode == MLConstantEnum.TARGET_RANGE.ONE)
			{
				var show_effect = false;

				// A different enemy moves the single marker; the same enemy confirms through the
				// callback.
				if (pos != m_select_unit_index || m_select_unit_index == null)
				{
					m_select_unit_index = pos;
					show_effect = true;
				}
				else 
				{
					if(!m_bShowingTarget) 
					{
						show_effect = true;
					}

					if (m_callback != null)
					{
						m_callback();
					}
				}

				if(show_effect) 
				{
					m_targetList[0].unit_index = m_select_unit_index.Value;
					_showTarget();
				}
			}
			else if (m_seltype.targetMode == MLConstantEnum.TARGET_RANGE.GROUP)
			{

				var show_effect = false;
				if (pos != m_select_unit_index || m_select_unit_index == null)
				{
                    // Touching another member of the same group changes the selected unit but not
                    // the markings, so nothing is shown again.
                    int last = m_select_group;
					m_select_unit_index = pos;
                    if (last != m_select_group)
						show_effect = true;
				}
				else
				{
					if(!m_bShowingTarget) 
					{
						show_effect = true;
					}

					if (m_callback != null)
					{
						m_callback();
					}
				}


				if(show_effect) 
				{
					// Markers are rebuilt from scratch for the new group.
					m_targetList.ForEach(i => { i.valid = false; });
                    foreach (var i in m_enemyInfo)
					{
						if (i.group == m_select_group)
						{
							TARGETITEM item = _find_unused_target();

							item.valid = true;
							item.group = i.group;
							item.unit_index = i.unit_index;
						}
					}

					_showTarget();
				}
			}
			else if (m_seltype.targetMode == MLConstantEnum.TARGET_RANGE.ALL)
			{
				// In ALL mode any touch near an enemy confirms.
				var show_effect = false;

				if(!m_bShowingTarget) 
				{
					show_effect = true;
				}


				if (m_callback != null)
				{
					m_callback();
				}

				if(show_effect) 
				{
					_showTarget();
				}
			}
		}
	}


	void _showTarget() 
	{
		if(m_prev_select_unit_index != m_select_unit_index) 
		{
			m_bSound = true;
		}

		// Stops a reveal in progress so two reveals never interleave.
		StopAllCoroutines();
		m_bShowingTarget = true;
		StartCoroutine(__showTarget_co());
	}

	/// <summary>
	/// Reveals the valid markers in pool order, one every 0.1 s. For units in the mode's scope it
	/// also shows the enemy gauge text.
	/// </summary>
	System.Collections.IEnumerator  __showTarget_co() 
	{
		m_uiMan.m_uiEnmyGage.HIDE_ALL_TEXT();

		foreach(var i in m_targetList) 
		{
			if(i.valid) 
			{
				if(m_bSound) 
				{
					AudioManager.PlaySE("se_056");
				}
				i.ShowUp();

				if (m_seltype.targetMode == MLConstantEnum.TARGET_RANGE.ALL)
				{
					m_uiMan.m_uiEnmyGage.SHOW_TEXT(i.unit_index);
				}
				else if (m_seltype.targetMode == MLConstantEnum.TARGET_RANGE.ONE && i.unit_index == m_select_unit_index)
				{
					m_uiMan.m_uiEnmyGage.SHOW_TEXT(i.unit_index);
				}
				else if (m_seltype.targetMode == MLConstantEnum.TARGET_RANGE.GROUP && i.group == m_select_group)
				{
					m_uiMan.m_uiEnmyGage.SHOW_TEXT(i.unit_index);
				}

				yield return new WaitForSeconds( 0.1f );
			}
		}

		m_bShowingTarget = false;
	}


	int _checkTouchPositon() 
	{
		// Touches are ignored outside the player input phase and while paused.
		if(Battle2Info.roundstate != Battle2AI.ROUNDCONTROLSTATE.PLAYER_ACTION_INPUT) 
		{
			return -1;
		}

		if(Battle2Coordinator.V.m_uiMan.m_bPause) 
		{
			return -1;
		}

		// In Battle_TQ3 mode, selection is allowed only when one of the three flags is set.
		if (TQ_MainControl.Battle_TQ3)
		{
			bool enableMuonSelect = false;
			if (
				TQ_MainControl.Battle_Free_Cmd ||
				TQ_MainControl.Battle_EnableSelectTarget ||
				TQ_MainControl.Battle_EnebleSelectKarrapolitan
				)
			{
				enableMuonSelect = true;
			}

			if (!enableMuonSelect)
			{
				return -1;
			}
		}

		



		//----
		Camera cam = Battle2Coordinator.V.m_camMan.m_curCam;
		int select = -1;

		//----
		Vector3? mouseCur = InputUtil.GetTouchPosition(TouchPhase.Began);
		// Only touches that began this frame count.
		if(mouseCur == null) 
		{
			return -1;
		}

		var point = mouseCur.Value.Zero_Z();

		//----
		float prev = m_valid_length;
		// The nearest enemy within m_valid_length wins, as prev keeps shrinking. Enemies at 40 and
		// 70 pick the first; if all are beyond 100, select stays -1.
		foreach (var i in m_enemyInfo)
		{

			var tr = i.tr;

			if(cam == null || tr == null) 
			{
				continue;
			}

			var ScrnPos = cam.WorldToScreenPoint(tr.position).Zero_Z();

			float len = (ScrnPos - point).magnitude;

			if (len < prev)
			{
				prev = len;
				select = i.unit_index;
			}
		}


		// Touching the monster with this enemy id first sets Battle_TargetOnKarrapolitan, then
		// Battle_LockOnTarrapolitan, while still returning select. After both are set, only that
		// monster can be selected.
		if (TQ_MainControl.Battle_TQ3 && TQ_MainControl.Battle_EnebleSelectKarrapolitan)
		{
			string monsterID = null;
			Battle2AI.BattleUnit unit = Battle2Util.GetUnitData(select);
			if (unit != null && !unit.bPlayerOrEnemy && unit.m_monsterData != null)
			{
				monsterID = unit.m_monsterData.enemy_id;
			}

			bool isMonsterKarapo = monsterID == "MNO_C00009";

			if (TQ_MainControl.Battle_TargetOnKarrapolitan == false)
			{
				if (isMonsterKarapo)
				{
					TQ_MainControl.Battle_TargetOnKarrapolitan = true;
				}
			}
			else if (TQ_MainControl.Battle_LockOnTarrapolitan == false)
			{
				if (isMonsterKarapo)
				{
					TQ_MainControl.Battle_LockOnTarrapolitan = true;
				}
			}
			else
			{
				if (isMonsterKarapo)
				{
					return select;
				}
				return -1;
			}
		}

		return select;
	}

	void _check_and_next_selected()
	{
		bool sel_ok = true;
        // An empty snapshot counts as invalid as well.
        if (m_selected != null && m_selected.Count == 0)
		{
			sel_ok = false;
		}

		if (sel_ok && m_selected != null && m_selected.Count > 0)
		{
			Battle2AI.BattleUnit unit = Battle2Util.GetUnitData(m_selected[0]);
			// Only the first entry is checked.
			if (unit == null || unit.m_alive != Battle2.ALIVEDEAD.ALIVE || unit.m_unitParam.hp == 0)
			{
				sel_ok = false;
			}
		}

		if(sel_ok == false) 
		{
			// The whole list becomes the first living monster in roundData.units, or stays empty
			// if there is none.
			var new_unit = Battle2Info.roundData.units.Find(u => u.m_monsterData != null && u.m_alive == Battle2.ALIVEDEAD.ALIVE && u.m_unitParam.hp != 0);
			
				m_selected.Clear();
				if(new_unit != null)
					m_selected.Add(new_unit.index);
		}


	}



	//---------------------------------------------------------------
	public class TARGETITEM 
	{
		/// <summary>
		/// Owning controller, used to look up this marker's enemy transform.
		/// </summary>
		Battle2TargetControl cntl;

		public bool valid;

		public Battle2.EffectTargetMark mark;
		public int group;
		public int unit_index;

		public TARGETITEM(Battle2TargetControl p) {
			cntl = p;
		}

		Camera cam {
			get {
				return Battle2Coordinator.V.m_camMan.m_curCam;
			}
		}

		ENMYINFO enemy_info {
			get {
				// Searched by unit_index on each access; null when no enemy info matches.
				return cntl.m_enemyInfo == null ? null : cntl.m_enemyInfo.Find(i => i.unit_index == unit_index);
			}
		}


		public void ShowUp() {
			Update();
			mark.ShowUp();
		}

		public void Hide() {
			mark.Hide();
		}

		public void Update() {
			// Inactive marks skip positioning.
			if(!mark.m_gobj.activeSelf) 
			{
				return;
			}

			// Default position far below the view, used for invalid markers and missing
			// transforms.
			Vector3 _cam = Vector3.down * 100000f;

			if (valid)
			{
				var einfo = enemy_info;
				if(einfo != null && einfo.tr != null)
				{
					var tr = einfo.tr;
					// The marker is placed only when the enemy is in front of the camera on z and
					// the round is in player input; otherwise it is also moved far below.
					if (tr.position.z - cam.transform.position.z > 0 && Battle2Coordinator.V.m_roundcntl.m_state == Battle2AI.ROUNDCONTROLSTATE.PLAYER_ACTION_INPUT)
					{
						var camPos = cam.WorldToScreenPoint(tr.position).Zero_Z();
						// Converts the screen point into the orthographic camera's coordinates
						// used by the mark.
						_cam = SetOrthoCamera.GetOrthoPointFromScreenPoint(camPos);
					}
					else 
					{
						_cam = Vector3.down * 10000f;
					}
				}
			}
		

			mark.m_x = _cam.x;
			mark.m_y = _cam.y;

			mark.Update();
		}
	}


	/// <summary>
	/// One entry per living enemy, rebuilt on every showup.
	/// </summary>
	public class ENMYINFO
	{
		public int unit_index;
		public int group;
		public Transform tr;
	}
}
