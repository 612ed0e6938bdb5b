/*
 * Builds the scene objects for the battle's monsters once the Battle2ABLoadMonsters on the same
 * GameObject is ready, then raises m_bReady. A state machine runs S_INIT to poll the loader, then
 * S_INSTANT, whose coroutine creates one alive monster per frame, then S_DONE.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Battle2InstantMonsters : MonoBehaviour {

	private Battle2ABLoadMonsters m_ablm;
	private SimpleStateMachineWaitCnt m_sm;
	public Shader m_shader;
	private bool m_busy;

	public bool m_bReady { get; private set; }

	// Use this for initialization
	void Start () {
		m_ablm = GetComponent<Battle2ABLoadMonsters> ();
		m_sm = new SimpleStateMachineWaitCnt ();
		m_bReady = false;
		m_sm.Goto ( S_INIT , 0 );
	}
	
	// Update is called once per frame
	void Update () {
		m_sm.Update ();
	}

	private void S_INIT( bool bFirst ){
		if ( bFirst ) {
			return;
		}
		if ( m_ablm.m_bReady ) {
			m_sm.Goto ( S_INSTANT , 0 );
		}
	}

	/// <summary>
	/// With no alive monsters the coroutine ends inside StartCoroutine, so m_busy is already false
	/// at the check below and S_DONE is entered in the same call.
	/// </summary>
	private void S_INSTANT( bool bFirst ){
		if ( bFirst ) {
			m_busy = true;
			StartCoroutine ( S_INSTANT_CO () );
		}
		if (!m_busy) {
			m_sm.Goto ( S_DONE , 0 );
		}
	}
	private IEnumerator S_INSTANT_CO() {
		foreach ( Battle2.MONSTERDATA md in Battle2Info.enemyData.monsters ) {
			if ( md.monsterAlive != Battle2.ALIVEDEAD.ALIVE ) {
				continue;
			}
			_instanceModel ( md );
			yield return null;
		}
		
		m_busy = false;
	}
	/// <summary>
	/// The model sits at local zero inside a parent named by monstersIndex under the enemy
	/// manager's playing object; md.gobj is that parent, and INIT runs only after the shadow and
	/// shader swap.
	/// </summary>
	private void _instanceModel( Battle2.MONSTERDATA md ){
		var go = m_ablm.Instantiate(md.model);
		var parent = new GameObject ( md.monstersIndex.ToString() );
		parent.transform.parent = Battle2Coordinator.V.m_enemyMan.m_playing.transform;
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		md.gobj = parent;
		
		// コントロールスクリプト
		Battle2ControlMonster script3 = md.gobj.AddComponent<Battle2ControlMonster>();
		script3.m_monstData = md;
		
		// 影
		MonsterModelAPI.GetShadow ( go , md.enemy_id , null );

		HierarchyUtility.TraverseMaterial ( parent.transform , delegate(Material m) {
			m.shader = m_shader;
		});

		script3.INIT ();
	}
	private void S_DONE( bool bFirst ){
		if ( bFirst ) {
			m_bReady = true;
		}
	}
	/// <summary>
	/// Rebuilds a monster's objects and marks it alive with hp 1, creating unitParam first if it is
	/// null.
	/// </summary>
	public void RE_INSTANCE ( Battle2.MONSTERDATA md ) {
		this._instanceModel (md);
		if (md.unitParam == null) {
			md.unitParam = new Battle2AI.UnitAIParam();
		}
		md.unitParam.hp = 1;
		md.monsterAlive = Battle2.ALIVEDEAD.ALIVE;
	}
}
