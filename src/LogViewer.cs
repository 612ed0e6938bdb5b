/*
 * Debug viewer for log files. Start collects the *.log names in RaLogUtil.LogDir, and OnGUI shows
 * them as buttons above a scrolling text pane. Picking an entry, or the first entry at start,
 * calls _read_log, which loads that file and stores the prepared text in m_log_text for OnGUI to
 * draw. m_select_log is shared by both: it marks the chosen button and gates drawing of the text
 * pane.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// ログビューアー.
/// </summary>
public class LogViewer : MonoBehaviour
{
	public GUISkin m_skin;		//!< GUIスキン.

	private string m_logDir;					//!< ログフォルダ.
	/// <summary>
	/// Bare file names, sorted in descending order and capped at 50; index 0 is the one shown at
	/// start.
	/// </summary>
	private List<string> m_LogList = null;		//!< ログリスト.

	private string m_select_log = null;			//!< 選択中のログ
	private string m_log_text = null;			//!< ログテキスト

	/// <summary>
	/// m_pos scrolls the file list and m_pos2 scrolls the log text; OnGUI writes both back each
	/// frame so the scrolling persists.
	/// </summary>
	private Vector2 m_pos = Vector2.zero;
	private Vector2 m_pos2 = Vector2.zero;

	/// <summary>
	/// 初期化
	/// </summary>
	void Start()
	{
		m_logDir = RaLogUtil.LogDir;

		// ログ検索.
		m_LogList = new List<string>();
		m_LogList.AddRange(Directory.GetFiles(m_logDir, "*.log"));

		// 小細工.
		for (int i = 0; i < m_LogList.Count; ++i)
		{
			// GetFiles returns full paths; stripping the folder and any backslashes leaves bare
			// names, which _read_log joins back to the folder with a slash.
			m_LogList[i] = m_LogList[i].Replace(m_logDir, "").Replace("\\", "");
		}
		m_LogList.Sort();
		// Sort then Reverse gives descending name order, so the cap below keeps the 50 names that
		// sort last.
		m_LogList.Reverse();

		// ログ数制限.
		int	log_max = 50;
		if (m_LogList.Count > log_max)
		{
			m_LogList.RemoveRange(log_max, m_LogList.Count - log_max);
		}

		// 最新ログを表示
		if (m_LogList.Count > 0)
		{
			_read_log(0);
		}
	}

	/// <summary>
	/// GUI描画.
	/// </summary>
	void OnGUI()
	{
		var gui_org = GUI.skin;
		GUI.skin = m_skin;

		var widthOption = GUILayout.Width(400);
		var heightOption = GUILayout.Height(50);

		if (GUILayout.Button("戻る", GUILayout.Width(200), GUILayout.Height(200)))
		{
			Application.LoadLevel("DebugMenuScene");
			return;
		}
		GUILayout.BeginArea(new Rect(200, 0, 480, 200));

		m_pos = GUILayout.BeginScrollView(m_pos);
		GUILayout.BeginVertical();
		// ログファイル群.
		for (int i = 0; i < m_LogList.Count; ++i)
		{
			string path = m_LogList[i];
			if (path == m_select_log)
			{
				path = "■■■" + path;

			}
			if (GUILayout.Button(path, heightOption, widthOption))
			{
				_read_log(i);
			}
		}
		GUILayout.EndVertical();
		GUILayout.EndScrollView();

		GUILayout.EndArea();

		// ログテキスト.
		if (m_select_log != null)
		{
			GUILayout.BeginArea(new Rect(0, 200, Screen.width, Screen.height - 200));
			m_pos2 = GUILayout.BeginScrollView(m_pos2);
			GUILayout.Label(m_log_text);
			GUILayout.EndScrollView();
			GUILayout.EndArea();
		}

		GUI.skin = gui_org;
	}

	/// <summary>
	/// ログファイルを読み込んで表示する.
	/// </summary>
	private void _read_log(int i_index)
	{
		m_select_log = m_LogList[i_index];
		m_log_text = File.ReadAllText(m_logDir + "/" + m_select_log, System.Text.Encoding.GetEncoding("UTF-8"));

		// テキストを軽くする.
			m_log_text = m_log_text.Replace("\\r", "\\n").Replace("\\n\\n", "\\n");
			string[]	lines = m_log_text.Split('\n');
			List<string>	text_list = new List<string>(lines);
		{
			// 逆順にする。(新しい内部処理の逆順ログ(http通信処理、APIコール処理、ページ遷移処理)を上部に表示したいため)
			text_list.Reverse();
			
			int len = 500;

			// 一行が長過ぎる場合は切る.
			for (int i = 0; i < text_list.Count; ++i)
			{
				if (text_list[i].Length > len)
				{
					// Example: a 620-character line keeps its first 500 characters plus " ...",
					// 504 in all.
					text_list[i] = text_list[i].Substring(0, len) + " ...";
				}
			}

			// text_list has the same count as lines, so CopyTo overwrites lines in full before the
			// join.
			text_list.CopyTo(lines);
			m_log_text = string.Join("\n", lines);
		}

		{
			// 65535文字を超えた場合、切る.	// format error が起きる.
			int max = 65535;

			if (m_log_text.Length > max)
			{
				m_log_text = m_log_text.Substring(0, max);
			}
		}
	}
}
