/*
 * Top debug menu scene. Its buttons start the title scene, open the debug menu, delete restore
 * files, toggle the tutorial flag, register a team or warm up model loading. Each state installs a
 * closure in m_guiFunc, which OnGUI draws after m_bg inside a full-screen scroll view. Team
 * registration waits for Boot.mst_bParamInitialize, then runs a starter-kit request and a login.
 * Warm-up runs a coroutine that loads and returns each team avatar and tank in turn, then clears a
 * busy flag.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 画面サイズを伸ばさない設計にすることでレイアウトを構成し易くする
/// </summary>
public class TestMenuScene : MLSceneBase
{
	System.Action m_guiFunc;
	public Texture2D m_bg;
	public Texture2D m_sth;
	GUIStyle m_labelCenter;

	SimpleStateMachineWaitCnt m_sm;

	Vector2 m_pos;

	uint m_loadReqMask = 0;
	uint m_loadDoneMask = 0;

	protected override void _start()
	{
		m_sm = new SimpleStateMachineWaitCnt();
		m_sm.Goto(S_MENU, 0);
	}

	protected override void _update(float dt)
	{
		m_sm.Update();
	}

	void OnGUI()
	{
		if (m_labelCenter == null)
		{
			m_labelCenter = new GUIStyle(GUI.skin.label);
			m_labelCenter.alignment = TextAnchor.MiddleCenter;
		}

		GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height));

		//画面が広い場合、ボタンの間が広く開き過ぎるような感じになる。
		//原因はButtonのサイズが指定されている為縦に広がらず、間に余白ができてしまいそれをsliderがとっている為。
		//ボタンを自由に配置したい場合は GUILayout.BeginAreaを使おう

		m_pos=GUILayout.BeginScrollView(m_pos);
			GUILayout.Label(m_bg, m_labelCenter);
			if (m_guiFunc != null) { m_guiFunc(); }
		GUILayout.EndScrollView();

		GUILayout.EndArea();
	}

	void S_MENU(bool bFirsT)
	{
		if (bFirsT)
		{
			m_guiFunc = delegate()
			{
				// The label reads Receiving... until Boot.mst_bParamInitialize is set, but the
				// button changes scene when pressed either way.
				if (GUILayout.Button((Boot.mst_bParamInitialize == false) ? "Receiving..." : "Game Start/ゲーム開始(タイトル)", GUILayout.Height(100)))
				{
					MLSceneManager.ChangeScene("TitleScene", null);
				}

				// Offered only while the team id is 0. The null checks guard each step of
				// Global.param.user.user_detail, and && short-circuits, so the button is not drawn
				// otherwise.
				if (Global.param != null && Global.param.user != null && Global.param.user.user_detail != null && Global.param.user.user_detail.user_team_id==0 &&
					GUILayout.Button("Register Team/チーム登録", GUILayout.Height(100))) 
				{
					m_sm.Goto(S_WAITBEFOREREGISTERTEAM, 0);
				}

				if (Boot.mst_bParamInitialize)
				{
					// Turning the tutorial on deletes the device id and quits; turning it off only
					// flips the flag.
					if (GUILayout.Button("Tutorial:"+ (!MLDebugPrimary.USE_TUTORIAL.m_use ? "OFF" : "ON")+"\n※ONにすると終了し、再起動時に新ユーザで開始します。", GUILayout.Height(100)))
					{
						MLDebugPrimary.USE_TUTORIAL.m_use = !MLDebugPrimary.USE_TUTORIAL.m_use;

						//チュートリアルがONなら、デバイスIDを削除してゲームをクイット
						if (MLDebugPrimary.USE_TUTORIAL.m_use)
						{
							Global.param.DeleteDevideId();
							ApplicatonUtil.Quit();

							// Clears the menu so no buttons are drawn after Quit is requested.
							m_guiFunc = null;
						}
					}
				}

				if (Global.param != null && Global.param.user != null && Global.param.user.user_detail != null && Global.param.user.user_detail.user_team_id != 0 &&
					GUILayout.Button("Speed Access/高速アクセス準備\nアバター・タンクモデル等を先に作成してゲーム中のロードを軽くします。\n本処理自体は１分以上かかります。", GUILayout.Height(100)))
				{
					m_sm.Goto(S_PREPARE_SPEEDING_ACCESS, 0);
				}

				GUILayout.Label(m_sth, m_labelCenter);

				if (GUILayout.Button("Debug Menu/デバッグメニュー", GUILayout.Height(100)))
				{
					MLSceneManager.ChangeScene("DebugMenuScene", null);
				}

				if (GUILayout.Button("Delete Restore Files/復旧ファイル削除", GUILayout.Height(100)))
				{
					MLResumeControl.DeleteAllRestoreFiles();
				}
			};
		}
	}

	/// <summary>
	/// チーム登録のためParam未だParamが初期化されていないのでメニュー失効してWaitする
	/// </summary>
	/// <param name="bFirst"></param>
	void S_WAITBEFOREREGISTERTEAM(bool bFirst)
	{
		if (bFirst)
		{
			Rect rc = RectUtil.GetCenterRectOnScreen(200,100);

			m_guiFunc = delegate()
			{
				GUI.Button(rc, "Receiving...");
			};
		}
		else
		{
			if (Boot.mst_bParamInitialize)
			{
				m_sm.Goto(S_REGISTERTEAM, 0);
			}
		}
	}

	void S_REGISTERTEAM(bool bFirst)
	{
		//現状チーム登録に成功する保証が無いので、成功によらず次のステートへ行く
		//またまたキャッシュ再初期化などを拡張する可能性があるのでその時はこれをHandleResultコールバックで処理する
		if (bFirst)
		{
			NReq_debugapi_starter_kit req = new NReq_debugapi_starter_kit();
			// Returns to S_MENU only after both the starter-kit and the login callbacks have run;
			// until then this state keeps waiting.
			req.start(delegate(NReq_debugapi_starter_kit.ResponseData res)
			{
				//ここでログインしないとreboot()が通らない場合がある
				Global.param.RequestLogin(0, delegate(NReq_base_login.ResponseData res_login)
				{
					m_sm.Goto(S_MENU, 0);
				});
			});
		}
	}

	void S_PREPARE_SPEEDING_ACCESS(bool bFirst)
	{
		if (bFirst)
		{
			Rect rc = RectUtil.GetCenterRectOnScreen(200, 100);
			m_guiFunc = delegate ()
			{
				// CANCEL only changes state; the coroutine started below keeps running.
				if (GUI.Button(rc, "Wait for ready...\nCANCEL"))
				{
					m_sm.Goto(S_MENU, 0);
				}
			};

			m_bBusy_Prepare_speeding_co = true;
			StartCoroutine(_prepare_speeding_access());
		}
		else
		{
			// Polled each frame; once the coroutine clears the busy flag, the menu is re-entered.
			if (! m_bBusy_Prepare_speeding_co)
			{
				m_sm.Goto(S_MENU, 10);
			}
		}
	}

	bool m_bBusy_Prepare_speeding_co;
	IEnumerator _prepare_speeding_access()
	{
		m_bBusy_Prepare_speeding_co = true;

		NR_parts_user_team td = Global.param.user.GetUserTeamData(Global.param.user.user_detail.user_team_id, true);

		// The leader avatar is loaded first, then after a 0.1 second pause the two members and the
		// leader again.
		yield return StartCoroutine(__prepare_speeding_access_avatar(td.leader_user_character_id));

		yield return new WaitForSeconds(0.1f);	//人間ボーンは0.115秒、GPU-Tankは0.08秒掛かる

		yield return StartCoroutine(__prepare_speeding_access_avatar(td.member1_user_character_id));
		yield return StartCoroutine(__prepare_speeding_access_avatar(td.member2_user_character_id));
		yield return StartCoroutine(__prepare_speeding_access_avatar(td.leader_user_character_id));

		yield return StartCoroutine(__prepare_speeding_access_tank(td.leader_user_tank_id));
		yield return StartCoroutine(__prepare_speeding_access_tank(td.member1_user_tank_id));
		yield return StartCoroutine(__prepare_speeding_access_tank(td.member2_user_tank_id));
		yield return StartCoroutine(__prepare_speeding_access_tank(td.helper_user_tank_id));

		m_bBusy_Prepare_speeding_co = false;
	}

	IEnumerator __prepare_speeding_access_avatar(long id)
	{
		// An id of 0 ends the coroutine at once without loading.
		if (id == 0) yield break;

		GameObject go = null;
		AvatarAssemblerAPI.LoadData(""+id, delegate(GameObject o)
		{
			go = o;
		}, true);
		// Waits frame by frame until LoadData's callback supplies the object; if it never calls
		// back, this loop and the whole warm-up keep running.
		while (go == null)
		{
			yield return null;
		}

		// The model is handed back immediately, a frame is yielded, then a full garbage collection
		// runs; the tank helper below follows the same steps.
		AvatarAssemblerAPI.ReturnModel(go);
		yield return null;
		System.GC.Collect();		//1MB images cleared!
	}

	IEnumerator __prepare_speeding_access_tank(long id)
	{
		if (id == 0) yield break;

		GameObject go = null;
		TankAssemblerAPI.LoadData("" + id, delegate(GameObject o)
		{
			go = o;
		}, true);
		while (go == null)
		{
			yield return null;
		}

		TankAssemblerAPI.ReturnModel(go);
		yield return null;
		System.GC.Collect();		//1MB images cleared!			
	}
}
