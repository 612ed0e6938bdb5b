/*
 * Requests textures from asset bundles and remembers each filename's request hash, so a filename
 * is requested only once. The state machine stays in _load until the manager reports that it is
 * idle.
 */
using System.Collections.Generic;
using UnityEngine;

public class HunterOfficeTexLoader : MLMonoBehaviour
{
	private SimpleStateMachine m_sm;

	private AssetBundleManager2 m_abm;

	// ハッシュテーブル
	private Dictionary<string, int> m_list;

	protected override void _Start()
	{
		m_sm = new SimpleStateMachine();
		m_sm.Goto(_wait);

		m_abm = new AssetBundleManager2();

		m_list = new Dictionary<string, int>();
	}

	protected override void _Update(float i_deltaTime)
	{
		m_sm.Update();
	}

	protected override void _OnDestroy()
	{
		if (m_abm != null)
		{
			m_abm.Dispose();
			m_abm = null;
			m_list.Clear();
		}
	}
	
	void _wait(bool i_bFirst)
	{
		
	}
	
	void _load(bool i_bFirst)
	{
		if (!m_abm.IsLoading())
		{
			m_sm.Goto(_wait);
		}
	}
	
	
	// 読み込み要求をかける.
	public void Add( string path, string filename)
	{
		// A filename already listed is not requested again, even with a different path.
		if (!m_list.ContainsKey(filename))
		{
			int data = m_abm.Request(path, filename, false, false);
			m_list[filename] = data;
			
			m_sm.Goto(_load);
		}
	}
	
	public Texture getTexture(string filename)
	{
		// While any request is pending, every lookup returns null, so callers must wait until
		// IsLoading turns false.
		if (IsLoading()) return null;
		if (m_list.ContainsKey(filename)) {
			return m_abm.GetObject( m_list[filename] ) as Texture ;
		}
		return null;
	}

	public bool IsLoading()
	{
		return m_sm.CheckState(_load);
	}

}
