/*
 * Holds the battle stage's start-up sequence and lets other code find named placement points.
 * Start loads the placement prefab and starts a small state machine that Update advances each
 * frame. The machine waits until Battle2Info.stageData exists. It then initializes that stage data
 * once, either fresh or from a saved resume, and waits for the child Battle2StageSetup to report
 * ready. Only after that does it raise m_bReady, which outside code can poll.
 */
using UnityEngine;
using System;

public class Battle2StageManager : MonoBehaviour
{
    private SimpleStateMachineWaitCnt m_sm;
    private Battle2StageSetup m_stgstup;
    private GameObject m_placePrefab;
    public bool m_bReady { get; private set; }

    void Start ()
    {
        m_bReady = false;
        m_sm = new SimpleStateMachineWaitCnt();
        m_stgstup = this.GetComponentInChildren<Battle2StageSetup>();
        // This is the loaded asset itself; nothing here instantiates it, so GetPlace searches the
        // prefab's own hierarchy.
        m_placePrefab = (GameObject)Resources.Load("0700_Battle/Battle2Place");
        m_sm.Goto(S_WAIT_BEFORE_SETUP);
    }

    void Update ()
    {
        m_sm.Update();
    }

    /// <summary>
    /// Polls every frame. Stage data is created elsewhere, so Init in S_SETUP can't run until this
    /// reference is non-null.
    /// </summary>
    private void S_WAIT_BEFORE_SETUP(bool bFirst)
    {
        if (Battle2Info.stageData != null) {
            m_sm.Goto(S_SETUP);
        }
    }
    private void S_SETUP(bool bFirst)
    {
        // Stage data is initialized only on the entry call; later calls just poll the setup
        // component.
        if (bFirst) {
            // ルール処理
            if (Battle2Info.m_startMode == Battle2.STARTMODE.NORMAL) {
                // 無通信戦闘（通常）
                MLResumeControl.RECORDSCENE _scene = MLResumeControl.GetRecordScene(-1);
                // The scene recorded before the battle picks the room type: dungeon type in a
                // dungeon, the area's encounter room on the map, otherwise dbg_room.
                if (_scene == MLResumeControl.RECORDSCENE.DUNGEON) {
                    Battle2Info.stageData.Init(DungeonInfo.m_dungeonType);
                }
                else if (_scene == MLResumeControl.RECORDSCENE.MAP) {
                    NR_parts_mst_map_encount _mst_map_encount;
                    // The master table is keyed by the area id as a string, e.g. area 12 is looked
                    // up as "12".
                    if (Global.param.master.mst_map_encount_list.ContainsKey(DungeonInfo.m_areaId.ToString())) {
                        _mst_map_encount = Global.param.master.mst_map_encount_list[DungeonInfo.m_areaId.ToString()];
                    }
                    else {
                        _mst_map_encount = null;
                    }
                    if (_mst_map_encount != null) {
                        // Enum.Parse throws if room_id is not the name of a SysDef.DungeonType
                        // member.
                        Battle2Info.stageData.Init((SysDef.DungeonType)Enum.Parse(typeof(SysDef.DungeonType), _mst_map_encount.room_id));
                    }
                    else {
                        Battle2Info.stageData.Init((SysDef.DungeonType)Enum.Parse(typeof(SysDef.DungeonType), DungeonSetup2.dbg_room));
                    }
                }
                else {
                    Battle2Info.stageData.Init((SysDef.DungeonType)Enum.Parse(typeof(SysDef.DungeonType), DungeonSetup2.dbg_room));
                }
            } else if (Battle2Info.m_startMode == Battle2.STARTMODE.RESUME) {
                // 途中再開
                Battle2Info.stageData.InitAfterLoad();

            } else {
                // Any start mode other than NORMAL or RESUME stops setup with an exception, so the
                // stage never becomes ready.
                throw new Exception();
            }
        }
        // Checked on every call including the entry call, so setup can finish on the same frame as
        // Init if the child is already ready.
        if (m_stgstup.m_bReady) {
            m_sm.Goto(S_READY_BATTLE);
        }
    }
    private void S_READY_BATTLE(bool bFirst)
    {
        if (bFirst) {
            m_bReady = true;
        }
    }

    /// <summary>
    /// Linear scan of the prefab root's direct children only, not grandchildren. Returns the first
    /// child whose name equals s exactly, or null when none matches.
    /// </summary>
    public Transform GetPlace(string s)
    {
        for (int i=0; i<m_placePrefab.transform.childCount; ++i) {
            Transform t = m_placePrefab.transform.GetChild(i);
            if (t.name == s) return t;
        }
        return null;
    }
}
