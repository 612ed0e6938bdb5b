/*
 * Runs a touch-driven debug overlay for the map scene as a small state machine stepped every frame
 * from Update. When a state is entered (bFirst true), its method either stores a delegate of IMGUI
 * calls in m_guiAction or clears it. The idle and touch-wait states draw nothing. From the wait
 * state, a touch inside the top strip opens the main panel, and that panel's toggle button closes
 * it again. The two public picker methods store a callback and switch to a state that reports the
 * user's choice through it.
 */
using System;
using UnityEngine;

public class MapDebugGUI : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the running instance, so other code can reach the Show methods statically.
	/// </summary>
	public static MapDebugGUI V;
	SimpleStateMachineWaitCnt m_sm;
	int m_screenWidth;
	int m_screenHeight;
	/// <summary>
	/// Built from Screen.width on first read and then cached, so a later resolution change does not
	/// resize the strip. The touch test and the toggle button both use it.
	/// </summary>
	Rect m_onOffRect { get { return __onOffRect ?? (__onOffRect = new Rect(0, 100, Screen.width, 30)).Value; } }
	Rect? __onOffRect;
	/// <summary>
	/// Drawing delegate for the current state; null means that state draws nothing.
	/// </summary>
	Action m_guiAction;
	
	bool m_orgMemAlloc;
	public string m_info;
	/// <summary>
	/// Stored by the picker Show methods. The picker delegates call it with false for CANCEL and
	/// true for a confirmed choice.
	/// </summary>
	Action<bool> m_callback;
	/// <summary>
	/// Scroll offset of the dungeon picker, kept across frames so the list stays where the user
	/// scrolled it.
	/// </summary>
	Vector2 m_scpos;

	
	// Use this for initialization
	void Awake()
	{
		V = this;
	}
	
	// Use this for initialization
	void Start()
	{
		m_screenWidth = Screen.width;
		m_screenHeight = Screen.height;
		
		m_guiAction = null;
		
		m_orgMemAlloc = MLDebugDispMalloc.DisplayMalloc.m_use;
		m_sm = new SimpleStateMachineWaitCnt();
		// Starts idle, so nothing is drawn or touch-tested until one of the Show methods is
		// called.
		m_sm.Goto(S_IDLE);
	}
	
	// Update is called once per frame
	void Update()
	{
		m_sm.Update();
	}

	//============================================
	/// S_WAIT_TOUCH
	void S_WAIT_TOUCH(bool bFirst)
	{
		if (bFirst) {
			m_guiAction = null;
		}
		else {
			Vector3? p = null;
			// With no touch this frame the state keeps waiting. Only the first touch is ever
			// tested.
			if (Input.touchCount == 0) {
				return;
			}
			
			p = VectorUtil.ToVector3(Input.touches[0].position);
			Vector3 pos = p.Value;
			// The touch is converted using the height cached in Start, so the same rect can serve
			// both this test and the GUI.Button.
			Vector2 cpos = GuiUtil.ConvertInputPosition(pos, m_screenHeight);
			if (m_onOffRect.Contains(cpos)) {
				m_sm.Goto(S_SHOW);
			}
		}
	}
	
	/// S_IDLE
	void S_IDLE(bool bFirst)
	{
		if (bFirst) {
			m_guiAction = null;
		}
	}

	/// S_SHOW
	void S_SHOW(bool bFirst)
	{
		if (bFirst) {
			m_guiAction = 
				()=>{
				if (GUI.Button(m_onOffRect, "DEBUG GUI ON/OFF")) {
					MLDebugDispMalloc.DisplayMalloc.m_use = false;
					m_guiAction = null;
					// Turning the panel off also turns off the malloc display, then goes back to
					// waiting for a tap, passing 15 to Goto along with the state.
					m_sm.Goto(S_WAIT_TOUCH, 15);
				}
				
				GUILayout.BeginArea(new Rect(0, 130, 150, 400));
				
				if (MLTutorialManager.IsTutorial()) {
					if (GUILayout.Button("ダンジョンへ強制移動", GUILayout.Height(50))) {
						// TP_END is only a starting value. For NONE it is never applied, because
						// the block below is skipped.
						MLConstantEnum.Tutorial status = MLConstantEnum.Tutorial.TP_END;
						switch (DungeonInfo.m_tutest) {
						case TUTORIALTEST.NONE:
							break;
						case TUTORIALTEST.TQ_1:
							status = MLConstantEnum.Tutorial.TP_TQ1_DUNGEON;
							break;
						case TUTORIALTEST.TQ_2:
							status = MLConstantEnum.Tutorial.TP_TQ2_DUNGEON;
							break;
						case TUTORIALTEST.TQ_3:
							status = MLConstantEnum.Tutorial.TP_TQ3_GO_DEUNGEON;
							break;
						}
						
						if (DungeonInfo.m_tutest != TUTORIALTEST.NONE) {
							TQ_MainControl.V.Init();
							MLTutorialManager.SetStatus(status, null);
						}
						
						// In every tutorial case, the debug flag and a fixed detail id are set
						// before MapScene is asked to load the dungeon scene.
						DungeonInfo.m_bDungeonDebungOn = true;
						DungeonInfo.m_dungeon_detail_id = "dg_0000_01";
						GameObject.Find("MapScene").SendMessage("LoadDungeonScene");
					}
				}
				else {
					if (GUILayout.Button("CHANGE MODEL", GUILayout.Height(50))) {
						// A tank id of 0 means there is no tank to ride, so the toggle does
						// nothing.
						if (MLLocalCharaData.front_user_character.user_tank_id == 0) {
							return;
						}
						
						MLLocalCharaData.front_user_character.bRideTank = !MLLocalCharaData.front_user_character.bRideTank;
						// The map's chara-or-tank flag is kept as the inverse of bRideTank; true
						// means the character model is shown.
						DungeonInfo.m_charaOrTank = !MLLocalCharaData.front_user_character.bRideTank;
						Main2DBase.baseInstance.changeRideAction();
					}
					
					if (GUILayout.Button(MLDebugDungeon.Encount.m_use ? "エンカウント有効中" : "エンカウント無効中", GUILayout.Height(50))) {
						MLDebugDungeon.Encount.m_use = !MLDebugDungeon.Encount.m_use;
					}
					
					GUILayout.Height(20);
					
					if (GUILayout.Button("戻る", GUILayout.Height(50))) {
						MLSceneManager.ChangeScene("DebugMenuScene", null);
					}
				}
				
				GUILayout.Label(m_info);
				
				string dinfo = "area_id : " + DungeonInfo.m_areaId;
				dinfo += "\nEncount Rate : " + DungeonInfo.m_cur_map_encout_rate;
				dinfo += "\nWalk Num : " + DungeonInfo.m_now_walk_num;
				dinfo += "\nNext Encount : " + DungeonInfo.m_multi_decide_encount_walk_num;
				dinfo += "\nDuration Value : " + DungeonInfo.m_iDurationVal;
				if (MapCameraMove.instance != null && MapCameraMove.instance.m_camera != null) {
					dinfo += "\ncamera pos : " + MapCameraMove.instance.m_camera.transform.position;
				}

				GUILayout.Label(dinfo);
				
				GUILayout.EndArea();
			};
		}
	}
	
	void S_DUMMY_SELECT_DUNGEON(bool bFirst) {
		if (bFirst) {
			m_guiAction = ()=>{
				bool res = false;
				bool cancel = false;
				GUILayout.BeginArea(RectUtil.GetCenterRectOnScreen(200, 500));
				m_scpos = GUILayout.BeginScrollView(m_scpos,GUILayout.Width(200), GUILayout.Height(500));
				GUILayout.Label(DungeonInfo.m_dungeon_id);
				if (GUILayout.Button("CANCEL", GUILayout.Height(50))) {
					// CANCEL sends false, while picking a detail id below sends true, so the flag
					// passed to the callback means a choice was made.
					res = true;
					cancel = false;
				}
				
				// Shows one button per detail id of the current dungeon. The first one pressed is
				// stored, drawing is cleared and the loop ends.
				var arrs = DungeonDB.Get_dungeon_detail_id_ALL(DungeonInfo.m_dungeon_id);
				foreach (var arr in arrs) {
					if (GUILayout.Button(arr, GUILayout.Height(50))) {
						DungeonInfo.m_dungeon_detail_id = arr;
						res = true;
						cancel = true;
						m_guiAction = null;
						break;
					}
				}
				GUILayout.Label(m_info);
				GUILayout.EndScrollView();
				GUILayout.EndArea();
				
				// The callback runs after EndArea, so the layout groups are already closed when
				// the caller reacts.
				if (res) {
					m_callback(cancel);
				}
			};
		}
	}
	
	void S_DUMMY_SELECT_ENCOUT(bool bFirst) {
		if (bFirst) {
			m_guiAction = ()=>{
				bool res = false;
				bool cancel = false;
				GUILayout.BeginArea(RectUtil.GetCenterRectOnScreen(200, 500));
				
				if (GUILayout.Button("CANCEL", GUILayout.Height(50))) {
					res = true;
					cancel = false;
				}
				
				// Confirms the current encounter id. As in the dungeon picker, the callback gets
				// true here and false for CANCEL.
				if (GUILayout.Button(DungeonInfo.m_encount_id + "\nエンカウントへ ")) {
					res = true;
					cancel = true;
				}
				
				GUILayout.Label(m_info);
				
				GUILayout.EndArea();
				
				if (res) {
					m_callback(cancel);
				}
			};
		}
	}

	/// <summary>
	/// Opens the main panel directly, skipping the wait for a touch.
	/// </summary>
	public void ShowDefaultGUI()
	{
		m_sm.Goto(S_SHOW);
	}
	
	public void ShowDummySelectDungeon(Action<bool> callback)
	{
		m_callback = callback;
		m_sm.Goto(S_DUMMY_SELECT_DUNGEON);
	}
	
	public void ShowDummySelectEncount(Action<bool> callback)
	{
		m_callback = callback;
		m_sm.Goto(S_DUMMY_SELECT_ENCOUT);
	}
}
