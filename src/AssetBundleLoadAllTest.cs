/*
 * Reads a text asset of resource paths and asks an AssetBundleManager2 to load each entry that
 * starts with "Editor/", ends in ".unity3d" and does not contain "xx". It then waits until loading
 * has finished. A SimpleStateMachineWaitCnt, updated every frame, runs S_START: its first call
 * issues all the requests and later calls poll IsLoading. When loading is done it moves to the
 * empty S_END.
 */
using UnityEngine;
using System.IO;
using System;

public class AssetBundleLoadAllTest : MonoBehaviour {

	public TextAsset m_resourceList ;

	private AssetBundleManager2 m_ab ;
	private SimpleStateMachineWaitCnt m_sm;
	private float m_startTime;

	// Use this for initialization
	void Start () 
	{
		m_sm = new SimpleStateMachineWaitCnt();
		m_ab = new AssetBundleManager2 ();
		
		m_sm.Goto( S_START , 10 );
	}
	
	// Update is called once per frame
	void Update () 
	{
		m_sm.Update();
	}
	private void S_START(bool bFirst)
	{
		if (bFirst)
		{
			string[] lines = m_resourceList.text.Split('\n');
			for (int i = 0; i < lines.Length; i++)
			{
				string str = lines[i].Trim();
				// Blank lines are skipped, including the empty piece left after a trailing
				// newline.
				if (string.IsNullOrEmpty(str))
				{
					continue;
				}
				// テスト用リソース
				if (StringUtil.CheckPrefix(str, "Editor/") &&
				    StringUtil.CheckSurfix(str, ".unity3d")&&
				    !str.Contains("xx"))
				{
					// For "Editor/chara/c001.unity3d", the directory "Editor/chara" loses its
					// seven-character "Editor/" prefix, giving bundle name "chara" and asset name
					// "c001".
					string name = Path.GetDirectoryName(str);
					name = name.Substring("Editor/".Length);
					string assetName = Path.GetFileNameWithoutExtension(str);
					m_ab.Request(name, assetName, false, false);
				}
			}
			// Records when the requests were issued.
			m_startTime = Time.time;
		}
		else
		{
			if (!m_ab.IsLoading())
			{
				m_sm.Goto( S_END , 0 );
			}
		}
	}
	
	private void S_END(bool bFirst)
	{
		if (bFirst)
		{
		}
	}
}
