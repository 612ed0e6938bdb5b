/*
 * Drives the third tutorial quest by turning tutorial status into queued scripts. A
 * SimpleStateMachine picks a phase, and each phase fills a SimpleSequencer with steps: actions,
 * waits on static TQ_MainControl flags, dialogue lines, progress reports and timed pauses. Update
 * advances the sequencer every frame. It steps the state machine only when the queue is empty, no
 * tutorial is busy and the active quest is TQ_3, so a phase queues its script on its first call
 * and checks status again only after that script drains. Arrow ids and button activation are
 * shared with MLTutorialGUI and MLTutorialManager.
 */
using UnityEngine;

public class TQ3_Control : MonoBehaviour
{
	public static int TEST_BATTLE = 0;	/* 任意の戦闘確認用 */

	private SimpleSequencer  m_seq;
	private SimpleStateMachine m_sm;

	/// <summary>
	/// Holds the id of the arrow most recently shown by a queued step. It is assigned inside
	/// closures, so it changes only when the sequencer runs those steps, not when they are queued.
	/// </summary>
	private int m_arrowId;
	public int ArrowId { get { return m_arrowId; } }

	void Start()
	{
		m_seq = new SimpleSequencer();
		m_sm = new SimpleStateMachine();
		m_sm.Goto(S_WAIT);
	}
	/// <summary>
	/// The sequencer runs every frame, but the state machine runs only while the sequencer is idle.
	/// Because of that order, a state that queues steps on its first call does not run again until
	/// every queued step has finished.
	/// </summary>
	void Update()
	{
		m_seq.Update();

		if(m_seq.IsDone()) {
			if(MLTutorialManager.IsBusy()) return;
			if(MLTutorialManager.GetTutorialQuest() != TutotialQuest.TQ_3) return;
			m_sm.Update();
		}
	}

	/// <summary>
	/// The idle state. It polls the tutorial status each eligible frame and moves to the map phase
	/// once the status reads TP_TQ3_GO_MAP.
	/// </summary>
	private void S_WAIT(bool bFirst)
	{
		if(MLTutorialManager.GetTutorialStatus() == MLConstantEnum.Tutorial.TP_TQ3_GO_MAP) {
			m_sm.Goto(S_REQ_TQ3_MAP);
		}
	}


	/// <summary>
	/// On the first call, flags are reset before the map script is queued, and the method returns.
	/// The next call comes only after the script drains. A status other than TP_TQ3_GO_MAP at that
	/// point counts as an interrupted tutorial.
	/// </summary>
	private void S_REQ_TQ3_MAP(bool bFirst)
	{
		if(bFirst) {
			TQ_MainControl.ResetFlags();
			REQ_TQ3_MAP();
			return;
		}

		var status = MLTutorialManager.GetTutorialStatus();
		if(status != MLConstantEnum.Tutorial.TP_TQ3_GO_MAP) {
			m_sm.Goto(S_WAIT);	// チュートリアル強制中断
			return;
		}
		else {
			m_sm.Goto(S_REQ_TQ3_GO_DUNGEON);
		}
	}
	/// <summary>
	/// This state does not return after its first-call work. REQ_TQ3_GO_DUNGEON queues nothing, so
	/// the status check and the move to the dungeon phase happen in the same call.
	/// </summary>
	private void S_REQ_TQ3_GO_DUNGEON(bool bFirst)
	{
		if(bFirst) {
			REQ_TQ3_GO_DUNGEON();
		}

		var status = MLTutorialManager.GetTutorialStatus();
		if(status != MLConstantEnum.Tutorial.TP_TQ3_GO_MAP) {
			m_sm.Goto(S_WAIT);	// チュートリアル強制中断
			return;
		}
		else {
			m_sm.Goto(S_REQ_TQ3_DUNGEON);
		}
	}
	private void S_REQ_TQ3_DUNGEON(bool bFirst)
	{
		if(bFirst) {
			REQ_TQ3_DUNGEON();
		}
		// The machine runs this state again in the same update, so the status is checked only once
		// the queued battle script has drained.
		if(!m_seq.IsDone()) {
			return;
		}

		var status = MLTutorialManager.GetTutorialStatus();
		if(status != MLConstantEnum.Tutorial.TP_TQ3_GO_MAP) {
			m_sm.Goto(S_WAIT);	// チュートリアル強制中断
			return;
		}
		else {
			m_sm.Goto(S_REQ_TQ3_DUNGEON2);
		}
	}
	/// <summary>
	/// This state never moves forward by itself. The queued script ends by ordering status
	/// TP_TQ3_GO_HUNTER_OFFICE, and the mismatch branch then resets the flags and returns the
	/// machine to S_WAIT.
	/// </summary>
	private void S_REQ_TQ3_DUNGEON2(bool bFirst)
	{
		if(bFirst) {
			REQ_TQ3_DUNGEON2();
		}

		var status = MLTutorialManager.GetTutorialStatus();
		if(status != MLConstantEnum.Tutorial.TP_TQ3_GO_MAP) {
			TQ_MainControl.ResetFlags();
			m_sm.Goto(S_WAIT);	// チュートリアル強制中断
			return;
		}
	}

	/// <summary>
	/// Drops every queued step and hides all arrows. A half-run script therefore leaves no pending
	/// waits behind.
	/// </summary>
	public void Init()
	{
		m_seq.CancelAll();
		MLTutorialGUI.HideArrowAll();
	}

	/// <summary>
	/// Runs at once, not through the queue. Each REQ_ method calls it before queuing, so arrows and
	/// button locks from an earlier phase are removed first.
	/// </summary>
	public void Clear()
	{
		MLTutorialManager.ResetActiveBtnList();
		MLTutorialGUI.HideArrowAll();
	}


	/// <summary>
	/// Builds the map-screen script. Every Order call only appends a step, and the steps run later,
	/// one after another, as TutorialUtil and the sequencer advance them.
	/// </summary>
	private void REQ_TQ3_MAP()
	{
		Clear();

		TutorialUtil.OrderSingleAction(m_seq, () => {
			TQ_MainControl.Map_DisableAllInput = true;
		});

		// シーン変更まで待つ
		TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Map_DoneSceneChanged, null);

		TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01287, true);	// ②

		// The arrow points at the object's projected position, moved 80 units lower. For example,
		// an NGUI point of (50, 100) puts the arrow at (50, 20). If the object or the camera
		// cannot be found, a fixed position is used instead.
		TutorialUtil.OrderSingleAction(m_seq, () => {
			// ④
			GameObject goX10000 = GameObject.Find("afe584");
			GameObject goCamera = GameObject.Find("Camera_Markes");
			Camera camera = (null != goCamera) ? goCamera.GetComponent<Camera>() : null;
			if(null != goX10000 && null != camera) {
				Vector3 goX10000ScreenPos = camera.WorldToScreenPoint(goX10000.transform.position);
				Vector3 goX10000NguiPos = MLTutorialGUI.ScreenToNguiLocalPoint(goX10000ScreenPos);
				m_arrowId = MLTutorialGUI.ShowArrow(Arrow.Up, goX10000NguiPos.x, goX10000NguiPos.y - 80.0f);
			}
			else {
				m_arrowId = MLTutorialGUI.ShowArrow(Arrow.Up, 120.0f, -270.0f);
			}
		});

		TutorialUtil.OrderSingleAction(m_seq, () => {
			TQ_MainControl.Map_2_6_CanTouchUP_Only = true;
		});

		TutorialUtil.OrderReportProgress(m_seq, 10);
		TutorialUtil.OrderDebugLog(m_seq, "Done! #2-④");

		TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Map_2_6_Done, "TQM.Map_2_6_Done");

		TutorialUtil.OrderSingleAction(m_seq, () => {
			MLTutorialGUI.HideArrow(m_arrowId);
		});

		TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Map_2_9_Done, "TQM.Map_2_9_Done");

		TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01288, true);	// ⑤

		// The list elements are read when this step runs, not when it is queued. Only the first
		// element's quest button is armed for a single click, and its background button is locked.
		TutorialUtil.OrderSingleAction(m_seq, () => {
			MLTutorialGUI.HideArrow(m_arrowId);
			TQ_MainControl.Map_2_12_CanTouchUP_Only = true;

			// 開放されたリストを検索
			DungeonLevelListElement[] elements = TQ_MainControl.V.m_elements;
			if(null != elements) {
				m_arrowId = MLTutorialGUI.ShowArrow(Arrow.Down, elements[0].questButton);
				MLTutorialManager.SetActiveBtn(elements[0].questButton, null, BtnClick.Once);
				MLTutorialManager.UnSetActiveBtn(elements[0].backgroundButton);
			}
		});

		TutorialUtil.OrderReportProgress(m_seq, 20);
		TutorialUtil.OrderDebugLog(m_seq, "Done! #2-⑤");

		TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Map_2_11_Done, "TQM.Map_2_11_Done");

		// This arrow's id is not stored in m_arrowId, so HideArrow(m_arrowId) does not remove it.
		// The HideArrowAll inside the next phase's Clear does.
		TutorialUtil.OrderSingleAction(m_seq, () => {
			// ⑪
			UIButton uiButton = TQ_MainControl.V.m_button;
			MLTutorialGUI.ShowArrow(Arrow.Down, uiButton);
			MLTutorialManager.SetActiveBtn(uiButton, null, BtnClick.Once);
		});

		TutorialUtil.OrderDebugLog(m_seq, "Done! #2-⑪");

		TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Map_2_12_Done, "TQM.Map_2_12_Done");

		// ダンジョン遷移まで待機
		TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Map_GoingToDungeon, null);

		TutorialUtil.OrderDebugLog(m_seq, "Done! #ダンジョン移動");
	}

	private void REQ_TQ3_GO_DUNGEON()
	{
	}

	/// <summary>
	/// Builds the first battle script. It covers dungeon dialogue, then a guided battle with
	/// progress reports from 10 to 170 and a final wait for the return to the dungeon.
	/// </summary>
	private void REQ_TQ3_DUNGEON()
	{
		Clear();

		// デバッグ画面からの移動時はダンジョン導入部を省略
		if(MLSceneManager.GetPreviousScene().Contains(nameof(SceneNameWrapper.SceneName.DbgSel))) {
			// nop
		}
		else {
			TutorialUtil.OrderSingleAction(m_seq, () => {
				TQ_MainControl.Dungeon_DisableAllInput = true;
			});

			// シーン変更まで待つ
			TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Dungeon_DoneSceneChanged, "TQM.Dungeon_DoneSceneChanged");

			TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01289,  true);	// ⑥
			TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01290,  true);
			TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01291,  true);
			TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01292,  true);

			TutorialUtil.OrderSingleAction(m_seq, () => {
				TQ_MainControl.Dungeon_2_2_CanTouchUP_Only = true;
			});

			TutorialUtil.OrderReportProgress(m_seq, 10);
			TutorialUtil.OrderDebugLog(m_seq, "Done! 3_1:");
		}

		// バトルに移行完了まで待機
		TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Battle_DoneSceneChanged, "TQM.Battle_DoneSceneChanged");

		TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01293, true);	// ⑦

		// Each WaitTurn blocks the script until Battle_MyTurn is set. This keeps later steps from
		// acting before the player can give commands.
		WaitTurn();

		TutorialUtil.OrderSingleAction(m_seq, () => {
			TQ_MainControl.Battle_3_3_Done = true;
		});

		TutorialUtil.OrderReportProgress(m_seq, 20);
		TutorialUtil.OrderDebugLog(m_seq, "Done! 3_3:");

		TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01294, true);	// ⑧

		TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Battle_3_4_Done, "TQM.Battle_3_4_Done");

		TutorialUtil.OrderReportProgress(m_seq, 30);
		TutorialUtil.OrderDebugLog(m_seq, "Done! 3_4:");

		TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01295, true);	// ⑨

		TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Battle_3_5_Done, "TQM.Battle_3_5_Done");

		TutorialUtil.OrderReportProgress(m_seq, 40);
		TutorialUtil.OrderDebugLog(m_seq, "Done! 3_5:");

		TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01296, true);	// ⑩

		TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Battle_3_6_Done, "TQM.Battle_3_6_Done");

		TutorialUtil.OrderReportProgress(m_seq, 50);
		TutorialUtil.OrderDebugLog(m_seq, "Done! 3_6:");

		TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01297, true);	// ⑪

		// 攻撃コマンドを活性化
		SetAttackCmd();

		TutorialUtil.OrderReportProgress(m_seq, 60);
		TutorialUtil.OrderDebugLog(m_seq, "Done! 3_7:");

		WaitTurn();

		m_seq.OrderWait(2.0f);
		TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01298, true);	// ⑬

		// Only the arrow's x comes from the monster's projected screen position. The y is fixed at
		// 180 in NGUI space.
		TutorialUtil.OrderSingleAction(m_seq, () => {
			Vector3 posMonsterScreen = Battle2Util.GetScreenPositionForMonster("MNO_C00009");
			Vector3 posMonsterNgui = MLTutorialGUI.ScreenToNguiLocalPoint(posMonsterScreen);
			m_arrowId = MLTutorialGUI.ShowArrow(Arrow.Up, posMonsterNgui.x, 180.0f);
		});

		TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01299, true);	// ⑯

		TutorialUtil.OrderSingleAction(m_seq, () => {
			TQ_MainControl.Battle_EnableSelectTarget = true;
		});

		m_seq.OrderWait(0.5f);

		TutorialUtil.OrderSingleAction(m_seq, () => {
			TQ_MainControl.Battle_EnebleSelectKarrapolitan = true;
		});

		TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Battle_TargetOnKarrapolitan, "TQM.Battle_TargetOnKarrapolitan");

		TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01300, true);	// ⑰

		// Setting this flag and then waiting for it to become false hands control to the battle
		// side. The script resumes only once that side clears the flag.
		TutorialUtil.OrderSingleAction(m_seq, () => {
			TQ_MainControl.Battle_EnableTargetAttack = true;
		});

		TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => !TQ_MainControl.Battle_EnableTargetAttack, "!TQM.Battle_EnableTargetAttack");

		TutorialUtil.OrderSingleAction(m_seq, () => {
			MLTutorialGUI.HideArrow(m_arrowId);
		});

		TutorialUtil.OrderReportProgress(m_seq, 70);
		TutorialUtil.OrderDebugLog(m_seq, "Done! 3_8:");

		TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01301, true);	// ⑱

		TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Battle_3_9_Done, "TQM.Battle_3_9_Done");

		TutorialUtil.OrderReportProgress(m_seq, 80);
		TutorialUtil.OrderDebugLog(m_seq, "Done! 3_9:");

		TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Battle_3_11_Done, "TQM.Battle_3_11_Done");

		TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01302, true);	// ⑲

		TutorialUtil.OrderReportProgress(m_seq, 90);
		TutorialUtil.OrderDebugLog(m_seq, "Done! 3_11:");

		TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01303, true);	// ⑩

		TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Battle_3_12_Done, "TQM.Battle_3_12_Done");

		TutorialUtil.OrderReportProgress(m_seq, 100);
		TutorialUtil.OrderDebugLog(m_seq, "Done! 3_12:");

		WaitTurn();

		TutorialUtil.OrderSingleAction(m_seq, () => {
			TQ_MainControl.Battle_3_13_Start = true;
		});

		TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Battle_3_13_StartRecovery, "TQM.Battle_3_13_StartRecovery");

		TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01304, true);	// ⑰

		m_seq.OrderWait(1.0f);

		TutorialUtil.OrderSingleAction(m_seq, () => {
			MLTutorialGUI.HideArrowAll();
		});

		TutorialUtil.OrderSingleAction(m_seq, () => {
			TQ_MainControl.Battle_3_13_DoneRecovery = true;
		});

		TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01305, true);	// ⑱

		TutorialUtil.OrderSingleAction(m_seq, () => {
			TQ_MainControl.Battle_EnableTargetAttack = true;
		});

		SetAttackCmd();

		TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Battle_3_13_Done, "TQM.Battle_3_13_Done");

		TutorialUtil.OrderReportProgress(m_seq, 110);
		TutorialUtil.OrderDebugLog(m_seq, "Done! 3_13:");

		WaitTurn();

		m_seq.OrderWait(2.0f);
		TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01306, true);	// ⑩

		TutorialUtil.OrderReportProgress(m_seq, 120);
		TutorialUtil.OrderDebugLog(m_seq, "Done! 3_14:");

		TutorialUtil.OrderSingleAction(m_seq, () => {
			TQ_MainControl.Battle_3_22_BfStart = true;
		});

		TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01307, true);	// ㉑
		TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01308, true);
		TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01309, true);

		TutorialUtil.OrderReportProgress(m_seq, 130);
		TutorialUtil.OrderDebugLog(m_seq, "Done! 3_21:");

		TutorialUtil.OrderSingleAction(m_seq, () => {
			TQ_MainControl.Battle_3_22_Start = true;
		});

		TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01310, true);	// ㉒

		TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Battle_3_22_Done, "TQM.Battle_3_22_Done");

		TutorialUtil.OrderReportProgress(m_seq, 140);
		TutorialUtil.OrderDebugLog(m_seq, "Done! 3_22:");

		TutorialUtil.OrderSingleAction(m_seq, () => {
			TQ_MainControl.Battle_3_22_BfStart = false;
		});

		TutorialUtil.OrderSingleAction(m_seq, () => {
			MLTutorialGUI.HideArrowAll();
		});

		TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Battle_3_25_Start, "TQM.Battle_3_25_Start");

		TutorialUtil.OrderReportProgress(m_seq, 150);
		TutorialUtil.OrderDebugLog(m_seq, "Done! 3_24:");

		TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Battle_3_25_Start, "TQM.Battle_3_25_Start");

		TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01311, true);	// ㉓

		TutorialUtil.OrderReportProgress(m_seq, 160);
		TutorialUtil.OrderDebugLog(m_seq, "Done! 3_25:");

		// The flag is cleared here so that the wait at the end needs a new scene change back to
		// the dungeon. The earlier true value would otherwise pass the wait at once.
		TutorialUtil.OrderSingleAction(m_seq, () => {
			TQ_MainControl.Dungeon_DoneSceneChanged = false;
		});

		TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01312, true);	// ㉔

		TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Battle_3_26_Done, "TQM.Battle_3_26_Done");

		TutorialUtil.OrderReportProgress(m_seq, 170);
		TutorialUtil.OrderDebugLog(m_seq, "Done! 3_26:");

		// ダンジョンに戻るまで待機
		TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Dungeon_DoneSceneChanged, null);
	}

	/// <summary>
	/// Builds the second, free battle script, then the dungeon guidance that ends the quest by
	/// ordering the next tutorial status.
	/// </summary>
	private void REQ_TQ3_DUNGEON2()
	{
		Clear();

		// This assignment runs right away, while the script is being built, not as a queued step.
		MLDebugDungeon.Encount.m_use = true;

		// デバッグ画面からの移動時はシーン変更を待たない
		if(MLSceneManager.GetPreviousScene().Contains(nameof(SceneNameWrapper.SceneName.DbgSel))) {
			// nop
		}
		else {
			// シーン変更まで待つ
			TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Dungeon_DoneSceneChanged, "TQM.Dungeon_DoneSceneChanged");
		}

		// These three flags are set in advance. They are the same flags whose waits gated the
		// first battle script.
		TutorialUtil.OrderSingleAction(m_seq, () => {
			TQ_MainControl.Battle_3_4_Done = true;
			TQ_MainControl.Battle_3_5_Done = true;
			TQ_MainControl.Battle_3_6_Done = true;
		});

		TutorialUtil.OrderSingleAction(m_seq, () => {
			TQ_MainControl.Battle_Free_Cmd = true;
		});

		TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Battle_DoneSceneChanged, "TQM.Battle_DoneSceneChanged");

		TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01313, true);

		TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Battle_Free_Win, "TQM.Battle_Free_Win");

		// The flag is cleared after the win so that the next wait requires a fresh return to the
		// dungeon scene.
		TutorialUtil.OrderSingleAction(m_seq, () => {
			TQ_MainControl.Dungeon_DoneSceneChanged = false;
		});

		TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Dungeon_DoneSceneChanged, "TQM.Dungeon_DoneSceneChanged");

		TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01314, true);
		TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01315, true);
		TutorialUtil.OrderPlaySerif(m_seq, MLTutorialSerifEnum.Serial.oprtk_01316, true);

		// This wait comes before the step that dereferences Dungeon2D.instance.mainUIMovieClip, so
		// that step finds both objects present.
		TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => Dungeon2D.instance != null && Dungeon2D.instance.mainUIMovieClip != null, "ダンジョンが確実にあること");

		// The dog button is armed with BtnClick.Continue rather than Once. The touch-only
		// restriction on Dungeon_2_2 is lifted in the same step.
		TutorialUtil.OrderSingleAction(m_seq, () => {
			m_arrowId = MLTutorialGUI.ShowArrowSwf(Arrow.Up, Dungeon2D.instance.mainUIMovieClip.dogSystem.instance);
			ButtonUIWrap dog = Dungeon2D.instance.mainUIMovieClip.dogSystem;
			MLTutorialManager.SetActiveBtnSwf(dog, null, BtnClick.Continue);

			TQ_MainControl.Dungeon_2_2_CanTouchUP_Only = false;
		});

		TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Dungeon_2_6_CanTouchUP_Only, "TQM.Dungeon_2_6_CanTouchUP_Only");

		TutorialUtil.OrderSingleAction(m_seq, () => {
			MLTutorialGUI.HideArrow(m_arrowId);
			m_arrowId = MLTutorialGUI.ShowArrow(Arrow.Down, 150.0f, -10.0f);
		});

		TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Dungeon_2_6_Done, "TQM.Dungeon_2_6_Done");

		TutorialUtil.OrderSingleAction(m_seq, () => {
			MLTutorialGUI.HideArrowAll();
		});

		TutorialUtil.OrderDebugLog(m_seq, "Done! #ダンジョン移動");

		// 終わり
		TutorialUtil.OrderSetStatus(m_seq, MLConstantEnum.Tutorial.TP_TQ3_GO_HUNTER_OFFICE);
	}

	/// <summary>
	/// Queues two steps: enable the attack command, then wait for the click. Battle_ClickAttack is
	/// reset before the wait, so a click left over from earlier cannot satisfy it.
	/// </summary>
	private void SetAttackCmd()
	{
		// 攻撃指示可能
		TutorialUtil.OrderSingleAction(m_seq, () => {
			TQ_MainControl.Battle_EnableAttack = true;
			TQ_MainControl.Battle_ClickAttack = false;
		});

		TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Battle_ClickAttack, "TQM.Battle_ClickAttack");
	}

	private void WaitTurn()
	{
		// バトルが開始しチュートリアル可能な状態になるまで待機
		TutorialUtil.OrderWaitIsDoneFunc(m_seq, () => TQ_MainControl.Battle_MyTurn, "TQM.Battle_MyTurn");
	}

	/// <summary>
	/// True while the machine sits in the first-battle state. That covers the whole time its queued
	/// script is running, because the state changes only after the queue drains.
	/// </summary>
	public bool Is_FirstBattle()
	{
		return (m_sm.CheckState(S_REQ_TQ3_DUNGEON));
	}

	/// <summary>
	/// True while the machine is in the second-battle state. The state is left only when the status
	/// stops reading TP_TQ3_GO_MAP.
	/// </summary>
	public bool Is_SecondBattle()
	{
		return (m_sm.CheckState(S_REQ_TQ3_DUNGEON2));
	}
}
