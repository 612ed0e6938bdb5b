/*
 * Places a circular shadow object under a model and keeps it at height 0.1. Init builds the shadow
 * once and sets its alpha. It takes the size from the enemy master record when m_enemy_id is set,
 * otherwise from the size table or the model bounds. The state machine then waits for a model and
 * pins the shadow's y each frame, while OnEnable and OnDisable show and hide the shadow along with
 * this component.
 */
using UnityEngine;
using System.Collections.Generic;

public class Battle2Shadow : MonoBehaviour {
	public GameObject m_model;
	public float m_add_h = 0f;
	public int m_bodyType = 0;
	public Vector3 m_scale = Vector3.zero;
	public Vector3 m_diff = Vector3.zero;

	/// <summary>
	/// Shadow diameter per m_bodyType; a type not listed here falls back to model bounds in Init.
	/// </summary>
	Dictionary<int, float> size = new Dictionary<int, float> () {
		{1, 9f},
		{2, 9f},
		{3, 9f},
		{4, 10f},
		{5, 12f},
		{100, 10f},
		{101, 10f},
	};




	private Transform m_helper;
	private Material m_shadowMaterial;
	private GameObject m_shadowObj;
	private string m_shadowObjName { get { return "Battle2sd"; } }
	private bool m_doneInit = false;

	private SimpleStateMachineWaitCnt m_sm;
	public string m_enemy_id {
		private get;
		set;
	}

	void Start () {
		m_scale = Vector3.zero;
		m_diff = Vector3.zero;
	}

	void Update () {
		if ( m_sm != null ) {
			m_sm.Update ();
		}
	}
	
	/// <summary>
	/// Later calls only restart the state machine at S_START without rebuilding or resizing, and a
	/// null model on the first call leaves the component uninitialized.
	/// </summary>
	public void Init( GameObject model , Transform helper = null ){
		if (m_doneInit) {
			m_sm.Goto ( S_START , 0 );
			return;
		}
		if ( null == model ) {
			return;
		}
		if (null == helper) {
			helper = model.transform;
		}
		m_helper = helper;
		m_sm = new SimpleStateMachineWaitCnt ();
		m_model = model;
		m_doneInit = true;
		m_shadowObj = (GameObject)GameObject.Instantiate ( Resources.Load ( "0700_Battle/Shadow_circle" ) );
		m_shadowObj.name = m_shadowObjName;

		int place = 1;
		if ( !string.IsNullOrEmpty(m_enemy_id) ) {
			NR_parts_mst_enemy en = Global.param.master.GetMstEnemyData (m_enemy_id, false);
			if( en != null ){
				place = en.place;
				m_scale = MonsterModelAPI.GetShadowSize(en);
			}

			m_shadowObj.transform.position = new Vector3 ( m_model.transform.position.x , 0.1f , m_model.transform.position.z );
			m_shadowObj.transform.parent = helper;
			m_shadowObj.transform.localScale = new Vector3 ( m_scale.x , 0f , m_scale.z );

		} else {
			float size_f = 10f;
			// Example: m_bodyType 5 gives localScale (12, 0, 12). Otherwise, bounds of size (2, 1,
			// 3) give m_scale (2.8, 1.4, 4.2) and localScale (2.8, 0, 4.2). That branch scales
			// before parenting, so Unity keeps that size in world units rather than relative to
			// helper.
			if( size.ContainsKey(m_bodyType) ){
				size_f = size [m_bodyType];
				m_shadowObj.transform.position = new Vector3 ( m_model.transform.position.x , 0.1f , m_model.transform.position.z );
				m_shadowObj.transform.parent = helper;
				m_shadowObj.transform.localScale = new Vector3 ( size_f , 0f , size_f );
			}
			else{
				Bounds b = ModelUtility.GetModelBounds(m_model);
				m_scale = b.size * 1.4f;
				m_shadowObj.transform.position = new Vector3 ( m_model.transform.position.x , 0.1f , m_model.transform.position.z );
				m_shadowObj.transform.localScale = new Vector3 ( m_scale.x , 0f , m_scale.z);
				m_shadowObj.transform.parent = helper;
			}

		}
		// place stays 1 unless an enemy record supplies it, so shadows without an enemy record use
		// alpha 0.65.
		if ( place.Equals (1) ) {
			m_shadowObj.renderer.material.SetFloat ( "_Alpha" , 0.65f );
		}
		else {
			m_shadowObj.renderer.material.SetFloat ( "_Alpha" , 0.55f );
		}
		// Reading renderer.material gives the shadow its own material instance, which OnDestroy
		// and ReturnModel destroy.
		m_shadowMaterial = m_shadowObj.renderer.material;
		m_sm.Goto ( S_START , 0 );

	}
	private void S_START(bool bFirst){
		if ( null != m_model ) {
			m_sm.Goto ( S_PLAY , 0 );
		}
	}
	private void S_PLAY(bool bFirst){
		if ( null != m_shadowObj ) {
			Vector3 p = m_shadowObj.transform.position;
			p = new Vector3 ( p.x , 0.1f , p.z );
			m_shadowObj.transform.position = p;
		}
	}
	void OnEnable(){
		if ( null != m_shadowObj ) {
			m_shadowObj.SetActive(true);
		}
	}
	void OnDisable(){
		if ( null != m_shadowObj ) {
			m_shadowObj.SetActive(false);
		}
	}


	void OnDestroy () {
		if( null != m_shadowMaterial ){
			DestroyImmediate ( m_shadowMaterial );
		}
	}
	public void ReturnModel () {
		DestroyImmediate ( m_shadowObj );
		DestroyImmediate ( m_shadowMaterial );
		DestroyImmediate ( this );
	}

}
