/*
 * Runs the map and dungeon steps of tutorial quest 1. On its first tick, each request state queues
 * a chain of steps on m_seq: dialogue, arrows, button restrictions and waits on TQ_MainControl
 * flags. Update ticks the sequencer every frame, but it advances the state machine only when the
 * queue is done, the tutorial manager is idle and the current quest is TQ_1. That means a state's
 * later ticks happen only after its chain has finished. S_WAIT watches for status TP_TQ1_MAP. The
 * map chain is followed by the dungeon chain, whose last queued step sets TP_TQ1_GO_HUNTER_OFFICE,
 * and that status sends the machine back to S_WAIT.
 */
using UnityEngine;

public class TQ1_Control : MonoBehaviour
{
    // UIロゴボタン
    UIButton m_MapIcon = null;

    /// <summary>
    /// Queue of deferred tutorial steps. REQ_TQ1_MAP and REQ_TQ1_DUNGEON fill it, and Init cancels
    /// it.
    /// </summary>
    SimpleSequencer m_seq = null;
    SimpleStateMachine m_sm = null;

    /// <summary>
    /// Id of the arrow last shown by ShowArrow, kept so a later queued step can hide that arrow.
    /// </summary>
    int m_arrowId;
    public int ArrowId
    {
        get { return m_arrowId; }
    }

    //　3Dモデルの位置を記憶
    Vector3 m_ArrowPos = new Vector3();

    // Use this for initialization
    void Start()
    {
        // Both helpers are created here, so Update and Init depend on Start having run.
        m_seq = new SimpleSequencer();
        m_sm = new SimpleStateMachine();
        m_sm.Goto(S_WAIT);
    }

    void Update()
    {
        m_seq.Update();

        // While queued steps are pending the state machine does not tick. A state's non-first
        // branch therefore means its whole chain has run.
        if (m_seq.IsDone())
        {
            if (MLTutorialManager.IsBusy())
            {
                return;
            }

            if (MLTutorialManager.GetTutorialQuest() != TutotialQuest.TQ_1)
            {
                return;
            }

            m_sm.Update();
        }
    }

    //待機
    void S_WAIT(bool bFirst)
    {
        // The quest gate in Update already limits this poll to TQ_1, so only the status needs
        // checking here.
        if (MLTutorialManager.GetTutorialStatus() == MLConstantEnum.Tutorial.TP_TQ1_MAP)
        {
            m_sm.Goto(S_REQ_TQ1_MAP);
        }
    }

    //マップの開始
    void S_REQ_TQ1_MAP(bool bFirst)
    {
        if (bFirst)
        {
            // ResetFlags runs before anything is queued, so it takes effect before the first
            // queued wait polls TQ_MainControl flags.
            TQ_MainControl.ResetFlags();
            REQ_TQ1_MAP();
        }
        else
        {
            // If the status changed while the chain ran, no dungeon steps are queued and the
            // machine returns to waiting.
            if (MLTutorialManager.GetTutorialStatus() != MLConstantEnum.Tutorial.TP_TQ1_MAP)
            {
                m_sm.Goto(S_WAIT);
            }
            else
            {
                //　ダンジョン画面 注射器を置く
                m_sm.Goto(S_REQ_TQ1_DUNGEON);
            }
        }
    }

    // ダンジョンの開始
    void S_REQ_TQ1_DUNGEON(bool bFirst)
    {
        if (bFirst)
        {
            // The dungeon chain is queued only once, on entry, just like the map chain.
            REQ_TQ1_DUNGEON();
        }
        else
        {
            // Dungeon2Dスクリプトが本処理を行うので、画面のタイミング次第で
            // 先に、MLTutorialManager.GetTutorialStatus()が変更されてしまう。
            // そこで、MLTutorialManager.GetTutorialStatus()の結果で下記を判定し、
            // S_WAITに移動させる。
            if (MLTutorialManager.GetTutorialStatus() != MLConstantEnum.Tutorial.TP_TQ1_MAP)
            {
                // ResetFlags is called both when entering the map state and when leaving the
                // dungeon state.
                TQ_MainControl.ResetFlags();
                m_sm.Goto(S_WAIT);
            }
        }
    }

    //　初期化処理
    public void Init()
    {
        // Drops every step still queued and removes all tutorial arrows, but leaves the state
        // machine's current state as it is.
        m_seq.CancelAll();
        MLTutorialGUI.HideArrowAll();
    }


    //　終了処理
    public void Clear()
    {
        // ウィンドウやボタンが操作不能になっている場合、無理矢理あれこれいじり始める。
        MLTutorialManager.ResetActiveBtnList();
        // 矢印を非表示に
        MLTutorialGUI.HideArrowAll();
    }


    /* #2-④
     * ここからチュートリアルクエスト内容の記述がスタートします。
     * 
     * 主なスクリプトの流れは？
     * ① m_seqに管理して欲しい処理をAddSequenceする。(順番通りに処理された)
     * ② マップのタップをすると、MLTutorialManager.GetTutorialStatus()の結果が
     *  MLConstantEnum.Tutorial.TP_TQ1_MAPになり、S_REQ_TQ1_MAP()が実行されます。
     *  ③　・　最後にMLConstantEnum.Tutorial.TP_TQ1_GO_HUNTER_OFFICE で、ハンター協会へ。
     */
    void REQ_TQ1_MAP()
    {
        //　マップの状態を記録  注射器のために
        int Status = (int)MLTutorialManager.GetTutorialStatus();

        // This flag is raised as the first queued step, ahead of the scene-change wait, so it is
        // already set when that wait begins.
        TutorialUtil.OrderSingleAction(m_seq, () =>
        {
            TQ_MainControl.Map_DisableAllInput = true;
        });

        // マップに無事入ったらMap_DoneSceneChanged=true　無事入ってなかったら ↓へ
        TutorialUtil.OrderWaitIsDoneFunc(m_seq, () =>
        {
            // The chain stalls here until this lambda returns true, and every step queued after it
            // waits too. The same holds for each OrderWaitIsDoneFunc below.
            return TQ_MainControl.Map_DoneSceneChanged;
        }, "TQM.Map_DoneSceneChanged");


        // #2-④
        TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01226, true);

        // #2-⑤
        TutorialUtil.OrderReportProgress(m_seq, 10);
        TutorialUtil.OrderDebugLog(m_seq, "Done! #2-④");
        m_seq.OrderWait(1.0f);

        TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01227, true);

        // #2-⑥　「ダンジョン1-1」をタップ
        TutorialUtil.OrderReportProgress(m_seq, 20);
        TutorialUtil.OrderDebugLog(m_seq, "Done! #2-⑤");

        TutorialUtil.OrderSingleAction(m_seq, () =>
        {
            // Both the icon and the marker camera are looked up by GameObject name. If either is
            // missing, the arrow goes to a fixed position and m_ArrowPos keeps its earlier value.
            GameObject g = GameObject.Find("afe584"); //　アイコンの名前
            GameObject camObj = GameObject.Find("Camera_Markes");
            Camera c = (null != camObj) ? camObj.GetComponent<Camera>() : null;

            if (null != g && null != c)
            {
                Vector3 iconPosition = c.WorldToScreenPoint(g.transform.position);
                Vector3 localPosition = MLTutorialGUI.ScreenToNguiLocalPoint(iconPosition);
                // The arrow is offset from the icon's NGUI local point. For example, an icon at
                // (100, 50) puts the arrow at (135, -35).
                m_arrowId = MLTutorialGUI.ShowArrow(Arrow.Up, localPosition.x + 35.0f, localPosition.y - 85.0f);
                m_ArrowPos = localPosition;
            }
            else
            {
                m_arrowId = MLTutorialGUI.ShowArrow(Arrow.Up, 120.0f, -270.0f);
            }
        });

        TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01228, true);

        TutorialUtil.OrderSingleAction(m_seq, () =>
        {
            MLTutorialGUI.HideArrow(m_arrowId);
            // This step reuses the stored icon point with a new offset, so an icon at (100, 50)
            // now gives (100, -30). If the lookup failed and m_ArrowPos was never set, the arrow
            // lands at (0, -80).
            m_arrowId = MLTutorialGUI.ShowArrow(Arrow.Up, m_ArrowPos.x, m_ArrowPos.y - 80.0f);
        });

        // #2-⑦
        TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01229, true);

        // #2-⑧
        TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01230, true);

        // #2-⑨
        TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01231, true);

        // Set before the Map_2_6_Done wait, so the restriction is already in force while that wait
        // polls.
        TutorialUtil.OrderSingleAction(m_seq, () =>
        {
            // ドラムロール中は他のボタン無効化
            TQ_MainControl.Map_2_6_CanTouchUP_Only = true;
        });
        
        TutorialUtil.OrderReportProgress(m_seq, 30);
        TutorialUtil.OrderDebugLog(m_seq, "Done! #2-⑥");

        // #2-⑩
        // ドラムロールが終わるとMap_2_6_Doneがtrueになる
        TutorialUtil.OrderWaitIsDoneFunc(m_seq, () =>
        {
            // The arrow from the previous step stays visible until this flag turns true.
            return TQ_MainControl.Map_2_6_Done;
        }, "TQM.Map_2_6_Done"); 

        TutorialUtil.OrderSingleAction(m_seq, () =>
        {
            MLTutorialGUI.HideArrow(m_arrowId);
        });

        // #2-⑪
        TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01232, true);

        // #2-⑫
        TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01233, true);
        TutorialUtil.OrderDebugLog(m_seq, "Done! #2-⑦");


        // #2-⑬　ダンジョン画面へ移動
        TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01234, true);
        TutorialUtil.OrderSingleAction(m_seq, () =>
        {
            MLTutorialGUI.HideArrow(m_arrowId);

            //　1-1のボタンを押すと2-8へ
            TQ_MainControl.Map_2_8_CanTouchUP_Only = true;

            //　1-1の位置
            DungeonLevelListElement[] QBs = TQ_MainControl.V.m_elements;
            // Without the level list, no arrow or button restriction is applied, but the chain
            // still waits on Map_2_8_Done. The first element is taken as the 1-1 entry.
            if (QBs != null)
            {
                //　矢印
                m_arrowId = MLTutorialGUI.ShowArrow(Arrow.Down, QBs[0].questButton);
                //　1-1ボタン
                MLTutorialManager.SetActiveBtn(QBs[0].questButton, null, BtnClick.Once);
                //　Sr　広い ダンジョンレベルリスト画面を押しても反応無し
                MLTutorialManager.UnSetActiveBtn(QBs[0].backgroundButton);
            }
        });

        // #2-⑭
        TutorialUtil.OrderReportProgress(m_seq, 40);
        TutorialUtil.OrderDebugLog(m_seq, "Done! #2-⑧");
        TutorialUtil.OrderWaitIsDoneFunc(m_seq, () =>
        {
            return TQ_MainControl.Map_2_8_Done;
        }, "TQM.Map_2_8_Done");

        TutorialUtil.OrderSingleAction(m_seq, () =>
        {
            // This runs only after Map_2_8_Done, so the 1-1 arrow stays up until the tap is
            // registered.
            MLTutorialGUI.HideArrow(m_arrowId);
        });

        // #2-⑮　「More」ボタンについて
        TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01235, true);

        // #2-⑯　さらに多くの報酬・・・
        TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01236, true);

        // #2-⑰
        TutorialUtil.OrderWaitIsDoneFunc(m_seq, () =>
        {
            return TQ_MainControl.Map_2_11_Done;
        }, "TQM.Map_2_11_Done");

        TutorialUtil.OrderSingleAction(m_seq, () =>
        {
            UIButton g = TQ_MainControl.V.m_button;
            // This arrow's id is not stored in m_arrowId. The HideArrowAll inside Clear removes it
            // when the dungeon chain is queued.
            MLTutorialGUI.ShowArrow(Arrow.Down, g);
            MLTutorialManager.SetActiveBtn(g, null, BtnClick.Once);
        });

        // #2-⑱　チュートリアル注意書き
        TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01237, true);
        TutorialUtil.OrderDebugLog(m_seq, "Done! #2-⑪");

        TutorialUtil.OrderWaitIsDoneFunc(m_seq, () =>
        {
            return TQ_MainControl.Map_2_12_Done;
        }, "TQM.Map_2_12_Done");

        //--------------------------------------------
        // ダンジョンシーン開始
        //--------------------------------------------
        TutorialUtil.OrderWaitIsDoneFunc(m_seq, () =>
        {
            // Last wait of the map chain. Once it passes the queue is empty, and S_REQ_TQ1_MAP's
            // next tick can move on to the dungeon state.
            return TQ_MainControl.Map_GoingToDungeon;
        }, "TQM.Map_GoingToDungeon");


        //　ハンター画面へ
        TutorialUtil.OrderReportProgress(m_seq, 50);
        TutorialUtil.OrderDebugLog(m_seq, "Done! #ダンジョン移動");
    }

    // ダンジョン
    void REQ_TQ1_DUNGEON()
    {
        //　終了処理
        Clear();

        //　マップの状態を記録　注射器の表示
        int Status = (int)MLTutorialManager.GetTutorialStatus();


        // Clear has already reset the active buttons and arrows left by the map chain before this
        // first dungeon step is queued.
        TutorialUtil.OrderSingleAction(m_seq, () =>
        {
            TQ_MainControl.Dungeon_DisableAllInput = true;
        });

        //　ダンジョンシーンに入ったら、Dungeon_DoneSceneChanged=true　　↓へ
        TutorialUtil.OrderWaitIsDoneFunc(m_seq, () =>
        {
            return TQ_MainControl.Dungeon_DoneSceneChanged;
        }, "TQM.Dungeon_DoneSceneChanged");


        // #2① 　注射器をタップしてドラムロール
        TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01238, true);
        TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01239, true);

        // #2② 　クエスト選択
        TutorialUtil.OrderReportProgress(m_seq, 111);
        // Status was read when the chain was queued, so the log shows the status at queue time,
        // not when this step runs.
        TutorialUtil.OrderDebugLog(m_seq, "Done! #2-①" + Status);

        TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01240, true);　
        TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01241, true);  //　ユーザーが次のアクションへ移行するのをウエイト
        TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01242, true);

        // #2③　指示に従って　クエストリストをタップ
        TutorialUtil.OrderSingleAction(m_seq, () =>
        {
            // This restriction stays in force until the step after the dungeon main UI arrow
            // clears it.
            TQ_MainControl.Dungeon_2_2_CanTouchUP_Only = true; // 選出フレーム1-1のみ押せる
        });

        TutorialUtil.OrderReportProgress(m_seq, 121);
        TutorialUtil.OrderDebugLog(m_seq, "Done! #2-②" + Status);

        TutorialUtil.OrderWaitIsDoneFunc(m_seq, () =>
        {
            // The chain pauses on the quest list until this flag turns true.
            return TQ_MainControl.Dungeon_2_2_Done;
        }, "TQM.Dungeon_2_2_Done");

        TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01243, true);

        // #2④ 　画面を開始する。
        TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01244, true); // 戦闘開始の有無
        TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01245, true); // 自動戦闘は無効
        TutorialUtil.OrderReportProgress(m_seq, 131);
        TutorialUtil.OrderDebugLog(m_seq, "Done! #2-③");

        TutorialUtil.OrderWaitIsDoneFunc(m_seq, () =>
        {
            // Progress reports 131 and 141 bracket this wait, so they are recorded before and
            // after it passes.
            return TQ_MainControl.Dungeon_2_3_Done;
        }, "TQM.Dungeon_2_3_Done");

        TutorialUtil.OrderReportProgress(m_seq, 141);
        TutorialUtil.OrderDebugLog(m_seq, "Done! #2-④");

        // #2⑤　開始画面へ移動
        TutorialUtil.OrderWaitIsDoneFunc(m_seq, () =>
        {
            // The following dialogue waits for this scene-change flag, so it does not play on the
            // previous screen.
            return TQ_MainControl.Dungeon_2_4_SceneChanged;
        }, "TQM.Dungeon_2_4_SceneChanged");

        TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01246, true);// 開始画面へ移動
        TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01247, true);
        TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01248, true);
        TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01249, true);
        TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01250, true);// 開始画面の説明。イリヤ出撃？  

        TutorialUtil.OrderSingleAction(m_seq, () =>
        {
            // The arrow and the active button both come from the swf button wrapper, so this step
            // expects Dungeon2D.instance and its main UI clip to exist by the time it runs.
            m_arrowId = MLTutorialGUI.ShowArrowSwf(Arrow.Up, Dungeon2D.instance.mainUIMovieClip.dogSystem.instance);// 上向き矢印を表示
            ButtonUIWrap m_tutorialBtn = Dungeon2D.instance.mainUIMovieClip.dogSystem; //ホーム画面のボタン
            MLTutorialManager.SetActiveBtnSwf(m_tutorialBtn, null, BtnClick.Continue); ;

            // クエストリストのタップ制限を解除
            TQ_MainControl.Dungeon_2_2_CanTouchUP_Only = false;
        });

        // #2-⑤-未クリア
        TutorialUtil.OrderWaitIsDoneFunc(m_seq, () =>
        {
            // Unlike Dungeon_2_2_CanTouchUP_Only, this flag is never set in this class, so the
            // chain advances only when something else raises it.
            return TQ_MainControl.Dungeon_2_6_CanTouchUP_Only;
        }, "TQM.Dungeon_2_6_CanTouchUP_Only");


        TutorialUtil.OrderSingleAction(m_seq, () =>
        {
            MLTutorialGUI.HideArrow(m_arrowId);
            // Fixed NGUI coordinates, unlike the icon-relative arrows in the map chain.
            m_arrowId = MLTutorialGUI.ShowArrow(Arrow.Down, 150.0f, -10.0f);
        });

        // #2⑥　タップ処理
        TutorialUtil.OrderWaitIsDoneFunc(m_seq, () =>
        {
            return TQ_MainControl.Dungeon_2_6_Done;
        }, "TQM.Dungeon_2_6_Done");

        // Clearing every arrow also covers arrows whose ids were overwritten. The status change
        // queued next, to TP_TQ1_GO_HUNTER_OFFICE, makes the dungeon state's next tick reset flags
        // and return to S_WAIT.
        TutorialUtil.OrderSingleAction(m_seq, () =>
        {
            MLTutorialGUI.HideArrowAll();
        });

        // 状態変更： MLConstantEnum.Tutorial.TP_TQ1_GO_HUNTER_OFFICE へ
        TutorialUtil.OrderSetStatus(m_seq, MLConstantEnum.Tutorial.TP_TQ1_GO_HUNTER_OFFICE);

        // 　終了処理 シーン開始
        TutorialUtil.OrderDebugLog(m_seq, "Done! #ダンジョン移動");
    }
}
