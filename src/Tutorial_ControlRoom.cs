/*
 * Runs the control-room tutorial steps as a small state machine ticked from Update. The machine
 * idles in _wait until Initialzie is called. It then completes any pending quest start/end status,
 * reads the current tutorial status and jumps to the matching step. Each step plays a serif once
 * the owner has set bAfterOpenPanel, then points an arrow at the facilities or world-map button
 * and unlocks that button for one click. m_ProgressCount is the shared sub-step counter: 0 waits
 * for the panel, 1 waits for the serif, 10 arms the button and 11 is done.
 */
using UnityEngine;
using System.Collections.Generic;
using UniLinq;

/// <summary>
/// コントロールルーム内でのチュートリアル
/// </summary>
public class Tutorial_ControlRoom : MonoBehaviour {
	public UIButton m_BtnFacilities;
	public UIButton m_BtnWorldMap;
	public MLPanelManagerWithHF m_PanelManager;
	
	/// <summary>
	/// Serif played by the current button step; _tutprialStateCheck sets it before entering each
	/// such step.
	/// </summary>
	private MLTutorialSerifEnum.Serial m_PlaySerial = MLTutorialSerifEnum.Serial.oprtk_01157;
	
	private SimpleStateMachine m_StateMachine;
	private MLAdvManager  m_AdvManger;
	private int m_ProgressCount = 0;
	/// <summary>
	/// Every step holds at sub-step 0 until this is true, and only the write-only bAfterOpenPanel
	/// setter changes it.
	/// </summary>
	private bool m_bAfterOpenPanel = false;
	public bool bAfterOpenPanel {set {m_bAfterOpenPanel = value;} }
	
	/// <summary>
	/// Passed unchanged as the last argument of SendSerifOfSerialNumber for the current step.
	/// </summary>
	private int m_ContinueCount = 0;

	
	/// <summary>
	/// Idle state set in Awake, so Update does nothing until Initialzie picks a real state.
	/// </summary>
	private void _wait(bool i_bFirst){}
	
	void Awake() 
	{
		m_StateMachine = new SimpleStateMachine();
		m_StateMachine.Goto(_wait);
	}
	
	void Start () 
	{
	}
		
	void Update () 
	{
		m_StateMachine.Update();
	}
	
	void OnDestroy()
	{
	}
	
	/// <summary>
	/// Must run after Awake, because it uses the state machine Awake creates; i_AdvManager is kept
	/// for every later serif call.
	/// </summary>
	public void Initialzie(MLAdvManager i_AdvManager)
	{
		m_AdvManger = i_AdvManager;
		
		m_StateMachine.Goto(_tutorialFlagProgress);
	}
	
	private void _tutorialFlagProgress(bool i_bFirst)
	{
		// Runs only on entry, so the status completion below is requested once and not on every
		// tick while its callback is pending.
		if(i_bFirst == false) return;
		
		switch(MLTutorialManager.GetTutorialStatus())
		{
		case MLConstantEnum.Tutorial.TP_TQ1_START:
		case MLConstantEnum.Tutorial.TP_TQ1_END:
		case MLConstantEnum.Tutorial.TP_TQ2_START:
		case MLConstantEnum.Tutorial.TP_TQ2_END:
		case MLConstantEnum.Tutorial.TP_TQ3_START:
		case MLConstantEnum.Tutorial.TP_TQ3_END:
			// For the quest start/end statuses the status is completed first, and the step check
			// waits for that callback so it reads the updated status.
			MLTutorialManager.CompleteStatus(
			() => {
				m_StateMachine.Goto(_tutprialStateCheck);
			});
			break;
		default:
			m_StateMachine.Goto(_tutprialStateCheck);
			break;
		}
	}
	
	private void _tutprialStateCheck(bool i_bFirst)
	{
	 	// Each chosen step starts at sub-step 0, so it waits for the panel and plays its serif
	 	// from the beginning.
	 	m_ProgressCount = 0;
		MLConstantEnum.Tutorial tutorial = MLTutorialManager.GetTutorialStatus();
		// If the status matches no case, no Goto is made and the machine stays in this check.
		switch(tutorial)
		{
		case MLConstantEnum.Tutorial.TP_GO_HUNTER_OFFICE:
			m_PlaySerial     = MLTutorialSerifEnum.Serial.oprtk_01218;
			m_ContinueCount  = 1;
			m_StateMachine.Goto(_tpGoHunterOffice);	
			break;
		case MLConstantEnum.Tutorial.TP_TQ1_GO_MAP:
			m_PlaySerial     = MLTutorialSerifEnum.Serial.oprtk_01221;
			m_ContinueCount  = 1;
			m_StateMachine.Goto(_tq1GoWorldMap);	
			break;
		case MLConstantEnum.Tutorial.TP_TQ1_GO_HUNTER_OFFICE:
			m_PlaySerial     = MLTutorialSerifEnum.Serial.oprtk_01252;
			m_ContinueCount  = 1;
			m_StateMachine.Goto(_tq1EndHunterOffice);	
			break;
		case MLConstantEnum.Tutorial.TP_GO_OFFICE_TQ2:
			m_PlaySerial     = MLTutorialSerifEnum.Serial.oprtk_01255;
			m_ContinueCount  = 1;
			m_StateMachine.Goto(_tq2GoHunterOffice);	
			break;
		case MLConstantEnum.Tutorial.TP_TQ2_MYPAGE:
			m_PlaySerial     = MLTutorialSerifEnum.Serial.oprtk_01258;
			m_ContinueCount  = 1;
			m_StateMachine.Goto(_tq2GoWorldMap);	
			break;
		case MLConstantEnum.Tutorial.TP_TQ2_GO_HUNTER_OFFICE:
			// 進行フラグは0にしてる
			m_PlaySerial     = MLTutorialSerifEnum.Serial.oprtk_01280;
			m_ContinueCount  = 0;
			m_StateMachine.Goto(_tq2EndHunterOffice);	
			break;
		case MLConstantEnum.Tutorial.TP_GO_OFFICE_TQ3:
			m_PlaySerial     = MLTutorialSerifEnum.Serial.oprtk_01281;
			m_ContinueCount  = 1;
			m_StateMachine.Goto(_tq3GoHunterOffice);	
			break;
		case MLConstantEnum.Tutorial.TP_TQ3_GO_MAP:
			m_PlaySerial     = MLTutorialSerifEnum.Serial.oprtk_01284;
			m_ContinueCount  = 1;
			m_StateMachine.Goto(_tq3GoWorldMap);	
			break;
		case MLConstantEnum.Tutorial.TP_TQ3_GO_HUNTER_OFFICE:
			m_PlaySerial     = MLTutorialSerifEnum.Serial.oprtk_01317;
			m_ContinueCount  = 1;
			m_StateMachine.Goto(_tq3EndHunterOffice);	
			break;
		case MLConstantEnum.Tutorial.TP_TQ_COMP:
			// _tqComp plays a fixed serif, so m_PlaySerial and m_ContinueCount are left as they
			// were.
			m_StateMachine.Goto(_tqComp);
			break;
		}
	}
	
	//----------------------------------------------------------------
	//! ハンターオフィスへ行こう
	private void _tpGoHunterOffice(bool i_bFirst)
	{
		this._goFacilitiesBtn();	
	}
	
	//! ハンターオフィス前でのクエスト終了時
	private void _tq2GoHunterOffice(bool i_bFirst)
	{
		this._goFacilitiesBtn();	
	}
	//! ハンターオフィス前でのクエスト終了時
	private void _tq3GoHunterOffice(bool i_bFirst)
	{
		this._goFacilitiesBtn();	
	}
	
	
	//! 世界地図へ行こう
	private void _tq1GoWorldMap(bool i_bFirst)
	{
		this._goWorldBtn();
	}
	
	//! 世界地図へ行こう
	private void _tq2GoWorldMap(bool i_bFirst)
	{
		this._goWorldBtn();
	}
	
	//! 世界地図へ行こう
	private void _tq3GoWorldMap(bool i_bFirst)
	{
		this._goWorldBtn();
	}

	//----------------------------------------------------------------
	//! ハンターオフィスへ戻ろう
	private void _tq1EndHunterOffice(bool i_bFirst)
	{
		this._goFacilitiesBtn();
	}
	
	//! ハンターオフィスへ戻ろう
	private void _tq2EndHunterOffice(bool i_bFirst)
	{
		this._goFacilitiesBtn();
	}
	
	//! ハンターオフィスへ戻ろう
	private void _tq3EndHunterOffice(bool i_bFirst)
	{
		this._goFacilitiesBtn();
	}

	//----------------------------------------------------------------
	//! チュートリアル完了
	private void _tqComp(bool i_bFirst)
	{
		// Follows the same sub-steps as _goFacilitiesBtn, with a fixed serif and a last argument
		// of 2. At sub-step 10 it completes the status instead of arming a button, and in that
		// callback it switches the panel manager to panel index 7 with the header/footer list.
		switch(m_ProgressCount)
		{
		case 0:
			if(m_bAfterOpenPanel == true)
			{
				MLTutorialManager.SendSerifOfSerialNumber(
				MLTutorialSerifEnum.Serial.oprtk_01320, () => {
						m_ProgressCount = 10;
					}, m_AdvManger, 2);
				
				m_ProgressCount = 1;
			}
			break;
		case 1:
			// メッセージ送信中	
			break;
		case 10:
			MLTutorialManager.CompleteStatus(() => {
				m_PanelManager.PanelChangeByIndex(7, (List<ML_UIPanelBase>)null, m_PanelManager.GetHeaderFooterList(), false);
			});
			m_ProgressCount = 11;
			break;
		case 11:
			break;
		}
	}
	
	//! ハンターオフィスに行くボタン
	private void _goFacilitiesBtn()
	{
		// The arrow and one-click button are armed only at sub-step 10, which is reached from the
		// serif callback; the count then stays at 11.
		switch(m_ProgressCount)
		{
		// パネルが開いた後に、初期化してます
		case 0:
			if(m_bAfterOpenPanel == true)
			{
				MLTutorialManager.SendSerifOfSerialNumber(
					m_PlaySerial, () => {
						m_ProgressCount = 10;
					}, m_AdvManger, m_ContinueCount);

				m_ProgressCount = 1;
			}
			break;
		case 1:
			// メッセージ送信中	
			break;
		case 10:
			MLTutorialGUI.ShowArrow(Arrow.Down, m_BtnFacilities);
			MLTutorialManager.SetActiveBtn(
			m_BtnFacilities, () => {
				// On the click, all arrows are hidden and the balloon is removed.
				MLTutorialManager.HideArrowAll();
				MLTutorialManager.RemoveBallon();
			}, BtnClick.Once);
			m_ProgressCount = 11;
			break;
		case 11:
			break;
		}
	}

	//! 世界地図ボタン
	private void _goWorldBtn()
	{
		switch(m_ProgressCount)
		{
		// パネルが開いた後に、初期化してます
		case 0:
			if(m_bAfterOpenPanel == true)
			{
				MLTutorialManager.SendSerifOfSerialNumber(
				m_PlaySerial, () => {
						m_ProgressCount = 10;
					}, m_AdvManger, m_ContinueCount);

				m_ProgressCount = 1;
			}
			break;
		case 1:
			// メッセージ送信中	
			break;
		case 10:
			MLTutorialGUI.ShowArrow(Arrow.Down, m_BtnWorldMap);
			MLTutorialManager.SetActiveBtn(
			m_BtnWorldMap, () => {
				// Unlike the facilities button, this click only hides the arrows; the balloon is
				// not removed here.
				MLTutorialManager.HideArrowAll();
			}, BtnClick.Once);
			m_ProgressCount = 11;
			break;
		case 11:
			break;
		}
		
	}
}
