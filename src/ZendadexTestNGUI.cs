/*
 * Battle UI test scene run by a SimpleStateMachineWaitCnt that _update advances each frame. Each
 * state handler takes bFirst: it does setup when bFirst is true and polls or moves on when it is
 * false. The chain runs S_INIT_SWF, S_INIT_UI, S_READY, S_OPEN and then S_IDLE, which reads
 * keyboard shortcuts. OnGUI adds an exit button and a hideable grid of debug buttons positioned by
 * setPos, all acting on the Battle2UI found under this object.
 */
using UnityEngine;
using UniLinq;

public class ZendadexTestNGUI : MLSceneBase
{
	/// <summary>
	/// Set true in the second pass of S_READY, after the four character slots are filled.
	/// </summary>
	public bool m_bReady{ get; private set; }

	private SimpleStateMachineWaitCnt m_sm = null;
	public Battle2UI m_ui{ get; private set; }

	private bool m_debug_btn = false;

	/// <summary>
	/// Open state toggled only by the O key in S_IDLE.
	/// </summary>
	private bool bOpen = false;


	protected override void _awake()
	{
	}

	protected override void _start()
	{
		m_ui = GetComponentInChildren<Battle2UI>();

		m_sm = new SimpleStateMachineWaitCnt();

		m_sm.Goto(this.S_INIT_SWF, 0);
	}

	protected override void _update(float i_DeltaTime)
	{
		// m_sm is null until _start creates it.
		if(m_sm != null)
		{
			m_sm.Update();
		}
	}

	protected override void _destroy()
	{
		Battle2Shutter.OPEN();
	}


	void S_INIT_SWF(bool bFirst)
	{
		// Work is done on entry only; the Goto at the end moves the machine on from the same call.
		if(!bFirst) return;

		UniSwf.Initialize();

		UniSwf.FitCamera( UniSwf.instance );

		m_sm.Goto(this.S_INIT_UI, 0);
	}

	void S_INIT_UI(
		bool bFirst
	){
		if(bFirst)
		{
			m_ui.Init();
		}

		else
		{
			// Later passes poll until the UI reports ready and user data is loaded, then turn on
			// debug mode on the NGUI root and move on.
			if(
				m_ui.m_bReady
			&&	Global.param.user.user != null
			){
				var p = m_ui.GetComponentInChildren<UIBattleNGUIRoot>();
				p.m_is_debug = true;


				m_sm.Goto( this.S_READY, 0 );
			}
		}
	}


	void S_READY(
		bool bFirst
	){
		if(bFirst)
		{
			// Each of the four slots (leader, mem1, mem2, helper) adds either a filled param or
			// null, so AddCharacter is called exactly four times. A zero id, or a zero helper
			// flag, marks an empty slot. For example, an empty mem1 yields param, null, param,
			// then the helper entry.
			MLLocalCharaData.Reset();

			UIBattleCharacterParam p = null;

			if(MLLocalCharaData.m_leader.user_character_id != 0)
			{
				p = new UIBattleCharacterParam();
				p.Init( MLLocalCharaData.m_leader );
				m_ui.AddCharacter( p );
			}
			else
			{
				m_ui.AddCharacter( null );
			}


			if(MLLocalCharaData.m_mem1.user_character_id != 0)
			{
				p = new UIBattleCharacterParam();
				p.Init( MLLocalCharaData.m_mem1 );
				m_ui.AddCharacter( p );
			}
			else
			{
				m_ui.AddCharacter( null );
			}

			if(MLLocalCharaData.m_mem2.user_character_id != 0)
			{
				p = new UIBattleCharacterParam();
				p.Init( MLLocalCharaData.m_mem2 );
				m_ui.AddCharacter( p );
			}
			else
			{
				m_ui.AddCharacter( null );
			}


			if(MLLocalCharaData.m_helper_flag != 0)
			{
				p = new UIBattleCharacterParam();
				p.Init( MLLocalCharaData.m_helper );
				m_ui.AddCharacter( p );
			}
			else
			{
				m_ui.AddCharacter( null );
			}


			m_ui.OnClickEvent_RideBtn(
				(ButtonUIWrap btn) =>
				{
					var b = true;

					var active = m_ui.GetActiveCharacterParam();
					if(active != null)
					{
						// XOR with true flips the ride flag of the active character.
						active.m_is_ride ^= b;
						m_ui.UpdateRide();

						if(active.m_is_ride) m_ui.SetText("戦車に乗ったよ");
						else m_ui.SetText("戦車から降りたよ");
					}
				}
			);


			m_ui.OnClickEvent_CloseSkip(
				(bool f) =>
				{
					m_ui.SetText("戦闘スキップ");
				}
			);
		}

		else
		{
			// Ready is raised one pass after setup. S_OPEN then opens the UI on its own second
			// pass before handing over to S_IDLE.
			m_bReady = true;

			m_sm.Goto(S_OPEN, 0);
		}
	}


	void S_IDLE(
		bool bFirst
	){
		if(
			Input.GetKeyDown(KeyCode.O)
		){
			bOpen = !bOpen;

			if(bOpen)
			{
				m_ui.Open();
			}
			else
			{
				m_ui.Close();
			}
		}


		if(
			Input.GetKeyDown( KeyCode.C )
		){
			var s = "コンティニュー候補ジム";
			var y_cost = MathUtil.RandomRange( 0, 99 );
			var r_cost = MathUtil.RandomRange( 1, 15 );

			m_ui.Continue(
				s,  y_cost, r_cost,  (bool f) => { if(f){ m_ui.SetText("コンティニューした"); } else{ m_ui.SetText("コンティニューしない"); } }
			);

			// Clears the text right after the continue dialog is requested; the callback's text
			// replaces it when the callback runs.
			m_ui.SetText(string.Empty);

		}

		if(
			Input.GetKeyDown( KeyCode.A )
		){
			UniSwf.SetButtonActive( !UniSwf.GetButtonActive() );
		}


		if(
			Input.GetKeyDown(KeyCode.B)
		){
		}

		if(
			Input.GetKeyDown( KeyCode.E )
		){
			MLTutorialManager.SetActiveBtnSwf(
				m_ui.m_btn_menu,
				() => { },
				BtnClick.Once
			);
		}
	}

	void S_OPEN(
		bool bFirst
	){
		if(bFirst)
		{
		}

		else
		{
			{
				m_ui.Open();
			}

			m_sm.Goto(S_IDLE, 0);
		}
	}


	void OnGUI()
	{
		// シーン名表示.
		GUILayout.Label(Application.loadedLevelName);

		GUILayout.Label("Backボタンでデバックメニューへ戻ります");

		float MARGIN_X = Screen.width * 0.04f;
		float MARGIN_Y = Screen.height * 0.03f;

		float NOW_X = MARGIN_X;
		float NOW_Y = MARGIN_Y;

		float INTERSPACE_X = Screen.width * 0.015f;
		float INTERSPACE_Y = Screen.height * 0.015f;

		// Fifteen rows fit the screen height; the gaps subtracted here use INTERSPACE_X, matching
		// setPos.
		float height = (Screen.height - NOW_Y * 2.0f - INTERSPACE_X * 2.0f) / 15.0f;
		float width = (Screen.width - MARGIN_X * 2.0f - INTERSPACE_X * 2.0f) / 3.0f;

		NOW_X = MARGIN_X;
		NOW_Y += INTERSPACE_X;

		if(GUI.Button(new Rect( NOW_X, NOW_Y, width, height), "終了"))
		{
			MLSceneManager.ChangeScene( "ZendadexTestScene" );
			return;
		}
		NOW_X += (width + INTERSPACE_X) * 2.0f;

		// While hidden, only the toggle button is drawn and the rest of OnGUI is skipped.
		if(!m_debug_btn)
		{
			if(GUI.Button(new Rect( NOW_X, NOW_Y, width, height), "cmd_show"))
			{
				m_debug_btn = true;
			}
			return;
		}
		else
		{
			if(GUI.Button(new Rect( NOW_X, NOW_Y, width, height), "cmd_hide"))
			{
				m_debug_btn = false;
			}
		}


		int ct = 0;

		ct = setPos( ct, ref NOW_X, ref NOW_Y );
		if(GUI.Button(new Rect( NOW_X, NOW_Y, width, height), "continue"))
		{
			var s = "コンティニュー候補ジム";
			var y_cost = MathUtil.RandomRange( 0, 99 );
			var r_cost = MathUtil.RandomRange( 1, 15 );

			m_ui.Continue(
				s,  y_cost, r_cost,  (bool f) => { if(f){ m_ui.SetText("コンティニューした"); } else{ m_ui.SetText("コンティニューしない"); } }
			);
		}

		ct = setPos( ct, ref NOW_X, ref NOW_Y );
		if(GUI.Button(new Rect( NOW_X, NOW_Y, width, height), "turn top"))
		{
			// Makes a random entry active, then numbers every entry's turn from 1 to Count in list
			// order.
			var m = MathUtil.RandomRange( 0, m_ui.m_character_param_list.Count - 1 );

			m_ui.SetActive( m_ui.m_character_param_list[m].m_user_character_id );

			for(int i = 0; i < m_ui.m_character_param_list.Count; ++i)
			{
				m_ui.m_character_param_list[i].m_turn_no = i + 1;
			}
			m_ui.UpdateParam();
		}


		ct = setPos( ct, ref NOW_X, ref NOW_Y );
		if(GUI.Button(new Rect( NOW_X, NOW_Y, width, height), "turn end"))
		{
			m_ui.SetActive(0);

			// Clears the active character and resets only the first entry's turn number.
			m_ui.m_character_param_list[0].m_turn_no = 0;

			m_ui.UpdateParam();
		}

		ct = setPos( ct, ref NOW_X, ref NOW_Y );
		if(GUI.Button(new Rect( NOW_X, NOW_Y, width, height), "mark on"))
		{
			m_ui.m_character_param_list.Do(
				(f) =>
				{
					m_ui.SetMark( f.m_user_character_id );
				}
			);
		}

		ct = setPos( ct, ref NOW_X, ref NOW_Y );
		if(GUI.Button(new Rect( NOW_X, NOW_Y, width, height), "mark off"))
		{
		}

		ct = setPos( ct, ref NOW_X, ref NOW_Y );
		if(GUI.Button(new Rect( NOW_X, NOW_Y, width, height), "cmd open"))
		{
			m_ui.Open();
		}

		ct = setPos( ct, ref NOW_X, ref NOW_Y );
		if(GUI.Button(new Rect( NOW_X, NOW_Y, width, height), "cmd close"))
		{
			m_ui.Close();
		}

		ct = setPos( ct, ref NOW_X, ref NOW_Y );
		if(GUI.Button(new Rect( NOW_X, NOW_Y, width, height), "bgm"))
		{
			var s = "bgm_002";
			AudioController.PlayMusic( s );
		}

		ct = setPos( ct, ref NOW_X, ref NOW_Y );
		if(GUI.Button(new Rect( NOW_X, NOW_Y, width, height), "shutter"))
		{
			Battle2Shutter.CLOSE( Battle2Shutter.TYPE.BATTLE_FIN );
		}

		ct = setPos( ct, ref NOW_X, ref NOW_Y );
		if(GUI.Button(new Rect( NOW_X, NOW_Y, width, height), "DepthLow"))
		{
			Battle2Shutter.DepthLow();
		}

		ct = setPos( ct, ref NOW_X, ref NOW_Y );
		if(GUI.Button(new Rect( NOW_X, NOW_Y, width, height), "DepthReset"))
		{
			Battle2Shutter.DepthReset();

		}
	}


	public int setPos( int ct, ref float x, ref float y)
	{
		float MARGIN_X = Screen.width * 0.04f;
		float MARGIN_Y = Screen.height * 0.03f;

		float INTERSPACE_X = Screen.width * 0.015f;
		float INTERSPACE_Y = Screen.height * 0.015f;

		float height = (Screen.height - MARGIN_Y * 2.0f - INTERSPACE_X * 2.0f) / 15.0f;
		float width = (Screen.width - MARGIN_X * 2.0f - INTERSPACE_X * 2.0f) / 3.0f;


		// The column is ct mod 3, and y steps down one row when a new row starts. At 1920×1080 the
		// width is 569.6 and the gap is 28.8, so ct 1 gives x = 76.8 + 598.4 = 675.2, and each row
		// step is 63.84 + 28.8 = 92.64.
		x = MARGIN_X + (width + INTERSPACE_X) * (ct % 3);
		if(ct % 3 == 0) y = y + (height + INTERSPACE_X);

		// Returns the next index, which OnGUI threads through every debug button.
		ct++;
		return ct;
	}
}
