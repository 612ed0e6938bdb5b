/*
 * Runs the dungeon screen as a MonoBehaviour reached through a static instance. A coroutine waits
 * for the UniSwf root layer, builds the main dungeon clip and attaches it, places the radar, and
 * then either reuses the existing map skill manager or adds a new one. Each frame after that, the
 * encounter gauge level is worked out from the walk progress. loadComplete turns true only once
 * the coroutine has built the main clip, and OnDestroy detaches the clip and clears the instance.
 */
using pumpkin.display;
using pumpkin.events;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;

// ダンジョンのメインビュー
/// <summary>
/// ダンジョンMain[…]、ModalManager及びCanvasを管理するManager
/// </summary>
public class Dungeon2D : Main2DBase
{
    public UnityEngine.Camera mcamera;

    public DungeonModalManager modalManager;

    public CtrlRadar ctrlRader;

    public static Dungeon2D instance { get; private set; }
    public static bool loadComplete
    {
        get
        {
            return instance != null && instance.mainUIMovieClip != null;
        }
    }

    public DungeonMainMovieClip mainUIMovieClip { get; protected set; }

    public override MainUIMovieClip baseUIMovieClip
    {
        get { return mainUIMovieClip; }
    }
    public override CommonModalManager baseModalManager
    {
        get { return modalManager; }
    }

    public MapSkillManager mapSkillManager { get; private set; }

    protected override void Awake()
    {
        base.Awake();
        instance = this;
    }

    void Start()
    {
        StartCoroutine(StartCoroutine());
    }

    IEnumerator<UnityEngine.YieldInstruction> StartCoroutine()
    {
        // Waits one frame first and then polls every frame, because the SWF layer may not exist
        // yet when Start runs.
        yield return null;
        while(UniSwf.layer == null || UniSwf.layer.root == null)
        {
            yield return null;
        }
        //FiledMainMovieClipの作成
        MovieClip mc = new MovieClip("Data/Swf/05_dungeon/s_mc_dungeon_main.swf", "s_mc_dungeon_main");
        UniSwf.AdjustmentTextField(mc);

        mainUIMovieClip = new DungeonMainMovieClip();
        mainUIMovieClip.Init(mc);
        UniSwf.layer.root.addChild(mainUIMovieClip.instance);

        if (ctrlRader != null)
        {
            ctrlRader.SetPotition();
        }


        // Only one map skill manager is kept. An existing one is reused rather than a second
        // component being added.
        if (MapSkillManager.V == null)
        {
            mapSkillManager = gameObject.AddComponent<MapSkillManager>();
            mapSkillManager.Init();
        }
        else
        {
            mapSkillManager = MapSkillManager.V;
        }
    }

    void Update()
    {
        // エンカウント風景の更新
        if (mainUIMovieClip != null)
        {
            // Walk progress as a percentage, e.g. 30 steps out of 60 gives 50.
            float rate = (float)DungeonInfo.m_now_walk_num / (float)DungeonInfo.m_multi_decide_encount_walk_num * 100.0f;
            int level = DungeonDB.GetEncountGaugeLevel(MLResumeControl.GetRecordScene(0), rate);
            // Assigns only on change, because the level setter redraws the gauge.
            if(level != mainUIMovieClip.encountGauge.level)
            {
                mainUIMovieClip.encountGauge.level = level;
            }
        }
    }

    void OnDestroy()
    {
        if (mainUIMovieClip != null)
            UniSwf.layer.root.removeChild(mainUIMovieClip.instance);
        // Clearing both references makes loadComplete false again.
        mainUIMovieClip = null;
        instance = null;

    }
}
