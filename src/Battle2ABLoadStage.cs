/*
 * Singleton that loads the battle background for a dungeon type. Create makes or reuses the
 * instance under Global.staticObject. Load requests the bundle named after the room type from
 * DungeonRoomConfig and queues a sequencer step that ends when that request stops loading. IsDone
 * reports when the queue is empty, and GetObject fetches the loaded object by the id Load
 * returned.
 */
using UnityEngine;


public class Battle2ABLoadStage : MonoBehaviour
{
	/*==========================================================================*/
	/* PRIVATE                                                                  */
	/*==========================================================================*/
    public static Battle2ABLoadStage V;
    private AdvAssetBundleManager       m_ab;
    private DungeonRoomConfig __rc;
    private SysDef.DungeonType m_type;
    private int m_id;

    private SimpleSequencer    m_sq;

	/*==========================================================================*/
	/* PROPERTY                                                                 */
	/*==========================================================================*/

    private DungeonRoomConfig m_rc {
        get {
            if ( this.__rc == null )
            {
                // Loaded from Resources on first access and cached after that.
                this.__rc = ((GameObject)Resources.Load("DungeonRoomConfig")).GetComponent<DungeonRoomConfig>();
            }
            return this.__rc;
        }
    }
    /// <summary>
    /// Recomputed on every read from the current m_type, so it follows the latest Load call.
    /// </summary>
    private DungoenRC_ITEM m_ri { get { return this.m_rc.Get(this.m_type); } }


	/*==========================================================================*/
	/* PUBLIC                                                                   */
	/*==========================================================================*/

    public static Battle2ABLoadStage Create()
    {
        // Returns the existing instance instead of creating a second one.
        if (V != null)
        {
            return V;
        }
        GameObject go = new GameObject( "Battle2ABLoadStage" );
        V = go.AddComponent<Battle2ABLoadStage>();
        go.transform.parent = Global.staticObject.transform;

        return V;
    }

	/*==========================================================================*/
	/* Unity Event                                                              */
	/*==========================================================================*/
	private void Start()
	{
        V = this;
        // The ?? keeps objects that Load created if Load was called between AddComponent and
        // Start.
        this.m_sq  = this.m_sq ?? new SimpleSequencer();
        this.m_ab  = this.m_ab ?? new AdvAssetBundleManager();
	}

    private void Update()
    {
        this.m_sq.Update();
    }

    public int Load( SysDef.DungeonType type )
    {
        this.m_sq  = this.m_sq ?? new SimpleSequencer();
        this.m_ab  = this.m_ab ?? new AdvAssetBundleManager();
        this.m_type = type;
        // A roomType of cave requests cave_battleGround_day. The returned id ties the wait step
        // and GetObject to this request.
        int id = this.m_ab.Request(ABUtil.NEW_MARK("BATTLE_STAGE"), SysDef.ModelType.BATTLE_BG, this.m_ri.roomType + "_battleGround_day", false);

        // ロード中に待つ
        this.m_sq.OrderW((t) =>
        {
            // The first tick only starts the step; from the next tick on, the step ends once this
            // id has finished loading.
            if (t == 0) { return; }

            this.m_sq.SetTerminate(!this.m_ab.IsLoading(id));
        });

        return id;
    }

    public bool IsDone()
    {
        return this.m_sq.IsDone();
    }

    public Object GetObject(int id)
    {
        return this.m_ab.GetObject(id);
    }

    public void DestroyAllObjects( )
    {
        this.m_ab.DestroyAllObjects();
    }

}
