/*
 * Loads preview models through AssetBundleManager2 and keeps up to 15 of them, remembered by model
 * name with the handle the manager returned. Request and RequestPath add a missing model, dropping
 * the oldest entry first when the list is full, then store the callback and switch the state
 * machine to _load. Each Update ticks that machine; _load waits until the manager has no load in
 * progress, runs the callback once and returns to _wait. Only one callback is held, so a second
 * request before completion replaces the first.
 */
using UnityEngine;
using System.Collections.Generic;

public class GarageModelLoader : MonoBehaviour
{
	/// <summary>
	/// Eviction is first in, first out: a cache hit does not move its entry, so a just-used model
	/// can still be the one dropped.
	/// </summary>
	private const int CACHE_MAX = 15;
	
	private class HashData
	{
		public string model_name;
		public int hash;
		
		public HashData (string i_model_name, int i_hash)
		{
			this.model_name = i_model_name;
			this.hash = i_hash;
		}
	}
	
	private SimpleStateMachine m_sm;
	private AssetBundleManager2 m_abm;
	private System.Action m_onLoadCallback {
		set;
		get;
	}
	private List<HashData> m_data_list;
	
	private void Start ()
	{
		// Start creates the state machine, manager and list, so requests must come after it.
		m_sm = new SimpleStateMachine ();
		m_sm.Goto (_wait);
		
		m_abm = new AssetBundleManager2 ();
		m_data_list = new List<HashData> ();
	}
	
	private void Update ()
	{
		m_sm.Update ();
	}
	
	private void OnDestroy ()
	{
		// Guarded so disposal and clearing happen only once.
		if (m_abm != null) {
			m_abm.Dispose ();
			m_abm = null;
			m_data_list.Clear ();
		}
	}
	
	#region _wait
	
	private void _wait (bool i_bFirst)
	{
	}
	
	#endregion
	
	#region _load
	
	private void _load (bool i_bFirst)
	{
		// Also entered on a cache hit, where nothing is loading, so the callback runs on the next
		// Update.
		if (!m_abm.IsLoading ()) {
			if (this.m_onLoadCallback != null) {
				m_onLoadCallback ();
				m_onLoadCallback = null;
			}

			m_sm.Goto (_wait);
		}
	}
	
	#endregion
	
	public void Request (string model_name, System.Action onLoadCallback = null)
	{
		HashData hash_data = getHashData (model_name);
		
		if (hash_data == null) {
			if (m_data_list.Count >= CACHE_MAX) {
				// 超えたら古い方から削除
				HashData old_data = m_data_list [0];
				m_abm.DestroyObject (old_data.hash);
				m_data_list.Remove (old_data);
			}
			
			int hash = 0;
			// The asset type comes from the name's prefix or suffix, first match wins; a name
			// matching no rule makes no request, yet its entry is still cached with handle 0.
			if (model_name.StartsWith("wp") || model_name.StartsWith("AC_ac")|| model_name.StartsWith("AB_fac"))
			{
				// _/_/_/_/ 武器はここ
				hash = m_abm.Request (SysDef.ModelType.HUMAN_WEAPON, model_name, false, false);
			}
			// _/_/_/_/ TO_tc_017	タンクBody
			else if (model_name.StartsWith("TO_tc")
				|| model_name.StartsWith("TO_tm")
				|| model_name.StartsWith("TO_td")
				|| model_name.StartsWith("TO_te")
				|| model_name.StartsWith("TO_fl")
				|| model_name.StartsWith("TO_st")
				|| model_name.StartsWith("TO_ab")
				|| model_name.StartsWith("TO_th"))
			{
				// _/_/_/_/ タンク武器
				hash = m_abm.Request (SysDef.ModelType.TANK_WEAPON, model_name, false, false);
			}
			else if (model_name.EndsWith("_ch"))
			{
				// _/_/_/_/ タンク足回り
				hash = m_abm.Request(SysDef.ModelType.TANK_CHASSIS, model_name, false, false);
			}
			else if (model_name.EndsWith("_tu"))
			{
				// _/_/_/_/ タレット
				hash = m_abm.Request(SysDef.ModelType.TANK_TURRET, model_name, false, false);
			}
			else if (model_name.EndsWith("_ct") // クローラー
				|| model_name.EndsWith("_wh")) // ホイール
			{
				hash = m_abm.Request(SysDef.ModelType.TANK_WHEEL, model_name, false, false);
			}
			else if (model_name.StartsWith("DungeonRoom_"))
			{
				hash = m_abm.Request(SysDef.ModelType.DUNGEONROOM, model_name, false, false);
			}
			
			m_data_list.Add (new HashData(model_name, hash));
		}
		
		m_onLoadCallback = onLoadCallback;
		m_sm.Goto (_load);
	}
	
	public void RequestPath (string path, string model_name, System.Action onLoadCallback = null)
	{
		HashData hash_data = getHashData (model_name);
		
		if (hash_data == null) {
			if (m_data_list.Count >= CACHE_MAX) {
				// 超えたら古い方から削除
				HashData old_data = m_data_list [0];
				m_abm.DestroyObject (old_data.hash);
				m_data_list.Remove (old_data);
			}
			
			// Same as Request except that the caller supplies the asset path instead of it being
			// derived from the name.
			int hash = m_abm.Request (path, model_name, false, false);
			
			m_data_list.Add (new HashData(model_name, hash));
		}
		
		m_onLoadCallback = onLoadCallback;
		m_sm.Goto (_load);
	}
	
	public Object GetObject (string model_name)
	{
		HashData hash_data = getHashData (model_name);
		
		// Returns null when the name is not in the list, including after eviction.
		if (hash_data != null) {
			return m_abm.GetObject (hash_data.hash);
		}

		return null;
	}
	
	public bool IsLoading ()
	{
		// True from a request until its callback has run.
		return m_sm.CheckState (_load);
	}
	
	private HashData getHashData (string model_name)
	{
		foreach (var data in m_data_list) {
			if (data.model_name == model_name) {
				return data;
			}
		}
		
		return null;
	}
}
