/*
 * Loads monster models from asset bundles and keeps at most five, destroying the earliest-added
 * one to make room. Request starts a load only for a name not already held and switches the state
 * machine to _load. Each _Update then polls the manager and returns to _wait once nothing is
 * loading, which is what IsLoading reports. GetObject returns the loaded object for a held name,
 * or null for any other.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HunterOfficeModelLoader : MLMonoBehaviour
{
	private const int CACHE_MAX = 5;

	private SimpleStateMachine m_sm;

	private AssetBundleManager2 m_abm;

	private List<HashData> m_data_list;

	protected override void _Start()
	{
		m_sm = new SimpleStateMachine();
		m_sm.Goto(_wait);

		m_abm = new AssetBundleManager2();

		m_data_list = new List<HashData>();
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
			m_data_list.Clear();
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

	// モデルデータのロード要求を行う.
	public void Request( string model_name )
	{
		HashData get_data = getHashData( model_name );

		if( get_data == null )
		{
			HashData destroy_data;
			// The list is in request order and repeat requests never reorder it, so index 0 is the
			// oldest request; with five held, a sixth name evicts the first one asked for.
			if( m_data_list.Count >= CACHE_MAX ) 
			{
				destroy_data = m_data_list[ 0 ];
				m_abm.DestroyObject( destroy_data.hash );
				m_data_list.Remove( destroy_data );
			}
		
			int temp_hash=0;
			// Names starting "mz" use MONSTER_PS2_ZAKO and names starting "mw" or "bs" use
			// MONSTER_PS2_BOSS; any other name is still listed, with hash 0.
			if( model_name.StartsWith("mz") ) {
			
				temp_hash = m_abm.Request( SysDef.ModelType.MONSTER_PS2_ZAKO, model_name, false, false );
			}
			else if( model_name.StartsWith("mw" ) || model_name.StartsWith("bs") ) {
				temp_hash = m_abm.Request( SysDef.ModelType.MONSTER_PS2_BOSS, model_name, false, false );
			}

			m_data_list.Add( new HashData( model_name, temp_hash ) );
			m_sm.Goto(_load);
		}
	}

	// ロードしたデータオブジェクトを取得する.
	public UnityEngine.Object GetObject( string model_name )
	{
		HashData get_data = getHashData( model_name );

		if( get_data != null )
		{
			return m_abm.GetObject( get_data.hash );
		}

		return null;
	}

	// ロード中かどうか取得する.
	public bool IsLoading()
	{
		return m_sm.CheckState(_load);
	}

	private HashData getHashData( string model_name ) 
	{
		foreach( HashData data in m_data_list )
		{
			if( data.model_name == model_name )
			{
				return data;
			}
		}
		
		return null;
	}

	class HashData
	{
		public string model_name;
		public int hash;

		public HashData( string i_model_name, int i_hash ) 
		{
			model_name = i_model_name;
			hash = i_hash;
		}
	}

}
