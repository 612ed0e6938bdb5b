/*
 * Runs an on-screen debug panel for the dungeon as a state machine that Update advances each
 * frame. S_SHOW_HELP builds a GUILayout delegate that shows DungeonInfo's database text, encounter
 * counters and player position, with buttons for hints, detector speed and radar, leaving the
 * dungeon and toggling encounters. S_WAIT_TOUCH hides the panel and waits for a touch on the spot
 * where its ON/OFF button was last drawn. S_DUNGEON_END asks the server to end the dungeon and
 * then returns to the panel. The drawing delegate is kept in m_guiFunc, and the button rectangle
 * captured while drawing is what S_WAIT_TOUCH tests touches against.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Xml.Serialization;

public class DungeonDebugGUI2 : MonoBehaviour
{
	public static DungeonDebugGUI2 V;

	public DungeonPlayer m_player;

	public void SetTreasure( GameObject _goTreasure )
	{
		m_goTreasure = _goTreasure;
	}

	void Awake()
	{
		V = this;
	}

	void Start()
	{
		m_screenWidth = Screen.width;
		m_screenHeight = Screen.height;

		m_guiArea = new Rect(0,100, m_screenWidth, m_screenHeight-100 );

		// Remembers whether the allocation display was on at start, so that returning to the panel
		// turns it back on only in that case.
		m_orgMemAlloc = MLDebugDispMalloc.DisplayMalloc.m_use;


		m_sm = new SimpleStateMachineWaitCnt();
		// Each state method below splits its work on bFirst: entry work when it is true,
		// per-update work otherwise.
		m_sm.Goto( S_SHOW_HELP );
	}

	void Update()
	{
		m_sm.Update();
	}

	void S_WAIT_TOUCH( bool bFirst )
	{
		// On entry the drawing delegate is dropped, so nothing is drawn while waiting.
		if ( bFirst ) {
			m_guiFunc = null;
			return;
		}

		Nullable<Vector3> najiTouchPos = null;

		Vector3 pos;
		Vector2 vec;

		if ( Input.touchCount == 0 ) {
			return;
		}

		// Only the first touch is read, and its position is converted to GUI coordinates so it can
		// be compared with the rectangle recorded while drawing.
		najiTouchPos = VectorUtil.ToVector3(Input.touches[0].position);

		pos = najiTouchPos.Value;
		vec = GuiUtil.ConvertInputPosition( pos, null );

		// If the panel never reached a repaint, no rectangle was recorded and touches are ignored.
		if ( m_onOffRect!=null ) {
			if ( m_onOffRect.Value.Contains(vec) ) {
				m_sm.Goto( S_SHOW_HELP );
			}
		}
	}

	void S_SHOW_HELP( bool bFirst )
	{
		if ( bFirst ) {
			if ( m_orgMemAlloc ) {
				MLDebugDispMalloc.DisplayMalloc.m_use = true;
			}
			return;
		}

		// The delegate is reassigned on each update after entry, and it is what draws the panel.
		m_guiFunc = delegate()
		{
			GUILayout.BeginArea( m_guiArea );

				if ( GUILayout.Button("DEBUG GUI ON/OFF" ) ) {
					MLDebugDispMalloc.DisplayMalloc.m_use = false;

					m_guiFunc = null;
					// Pressing OFF turns off the allocation display, hides the panel and moves to
					// the waiting state, passing a count of 15 to the state machine.
					m_sm.Goto( S_WAIT_TOUCH, 15 );
				}

				// GetLastRect gives the real button rectangle only during Repaint. Adding the area
				// origin (0,100) moves it into screen GUI coordinates, so a button at y = 0 inside
				// the area is saved at y = 100.
				if ( Event.current.type == EventType.Repaint ) {
					Rect lastRect = GUILayoutUtility.GetLastRect();
					lastRect.x += m_guiArea.x;
					lastRect.y += m_guiArea.y;
					m_onOffRect = lastRect;
				}


				GUILayout.Label( DungeonInfo.m_dbInfo );
	            if (DungeonInfo.m_ai != null)
	            {
					GUILayout.Label( DungeonInfo.m_ai.m_info );
	            }


				GUILayout.Label( m_msg );

				string any = "Encount Rate : "+DungeonInfo.m_cur_dungeon_encout_rate;
				any += "\nWalk Num : "+DungeonInfo.m_now_walk_num;
				any += "\nNext Encount : " + DungeonInfo.m_multi_decide_encount_walk_num;
				any += "\nDuration Value : " + DungeonInfo.m_iDurationVal;
				if(DungeonInfo.m_DungeonWatchPlayer!=null && DungeonInfo.m_DungeonWatchPlayer.m_pcc!=null){
					any += "\nPlayer Positon : " + DungeonInfo.m_DungeonWatchPlayer.m_pcc.transform.position;
				}else{
					any += "\nPlayer Positon : " + Vector3.zero;
				}
				
				GUILayout.Label( any );

				GUILayout.BeginHorizontal();

				if ( GUILayout.Button("HINT", GUILayout.Width(80), GUILayout.Height(50) ) ) {
					SendMessage("DEBUGDIROBJFLIP");
				}

				if ( GUILayout.Button( "移動速度\n"+ m_player.detectorGetMoveSpeedString(),GUILayout.Width(80), GUILayout.Height(80)) ) {
					m_player.detectorMoveSpeedChange();
				}
				
				GUILayout.EndHorizontal();

				GUILayout.BeginHorizontal();

				if ( GUILayout.Button("探知機" + m_player.detectorRaderSize(), GUILayout.Width(120), GUILayout.Height(80)) ) {
					m_player.detectorRaderFlip();
				}
				if ( GUILayout.Button("サイズ",GUILayout.Width(80), GUILayout.Height(80) ) ) {
					m_player.detectorRaderChange();
				}

				GUILayout.EndHorizontal();

				GUILayout.BeginHorizontal();

				if ( GUILayout.Button("BACK", GUILayout.Width(100), GUILayout.Height(100) ) )
				{
					// Without the dungeon debug flag, the server is first told the dungeon ended.
					// With the flag set, the menu is requested directly by a message to this
					// object and its parents.
					if ( !DungeonInfo.m_bDungeonDebungOn ) {
						m_sm.Goto( S_DUNGEON_END );
					} else {
						SendMessageUpwards("LoadMenu");
					}
				}

				// The encounter toggle is hidden only while tutorial quest TQ_3 is active.
				if (!MLTutorialManager.IsTutorial() || MLTutorialManager.GetTutorialQuest() != TutotialQuest.TQ_3){
					if ( GUILayout.Button(MLDebugDungeon.Encount.m_use ? "エンカウント\n有効中": "エンカウント\n無効中", GUILayout.Width(100), GUILayout.Height(100) ) ) {
						MLDebugDungeon.Encount.m_use = !MLDebugDungeon.Encount.m_use;
					}
				}

				GUILayout.EndHorizontal();

			GUILayout.EndArea();
		};
	}


	void S_DUNGEON_END( bool bFirst )
	{
		if ( bFirst ) {
			( new NReq_dungeon_end_dungeon() ).start(
				DungeonInfo.m_mapId,
				DungeonInfo.m_dungeon_detail_id,
				delegate( NReq_dungeon_end_dungeon.ResponseData res )
				{
					// The menu loads only when the error check returns false, and in either case
					// the machine goes back to the panel state.
					if ( !ErrorCheck.ResponceErrorCheck( res.header, true ) ) {
						SendMessageUpwards("LoadMenu");
					}
					
					m_sm.Goto( S_SHOW_HELP );
				}
			);
		}
	}

    private SimpleStateMachineWaitCnt m_sm;
    [NonSerialized]
    public string m_msg;
    private int m_screenWidth;
    private int m_screenHeight;
    private Rect m_guiArea;
    private Action m_guiFunc;
    public GUISkin m_smartPhoneSkin;
    private Nullable<Rect> m_onOffRect;
    private bool m_orgMemAlloc;
    private GameObject m_goTreasure = null;
}
