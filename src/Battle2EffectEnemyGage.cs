/*
 * Keeps one small HP gauge per enemy monster, each in an ITEM that holds its own visibility flags,
 * easing timer and target object. STARTGAGE moves a state machine into a start state that builds
 * the list on first use, or sets each living monster up again on later uses, and then hands over
 * to a working state that calls each ITEM's Update every frame. The per-unit public methods find
 * items by unitIndex and only set flags or trigger gauge animations; the drawing itself happens in
 * ITEM.Update. get_len supplies each gauge's height above its monster, with an optional debug
 * override.
 */
using UnityEngine;
using System.Collections.Generic;
using Battle2;


public class Battle2EffectEnemyGage : MonoBehaviour {
	/// <summary>
	/// Gauge state for one monster; the owner is kept only to ask for the height offset through
	/// get_len.
	/// </summary>
	public class ITEM {
		private Battle2EffectEnemyGage	m_pdata;
		public Battle2.MONSTERDATA		m_monster;
		public GameObject				m_target;
		public Battle2.EffectMonsterGuage m_guage;
		public float					m_elapsed;
		public bool						m_bShow;
		/// <summary>
		/// Name label switch, set by SHOW_TEXT and cleared by the hide methods; it takes effect
		/// only while m_bShow is set.
		/// </summary>
		public bool						m_bTextShow;
		/// <summary>
		/// Whether the monster is the center of its row, which adds an extra height to its gauge.
		/// </summary>
		public bool						m_bCenter;
		public ITEM(Battle2EffectEnemyGage p) {
			m_pdata = p;
			m_bShow = true;
		}
		private Battle2CameraManager	m_camMan { get { return Battle2Coordinator.V.m_camMan; } }
		private Camera					m_cam { get { return Battle2Coordinator.V.m_camMan.m_curCam; } }

		public float m_timeForHp { get { return Battle2Util.Get_CameraScenarioSetting().boss_gage_timeToHp; } }
		private float m_upLen { get { return m_pdata.get_len(m_monster, m_bCenter); } }
		public void Update() {
			// Items whose monster had no game object at setup never get a target and stay idle
			// here.
			if(m_target == null) {
				return;
			}

			// m_bShow is checked before the alive check, so a hidden gauge stays hidden for a
			// living monster, and a dead one is hidden even when m_bShow is set.
			if(m_bShow) {
				m_guage.m_visible = true;
				if(m_bTextShow) {
					m_guage.DispMonsterName(true);
				}
				else {
					m_guage.DispMonsterName(false);
				}
			}
			else {
				m_guage.m_visible = false;
				m_guage.DispMonsterName(false);
				return;
			}

			if(m_monster.monsterAlive != ALIVEDEAD.ALIVE) {
				m_guage.m_visible = false;
				m_guage.DispMonsterName(false);
				return;
			}

			Vector3 dir = m_target.transform.position - m_cam.transform.position;
			if(m_cam.transform.InverseTransformDirection(dir).z > 0) {
				// A point m_upLen world units above the monster is projected to the screen, its z
				// dropped, and converted to the orthographic UI space; the gauge sits there,
				// shifted by zako_gage_x.
				Vector3 up = VectorUtil.Zero_Z( m_cam.WorldToScreenPoint(m_target.transform.position + m_upLen * Vector3.up) );
				Vector2 p = SetOrthoCamera.GetOrthoPointFromScreenPoint(up);
				m_guage.m_visible = true;
				m_guage.m_x = p.x + Battle2Util.Get_CameraScenarioSetting().zako_gage_x;
				m_guage.m_y = p.y;
				m_guage.SetPosition();
			}
			else {
				m_guage.m_visible = false;
				m_guage.DispMonsterName(false);
			}


			// hp guage increasing easing
			if(m_monster.unitParam.hp_percent == m_guage.m_now_hp_percent) {
				// Equal values: the timer is reset so the next HP change eases from ratio 0.
				m_elapsed = 0.0f;
				m_guage.m_prev_hp_percent = m_guage.m_now_hp_percent = m_monster.unitParam.hp_percent;
			}
			else if(m_monster.unitParam.hp_percent < m_guage.m_now_hp_percent) {
				// Same easing as the boss gauge: each frame lerps from the current shown value, so
				// shown 100, real 60 and ratio 0.25 give 90, and ratio 1 after GuageSpeed seconds
				// lands on the real percent.
				float ratio = Mathf.Clamp01(m_elapsed / m_guage.GuageSpeed);
				m_guage.m_now_hp_percent = (int)Mathf.Lerp(m_guage.m_now_hp_percent, m_monster.unitParam.hp_percent, ratio);
				if(m_guage.m_now_hp_percent < m_monster.unitParam.hp_percent) {
					m_guage.m_now_hp_percent = m_monster.unitParam.hp_percent;
				}
				m_elapsed += Time.deltaTime;
				m_guage.SetPercent(m_guage.m_now_hp_percent, m_monster.unitParam);
			}
			else if(m_monster.unitParam.hp_percent > m_guage.m_now_hp_percent) {
				float ratio = Mathf.Clamp01(m_elapsed / m_guage.GuageSpeed);
				m_guage.m_now_hp_percent = (int)Mathf.Lerp(m_guage.m_now_hp_percent, m_monster.unitParam.hp_percent, ratio);
				if(m_guage.m_now_hp_percent > m_monster.unitParam.hp_percent) {
					m_guage.m_now_hp_percent = m_monster.unitParam.hp_percent;
				}
				m_elapsed += Time.deltaTime;
				m_guage.SetPercent(m_guage.m_now_hp_percent, m_monster.unitParam);
			}

			// The order is one above the unit's own number; the abnormal status is refreshed every
			// frame.
			int order = m_monster.unit.GetOrderNum() + 1;
			m_guage.SetOrder(order);
			m_guage.SetAbnormal(m_monster.unitParam.abn);
		}
	}
    private List<ITEM> m_list;
	private SimpleStateMachine m_sm;
	private Camera m_cam { get { return Battle2Coordinator.V.m_camMan.m_curCam; } }

	/// <summary>
	/// Default heights above the monster when no per-monster gage info exists; m_upLen2 adds the
	/// center-of-row difference.
	/// </summary>
	public float m_upLen { get { return Battle2Util.Get_CameraScenarioSetting().zako_gage_y; } }
	public float m_upLen2 { get { return m_upLen + Battle2Util.Get_CameraScenarioSetting().zako_gage_y_diff; } }

	/// <summary>
	/// Copies the latest unitParam from the enemy data into each item with a matching unitIndex, so
	/// ITEM.Update eases toward the new HP. m_list is used without a null check, so the start state
	/// has to have built it first.
	/// </summary>
	public void UpdateMonsterList() {
		foreach(var monster in Battle2Info.enemyData.monsters){
            foreach(var item in m_list)
            {
                if (item.m_monster.unitIndex == monster.unitIndex)
                {
                    item.m_monster.unitParam = monster.unitParam;
                }
            }
		}
	}

	// Use this for initialization
	void Start() {
		m_sm = new SimpleStateMachine();
		m_sm.Goto(S_IDLE);
	}
	
	// Update is called once per frame
	void Update() {
		m_sm.Update();
	}

	private void S_IDLE(bool bFirst) {}
	private void S_START(bool bFirst) {
		if(bFirst) {
			// First start: one item per monster, added whether or not it has a game object, so the
			// list follows the enemy list in order.
			if(m_list == null) {
				m_list = new List<ITEM>();
				foreach(var monster in Battle2Info.enemyData.monsters){
					var item = new ITEM(this);
					item.m_monster = monster;
					item.m_guage = EffectMonsterGuage.Create(GAUGETYPE.ZAKO_MEDIUM);
					item.m_guage.SetGuageSpeed(0.5f);
					// Items start hidden; SHOWALL and SHOW_TEXT turn them on.
					item.m_bShow = false;
					item.m_bTextShow = false;
					item.m_elapsed = 0.0f;
					if(monster.gobj != null) {
						item.m_target = monster.gobj;
						// Setup gets 100 here on the first start, while later starts pass the
						// current HP percent.
						item.m_guage.Setup(item.m_monster.name, item.m_monster.level, item.m_monster.unitParam, 100);
						item.m_bCenter = Battle2Util.IsMonsterCenterInRow(monster);
						// With m_bShow just cleared, this call only switches the gauge off and
						// returns.
						item.Update();
					}
					m_list.Add(item);
				}
			}
			else {
				// Later starts reuse the items: flags are reset, dead monsters are skipped, and
				// living ones with an object are set up again from their current HP.
				foreach(var item in m_list){
					item.m_bShow = false;
					item.m_bTextShow = false;
					item.m_elapsed = 0.0f;

					if(item.m_monster != null) {
						if(item.m_monster.monsterAlive == ALIVEDEAD.DEAD) {
							continue;
						}

						if(item.m_monster.gobj != null) {
							item.m_target = item.m_monster.gobj;
							item.m_guage.Setup(item.m_monster.name, item.m_monster.level, item.m_monster.unitParam, item.m_monster.unitParam.hp_percent);
							item.m_guage.SetGuageSpeed(0.5f);
							item.m_bCenter = Battle2Util.IsMonsterCenterInRow(item.m_monster);
							item.Update();
						}
					}
				}
			}
			m_sm.Goto(S_WORK);
		}
	}

	private void S_WORK(bool bFirst) {
		if(bFirst) {
		}

		// Every item updates each frame; items without a target return at once.
		m_list.ForEach( (i)=>{
			i.Update();
		});
	}

	
	// public
	public void STARTGAGE() {
		m_sm.Goto(S_START);
	}

	public void HIDEALL() {
		if(m_list != null) {
			m_list.ForEach( (i)=>{
				if(i != null) {
					i.m_bShow = false;
				}
				i.m_bTextShow = false;
			});
		}
	}

	public void SHOWALL() {
		if(m_list != null) {
			m_list.ForEach( (i)=>{
				if(i != null) {
					// Only living monsters are shown again.
					i.m_bShow = (i.m_monster.monsterAlive == ALIVEDEAD.ALIVE);
				}
			});
		}
	}

	public void HIDE_ALL_TEXT() {
		if(m_list != null) {
			m_list.ForEach( (i)=>{
				if(i != null) {
					i.m_bTextShow = false;
				}
			});
		}
	}

	public void HIDE_GAGE(int _unit_index) {
		if(m_list != null) {
			m_list.ForEach( (i)=>{
				// Matches by unitIndex; if several items share an index, all of them are affected.
				if(i != null && i.m_monster.unitIndex == _unit_index) {
					i.m_bShow = false;
					i.m_bTextShow = false;
				}
			});
		}
	}

	public void SHOW_TEXT(int _unit_index) {
		if(m_list != null) {
			m_list.ForEach( (i)=>{
				if(i != null && i.m_monster.unitIndex == _unit_index) {
					i.m_bTextShow = (i.m_monster.monsterAlive == ALIVEDEAD.ALIVE);
				}
			});
		}
	}

	public void SHOW_TURN_EFFECT(int _unit_index) {
		if(m_list != null) {
			m_list.ForEach( (i)=>{
				if(i != null && i.m_monster.unitIndex == _unit_index && i.m_monster.monsterAlive == ALIVEDEAD.ALIVE) {
					i.m_guage.PlayTurnAnimation();
				}
			} );
		}
	}

	public void HIDE_TURN_EFFECT(int _unit_index) {
		if(m_list != null) {
			m_list.ForEach( (i)=>{
				if(i != null && i.m_monster.unitIndex == _unit_index && i.m_monster.monsterAlive == ALIVEDEAD.ALIVE) {
					i.m_guage.StopTurnAnimation();
				}
			} );
		}
	}

	public void UPDATE(int _unit_index) {
		if(m_list != null) {
			m_list.ForEach( (i)=>{
				if(i != null && i.m_monster.unitIndex == _unit_index && i.m_monster.monsterAlive == ALIVEDEAD.ALIVE) {
					i.m_guage.SetHPGauge();
				}
			} );
		}
	}

	/// <summary>
	/// Height of a gauge above its monster. With the debug GUI's gauge test on, the debug values
	/// replace the computed height, with m_gage_y_diff added for center monsters.
	/// </summary>
	public float get_len(MONSTERDATA md, bool bCenter) {
		float ret = __get_len(md, bCenter);

		if(!Battle2DbgGUI.V.m_gageTest) {
			return ret;
		}

		ret = Battle2DbgGUI.V.m_gage_y;
		if(bCenter) {
			ret += Battle2DbgGUI.V.m_gage_y_diff;
		}
		return ret;
	}

	private float __get_len(MONSTERDATA md, bool bCenter) {
		// Per-monster gage info takes precedence over the scenario defaults; y 1.5 and y_diff 0.3
		// give 1.8 for a center monster and 1.5 otherwise.
		var x = Battle2Util.GetZakoGageInfo(md);
		if(x == null) {
			return bCenter ? m_upLen2 : m_upLen;
		}
		float y = x.y;
		if(bCenter) {
			return y + x.y_diff;
		}
		return y;
	}

	/// <summary>
	/// Returns an enemy unit's gauge, matched by reference to its monster data. It gives null
	/// before the list exists, for player units, for units without monster data and when nothing
	/// matches.
	/// </summary>
	public EffectMonsterGuage Find(Battle2AI.BattleUnit ud) {
		if(m_list == null) {
			return null;
		}
		if(ud.bPlayerOrEnemy == true || ud.m_monsterData == null) {
			return null;
		}
		var it = m_list.Find( (i)=>{return (i.m_monster == ud.m_monsterData); } );
		if(it == null) {
			return null;
		}
		return it.m_guage;
	}
}
