/*
 * Drives the second tutorial quest by queuing timed steps (input locks, dialogue lines, arrows,
 * active buttons, progress reports) into a sequencer and waiting on TQ_MainControl flags between
 * them. Each frame the sequencer advances first, and the state machine only runs once the queue is
 * empty, the tutorial manager is idle and the current quest is TQ_2. Entering the map state queues
 * the whole map walkthrough. Once that drains with the status still TP_TQ2_MAP, the dungeon state
 * queues the dungeon walkthrough, which ends by setting TP_TQ2_GO_HUNTER_OFFICE so the machine
 * returns to waiting.
 */
using UnityEngine;
using SerialTable = MLTutorialSerifEnum.Serial;

// ■ TQ2_Control
public class TQ2_Control : MonoBehaviour {
	/// <summary>
	/// Queue of tutorial steps; Update only lets the state machine act after everything queued here
	/// has finished.
	/// </summary>
	SimpleSequencer m_seq;
	SimpleStateMachine m_sm;
	/// <summary>
	/// Handle of the most recently shown arrow, overwritten by each stored ShowArrow call and used
	/// by later HideArrow steps.
	/// </summary>
	int m_arrowId;
	
	/*** Unity Messages ********************************************/
	
    /*****************************************************
     * Initialize
     *****************************************************/
	void Start() {
		m_seq = new SimpleSequencer();
		m_sm = new SimpleStateMachine();
		// Start idle until the tutorial status reaches the quest-2 map stage.
		m_sm.Goto(S_WAIT);
	}

    /*****************************************************
     * Per Frame
     *****************************************************/
	void Update() {
		m_seq.Update();
		if (m_seq.IsDone()) {
			if (MLTutorialManager.IsBusy()) { return; } // チュートリアル同期処理中は使用しない
			if (MLTutorialManager.GetTutorialQuest() != TutotialQuest.TQ_2) { return; } // チュートリアルステージ以外は使用しない
			// Reached only between queued walkthroughs, so a state's non-first call always sees
			// the previous queue fully played out.
			m_sm.Update();
		}
	}
	
	/*** State Logic ***********************************************/
	
	// 待機
	void S_WAIT(bool bFirst) {
		// Any other status keeps the machine here, so this state is polled every eligible frame.
		if (MLTutorialManager.GetTutorialStatus() == MLConstantEnum.Tutorial.TP_TQ2_MAP) {
			m_sm.Goto(S_REQ_TQ2_MAP);
		}
	}

	// TQ2:マップ
	void S_REQ_TQ2_MAP(bool bFirst) {
		if (bFirst) {
            // Clears TQ_MainControl flags from any earlier step before the map flow starts setting
            // them again.
            TQ_MainControl.ResetFlags();
			REQ_TQ2_MAP();
		} else {
            // By now the queued map walkthrough has finished; if the status moved elsewhere
            // meanwhile, fall back to waiting instead of starting the dungeon part.
            if (MLTutorialManager.GetTutorialStatus() != MLConstantEnum.Tutorial.TP_TQ2_MAP) {
                m_sm.Goto(S_WAIT);
            } else {
				m_sm.Goto(S_REQ_TQ2_DUNGEON);
            }
		}
	}
	
	// TQ2:ダンジョン
	void S_REQ_TQ2_DUNGEON(bool bFirst) {
		if (bFirst) {
			REQ_TQ2_DUNGEON();
		} else {
			// The dungeon queue ends by setting TP_TQ2_GO_HUNTER_OFFICE, so this branch is the
			// normal exit: flags are reset for the next stage and the machine idles.
			if (MLTutorialManager.GetTutorialStatus() != MLConstantEnum.Tutorial.TP_TQ2_MAP) {
                TQ_MainControl.ResetFlags();
                m_sm.Goto(S_WAIT);
            }
        }
	}
	
	/*** Properties ************************************************/

	public int ArrowId{
		get{ return m_arrowId; }
	}

	/*** Public Methods ********************************************/

    /*****************************************************
     * Init
     *****************************************************/
	public void Init() {
		// Drops any steps still queued and removes all arrows, leaving the state machine's current
		// state untouched.
		m_seq.CancelAll();
		MLTutorialGUI.HideArrowAll();
	}
	
    /*****************************************************
     * Clear
     *****************************************************/
	public void Clear() {
		MLTutorialManager.ResetActiveBtnList();
		MLTutorialGUI.HideArrowAll();
	}
	
	/*** Private Methods *******************************************/

    /*****************************************************
     * TQ2:マップ
     *****************************************************/
	void REQ_TQ2_MAP() {
		// Starts from no active buttons and no arrows, so only the buttons this flow enables are
		// usable.
		Clear();
        int retStage = (int)MLTutorialManager.GetTutorialStatus();

        // ②マップに遷移してください★★
        TutorialUtil.OrderSingleAction(m_seq, () => {
            // Input stays locked through the scene change and the first line of dialogue.
            TQ_MainControl.Map_DisableAllInput = true;
        });
        // シーン変更が終わるまで待機する
        TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Map_DoneSceneChanged, "TQM.Map_DoneSceneChanged");
        // 教えます！青い地点をタップしてください
        TutorialUtil.OrderPlaySerif(m_seq, SerialTable.oprtk_01261, true);
        TutorialUtil.OrderSingleAction(m_seq, () => {
			// Looks up the map node and marker camera by name; if either is missing, the arrow
			// falls back to fixed NGUI coordinates.
			GameObject go = GameObject.Find("afe584"); //node 815 208
			GameObject camGo = GameObject.Find("Camera_Markes");
			Camera cam = (null != camGo) ? camGo.GetComponent<Camera>() : null;
			if(null != go && null != cam){
				Vector3 sp = cam.WorldToScreenPoint(go.transform.position);
				Vector3 down = MLTutorialGUI.ScreenToNguiLocalPoint(sp);
				// Up arrow goes 80 units below the node so it points up at it; a node projecting
				// to local (100, 50) gives an arrow at (100, -30).
				m_arrowId = MLTutorialGUI.ShowArrow(Arrow.Up, down.x, down.y - 80.0f);
            }else{ // ドット座標決め打ち
				m_arrowId = MLTutorialGUI.ShowArrow(Arrow.Up, 120.0f, -270.0f);
			}
        });
        TutorialUtil.OrderSingleAction(m_seq, () => {
            // Allows only the map touch this step expects, set after the arrow is visible.
            TQ_MainControl.Map_2_6_CanTouchUP_Only = true;
        });
        TutorialUtil.OrderReportProgress(m_seq, 10);
        TutorialUtil.OrderDebugLog(m_seq, "Done! #2-④");
        // 選択まで待機する
		TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Map_2_6_Done, "TQM.Map_2_6_Done");
        TutorialUtil.OrderSingleAction(m_seq, () => {
            MLTutorialGUI.HideArrow(m_arrowId);
        });
        //解説を終了するまで待機する
		TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Map_2_9_Done, "TQM.Map_2_9_Done");
        // 教えます！ダンジョンを選んでクエストをスタートしてください
        TutorialUtil.OrderPlaySerif(m_seq, SerialTable.oprtk_01262, true);
        TutorialUtil.OrderSingleAction(m_seq, () => {
            MLTutorialGUI.HideArrow(m_arrowId);
            TQ_MainControl.Map_2_12_CanTouchUP_Only = true;
			// Guarded only against null; the first list entry's quest button gets a down arrow and
			// becomes a single-click active button, while its background button is deactivated.
			DungeonLevelListElement[] element = TQ_MainControl.V.m_elements;
			if( null != element ){
	            m_arrowId = MLTutorialGUI.ShowArrow(Arrow.Down, element[0].questButton);
				MLTutorialManager.SetActiveBtn(element[0].questButton, null, BtnClick.Once);
				MLTutorialManager.UnSetActiveBtn(element[0].backgroundButton);
			}
        });
        TutorialUtil.OrderReportProgress(m_seq, 20);
        TutorialUtil.OrderDebugLog(m_seq, "Done! #2-⑤");
        // 遷移完了を待機
		TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Map_2_11_Done, "TQM.Map_2_11_Done");

        TutorialUtil.OrderSingleAction(m_seq, () => {
            UIButton butt = TQ_MainControl.V.m_button;
			// This arrow's handle is not kept in m_arrowId, so it is removed only by a later
			// HideArrowAll, such as the one inside Clear.
			MLTutorialGUI.ShowArrow(Arrow.Down, butt);
			MLTutorialManager.SetActiveBtn(butt, null, BtnClick.Once);
        });
        TutorialUtil.OrderDebugLog(m_seq, "Done! #2-⑪");
        // 選択まで待機する
		TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Map_2_12_Done, "TQM.Map_2_12_Done");
        // フレーム待ちを
		TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Map_GoingToDungeon, null);
        TutorialUtil.OrderDebugLog(m_seq, "Done! #ダンジョン移動");
	}

    /*****************************************************
     * TQ2:ダンジョン
     *****************************************************/
	void REQ_TQ2_DUNGEON() {
		Clear();
        // Only used to tag the debug log messages below with the current status value.
        int retStage = (int)MLTutorialManager.GetTutorialStatus();
        // 操作説明
        {
            TutorialUtil.OrderSingleAction(m_seq, () => {
                // Locks dungeon input before the scene finishes loading, so nothing is accepted
                // until the explanation opens it up.
                TQ_MainControl.Dungeon_DisableAllInput = true;
            });
            // シーン変更が終わるまで待機する
            TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Dungeon_DoneSceneChanged, "TQM.Dungeon_DoneSceneChanged");
            // ダンジョンの操作説明を行います
            //→ダンジョンのハンドスワイプから開始
            TutorialUtil.OrderPlaySerif(m_seq, SerialTable.oprtk_01263, true);
            TutorialUtil.OrderPlaySerif(m_seq, SerialTable.oprtk_01264, true);
            TutorialUtil.OrderReportProgress(m_seq, 111);
            TutorialUtil.OrderDebugLog(m_seq, "Done! # 2.3.3-①" + retStage);
            // 操作方法をボックス表演出から行う･･･ここから
            TutorialUtil.OrderPlaySerif(m_seq, SerialTable.oprtk_01265, true);
            TutorialUtil.OrderSingleAction(m_seq, () => {
                // Opens touch-up input so the player can perform the swipe the dialogue asks for.
                TQ_MainControl.Dungeon_2_2_CanTouchUP_Only = true; // クリックを許可する。
            });
            TutorialUtil.OrderReportProgress(m_seq, 121);
            TutorialUtil.OrderDebugLog(m_seq, "Done! #2.3.3-②" + retStage);
            // ユーザの正しい入力を待つ
            TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.TQ2_Dungeon_2_3_1_Done, "TQM.TQ2_Dungeon_2_3_1_Done");
			TutorialUtil.OrderSingleAction(m_seq, () => {
                // Allows exactly the single hit the player is now asked to make.
                TQ_MainControl.Dungeon_2_3_2_CanHit_Only = true; // 一回戦闘をする
            });
			TutorialUtil.OrderSingleAction(m_seq, () => {
                // Touch is closed again while the five dialogue lines play, then reopened before
                // waiting for the hit to finish.
                TQ_MainControl.Dungeon_2_2_CanTouchUP_Only = false;
            });
			TutorialUtil.OrderPlaySerif(m_seq, SerialTable.oprtk_01266, true);
			TutorialUtil.OrderPlaySerif(m_seq, SerialTable.oprtk_01267, true);
			TutorialUtil.OrderPlaySerif(m_seq, SerialTable.oprtk_01268, true);
			TutorialUtil.OrderPlaySerif(m_seq, SerialTable.oprtk_01269, true);
			TutorialUtil.OrderPlaySerif(m_seq, SerialTable.oprtk_01270, true);
            TutorialUtil.OrderSingleAction(m_seq, () => {
                TQ_MainControl.Dungeon_2_2_CanTouchUP_Only = true;
            });
            TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.TQ2_Dungeon_2_3_2_Done, "TQM.TQ2_Dungeon_2_3_2_Done");
			TutorialUtil.OrderPlaySerif(m_seq, SerialTable.oprtk_01271, true);
			TutorialUtil.OrderPlaySerif(m_seq, SerialTable.oprtk_01272, true);
            //「操作方法をボックス表演出から行う･･･ここまで
            TutorialUtil.OrderReportProgress(m_seq, 131);
            TutorialUtil.OrderDebugLog(m_seq, "Done! #2.3.3-③" + retStage);
        }
        // おかしい
        {
            TutorialUtil.OrderPlaySerif(m_seq, SerialTable.oprtk_01273, true);
            TutorialUtil.OrderSingleAction(m_seq, () => {
                TQ_MainControl.Dungeon_2_3_3_CanHit_Only = true; // 一回おかしいをする
            });
            TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.TQ2_Dungeon_2_3_3_Done, "TQM.TQ2_Dungeon_2_3_3_Done");
			TutorialUtil.OrderPlaySerif(m_seq, SerialTable.oprtk_01274, true);
            // 上下ブレを示す矢印を追加
            TutorialUtil.OrderSingleAction(m_seq, () => {
                // Up arrow at fixed NGUI local (0, -180), shown until the 2_3_4 step completes.
                m_arrowId = MLTutorialGUI.ShowArrow(Arrow.Up, 0.0f, -180.0f);
            });
            TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.TQ2_Dungeon_2_3_4_Done, "TQM.TQ2_Dungeon_2_3_4_Done");
            TutorialUtil.OrderSingleAction(m_seq, () => {
                MLTutorialGUI.HideArrow(m_arrowId);
            });
			TutorialUtil.OrderPlaySerif(m_seq, SerialTable.oprtk_01275, true);
			TutorialUtil.OrderPlaySerif(m_seq, SerialTable.oprtk_01276, true);
            TutorialUtil.OrderReportProgress(m_seq, 141);
            TutorialUtil.OrderDebugLog(m_seq, "Done! #2.3.3-④" + retStage);
        }
        {
			TutorialUtil.OrderPlaySerif(m_seq, SerialTable.oprtk_01277, true);
            TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.TQ2_Dungeon_2_3_6_Done, "TQM.TQ2_Dungeon_2_3_6_Done");
            // 矢印追加
            TutorialUtil.OrderSingleAction(m_seq, () => {
                m_arrowId = MLTutorialGUI.ShowArrow(Arrow.Up, 0.0f, -180.0f);
            });
            TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.TQ2_Dungeon_2_3_7_Done, "TQM.TQ2_Dungeon_2_3_7_Done");
            TutorialUtil.OrderSingleAction(m_seq, () => {
                MLTutorialGUI.HideArrow(m_arrowId);
            });
			TutorialUtil.OrderPlaySerif(m_seq, SerialTable.oprtk_01278, true);
			TutorialUtil.OrderPlaySerif(m_seq, SerialTable.oprtk_01279, true);
            TutorialUtil.OrderReportProgress(m_seq, 151);
            TutorialUtil.OrderDebugLog(m_seq, "Done! #2.3.4-②" + retStage);
            TutorialUtil.OrderSingleAction(m_seq, () => {
                // The arrow targets the Flash-style UI button, and the same button is registered
                // with Continue instead of Once.
                m_arrowId = MLTutorialGUI.ShowArrowSwf(Arrow.Up, Dungeon2D.instance.mainUIMovieClip.dogSystem.instance);
                ButtonUIWrap wrap = Dungeon2D.instance.mainUIMovieClip.dogSystem;
				MLTutorialManager.SetActiveBtnSwf(wrap, null, BtnClick.Continue);
                // Swiping is disabled here so that only the highlighted button can move the
                // tutorial forward.
                TQ_MainControl.Dungeon_2_2_CanTouchUP_Only = false; //ハンドスワイプを禁止　必要あり。
            });
            // Waits for this flag itself to become true rather than a Done flag; the arrow then
            // moves to a fixed spot.
            TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Dungeon_2_6_CanTouchUP_Only, "TQM.Dungeon_2_6_CanTouchUP_Only");
            TutorialUtil.OrderSingleAction(m_seq, () => {
                MLTutorialGUI.HideArrow(m_arrowId);
                m_arrowId = MLTutorialGUI.ShowArrow(Arrow.Down, 150, -10);
            });
            TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Dungeon_2_6_Done, "TQM.Dungeon_2_6_Done");
            TutorialUtil.OrderSingleAction(m_seq, () => {
                // Removes every arrow, including any whose handle was overwritten earlier.
                MLTutorialGUI.HideArrowAll();
            });
        }
        // ハンターオフィスへ移動へ
        {
            // This status change is what makes S_REQ_TQ2_DUNGEON leave for S_WAIT once the queue
            // drains.
            TutorialUtil.OrderSetStatus(m_seq, MLConstantEnum.Tutorial.TP_TQ2_GO_HUNTER_OFFICE);
            TutorialUtil.OrderDebugLog(m_seq, "Done! #ダンジョン移動");
        }
	}
}
