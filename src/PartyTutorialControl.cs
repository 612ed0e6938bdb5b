/*
 * Runs a scripted tutorial over the character-creation and party/equipment screens as a queue of
 * steps on a SimpleSequencer. Awake creates the sequencer. Init checks the tutorial status held by
 * MLTutorialManager and, if the tutorial applies, creates the TutorialUpdate enumerator. Update
 * then advances both by hand each frame, without StartCoroutine. Whenever the sequencer is empty
 * and the manager is idle, the loop reads the status and queues either the creation flow or the
 * equipment flow. Steps talk to each other only through the shared flgs object: serif and button
 * callbacks write to it, and wait steps poll it.
 */
using UnityEngine;
using System.Collections;

public class PartyTutorialControl : MonoBehaviour {
	
	/// <summary>
	/// Holds the state that queued steps share. Each Sl_ flag starts false and is set true only by
	/// the callback handed to a button setup call. Nothing in this class resets a flag, so it stays
	/// true for the life of the component. nowSrifId holds the id of the last serif whose PlaySerif
	/// callback has run. A wait step compares it with the serif it just queued, so the wait passes
	/// only after that serif's callback has run.
	/// </summary>
	class PartyTutorialFlgControl{
		public bool Sl_MakeButton = false;
		public bool Sl_ClassButton = false;
		public bool Sl_MakeFnish = false;
		public bool Sl_TeamButton = false;
		public bool Sl_LedersButton = false;
		public bool Sl_StatusButton = false;
		public bool Sl_EquipButton = false;
		public bool Sl_ArmorTab = false;
		public bool Sl_VoiceTab = false;
		public bool Sl_WeaponTab = false;
		public bool Sl_WeaponSlotButton = false;
		public bool Sl_EquipChangeButton = false;
		public bool Sl_WeaponIcon = false;
		public bool Sl_ChangeExectButton = false;
		public bool Sl_EquipChangeBackButton = false;
		public bool Sl_EquipStatusButton = false;
		public bool Sl_StatusViewWeapon = false;
		public bool Sl_StatusBack = false;
		
		/// <summary>
		/// This starting id is not one that any wait step checks for. So no serif-id wait can pass
		/// before the first PlaySerif callback writes an id.
		/// </summary>
		public MLTutorialSerifEnum.Serial nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01157;
	}
	
	/// <summary>
	/// Button-guidance component: every Set_ call in both flows goes through this reference, so it
	/// must be assigned before the flows run.
	/// </summary>
	[SerializeField]
	public PartyTutorialButtonControl buttons;
	
	/// <summary>
	/// Used only in the last step of the equipment flow, where TutrialBack runs before the status
	/// is moved on.
	/// </summary>
	public AvatarStatusViewUi status;
	
	/// <summary>
	/// One instance serves both flows and is never replaced. If a flow is queued a second time, any
	/// wait on a flag that is already true passes at once.
	/// </summary>
	private PartyTutorialFlgControl flgs = new PartyTutorialFlgControl();

	/// <summary>
	/// Ordered queue of steps; Update advances it each frame, and IsDone gates when TutorialUpdate
	/// may queue a new batch.
	/// </summary>
	SimpleSequencer m_seq;
	/// <summary>
	/// Enumerator created by Init and advanced manually from Update; while it is null, only the
	/// sequencer advances.
	/// </summary>
	IEnumerator updater;
	/// <summary>
	/// Becomes true only in Init, after the status check has passed without destroying the object.
	/// </summary>
	bool isInit;
	
	/// <summary>
	/// Loop condition for TutorialUpdate; only the default branch of its switch clears it, which
	/// ends the tutorial and destroys the object.
	/// </summary>
	private bool isTutorial = true;
	
	/// <summary>
	/// Guards T_MAKE_START so the creation flow is queued at most once. It is set in the callback
	/// of the final creation serif, in the same callback that writes the id the last wait checks.
	/// So by the time the sequencer empties, the guard is already on.
	/// </summary>
	private bool makeStartFlg = false;
	
    /// <summary>
    /// Creates the sequencer. Unity calls Awake before Update, and Update calls m_seq.Update on
    /// every frame.
    /// </summary>
    void Awake()
    {
	    m_seq = new SimpleSequencer();
    }
	
    /// <summary>
    /// The sequencer is stepped before the enumerator, so the IsDone check inside TutorialUpdate
    /// sees this frame's progress. The bool from MoveNext is ignored; TutorialUpdate clears updater
    /// itself before it ends.
    /// </summary>
    void Update()
    {
        m_seq.Update();

        if (updater != null)
            updater.MoveNext();
    }
	
	/// <summary>
	/// Checks once per frame, and does anything only when the sequencer is empty and the manager is
	/// not busy. This means a new batch of steps is queued only after the previous batch has fully
	/// drained. The three equipment statuses all call T_EQUI_START, which has no guard. So whenever
	/// the gate opens while one of those statuses holds, the whole equipment flow is queued again.
	/// </summary>
	IEnumerator TutorialUpdate() {
		
		
		while (isTutorial){
			if (m_seq.IsDone() &&
				MLTutorialManager.IsBusy() == false)
			{
				// The status is read fresh on each pass. A status change made inside a step, such
				// as the SetStatus at the end of the equipment flow, decides the branch on the
				// next pass.
				MLConstantEnum.Tutorial  st = MLTutorialManager.GetTutorialStatus();
				switch(st){

				case MLConstantEnum.Tutorial.TP_CHARA_CREATE:
					// While the status stays TP_CHARA_CREATE after the creation flow has finished,
					// this call returns at once each frame because makeStartFlg is set, and
					// nothing new is queued.
					T_MAKE_START();
					break;

				case MLConstantEnum.Tutorial.TP_TF_TEACH:
					T_EQUI_START();
					break;
						
						
				case MLConstantEnum.Tutorial.TP_TF_EQUIP:
					T_EQUI_START();	
					break;
						
				case MLConstantEnum.Tutorial.TP_TF_CHANGE_WEAPON:
					T_EQUI_START();
					break;
					
				// Any status not listed, including TP_GO_HUNTER_OFFICE set at the end of the
				// equipment flow, stops the loop after the current frame's yield.
				default:
					isTutorial = false;
					break;
				}
			}
			
			// Yields exactly one frame; Update's next MoveNext resumes here.
			yield return null;
		}
		// Nulls updater before destroying so Update stops calling MoveNext on a finished
		// enumerator, and hides any remaining arrows first.
		updater = null;
		Clear();
		Destroy(gameObject);
	}

	/// <summary>
	/// Public entry point that starts the tutorial. It destroys this object without starting the
	/// loop when the main tutorial is finished or the status is not one of the four handled below.
	/// Calling it again replaces updater with a fresh enumerator.
	/// </summary>
	public void Init() {
		
		// メインチュートリアル完了チェック
		if(MLTutorialManager.IsFinishedMainTutorial())
		{
			Destroy(gameObject);
			return;
		}
		
		// For example, in TP_CHARA_CREATE with user_character_list holding one character, the
		// status becomes TP_TF_TEACH, so the loop's first pass queues the equipment flow and skips
		// creation. With a null or empty list the status is left alone and the creation flow runs.
		switch( MLTutorialManager.GetTutorialStatus()){
		
		case MLConstantEnum.Tutorial.TP_CHARA_CREATE:
			if( Global.param.user.user_character_list != null &&
				0 < Global.param.user.user_character_list.Count)
			{
				MLTutorialManager.SetStatus(MLConstantEnum.Tutorial.TP_TF_TEACH);
			}
			break;

		case MLConstantEnum.Tutorial.TP_TF_TEACH:
			break;
				
		case MLConstantEnum.Tutorial.TP_TF_EQUIP:
			break;
			
		case MLConstantEnum.Tutorial.TP_TF_CHANGE_WEAPON:
			break;
				
		// Destroys and returns before buttons are enabled or updater is set, so Update only
		// advances the sequencer until the object is gone.
		default:
			Destroy(gameObject);
			return;
		}
		
		if( isInit == false)
			isInit = true;
			
		// Enables tutorial button control before the loop starts queueing steps.
		MLTutorialGUI.BTN_EnableControl(i_bEnable:true);
		
		// Only creates the enumerator; it first runs on the next Update.
		updater = TutorialUpdate();
	}
	
	/// <summary>
	/// Queues the creation flow; none of the steps run here, and the sequencer executes them in
	/// order. The usual unit is a single action that plays a serif, whose callback records its id
	/// and sets up buttons. A wait follows until nowSrifId matches that serif, then a step removes
	/// the balloon. Where the player must press something, the wait polls a Sl_ flag instead of the
	/// serif id.
	/// </summary>
	void T_MAKE_START()
	{		
		// Prevents a second queueing once the flow's last serif has run.
		if(makeStartFlg)
			return;
			
		// 1-4-2 ③
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			// The button callback sets Sl_MakeButton and hides arrows. The wait after it polls
			// that flag, so the flow holds until the press, not just until the serif ends.
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01167, ()=>
			{
				buttons.Set_Tk_InductionCharaMake(()=>
				{
					flgs.Sl_MakeButton = true;
					MLTutorialGUI.HideArrowAll();
				});
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01167;
			});
		});

		// クラス選択の吹き出し
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.Sl_MakeButton);
		});

		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});

		TutorialUtil.OrderDebugLog(m_seq, "Done! # 1-4-2 ③");
	
		  
		// ハンターを選択しよう羅
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01168, ()=>
			{
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01168;
				// This and the next four serif steps each pass a different CHARACTER_CLASS to
				// Set_MakeTop, and each waits only on its own serif id.
				buttons.Set_MakeTop(MLConstantEnum.CHARACTER_CLASS.CLASS_HUNTER);
			});
		});

		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01168));
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});

		TutorialUtil.OrderDebugLog(m_seq, "Done! # 1-4-2 ④");

		 
		// ソルジャーを選択しよう羅
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01169, ()=>
			{
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01169;
				buttons.Set_MakeTop(MLConstantEnum.CHARACTER_CLASS.CLASS_SOLIDER);
			});
		});

		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01169));
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});
		
		TutorialUtil.OrderDebugLog(m_seq, "Done! # 1-4-3 ⑤");

		   
		// メカニックを選択しよう羅
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01170, ()=>
			{
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01170;
				buttons.Set_MakeTop(MLConstantEnum.CHARACTER_CLASS.CLASS_MECANIC);
			});
		});

		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01170));
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});
		
		TutorialUtil.OrderDebugLog(m_seq, "Done! # 1-4-3 ⑥");

		// エレメンターを選択しよう羅
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01171, ()=>
			{
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01171;
				buttons.Set_MakeTop(MLConstantEnum.CHARACTER_CLASS.CLASS_TRIDER);
			});
		});

		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01171));
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});
		
		TutorialUtil.OrderDebugLog(m_seq, "Done! # 1-4-3 ⑦");

		  
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01172, ()=>
			{
				buttons.Set_MakeTop(MLConstantEnum.CHARACTER_CLASS.CLASS_ANIMAL);
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01172;
			});
		});

		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01172));
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});
		
		TutorialUtil.OrderDebugLog(m_seq, "Done! # 1-4-3 ⑧");

		  
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01173, ()=>
			{
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01173;
			});
		});

		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01173));
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});

		TutorialUtil.OrderDebugLog(m_seq, "Done! # 1-4-3 ⑨");
		
		// レンジャーを選択しよう羅です。
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01174, ()=>
			{
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01174;
				// CLASS_ALL is the only Set_MakeTop call here with a press callback; the wait
				// below holds until Sl_ClassButton is set.
				buttons.Set_MakeTop(MLConstantEnum.CHARACTER_CLASS.CLASS_ALL, ()=>
				{
					flgs.Sl_ClassButton = true;
				});
			});
		});

		// クラス選択の吹き出し
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.Sl_ClassButton);
		});
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});
		
		TutorialUtil.OrderDebugLog(m_seq, "Done! # 1-4-3 ⑩");
		  
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01175, ()=>
			{
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01175;
				// The tab steps pass indices 0, 1, 2, 3 and then 0 again at the name-change step.
				// No RemoveBallon runs between them until after serif 01182.
				buttons.Set_MakeTabs(0);
			});
		});
		
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01175));
		});
		
		TutorialUtil.OrderDebugLog(m_seq, "Done! # 1-4-4 ①");

		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01178, ()=>
			{
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01178;
				buttons.Set_MakeTabs(1);
			});
		});
		
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01178));
		});
		
		TutorialUtil.OrderDebugLog(m_seq, "Done! # 1-4-4 ②");
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01179, ()=>
			{
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01179;
				buttons.Set_MakeTabs(2);
			});
		});
		
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01179));
		});
		
		TutorialUtil.OrderDebugLog(m_seq, "Done! # 1-4-4 ③");
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01180, ()=>
			{
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01180;
				buttons.Set_MakeTabs(3);
			});
		});
		
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01180));
		});
		
		TutorialUtil.OrderDebugLog(m_seq, "Done! # 1-4-4 ④");

		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01181, ()=>
			{
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01181;
				
				buttons.Set_MakeTabs(0);
				buttons.Set_Tk_InductionNameCange();
			});
		});
		
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01181));
		});
		
		TutorialUtil.OrderDebugLog(m_seq, "Done! # 1-4-4 ⑤");

		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01182, ()=>
			{
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01182;
			});
		});

		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01182));
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});

		TutorialUtil.OrderDebugLog(m_seq, "Done! # 1-4-4 ⑥");

		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01183, ()=>
			{
				// The last creation step hides arrows, resets the manager's active button list,
				// calls Set_Make and sets the guard. It does not change the tutorial status.
				Clear();
				MLTutorialManager.ResetActiveBtnList();
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01183;
				buttons.Set_Make();
				makeStartFlg = true;
			});

		});

		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01183));
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});
				
		TutorialUtil.OrderDebugLog(m_seq, "Done! # 1-4-4 ⑦");
	}
	
	/// <summary>
	/// Queues the equipment flow with no guard, under any of the three statuses that call it.
	/// Button callbacks here set their flag and usually call Clear to hide arrows before the next
	/// prompt. After a serif-id wait and balloon removal, a second wait polls the flag, so a press
	/// made before the balloon is removed still counts.
	/// </summary>
	void T_EQUI_START()
	{	   
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01185, ()=>
			{
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01185;
			});
		});
		
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01185));
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01186, ()=>
			{
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01186;
			});
		});
		
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01186));
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01187, ()=>
			{
				// The press callback is registered inside the serif callback, so Sl_TeamButton
				// cannot become true before this serif's callback has run.
				buttons.Set_Tk_InductionPartyMake(()=>
				{
					flgs.Sl_TeamButton = true;
					Clear();
				});
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01187;
			});
		});
			
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01187));	
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});
		
		// チェックを付けたら
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.Sl_TeamButton);
		});
		
		TutorialUtil.OrderDebugLog(m_seq, "Done! # 1-4-5 ②");

		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01188, ()=>
			{
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01188;
			});
		});
		
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01188));
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});

		TutorialUtil.OrderDebugLog(m_seq, "Done! # 1-5-1 ①");

		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01189, ()=>
			{
				buttons.Set_PartyMake_Leader(()=>
				{
					flgs.Sl_LedersButton = true;
					Clear();
				});
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01189;
			});
		});
			
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01189));
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});

		// チェックを付けたら
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.Sl_LedersButton);
		});
		
		TutorialUtil.OrderDebugLog(m_seq, "Done! # 1-5-1 ②");
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01190, ()=>
			{
				buttons.Set_PartyMake_Statu(()=>
				{
					flgs.Sl_StatusButton = true;
					Clear();
				});
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01190;
			});
		});
			
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01190));
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});

		// チェックを付けたら
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.Sl_StatusButton);
		});
		
		TutorialUtil.OrderDebugLog(m_seq, "Done! # 1-5-1 ③");
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01191, ()=>
			{
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01191;
			});
		});
		
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01191));
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});

		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01192, ()=>
			{
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01192;
			});
		});
		
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01192));
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});
		
		TutorialUtil.OrderDebugLog(m_seq, "Done! # 1-5-2 ①");
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01193, ()=>
			{
				buttons.Set_Equip(()=>
				{
					flgs.Sl_EquipButton = true;
					Clear();// 一度クリアにする
				});
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01193;
			});
		});
		
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01193));
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});
		
		// チェックを付けたら
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.Sl_EquipButton);
		});
		
		TutorialUtil.OrderDebugLog(m_seq, "Done! # 1-5-2 ②");
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01194, ()=>
			{
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01194;
			});
		});
		
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01194));
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});
		
		TutorialUtil.OrderDebugLog(m_seq, "Done! # 1-5-2 ③");
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01195, ()=>
			{
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01195;
			});
		});
		
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01195));
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});
			
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01196, ()=>
			{
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01196;
			});
		});
		
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01196));
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});
		
		TutorialUtil.OrderDebugLog(m_seq, "Done! # 1-5-3 ①");
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01197, ()=>
			{
				buttons.Set_EquipTabs(1, ()=>
				{
					flgs.Sl_ArmorTab = true;
					Clear();// 一度クリアにする
				});
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01197;
			});
		});
		
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01197));
		});
		
		// The flow waits for the armor tab press before removing the balloon, unlike the steps
		// above it.
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.Sl_ArmorTab);
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});

		// Sl_EquipButton was set by the earlier equip press and is not reset, so in normal order
		// this wait passes at once.
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.Sl_EquipButton);
		});

		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01198, ()=>
			{
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01198;
			});
		});
		
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01198));
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});
		
		TutorialUtil.OrderDebugLog(m_seq, "Done! # 1-5-3 ②");
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01199, ()=>
			{
				buttons.Set_EquipTabs(2, ()=>
				{
					flgs.Sl_VoiceTab = true;
					Clear();// 一度クリアにする
				});
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01199;
			});
		});
		
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01199));
		});
				
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});

		// タブをクリックしたら
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.Sl_VoiceTab);
		});
		// Same as above: already true from the earlier equip press, so only the voice-tab wait
		// before it actually holds the flow.
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.Sl_EquipButton);
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01200, ()=>
			{
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01200;
			});
		});
		
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01200));
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});
		
		TutorialUtil.OrderDebugLog(m_seq, "Done! # 1-5-3 ③");

		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01201, ()=>
			{
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01201;
			});
		});
		
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01201));
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01202, ()=>
			{
				buttons.Set_EquipTabs(0, ()=>
				{
					flgs.Sl_WeaponTab = true;
					Clear();// 一度クリアにする
				});
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01202;
			});
		});
			
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01202));
		});
		
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.Sl_WeaponTab);
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});

		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01203, ()=>
			{
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01203;
			});
		});
		
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01203));
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});

		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01204, ()=>
			{
				buttons.Set_Tk_InductionWeaponSlot(()=>
				{
					flgs.Sl_WeaponSlotButton = true;
					Clear();// 一度クリアにする
				});
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01204;
			});
		});
		
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01204));
		});
		
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.Sl_WeaponSlotButton);
		});
		
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});
		
		// 2-1-5 「装備チェンジ」
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			// This step plays no serif and only sets up the button; the flow then waits solely on
			// Sl_EquipChangeButton.
			buttons.Set_Tk_InductionEquipChange(()=>
			{
				flgs.Sl_EquipChangeButton = true;
				Clear();
				// 一度クリアにする
			});
		});
		
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.Sl_EquipChangeButton);
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});
		
		TutorialUtil.OrderDebugLog(m_seq, "Done! # 1-5-4 ④");
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01205, ()=>
			{
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01205;
			});
		});
		
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01205));
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});
				
		TutorialUtil.OrderDebugLog(m_seq, "Done! # 1-5-4 ⑤");

		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01206, ()=>
			{
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01206;
				// There is no serif-id wait for this step. Only the flag wait holds it, and the
				// button is set up inside the serif callback, so the press can only come after
				// that callback.
				buttons.Set_Tk_InductionEquipWeaponIcon(()=>
				{
					flgs.Sl_WeaponIcon = true;
					Clear();
					// 一度クリアにする
				});
			});
		});
		
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.Sl_WeaponIcon);
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});
		
		TutorialUtil.OrderDebugLog(m_seq, "Done! # 1-5-4 ⑥");

		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01207, ()=>
			{
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01207;
			});
		});
		
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01207));
		});
			
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01208, ()=>
			{
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01208;
			});
		});
		
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01208));
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});

		TutorialUtil.OrderDebugLog(m_seq, "Done! # 1-5-4 ⑦");
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01209, ()=>
			{
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01209;
				// As with the weapon icon, this step has no serif-id wait; only the flag wait
				// below holds the flow.
				buttons.Set_Tk_InductionEquipExect(()=>
				{
					flgs.Sl_ChangeExectButton = true;
					Clear();
					// 一度クリアにする
				});
			});
		});
		
		// チェックを付けたら
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.Sl_ChangeExectButton);
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});

		TutorialUtil.OrderDebugLog(m_seq, "Done! # 1-5-4 ⑦");
		
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01210, ()=>
			{
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01210;
			});
		});
		
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01210));
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});

		TutorialUtil.OrderDebugLog(m_seq, "Done! # 1-5-4 ⑧");
			
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01211, ()=>
			{
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01211;
				buttons.Set_Tk_InductionEquipChangeBack(()=>
				{
					flgs.Sl_EquipChangeBackButton = true;
					Clear();
					// 一度クリアにする
				});
			});
		});
		
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.Sl_EquipChangeBackButton);
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});

		TutorialUtil.OrderDebugLog(m_seq, "Done! # 1-5-4 ⑨");
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01212, ()=>
			{
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01212;
				buttons.Set_Tk_InductionEquipStatus(()=>
				{
					flgs.Sl_EquipStatusButton = true;
					Clear();
					// 一度クリアにする
				});
			});
		});
		
		// チェックを付けたら
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.Sl_EquipStatusButton);
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});

		TutorialUtil.OrderDebugLog(m_seq, "Done! # 1-5-4 ⑩");
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01213, ()=>
			{
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01213;
			});
		});
		
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01213));
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});

		TutorialUtil.OrderDebugLog(m_seq, "Done! # 1-5-4 ⑪");
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01214, ()=>
			{
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01214;
				// This press callback sets its flag but does not call Clear, so any arrows stay
				// shown until the next step's Clear.
				buttons.Set_Tk_InductionViewWeapon (()=>
				{
					flgs.Sl_StatusViewWeapon = true;
				});
			});
		});
		
		// チェックを付けたら
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.Sl_StatusViewWeapon);
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});

		TutorialUtil.OrderDebugLog(m_seq, "Done! # 1-5-4 ⑫");
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01215, ()=>
			{
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01215;
				buttons.Set_Tk_InductionStatusBack ( ()=>
				{
					flgs.Sl_StatusBack = true;
					Clear();
				});
			});
		});
		
		// Waits for the serif first, then removes the balloon, then waits for the back press; a
		// second RemoveBallon follows that press.
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01215));
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});
		
		// チェックを付けたら
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.Sl_StatusBack);
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});

		TutorialUtil.OrderDebugLog(m_seq, "Done! # 1-5-4 ⑫");

		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.PlaySerif(MLTutorialSerifEnum.Serial.oprtk_01216, ()=>
			{
				flgs.nowSrifId = MLTutorialSerifEnum.Serial.oprtk_01216;
				// TutrialBack runs before the status moves to TP_GO_HUNTER_OFFICE; the end
				// callback of SetStatus changes to "MyPageScene". On a later loop pass that status
				// falls to the default branch, which ends the loop and destroys this object.
				status.TutrialBack();
				MLTutorialManager.SetStatus( MLConstantEnum.Tutorial.TP_GO_HUNTER_OFFICE, i_EndCallBack:()=>
				{
					MLSceneManager.ChangeScene("MyPageScene");
				});
			});
		});
		
		TutorialUtil.OrderWaitIsDoneFunc(m_seq,()=>
		{
			return ( flgs.nowSrifId.Equals(MLTutorialSerifEnum.Serial.oprtk_01216));
		});
		
		TutorialUtil.OrderSingleAction(m_seq,()=>
		{
			MLTutorialGUI.RemoveBallon();
		});
		
				
		TutorialUtil.OrderDebugLog(m_seq, "Done! # 1-5-4 Finish");
	}
		
	/// <summary>
	/// Hides every tutorial arrow. Press callbacks call it before the next prompt shows its own
	/// arrow, and TutorialUpdate calls it once more before destroying the object.
	/// </summary>
	void Clear()
	{
		MLTutorialGUI.HideArrowAll();
	}
}
