/*
 * Debug viewer with a top row of buttons. They switch between dungeon, battle and map info text
 * and placeholder pages, and a back button loads DebugMenuScene. Each state fetches its text on
 * entry and installs a closure in m_guiFunc, which OnGUI draws in a scroll view below the buttons.
 * The text is not refreshed while that state stays active.
 */
using System;
using UnityEngine;

/// <summary>
/// Intended for development, do not use in the game
/// </summary>
public class ValViewer : MonoBehaviour
{
	public GUISkin m_skin;

	System.Action m_guiFunc;

	SimpleStateMachine m_sm;

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start()
	{
		m_sm = new SimpleStateMachine();
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update()
	{
		m_sm.Update();
	}

	Vector2 m_pos;
	Vector2 m_pos2;

	void OnGUI()
	{
		// The caller's skin is saved and restored at the end of a normal pass, so m_skin only
		// applies to this component's GUI.
		GUISkin tmp = GUI.skin;
		GUI.skin = m_skin;

		GUILayoutOption scw_height = GUILayout.Height(80);
		GUILayoutOption scw_wide = GUILayout.Width(200);
		// The top 150 pixels hold a scrollable strip of 200x80 buttons; the state's content fills
		// the rest of the screen below.
		GUILayout.BeginArea(new Rect(0, 0, Screen.width, 150));
		m_pos = GUILayout.BeginScrollView(m_pos, GUILayout.Width(Screen.width), GUILayout.Height(150));
		GUILayout.BeginHorizontal();
		if (GUILayout.Button("戻る", scw_height, scw_wide))
		{
			Application.LoadLevel("DebugMenuScene");
			return;
		}
		if (GUILayout.Button("Dungeon Info", scw_height, scw_wide))
		{
			m_sm.Goto(S_DUNGEONINFO);
		}
		if (GUILayout.Button("Battle Info", scw_height, scw_wide))
		{
			m_sm.Goto(S_BATTLEINFO);
		}
		if (GUILayout.Button("Map Info", scw_height, scw_wide))
		{
			m_sm.Goto(S_MAPINFO);
		}
		if (GUILayout.Button("ダミー", scw_height, scw_wide))
		{
			m_sm.Goto(S_DUMMY);
		}
		if (GUILayout.Button("ダミー", scw_height, scw_wide))
		{
			m_sm.Goto(S_DUMMY);
		}
		if (GUILayout.Button("ダミー", scw_height, scw_wide))
		{
			m_sm.Goto(S_DUMMY);
		}

		GUILayout.EndHorizontal();
		GUILayout.EndScrollView();
		GUILayout.EndArea();

		GUILayout.BeginArea(new Rect(0, 150, Screen.width, Screen.height - 150));
		m_pos2 = GUILayout.BeginScrollView(m_pos2);
		if (m_guiFunc != null) { m_guiFunc(); }
		GUILayout.EndScrollView();
		GUILayout.EndArea();

		GUI.skin = tmp;
	}

	void S_DUNGEONINFO(bool bFirst)
	{
		if (bFirst)
		{
			var msg = DungeonInfo.GetInfo();
			m_guiFunc = delegate()
			{
				GUILayout.Label(msg);
			};
		}
	}

	void S_BATTLEINFO(bool bFirst)
	{
		if (bFirst)
		{
			var msg = Battle2Info.GetInfo();
			m_guiFunc = delegate()
			{
				GUILayout.Label(msg);
			};
		}
	}

	void S_MAPINFO(bool bFirst)
	{
		if (bFirst)
		{
			var msg = DungeonInfo.GetMapInfo();
			m_guiFunc = delegate()
			{
				GUILayout.Label(msg);
			};
		}
	}

	void S_DUMMY(bool bFirst)
	{
		if (bFirst)
		{
			var msg = "dummy???";
			m_guiFunc = delegate()
			{
				GUILayout.Label(msg);
			};
		}
	}
}
