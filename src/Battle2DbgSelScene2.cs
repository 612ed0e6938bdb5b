/*
 * A debug scene for setting up a battle. On start it loads three fixed test enemies into the fight
 * engine and marks slot 0 as ridden. It then runs state methods through m_sm, which _update steps.
 * Each state replaces m_guiFunc when it is entered, and OnGUI calls m_guiFunc, so the screen shows
 * only the current state's buttons. The flow is: wait for DungeonDB, choose a new or resumed
 * battle, then the selection screen. The selection screen's buttons write the static option fields
 * and Battle2Info.m_encount_id. Because those fields are static, the chosen options outlive this
 * scene instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class Battle2DbgSelScene2 : MLSceneBase
{
	//世界設定
	public enum FORCE_SUPRISEATTACK
	{
		RANDOM,
		PLAYER,
		ENEMY,
		NEVER,
	}
	public GUISkin m_skin;
	public static bool m_bUseOld;
	public static bool IsOld() {return m_bUseOld;}
	/// <summary>
	/// Enemy count mode. The selection screen cycles it 0→1→2→0: 0 is random, 1 is maximum, 2 is
	/// minimum. Any other value shows an empty label.
	/// </summary>
	public static int m_MaxMinRandomMonsterNum = 0;//0 RANDOM 1 FULL 2 MIN 
	public static FORCE_SUPRISEATTACK m_forceSuppriseAttack;
	public enum MONSTER_LEVEL
	{
		LEVEL_1,
		RANDOM_AS_SPECIFIED,
	}
	public static MONSTER_LEVEL m_monster_level;

	/// <summary>
	/// _update calls this without a null check, so _start must have created it first.
	/// </summary>
	SimpleStateMachineWaitCnt m_sm;
	/// <summary>
	/// Holds the GUI for the current state. It is null until the first state sets it, and each
	/// state replaces it on entry.
	/// </summary>
	System.Action m_guiFunc;
	protected override void _start(){
		MLLocalCharaData.Update();
		// Builds three level-5 enemies that share encounter pattern "3sGR". The second and third
		// get group ids 1 and 2, while the first keeps the default group_id.
		List<Battle2AI.AIFightEngine.ENEMY_LIST> list = new List<Battle2AI.AIFightEngine.ENEMY_LIST>();
		{
			var st = new Battle2AI.AIFightEngine.ENEMY_LIST{ 
			enemy_id = "MNO_B00003", 
			enemy_lv = 5,
			encount_pattern_id = "3sGR",
			};
			list.Add(st);
		}
		{
			var st = new Battle2AI.AIFightEngine.ENEMY_LIST{ 
			enemy_id = "MNO_B00005", 
			enemy_lv = 5,
			group_id = 1,
			encount_pattern_id = "3sGR",
			};
			list.Add(st);
		}
		{
			var st = new Battle2AI.AIFightEngine.ENEMY_LIST{ 
			enemy_id = "MNO_B00006", 
			enemy_lv = 5,
			group_id = 2,
			encount_pattern_id = "3sGR",
			};
			list.Add(st);
		}
		Battle2AI.AIFightEngine.Fight_Init(list);
		Battle2AI.AIFightEngine.ride(0,true);//テスト用デフォルトで乗っているようにしておく！
		m_sm = new SimpleStateMachineWaitCnt();
		// The first state waits for dungeon data before any menu is shown.
		m_sm.Goto(S_WAIT_FOR_GETDB_FROMSERVER);
	}
	void log_draw(List<Battle2AI.AIFightEngine.LOG_LIST> l){
		foreach (var i in l) {
		}
	}
	protected override void _update(float t){
		m_sm.Update();
	}
	void OnGUI(){
		// The inspector skin is applied only when one is assigned; otherwise the current GUI skin
		// stays.
		if (m_skin != null) {
			GUI.skin = m_skin;
		}
		if (m_guiFunc != null) {
			m_guiFunc ();
		}
	}
	//サーバーから確実にゲットできたらまちがいなく！
	void S_WAIT_FOR_GETDB_FROMSERVER(bool bFirst){
		// On entry it opens the shutter and shows a 100x100 centred label. The rect is computed
		// once, from the screen size at that moment. Later calls poll DungeonDB.isReady each frame
		// until the data is there.
		if (bFirst) {
			Battle2Shutter.OPEN();
			Rect rCenter = RectUtil.GetCenterRectOnScreen(100f,100f);
			m_guiFunc = () =>
				{
					GUI.Button(rCenter, "通信中・・・");
				};
		} else {
			if (DungeonDB.isReady) {
				m_sm.Goto(S_CHECK_NEW_OR_OLD);
			}
		}
	}
	/// <summary>
	/// Does its work only on the first call. The GUI it installs offers three choices: a new battle
	/// via S_SEL, resuming (RESUME start mode, then Battle2Scene), or returning to the debug menu.
	/// </summary>
	void S_CHECK_NEW_OR_OLD(bool bFirst){
		if (bFirst) {
			Rect rCenter = RectUtil.GetCenterRectOnScreen(400,300);
			m_guiFunc = () =>
				{	
					GUILayout.BeginArea(rCenter);
					if(GUILayout.Button("--2--新規バトル--2--",GUILayout.Height(50))){

							m_sm.Goto(S_SEL);


					}
					if(GUILayout.Button("新規バトル【復旧】\nプレイ前にメニュー[Test→復旧]でデータをセットして下さい！",GUILayout.Height(80))){
						Battle2Info.m_startMode = Battle2.STARTMODE.RESUME;
						MLSceneManager.ChangeScene("Battle2Scene");

					}
					if(GUILayout.Button("戻る",GUILayout.Height(40))){
						MLSceneManager.ChangeScene("DebugMenuScene");
					}
					GUILayout.EndArea();
				};
		}
	}
	void S_SEL(bool bFirst){
		if (bFirst) {
			// Encounter ids are read once on entry, so the grid keeps showing this array for as
			// long as the state lasts.
			string[] ids = Battle2DB.m_all_encount_ids;
			// Number of encounter buttons per row.
			int skip = 4;
			Rect rBack = new Rect(Screen.width - 100, 0, 100, 100);
			Rect rStart = new Rect(0, 100, Screen.width, 50);
			Rect rOptions = new Rect(0, 150, Screen.width, 100);
			// The encounter area starts at y=250 and has height Screen.height-300, so it ends 50
			// pixels above the bottom of the screen.
			Rect rEncout = new Rect(0, 250, Screen.width, Screen.height - 300);
			m_guiFunc = () =>
			{
				if(GUI.Button(rBack,"戻る")){
					MLSceneManager.ChangeScene("DebugMenuScene");
				}
				if(GUI.Button(rStart," --2--START : " + Battle2DB.GetEncountInfo())){
				}
				GUILayout.BeginArea(rOptions);
				// m_pos is a field, so the options scroll position persists between GUI passes.
				m_pos = GUILayout.BeginScrollView(m_pos);
				GUILayout.BeginHorizontal();
					if (GUILayout.Button( "Room:" + DungeonSetup2.dbg_room,GUILayout.Height(50),GUILayout.Width(200))) {
						DungeonSetup2.dbg_room = "change";
					}
					if (GUILayout.Button("Weather:",GUILayout.Height(50))) {
					}
				GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal();
					if (GUILayout.Button("不意打ち\n" + m_forceSuppriseAttack.ToString(),GUILayout.Height(50))) {
						m_forceSuppriseAttack = EnumUtil.GetNextCyclic<FORCE_SUPRISEATTACK>(m_forceSuppriseAttack);
					}
					string str = string.Empty;
					switch(m_MaxMinRandomMonsterNum)
					{
						case 0:
							str = "ランダム";
							break;
						case 1:
							str = "最大数";
							break;
						case 2:
							str = "最少数";
							break;
					}
					if (GUILayout.Button("敵実体化\n " + str,GUILayout.Height(50))) {
						// The modulo wraps 2 back to 0, keeping the mode within 0–2.
						m_MaxMinRandomMonsterNum = (m_MaxMinRandomMonsterNum + 1)%3;
					}
					if(GUILayout.Button("敵レベル\n" + m_monster_level.ToString(),GUILayout.Height(50)))
					{
						m_monster_level = EnumUtil.GetNextCyclic<MONSTER_LEVEL>(m_monster_level);
					}
				GUILayout.EndHorizontal();
				GUILayout.EndScrollView();
				GUILayout.EndArea();
				GUILayout.BeginArea(rEncout);
				m_pos2 = GUILayout.BeginScrollView(m_pos2);
				if(ids != null){
					// Lays the ids out in rows of skip buttons. For example, 10 ids give rows
					// starting at 0, 4 and 8, and the last row holds only ids 8 and 9 because
					// indexes past the end are skipped.
					for(int i = 0;i < ids.Length;i += skip){
						GUILayout.BeginHorizontal();
						for(int ii = 0;ii < skip;ii++){
							if(i+ii >= ids.Length){continue;}
							if(GUILayout.Button(ids[i+ii],GUILayout.Height(50))){
								// Only records the chosen id in Battle2Info; the screen stays in
								// this state.
								Battle2Info.m_encount_id = ids[i+ii];
							}
						}
						GUILayout.EndHorizontal();
					}
				}

				GUILayout.EndScrollView();
				GUILayout.EndArea();
			};
		}
	}
	/// <summary>
	/// On entry it closes the shutter with the BATTLE_FIN type and calls SetWantCnt(20). A later
	/// call sets NORMAL start mode, loads Battle2Scene and moves to the empty S_END, so the scene
	/// change is requested only once.
	/// </summary>
	void S_CLOSE_SHUTTER(bool bFirst){
		if (bFirst) {
			Battle2Shutter.CLOSE(Battle2Shutter.TYPE.BATTLE_FIN);
			m_sm.SetWantCnt(20);
		} else {
			Battle2Info.m_startMode = Battle2.STARTMODE.NORMAL;
			MLSceneManager.ChangeScene("Battle2Scene");
			m_sm.Goto(S_END);
			
		}
	}
	void S_END(bool bFirst){}

	/// <summary>
	/// Scroll positions for the options area and the encounter area, kept between GUI passes.
	/// </summary>
	Vector2 m_pos;
	Vector2 m_pos2;
}
