/*
 * Waits until battle data is ready and then reports readiness through m_bReady. Start creates the
 * state machine, the asset bundle manager and the item table, then enters S_START, which Update
 * ticks every frame. S_START moves to S_DONE once Battle2DB and the player data both report ready,
 * and S_DONE raises m_bReady. GetInstance clones a loaded object found by name, and OnDestroy has
 * the bundle manager destroy its objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class Battle2ABLoadGadgets : MonoBehaviour
{
	/*==========================================================================*/
	/* PRIVATE                                                                  */
	/*==========================================================================*/
    private SimpleStateMachineWaitCnt m_sm;
    private AssetBundleManager2       m_ab;

	/*==========================================================================*/
	/* INTERNAL                                                                 */
	/*==========================================================================*/
    public class ITEM
    {
        /// <summary>
        /// Pairs a requested asset name with its loaded object; the table key is the bundle
        /// manager's request id.
        /// </summary>
        public string name;
        public Object obj;
        public ITEM() { }
        public ITEM(string n)
        {
            this.name = n;
        }
    }

    /// <summary>
    /// Keyed by request id, while GetInstance searches it by name.
    /// </summary>
    private Dictionary<int, ITEM> m_dic;


	/*==========================================================================*/
	/* PROPERTY                                                                 */
	/*==========================================================================*/
	public bool        m_bReady { get; private set; }


	/*==========================================================================*/
	/* Unity Event                                                              */
	/*==========================================================================*/
	private void Start()
	{
        this.m_bReady = false;
        this.m_sm     = new SimpleStateMachineWaitCnt();
        this.m_ab     = new AssetBundleManager2();
        this.m_dic    = new Dictionary<int, ITEM>();

        // まずバトルダンジョンDBが準備出来るのを待つ
        this.m_sm.Goto(S_START);
	}

    private void Update()
    {
        this.m_sm.Update();
    }
    
    private void OnDestroy()
    {
        this.m_ab.DestroyAllObjects();
    }
    
    /*==========================================================================*/
    /* PRIVATE: State                                                           */
    /*==========================================================================*/    
    private void S_START(bool bFirst)
    {
        // Polled every frame. The player data check only runs once the DB is ready, and the null
        // test guards the bReady read.
        bool b1 = (Battle2DB.isReady);
        if (b1){
            bool b2 = (Battle2Info.plyrData    != null) && (Battle2Info.plyrData.bReady);
            if (b2){
                this.m_sm.Goto(S_DONE);
            }
        }
    }
    
    private void S_LOAD_AVATAR_WEPOS_ALL(bool bFirst)
    {
        if (bFirst)
        {
            string[] wep_pos_all = Battle2DB.Get_mst_character_weapon_all_models();
            foreach (string wep_pos in wep_pos_all)
            {
                if (string.IsNullOrEmpty( wep_pos )){
                    continue;
                }

                int id = this.m_ab.Request(SysDef.ModelType.HUMAN_WEAPON, wep_pos, false, false );
                if (!this.m_dic.ContainsKey(id))
                {
                    this.m_dic.Add(id, new ITEM(wep_pos));
                }
            }
        }
        // ロード中の処理
        else if ( !this.m_ab.IsLoading() )
        {
            foreach (KeyValuePair<int, ITEM> item in this.m_dic)
            {
                if (item.Value.obj == null)
                {
                    item.Value.obj = this.m_ab.GetObject(item.Key);
                }
            }
            this.m_sm.Goto(S_DONE);
        }
    }
    
    private void S_DONE(bool bFirst)
    {
        if ( bFirst )
        {
            // Runs only on entering the state, so m_bReady turns true once and stays true.
            this.m_bReady = true;
        }
    }

	/*==========================================================================*/
	/* PUBLIC                                                                   */
	/*==========================================================================*/
    public GameObject GetInstance(string name)
    {
        // Returns null until S_DONE has run.
        if ( !this.m_bReady ){
            return null;
        }

        // The result is nullable: a missing name, a null item or an item whose object has not
        // loaded all lead to null.
        KeyValuePair<int, ITEM>? data = DictionaryUtil.Find(this.m_dic, (k,v) => v.name == name);
        if ( !data.HasValue || data.Value.Value == null || data.Value.Value.obj == null ){
            return null;
        }
        // Each call returns a new clone of the stored object.
        return (GameObject)Instantiate( data.Value.Value.obj );
    }
}
