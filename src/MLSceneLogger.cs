/*
 * Keeps a small saved history of scene transitions so the scene open when the previous run stopped
 * can be found. The first read of m_current loads the saved SaveFormat (or starts an empty one),
 * appends a fresh LogItem for this run and trims the history. Log_At_ChangeScene appends END and
 * START markers to that item and saves after every transition. m_prev reads m_saveData directly,
 * so m_current must have been read earlier in the run.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class MLSceneLogger
{
	public static readonly string m_filename = "MLSceneLogger";
	private static readonly string MRK_START = "[START]";
	private static readonly string MRK_END = "[END]";

	[System.Serializable]
	public class LogItem
	{
		public LogItem()
		{
			list = new List<string>();
		}

		private List<string> list;

		/// <summary>
		/// Index 0 is the newest entry and 1 the one before it; any index outside the stored range
		/// yields null instead of throwing.
		/// </summary>
		public string this[int i]
		{
			get
			{
				int index = list.Count - 1 - i;
				if (index < 0 || index >= list.Count)
				{
					return null;
				}
				return list[index];
			}
		}

		public void Add(string s)
		{
			list.Add(s);
			// Caps an item at 50 entries: the 51st Add drops the oldest one.
			if (list.Count > 50)
			{
				list.RemoveAt(0);
			}
		}
	}

	[System.Serializable]
	public class SaveFormat
	{
		public SaveFormat()
		{
			log = new List<LogItem>();
		}

		public List<LogItem> log;

		public LogItem GetNew()
		{
			LogItem newItem = new LogItem();
			log.Add(newItem);
			return newItem;
		}

		public LogItem GetLatest()
		{
			return log.Count <= 0 ? null : log[log.Count - 1];
		}

		public LogItem GetPrev()
		{
			return log.Count <= 1 ? null : log[log.Count - 2];
		}
	}

	private static SaveFormat m_saveData = null;

	public static LogItem m_current
	{
		get
		{
			if (m_saveData == null)
			{
				m_saveData = LocalFileManager.LoadBF<SaveFormat>(m_filename);
				if (m_saveData == null)
				{
					m_saveData = new SaveFormat();
				}
				m_saveData.GetNew();

				// Only one item is removed per load: a file holding 10 items grows to 11 with this
				// run's item and is trimmed back to 10.
				if (m_saveData.log.Count > 10)
				{//10件以上たまってたらステートログの件数をへらしちゃいます
					m_saveData.log.RemoveAt(0);
				}
			}
			return m_saveData.GetLatest();
		}
	}

	public static LogItem m_prev
	{
		get
		{
			return m_saveData.GetPrev();
		}
	}

	private static void Save()
	{
		LocalFileManager.SaveBF<SaveFormat>(m_filename, m_saveData);
	}

	public static void Log_At_ChangeScene(string nextScene)
	{
		// Boot, Error and Test scenes are never logged, so they never count as the last scene of a
		// run.
		Func<string, bool> check = (n) =>
		{
			if (n.Contains("Boot") || n.Contains("Error") || n.Contains("Test"))
				return false;
			return true;
		};

		string sceneName = Application.loadedLevelName;
		if (check(sceneName))
			m_current.Add(MRK_END + "," + sceneName);
		if (check(nextScene))
			m_current.Add(MRK_START + "," + nextScene);

		Save(); //メモリ対策　各遷移時に保存しちゃう
	}

	public static void DeleteLogFile()
	{
		LocalFileManager.Delete(m_filename);
		m_saveData = null;
	}

	public static string GetPreviousSceneIfTermnated()
	{
		LogItem item = m_prev;
		if ((m_prev == null) || (m_prev[0] == null))
		{
			return null;
		}

		string[] arr = m_prev[0].Split(',');
		// A newest entry of "[START],Name" in the previous run's item means no END was logged for
		// that scene; only names containing Map, Dungeon or Battle are reported.
		if (arr.Length >= 2 && arr[0] == MRK_START)
		{
			string scene = arr[1];
			if (scene.Contains("Map"))
				return scene;
			else if (scene.Contains("Dungeon"))
				return scene;
			else if (scene.Contains("Battle"))
				return scene;
		}

		return null;
	}
}
