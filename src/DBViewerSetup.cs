/*
 * Debug screen that shows buttons for the properties of the master or user parameter object, or
 * for the public methods of NReqWRAP. It hands the chosen one to DBViewerViewTable or
 * DBViewerTestAPI. Each SimpleStateMachine state installs a closure in m_guiAction, which OnGUI
 * runs under m_skin. m_mode picks which list is shown. When the child viewer or test closes, its
 * callback moves this machine back to a selection state.
 */
using UnityEngine;

using System;
using System.Reflection;

//図鑑や他のUIにない感じになっているのはDBだけだったので暫定


public class DBViewerSetup : MonoBehaviour
{

	SimpleStateMachine m_sm;
	/// <summary>
	/// Drawn by OnGUI each GUI pass; null draws nothing, which is how S_IDLE hides this screen
	/// while a child component is active.
	/// </summary>
	System.Action m_guiAction;

	Vector2 m_scpos;

	public DBViewerViewTable m_vewer;
	public DBViewerTestAPI m_apitest;

	public GUISkin m_skin;

	enum MODE
	{
		MASTER_DB,
		USER_DB,
		API,
	}

	void Start()
	{
		m_sm = new SimpleStateMachine();
		m_guiAction = null;
		m_mode = MODE.MASTER_DB;
		m_sm.Goto(S_INIT);
	}

	// Update is called once per frame
	void Update()
	{
		m_sm.Update();
	}

	void BackGUI()
	{
		int width = 300;
		if (GUI.Button(new Rect((Screen.width - width) / 2, 25, width, 50), "戻る"))
		{
			MLSceneManager.ChangeScene("DebugMenuScene", null);
		}
	}

	void OnGUI()
	{
		GUI.skin = m_skin;
		if (m_guiAction != null) { m_guiAction(); }
	}

	void S_INIT(bool bFirst)
	{
		if (bFirst)
		{
			int width = 100;
			int height = 100;
			m_guiAction = delegate ()
			{
				GUILayout.BeginArea(RectUtil.GetCenterRectOnScreen(width, height));
				// The button's click result is ignored, so it only shows a waiting label until
				// DungeonDB.isReady is polled true.
				GUILayout.Button("Wait for ready", GUILayout.Width(width));
				GUILayout.EndArea();
			};
		}

		if (DungeonDB.isReady)//マスターDBが準備できたかを厳密にはちゃんと取得するAP
		//とりあえず存在するチェックで
		{
			m_sm.Goto(S_SELECT_DB);
		}
	}

	void S_STARTSELECT(bool bFirst)
	{
		if (bFirst)
		{
			m_guiAction = null;

			if (m_mode == MODE.MASTER_DB || m_mode == MODE.USER_DB)
			{
				m_sm.Goto(S_SELECT_DB);
			}
			else
			{
				m_sm.Goto(S_SELECT_API);
			}
		}
	}

	MODE m_mode;

	void S_SELECT_DB(bool bFirst)
	{
		if (bFirst)
		{
			int width = 300;
			m_scpos = Vector2.zero;
			m_guiAction = delegate ()
			{
				BackGUI();

				int left = (Screen.width - width) / 2;

				Rect rc = new Rect(left, 150, width, Screen.height - 150 - 20);

				System.Object xxx_DB = null;
				if (m_mode == MODE.MASTER_DB)
				{
					xxx_DB = Global.param.master;
				}
				else
				{
					xxx_DB = Global.param.user;
				}

				System.Object xDB = xxx_DB;
				// Reflection runs on every OnGUI call; sorting by Name keeps the button order
				// stable and alphabetical.
				Type re = xDB.GetType();
				PropertyInfo[] ret = re.GetProperties();
				Array.Sort(ret, delegate (PropertyInfo a, PropertyInfo b)
				{
					return a.Name.CompareTo(b.Name);
				});

				GUILayout.BeginArea(rc);
				m_scpos = GUILayout.BeginScrollView(m_scpos, GUILayout.Width(width));
				foreach (PropertyInfo i in ret)
				{
					if(i.Name == "character_weapon_model_list")
					{
						//実質使われてないので読み飛ばす
						//容量が重いので飛ばしておく
						continue;
					}
					var v = i.GetValue(xDB, null);
					if (v == null)
					{
						GUILayout.Label(i.Name + "(null)");
						continue;
					}
					if (GUILayout.Button(i.Name, GUILayout.Height(50)))
					{
						// ViewTable receives whether the data is master, the property value and a
						// close callback that returns to S_INIT; only when it returns true does
						// this screen go idle.
						if (m_vewer.ViewTable(m_mode == MODE.MASTER_DB, v, () =>
						{
							m_sm.Goto(S_INIT);
						})) m_sm.Goto(S_IDLE);
					}
				}
				GUILayout.EndScrollView();
				GUILayout.EndArea();

				if (GUI.Button(new Rect(left, 100, width, 30), m_mode.ToString()))
				{
					// Advances m_mode with EnumUtil.GetNextCyclic and re-enters S_STARTSELECT so
					// the list is rebuilt for the new mode.
					m_mode = EnumUtil.GetNextCyclic(m_mode);
					m_sm.Goto(S_STARTSELECT);
				}
			};
		}
	}

	void S_SELECT_API(bool bFirst)
	{
		if (bFirst)
		{
			int width = 300;
			m_scpos = Vector2.zero;
			m_guiAction = delegate()
			{
				BackGUI();

				int left = (Screen.width - width) / 2;

				Rect rc = new Rect(left, 150, width, Screen.height-150-20);

				// GetMethods also returns the methods inherited from object; the four checked by
				// name below are skipped.
				var list = (typeof(NReqWRAP)).GetMethods();
				GUILayout.BeginArea(rc);
				m_scpos = GUILayout.BeginScrollView(m_scpos, GUILayout.Width(width));
				foreach (MethodInfo i in list)
				{
					if(i.Name == "Equals" || i.Name == "GetHashCode" || i.Name == "ToString" || i.Name == "GetType")
					{
						continue;
					}
					if (GUILayout.Button(i.Name, GUILayout.Height(50)))
					{
						// Each listed method needs a static field named after it with an _INFO
						// suffix holding Base64 text; the decoded text becomes the test's call
						// hint.
						string hint = StringUtil.FromBase64(typeof(NReqWRAP).GetField(i.Name + "_INFO").GetValue(null).ToString());

						m_apitest.StartTest(i, hint, ()=>
						{
							m_sm.Goto(S_STARTSELECT);
						});

						// Goes idle so only DBViewerTestAPI draws; its BACK callback brings this
						// screen back through S_STARTSELECT.
						m_sm.Goto(S_IDLE);
					}
				}
				GUILayout.EndScrollView();
				GUILayout.EndArea();

				if (GUI.Button(new Rect(left, 100, width, 30), m_mode.ToString()))
				{
					m_mode = EnumUtil.GetNextCyclic(m_mode);
					m_sm.Goto(S_STARTSELECT);
				}
			};
		}
	}

	void S_IDLE(bool bFirst)
	{
		if (bFirst)
		{
			m_guiAction = null;
		}
	}
}
