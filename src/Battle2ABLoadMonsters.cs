/*
 * Loads the monster models for the current encounter through asset bundles. S_IDLE polls until an
 * encounter id, battle info and enemy data are all available and the id differs from the one last
 * loaded. S_LOAD then requests every monster model plus an error model, and S_DONE sets m_bReady
 * once loading ends. Instantiate clones a loaded model by name, falling back to the error model
 * when the name was never requested or its object did not load.
 */
using UnityEngine;
using System.Collections;

public class Battle2ABLoadMonsters : MonoBehaviour
{
	/*==========================================================================*/
	/* PRIVATE                                                                  */
	/*==========================================================================*/
    private AdvAssetBundleManager m_ab;
    private SimpleStateMachineWaitCnt m_sm;
    /// <summary>
    /// Maps a model name to the request id returned by the bundle manager, stored boxed as an int.
    /// </summary>
    private Hashtable m_hash;
    /// <summary>
    /// Starts null, so the first non-empty encounter id always counts as new.
    /// </summary>
    private string m_save_encount_id;

    private string m_error_monster_id { get { return "mz0000"; } }

	/*==========================================================================*/
	/* PROPERTY                                                                 */
	/*==========================================================================*/
	public bool        m_bReady { get; private set; }


	/*==========================================================================*/
	/* Unity Event                                                              */
	/*==========================================================================*/
	private void Start()
	{
        this.m_ab   = new AdvAssetBundleManager();
        this.m_sm     = new SimpleStateMachineWaitCnt();
        this.m_hash = new Hashtable();
        this.m_bReady = false;

        this.m_sm.Goto(S_IDLE);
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
	/* PUBLIC                                                                   */
	/*==========================================================================*/
    public GameObject Instantiate(string id)
    {
        // Hashtable returns null for a missing key, so an unknown name falls through to the error
        // model, which needs S_LOAD to have stored its id. The inner Instantiate calls pass an
        // Object, so they bind to Unity's static Instantiate rather than to this string overload.
        if (this.m_hash[id] == null || this.m_ab.GetObject((int)this.m_hash[id]) == null)
        {
            return (GameObject)Instantiate(this.m_ab.GetObject((int)this.m_hash[this.m_error_monster_id ]));
        }
        return (GameObject)Instantiate(this.m_ab.GetObject((int)this.m_hash[id]));
    }


    /*==========================================================================*/
    /* PRIVATE: State                                                           */
    /*==========================================================================*/
    private void S_IDLE( bool bFirst ){

        if ( bFirst )
        {
        }

        // モンスターロード
        bool b1 = !string.IsNullOrEmpty(Battle2DB.encount_id);
        bool b2 = Battle2Info.m_readyUseInfo;
        bool b3 = this.m_save_encount_id != Battle2DB.encount_id;
        bool b4 = ( Battle2Info.enemyData != null );
        // All four conditions must hold, and the saved id is updated before loading starts.
        if ( b1 && b2 && b3 && b4 )
        {
            this.m_save_encount_id = Battle2DB.encount_id;
            this.m_sm.Goto(S_LOAD);
        }
    }

    private void S_LOAD( bool bFirst )
    {
        if (bFirst)
        {
            foreach (Battle2.MONSTERDATA monster in Battle2Info.enemyData.monsters)
            {
                string name    = monster.model;
                if ( string.IsNullOrEmpty(name) )
                {
                    continue;
                }
                // The table keeps the id from the last request made for each name, so a model
                // listed twice ends up with one entry.
                this.m_hash[name] = this.m_ab.Request( Battle2PreLoad.mark, Battle2Util.GetModelType(name), name, false );
            }

            // エラー用のモンスターモデルを予め読んどく
            if ( !this.m_hash.ContainsKey(this.m_error_monster_id))
            {
                this.m_hash[this.m_error_monster_id] = this.m_ab.Request( Battle2PreLoad.mark, Battle2Util.GetModelType(m_error_monster_id), m_error_monster_id, false );
            }
        }

        // ロード中の処理
        if ( !this.m_ab.IsLoading() )
        {
            this.m_sm.Goto(S_DONE);
        }
    }
    
    private void S_DONE(bool bFirst)
    {
        if ( bFirst )
        {
            this.m_bReady = true;
        }
    }
}
