/*
 * Holds one shared component that requests a fixed set of monster asset bundles in advance and
 * releases the manager's objects when destroyed.
 */
using UnityEngine;

public class TQ3_ABPreCache : MonoBehaviour {
	/// <summary>
	/// Shared instance; Create sets it once and later calls return immediately.
	/// </summary>
	public static TQ3_ABPreCache V;
	AssetBundleManager2 m_abm;

    /**
     * Create
     */
	public static void Create( GameObject parent ){
		// Only the first call creates the object, parented under the given GameObject.
		if( null != V ){ return; }
        GameObject go = new GameObject("TQ3_ABPreCache");
        go.transform.parent = parent.transform;
		V = go.AddComponent<TQ3_ABPreCache>();
	}
	
	/*** Unity Messages ***/
	
	void Start () {
	}
	
	void OnEnable () {

	}

	void OnDestroy () {
        // Releases every object held by the bundle manager.
        m_abm.DestroyAllObjects();
	}
	
	void Update () {
		
	}
	
    /**
     * Asset Bundleを事前に作成していく
     */
	public void Cache_Battle_Monsters(){
		// Three field-monster bundles are requested, with both options turned off.
		m_abm.Request( SysDef.ModelType.MONSTER_PS2_ZAKO, "mz0000", false, false); 
		m_abm.Request( SysDef.ModelType.MONSTER_PS2_ZAKO, "mz0005", false, false);
		m_abm.Request( SysDef.ModelType.MONSTER_PS2_ZAKO, "mz0002", false, false);
	}
}
