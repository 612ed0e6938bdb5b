/*
 * Interactive tester for one NReqWRAP call. StartTest stores a reflected method, a decoded info
 * text and a close callback, and the state machine then moves through prepare, edit, issue and
 * response states. The first line of the info text is parsed as a signature to get parameter
 * names, type names and editable default values; parsing stops at the first parameter whose type
 * starts with Action. On issue, the texts are converted by type and passed, plus a completion
 * delegate in the last slot, to the static method found by name.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// APIの使いたい先を知る為の実質説明書みたいに使用
/// 全てを流し込んで後でみたい方にはちょっと不向き
/// </summary>
public class DBViewerTestAPI : MonoBehaviour
{
	SimpleStateMachine m_sm;

	string m_info;
	MethodInfo m_mi;
	System.Action m_guiFunc;
	System.Action m_callback;

	GUIStyle m_infoStyle;

	Vector2 m_scposSrc;
	Vector2 m_scposTest;

	/// <summary>
	/// Maps parameter name to type name. m_callkeys, m_calltypes and m_callparam are parallel
	/// arrays built from it, and m_callparam holds the text typed for each parameter.
	/// </summary>
	Dictionary<string, string> m_calllist;
	string[] m_callkeys;
	string[] m_calltypes;
	string[] m_callparam;
	string m_result;

	/// <summary>
	/// infoの先頭行（APIの呼び出し書式）
	/// </summary>
	string m_callingHint
	{
		get
		{
			if (m_info != null)
			{
				return m_info.Split(new char[] { '\r', '\n' })[0];
			}
			return null;
		}
	}

	/// <summary>
	/// apiの名称
	/// </summary>
	string m_apiname
	{
		get
		{
			if (m_info != null)
			{
				// Example: for a first line "public static void foo(int a)", the text before the
				// parenthesis trimmed is "public static void foo", and the part after the last
				// space gives "foo".
				string hint = m_callingHint.Substring(0, m_callingHint.IndexOf('(')).Trim();
				hint = hint.Substring(hint.LastIndexOf(' ') + 1);
				return hint;
			}
			return null;
		}
	}

	// Use this for initialization
	void Start()
	{
		m_sm = new SimpleStateMachine();
		m_guiFunc = null;
		m_infoStyle = null;
	}

	// Update is called once per frame
	void Update()
	{
		m_sm.Update();
	}

	void OnGUI()
	{
		if (m_infoStyle == null)
		{
			m_infoStyle = new GUIStyle(GUI.skin.label);
			m_infoStyle.wordWrap = false;
		}

		if (m_guiFunc != null) { m_guiFunc(); }
	}

	public void StartTest(MethodInfo mi, string info, System.Action callback)
	{
		m_mi = mi;
		m_info = info;
		m_callback = callback;

		m_sm.Goto(S_PREPARETEST);
	}

	void S_IDLE(bool bFirst)
	{
		if (bFirst)
		{
			m_guiFunc = null;
		}
	}

	void S_PREPARETEST(bool bFirst)
	{
		if (bFirst)
		{
			m_result = "-";

			m_calllist = new Dictionary<string, string>();
			// Example: for "void f(int id, string name, Action cb)", the text between the first
			// '(' and the last ')' is split on commas. "int id" adds id→int, "string name" adds
			// name→string, and the Action entry ends the loop.
			string param = m_callingHint.Substring(m_callingHint.IndexOf('(') + 1);
			param = param.Substring(0, param.LastIndexOf(')')).Trim();

			foreach (string i in param.Split(','))
			{
				string ii = i.Trim();
				if (ii.StartsWith("Action"))
				{
					//リクエスト後で使用されるアクションなのでここにはなく
					//Apicallerで使用される値なので無視する
					break;
				}
				else
				{
					string[] tmp = ii.Split(' ');
					// Each entry must be a type and a name separated by one space; a repeated name
					// makes Add throw.
					m_calllist.Add(tmp[1], tmp[0]);
				}
			}

			if (m_calllist.Keys.Count != 0)
			{
				List<string> ans = new List<string>();
				foreach (string v in m_calllist.Keys)
				{
					ans.Add(v.ToString());
				}
				m_callkeys = ans.ToArray();


				List<string> anstyp = new List<string>();
				foreach (string v in m_calllist.Keys)
				{
					anstyp.Add(m_calllist[v]);
				}
				m_calltypes = anstyp.ToArray();

				m_callparam = new string[m_calllist.Keys.Count];
				// Default text per type: "?" for string, "0.0" for float and "0" for anything
				// else, so int and long fields start out parseable.
				for (int i = 0; i < m_callparam.Length; i++)
				{
					if (m_calltypes[i] == "string")
					{
						m_callparam[i] = "?";
					}
					else if (m_calltypes[i] == "float")
					{
						m_callparam[i] = "0.0";
					}
					else
					{
						m_callparam[i] = "0";
					}
				}
			}
			else
			{
				// With no parameters the arrays are null. S_TESTAPI then draws no fields, and
				// S_ISSUEAPI passes only the completion delegate.
				m_callparam = null;
				m_callkeys = null;
				m_calltypes = null;
			}

			m_sm.Goto(S_TESTAPI);
		}
	}

	void S_TESTAPI(bool bFirst)
	{
		if (bFirst)
		{
			m_scposSrc = Vector2.zero;
			m_guiFunc = delegate ()
			{
				bool call = false;
				var width = Screen.width - 20;
				var height = Screen.height / 3;


				GUILayout.BeginArea(new Rect(0, 20, width, height));
				m_scposSrc = GUILayout.BeginScrollView(m_scposSrc, GUILayout.Width(width), GUILayout.Height(height - 20));
				GUILayout.Label(m_info, m_infoStyle);
				GUILayout.EndScrollView();
				GUILayout.EndArea();

				GUILayout.BeginArea(new Rect(0, height, width, height));
				m_scposTest = GUILayout.BeginScrollView(m_scposTest, GUILayout.Width(width), GUILayout.Height(height));

				if (m_callkeys != null)
				{
					GUILayout.BeginHorizontal();
					for (int i = 0; i < m_callkeys.Length; i++)
					{
						var key = m_callkeys[i];
						var typ = m_calllist[key];

						GUILayout.Label((i != 0 ? "," : string.Empty) + typ + " " + key.ToString(), GUILayout.Width(100));
						m_callparam[i] = GUILayout.TextField(m_callparam[i], GUILayout.Width(100));
					}
					GUILayout.EndHorizontal();
				}
				if (GUILayout.Button("発行", GUILayout.Width(Screen.width)))
				{
					call = true;
				}

				GUILayout.EndScrollView();
				GUILayout.EndArea();

				GUILayout.BeginArea(new Rect(0, height * 2 + 10, width, height - 20));
				GUILayout.Label("Latest Result:" + m_result);
				GUILayout.EndArea();

				if (GUI.Button(new Rect(Screen.width - 80, 0, 80, 20), "BACK"))
				{
					if (m_callback != null) { m_callback(); }
					m_sm.Goto(S_IDLE);
				}

				if (call)
				{
					m_sm.Goto(S_ISSUEAPI);
				}
			};
		}
	}

	void S_ISSUEAPI(bool bFirst)
	{
		if (bFirst)
		{
			m_guiFunc = delegate ()
			{
				GUI.Button(RectUtil.GetCenterRectOnScreen(100, 100), "通信中..");
			};

			bool bInvalid = false;
			var apicall = (typeof(NReqWRAP)).GetMethod(m_apiname);
			// One slot per parsed parameter plus a final slot for the completion delegate; with no
			// parameters the array has length 1.
			object[] objects = new object[m_calltypes != null ? m_calltypes.Length + 1 : 1];
			if (m_calltypes != null)
			{
				for (int i = 0; i < m_calltypes.Length; i++)
				{
					int a;
					long b;

					if (m_calltypes[i] == "string")
					{
						objects[i] = m_callparam[i];
					}
					else if (m_calltypes[i] == "int")
					{
						if (int.TryParse(m_callparam[i], out a))
						{
							objects[i] = a;
						}
						else
						{
							bInvalid = true;
							break;
						}
					}
					else if (m_calltypes[i] == "long")
					{
						if (long.TryParse(m_callparam[i], out b))
						{
							objects[i] = b;
						}
						else
						{
							bInvalid = true;
							break;
						}
					}
					else if (m_calltypes[i] == "float")
					{
						float f;
						// Floats parse with the invariant culture, so "1.5" is read the same on
						// any device locale; int and long use the current culture.
						if (float.TryParse(m_callparam[i], NumberStyles.Float, CultureInfo.InvariantCulture, out f))
						{
							objects[i] = f;
						}
						else
						{
							bInvalid = true;
							break;
						}
					}
					else
					{
						// Only string, int, long and float can be converted; any other type throws here.
						throw new Exception("Unknown type");
					}
				}
				// Any value that fails to parse stops before Invoke, shows an input error and
				// returns to editing with the typed text kept.
				if (bInvalid)
				{
					m_result = "入力エラー";
					m_sm.Goto(S_TESTAPI);
					return;
				}
			}
			System.Action caller = delegate ()
			{
				m_sm.Goto(S_RESPOSE);
			};

			objects[objects.Length - 1] = caller;
			// Invoked as a static method (null target). S_RESPOSE is reached only if the invoked
			// method runs caller.
			apicall.Invoke(null, objects);
			//リクエスト完了次ステートへ
		}
	}

	void S_RESPOSE(bool bFirst)
	{
		if (bFirst)
		{
			m_result = m_apiname + " : 成功";
			m_sm.Goto(S_TESTAPI);
		}
	}
}
