/*
 * Loads a dungeon stage asset through Battle2ABLoadStage, instantiates it and swaps shaders on its
 * parts by object name. Nothing happens until Create is called. S_STARTLOAD issues the load and
 * polls IsDone, and S_SETUPSTAGE instantiates the object under the given parent, applies shaders,
 * clears m_busy and sets m_bReady before returning to S_IDLE. GetObj returns null until that setup
 * has run.
 */
using UnityEngine;

public class Battle2LoadInstantStage : MonoBehaviour {
	public Shader m_viewSkyShader;
	public Shader m_viewFarBgShader;
	public Shader m_cloudShader;
	public Shader m_floorShader;
	public Shader m_wallShader;
	public Shader m_treeShader;

	private DungeonRoomConfig __rc;
	/// <summary>
	/// Loads the DungeonRoomConfig prefab from Resources on first use and keeps its component.
	/// </summary>
	private DungeonRoomConfig m_rc { get { if ( __rc == null ) __rc = ( Resources.Load ( "DungeonRoomConfig" ) as GameObject ).GetComponent<DungeonRoomConfig>(); return __rc; } }

	private SimpleStateMachineWaitCnt m_sm;
	public bool m_bReady { get; private set; }

	private Battle2ABLoadStage m_abls;
	private SysDef.DungeonType m_type;
	private Transform m_parent;
	private bool m_busy;
	/// <summary>
	/// Handle returned by Load, passed back to GetObject once loading is done.
	/// </summary>
	private int m_ground_id;
	private GameObject m_ground_obj;
	// Use this for initialization
	void Start () {
		m_sm = new SimpleStateMachineWaitCnt ();
		m_busy = false;
		m_bReady = false;
		m_sm.Goto ( S_IDLE , 0 );
	}
	
	// Update is called once per frame
	void Update () {
		m_sm.Update ();
	}

	/// <summary>
	/// m_busy turns true here and false only after the stage object is set up, so IsLoading covers
	/// the whole load and setup.
	/// </summary>
	public void Create( SysDef.DungeonType type , Transform parent = null ){
		this.m_abls = Battle2ABLoadStage.Create ();
		this.m_type = type;
		this.m_parent = parent;
		m_busy = true;
		m_sm.Goto ( S_STARTLOAD , 0 );
	}
	public GameObject GetObj(){
		return m_ground_obj;
	}
	public bool IsLoading(){
		return m_busy;
	}

	private void S_IDLE(bool bFirst){
	}
	/// <summary>
	/// Load is issued only on entry; later updates just poll IsDone before moving to setup.
	/// </summary>
	private void S_STARTLOAD(bool bFirst){
		if (bFirst) {
			m_ground_id = this.m_abls.Load(this.m_type);
		} else {
			if(this.m_abls.IsDone()){
				m_sm.Goto(S_SETUPSTAGE,0);
			}
		}
	}
	private void S_SETUPSTAGE(bool bFirst){
		if (bFirst) {
			m_ground_obj = (GameObject)GameObject.Instantiate ( m_abls.GetObject(m_ground_id) );
			m_ground_obj.transform.parent = m_parent;
			// Passing m_type makes the colour overwrite in SetShadersOnStage use the loaded type
			// instead of DungeonInfo.m_dungeonType.
			this.SetShadersOnStage(m_ground_obj, m_type);
			m_busy = false;
			m_bReady = true;
			m_sm.Goto(S_IDLE , 0 );
		}
	}
	void OnDestroy(){
		m_abls.DestroyAllObjects ();
	}

	// ダンジョンの各オブジェクトにシェーダーをセットする
	public void SetShadersOnStage(GameObject o,SysDef.DungeonType? forceType = null ) {
		foreach( GameObject sky in HierarchyUtility.CollectGameObjectContains ( o.transform , "Sky_") ){
			HierarchyUtility.TraverseSetShader ( sky.transform , m_viewSkyShader );
		}
		foreach( GameObject sky in HierarchyUtility.CollectGameObjectContains ( o.transform , "Far_BG") ){
			HierarchyUtility.TraverseSetShader ( sky.transform , m_viewFarBgShader );
		}
		foreach( GameObject sky in HierarchyUtility.CollectGameObjectContains ( o.transform , "_Cloud_") ){
			HierarchyUtility.TraverseSetShader ( sky.transform , m_cloudShader );
		}
		foreach( GameObject sky in HierarchyUtility.CollectGameObjectContains ( o.transform , "]Floor_") ){
			HierarchyUtility.TraverseSetShader ( sky.transform , m_floorShader );
		}
		foreach( GameObject sky in HierarchyUtility.CollectGameObjectContains ( o.transform , "Far_East") ){
			HierarchyUtility.TraverseSetShader ( sky.transform , m_wallShader );
		}
		foreach( GameObject sky in HierarchyUtility.CollectGameObjectContains ( o.transform , "Far_West") ){
			HierarchyUtility.TraverseSetShader ( sky.transform , m_wallShader );
		}
		foreach( GameObject sky in HierarchyUtility.CollectGameObjectContains ( o.transform , "_Wall_") ){
			HierarchyUtility.TraverseSetShader ( sky.transform , m_wallShader );
		}
		foreach( GameObject sky in HierarchyUtility.CollectGameObjectContains ( o.transform , "_Roof_") ){
			HierarchyUtility.TraverseSetShader ( sky.transform , m_wallShader );
		}
		foreach( GameObject sky in HierarchyUtility.CollectGameObjectContains ( o.transform , "_Rock") ){
			HierarchyUtility.TraverseSetShader ( sky.transform , m_wallShader );
		}
		foreach( GameObject sky in HierarchyUtility.CollectGameObjectContains ( o.transform , "_grs_") ){
			HierarchyUtility.TraverseSetShader ( sky.transform , m_treeShader );
		}
		foreach( GameObject sky in HierarchyUtility.CollectGameObjectContains ( o.transform , "_tree_") ){
			HierarchyUtility.TraverseSetShader ( sky.transform , m_treeShader );
		}
		foreach( GameObject sky in HierarchyUtility.CollectGameObjectContains ( o.transform , "_FR_") ){
			HierarchyUtility.TraverseSetShader ( sky.transform , m_treeShader );
		}
		foreach( GameObject sky in HierarchyUtility.CollectGameObjectContains ( o.transform , "Suna_") ){
			HierarchyUtility.TraverseSetShader ( sky.transform , m_treeShader );
		}
		foreach( GameObject sky in HierarchyUtility.CollectGameObjectContains ( o.transform , "sand_") ){
			HierarchyUtility.TraverseSetShader ( sky.transform , m_treeShader );
		}
		foreach( GameObject sky in HierarchyUtility.CollectGameObjectContains ( o.transform , "GAREKI_") ){
			HierarchyUtility.TraverseSetShader ( sky.transform , m_treeShader );
		}
		// アルファシェーダーにテクスチャを乗算する
		DungoenRC_ITEM rci = null;
		// When forceType is given it selects the room config entry; otherwise
		// DungeonInfo.m_dungeonType does. _Base is written only when that entry exists and its
		// alphaTexColor.overwrite is set, and then on every material TraverseMaterial visits under
		// o.
		if( forceType != null ){
			rci = m_rc.Get(forceType.Value);
		} else {
			rci = m_rc.Get(DungeonInfo.m_dungeonType);
		}
		if ( null != rci && rci.alphaTexColor.overwrite ) {
			Color c = rci.alphaTexColor.color;
			HierarchyUtility.TraverseMaterial ( o.transform , delegate(Material m) {
				m.SetColor ( "_Base" , c );
			} );
		}
	}
}
