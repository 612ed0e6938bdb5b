/*
 * Keeps the map scene's tank and character models and an exclamation marker. Init makes the first
 * caller the static V, builds the marker once from a Resources prefab and empties both model
 * lists. AddTank removes a tank's battle control and extra children and turns off its collider,
 * while AddChara records characters by ID. ReturnModel destroys the marker, resets every recorded
 * tank and character transform, turns tank colliders back on, and returns each nonzero character
 * and tank ID in MLLocalCharaData through the assembler APIs.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapModelManager : MonoBehaviour
{
	public static MapModelManager V;
	private SimpleStateMachineWaitCnt m_sm;
	public UnityEngine.GameObject m_goExclamationMark{ get; private set; }
	public CtrlExclamationMark m_csCtrlExclamationMark{ get; private set;}

	List<GameObject> m_tankList = new List<GameObject>();
	Dictionary<long,GameObject> m_CharaList = new Dictionary<long, GameObject>();

	/// <summary>
	/// When no marker controller exists this falls back to 0.4 seconds, the same value the
	/// controller is initialised with.
	/// </summary>
	public float m_fWaitTime{ get {
			//再生中は無限ループに出来るだけ有限に
			if(m_csCtrlExclamationMark == null){
				return 0.4f;
			}
			return m_csCtrlExclamationMark.Timer;
		}}


	void _createfExclamationMark()
	{
		//すでに存在してたら無視する
		if(m_goExclamationMark != null) return;

		GameObject preb = Resources.Load("PrefExclamationMark") as GameObject ;
		GameObject obj = GameObject.Instantiate(preb,Vector3.zero,Quaternion.identity) as GameObject;

		// The marker sits 10 units up, is tilted 35 degrees on X and is scaled 40 by 40 in X and
		// Y. The traversal then puts the object and every descendant on the CLOUD layer.
		obj.transform.localPosition = new Vector3(0.0f,10.0f,0.0f);
		obj.transform.localEulerAngles = new Vector3(35.0f,0.0f,0.0f);
		obj.transform.localScale = new Vector3(40.0f,40.0f,1.0f);
		HierarchyUtility.TraverseGameObject(obj.transform,(t)=>{
        	t.gameObject.layer = LayerMask.NameToLayer("CLOUD");
        });
		obj.SetActive(true);
		SetExclamationMark(obj);
	}
	public void SetExclamationMark(GameObject _goExclamationMark)
	{
		m_goExclamationMark = _goExclamationMark;

		// The controller is optional. Without it the marker is still stored,
		// DispBattleExclamationMark does nothing and m_fWaitTime returns 0.4.
		m_csCtrlExclamationMark = m_goExclamationMark.GetComponent<CtrlExclamationMark>();

		if(m_csCtrlExclamationMark != null){
			m_csCtrlExclamationMark.Init(0.4F);
		}


	}

	public void ShowExclamationMark(Vector3 pos)
	{
		if(m_goExclamationMark == null) return;

		m_goExclamationMark.transform.position = pos;
		DispBattleExclamationMark(true);
	}

	public void DispBattleExclamationMark(bool _bDisp)
	{
		if(m_csCtrlExclamationMark == null ) return;
		if(m_csCtrlExclamationMark.goBattleExclamationMark == null ) return;

		m_csCtrlExclamationMark.goBattleExclamationMark.SetActive(_bDisp);
	}

	public void AddTank(GameObject goTank)
	{
		InitTank(ref goTank);

		BoxCollider col = goTank.GetComponent<BoxCollider>();
        if(col != null) col.enabled = false;
    
		m_tankList.Add(goTank);
	}
	
	/// <summary>
	/// Removes Battle2ControlTank and sends each direct child through Release. A child whose name
	/// contains Tank_all, Tank_turret or Tank_chassis has its local transform reset to identity and
	/// is kept. Any other child has its subtree handled the same way and is then destroyed.
	/// </summary>
	public void InitTank(ref GameObject tankObj)
	{
		Battle2ControlTank ctrl = tankObj.GetComponent<Battle2ControlTank>();
		if(ctrl != null) GameObject.Destroy(ctrl);
		
		foreach(Transform child in tankObj.transform)
		{
			Release(child.gameObject);
		}
	}

	void Release(GameObject go)
	{
		if(go != null)
		{
			if(go.name.Contains("Tank_all"))
			{
				ResetModel(go);
			}
			else if(go.name.Contains("Tank_turret"))
			{
				ResetModel(go);
			}
			else if(go.name.Contains("Tank_chassis"))
			{
				ResetModel(go);
			}
			else
			{
				foreach(Transform child in go.transform)
				{
					Release(child.gameObject);
				}
				GameObject.Destroy(go);
				go = null;
			}
		}
	}
	
	public void AddChara(long user_charactor_id,GameObject goChara)
	{
		// A duplicate ID is ignored, so the first object registered for an ID stays.
		if(m_CharaList.ContainsKey(user_charactor_id)) return;
		m_CharaList.Add(user_charactor_id,goChara);
	}
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	//--------------------------------------------
	// 初期化
	public void Init()
	{
		// Only the first instance to call Init becomes V; later calls from other instances leave V
		// unchanged.
		if(V == null)
		{
			V = this;
		}

		if(m_sm == null)
		{
			m_sm = new SimpleStateMachineWaitCnt();
		}

		// マーカー生成
		_createfExclamationMark();

		Clear();
	}

	public void Clear()
	{
		m_tankList.Clear();
		m_CharaList.Clear();
	}

	public void ReturnModel()
	{
		if(m_goExclamationMark != null)
		{
			GameObject.Destroy(m_goExclamationMark);
			m_goExclamationMark = null;
		}

		ResetMainTeamTank();

		foreach(var iter in MLLocalCharaData.m_data)
		{
			if(iter.user_character_id != 0) AvatarAssemblerAPI.ReturnModel(iter.user_character_id.ToString());
			if(iter.user_tank_id != 0) TankAssemblerAPI.ReturnModel(iter.user_tank_id.ToString());
		}
	}

	void ResetMainTeamTank()
	{
		foreach(GameObject tankObj in m_tankList)
		{
			foreach(Transform child in tankObj.transform)
			{
				ResetModel(child.gameObject);
			}
			
			ResetModel(tankObj);

			BoxCollider col = tankObj.GetComponent<BoxCollider>();
            if(col != null) col.enabled = true;
		}

		foreach(GameObject go in m_CharaList.Values) 
		{
			ResetModel(go);
		}
	}

	void ResetModel(GameObject go)
	{
		go.transform.localPosition = Vector3.zero;
		go.transform.localEulerAngles = Vector3.zero;
		go.transform.localScale = Vector3.one;
	}
}
