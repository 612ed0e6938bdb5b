/*
 * Runs the facilities-page tutorial steps, each of which plays a serif and then leads the player
 * to the hunter-office button. Initialzie freezes the page's scrolling and center-on-click
 * behaviour, then picks a step from the current tutorial status. The steps use the same
 * m_ProgressCount sub-steps as the control room: 0 waits for bAfterOpenPanel, 1 waits for the
 * serif, 10 arms the button and 11 is done. Pressing the button completes the tutorial status, and
 * only after that completes does the hunter-office scene load.
 */
using UnityEngine;
using System.Collections.Generic;
using UniLinq;

/// <summary>
/// 施設ページでのチュートリアル
/// </summary>
public class Tutorial_Facilities : MonoBehaviour {
	public UIButton m_BtnHunterOffice;
	
	public UIScrollView m_ScrollView;
	
	/// <summary>
	/// Initialzie disables each entry, together with m_ScrollView.
	/// </summary>
	public List<UICenterOnClick> m_BtnCenterOnClickList = new List<UICenterOnClick>();
	
	private MLTutorialSerifEnum.Serial m_PlaySerial = MLTutorialSerifEnum.Serial.oprtk_01157; // 適当
	
	private SimpleStateMachine m_StateMachine;
	private MLAdvManager  m_AdvManger;
	private int m_ProgressCount = 0;
	private bool m_bAfterOpenPanel = false;
	public bool bAfterOpenPanel {set {m_bAfterOpenPanel = value;} }
	
	private int m_ContinueCount = 0;
	
	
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
	
	public void Initialzie(MLAdvManager i_AdvManager)
	{
		m_BtnCenterOnClickList.Do(cnt => {
			cnt.enabled = false;
		});
		
		m_AdvManger = i_AdvManager;
		m_ScrollView.enabled = false;
		
		// Unlike the control room, no status completion runs first; the status is read directly.
		m_StateMachine.Goto(_tutprialStateCheck);
	}
	
	private void _tutprialStateCheck(bool i_bFirst)
	{
		m_ProgressCount = 0;
		MLConstantEnum.Tutorial tutorial = MLTutorialManager.GetTutorialStatus();
		// Only six statuses are handled here; for any other status the machine stays in this check
		// without a Goto.
		switch(tutorial)
		{
		case MLConstantEnum.Tutorial.TP_GO_HUNTER_OFFICE:
			m_PlaySerial     = MLTutorialSerifEnum.Serial.oprtk_01220;
			m_ContinueCount  = 0;
			m_StateMachine.Goto(_tpGoHunterOffice);	
			break;
		case MLConstantEnum.Tutorial.TP_TQ1_GO_HUNTER_OFFICE:
			m_PlaySerial     = MLTutorialSerifEnum.Serial.oprtk_01254;
			m_ContinueCount  = 0;
			m_StateMachine.Goto(_tq1EndHunterOffice);	
			break;
		case MLConstantEnum.Tutorial.TP_GO_OFFICE_TQ2:
			m_PlaySerial     = MLTutorialSerifEnum.Serial.oprtk_01257;
			m_ContinueCount  = 0;
			m_StateMachine.Goto(_tq2GoHunterOffice);	
			break;
		case MLConstantEnum.Tutorial.TP_TQ2_GO_HUNTER_OFFICE:
			m_PlaySerial     = MLTutorialSerifEnum.Serial.oprtk_01254;
			m_ContinueCount  = 0;
			m_StateMachine.Goto(_tq2EndHunterOffice);	
			break;
		case MLConstantEnum.Tutorial.TP_GO_OFFICE_TQ3:
			m_PlaySerial     = MLTutorialSerifEnum.Serial.oprtk_01283;
			m_ContinueCount  = 0;
			m_StateMachine.Goto(_tq3GoHunterOffice);	
			break;
		case MLConstantEnum.Tutorial.TP_TQ3_GO_HUNTER_OFFICE:
			m_PlaySerial     = MLTutorialSerifEnum.Serial.oprtk_01319;
			m_ContinueCount  = 0;
			m_StateMachine.Goto(_tq3EndHunterOffice);	
			break;
		}
	}
	
	// ハンターオフィスへ行こう
	private void _tpGoHunterOffice(bool i_bFirst)
	{
		switch(m_ProgressCount)
		{
		// パネルが開いた後に、初期化してます
		case 0:
			if(m_bAfterOpenPanel == true)
			{
				// Sends a fixed serial with a last argument of 0, which match the values
				// _tutprialStateCheck stores for this status, so m_PlaySerial is not read here.
				MLTutorialManager.SendSerifOfSerialNumber(
				MLTutorialSerifEnum.Serial.oprtk_01220, () => {
						m_ProgressCount = 10;
					}, m_AdvManger, 0);

				m_ProgressCount = 1;
			}
			break;
		case 1:
			// メッセージ送信中	
			break;
		case 10:
			MLTutorialGUI.ShowArrow(Arrow.Down, m_BtnHunterOffice);
			MLTutorialManager.SetActiveBtn(
			m_BtnHunterOffice, () => {
				// Input stays blocked from the click until the status completion callback below
				// ends it.
				InteractionBlocker.StartForNested(InteractionBlocker.Type.Default);
				MLTutorialManager.HideArrowAll();
				MLTutorialManager.RemoveBallon();
				MLTutorialManager.CompleteStatus(() => {
					InteractionBlocker.EndForNested(InteractionBlocker.Type.Default);
					// The scene changes only after CompleteStatus reports back, and the blocker is
					// released just before that.
					MLSceneManager.ChangeScene("HunterOfficeScene", null);
				});
			}, BtnClick.Once);
			m_ProgressCount = 11;
			break;
		case 11:
			break;
		}
	}
	
	//! ハンターオフィス前でのクエスト終了時
	private void _tq2GoHunterOffice(bool i_bFirst)
	{
		this._goHunterOffice();	
	}
	//! ハンターオフィス前でのクエスト終了時
	private void _tq3GoHunterOffice(bool i_bFirst)
	{
		this._goHunterOffice();	
	}

	//! ハンターオフィスヘ戻ろう
	private void _tq1EndHunterOffice(bool i_bFirst)
	{
		this._goHunterOffice();	
	}
	
	//! ハンターオフィスヘ戻ろう
	private void _tq2EndHunterOffice(bool i_bFirst)
	{
		this._goHunterOffice();	
	}
	
	//! ハンターオフィスヘ戻ろう
	private void _tq3EndHunterOffice(bool i_bFirst)
	{
		this._goHunterOffice();	
	}
	
	//! ハンターオフィスへ行こう
	private void _goHunterOffice()
	{
		// Same flow as _tpGoHunterOffice, but sends the m_PlaySerial and m_ContinueCount that
		// _tutprialStateCheck chose.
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
			MLTutorialGUI.ShowArrow(Arrow.Down, m_BtnHunterOffice);
			MLTutorialManager.SetActiveBtn(
			m_BtnHunterOffice, () => {
				InteractionBlocker.StartForNested(InteractionBlocker.Type.Default);
				MLTutorialManager.HideArrowAll();
				MLTutorialManager.RemoveBallon();
				MLTutorialManager.CompleteStatus(() => {
					InteractionBlocker.EndForNested(InteractionBlocker.Type.Default);
					MLSceneManager.ChangeScene("HunterOfficeScene", null);
				});
			}, BtnClick.Once);
			m_ProgressCount = 11;
			break;
		case 11:
			break;
		}
	}
}
