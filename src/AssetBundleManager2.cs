/*
 * Tracks the asset bundle and SWF requests made by one owner through the shared
 * AssetBundleController singleton, so lookups and destruction stay limited to those requests. Each
 * Request call sets up the hash list and controller via _init, forwards to the controller and
 * records the returned hash once. GetObject, GetAssetBundle and DestroyObject act only on hashes
 * in that list and otherwise return null or do nothing, while progress, state and error queries go
 * straight to the controller. Dispose and DestroyAllObjects destroy every recorded object and drop
 * the list, and the next Request starts a fresh one.
 */
using UnityEngine;
using System.Collections.Generic;
using static SysDef;

public class AssetBundleManager2
{
	/// <summary>
	/// リクエストしたハッシュリスト
	/// </summary>
	private List<int> m_hashList = null;
	/// <summary>
	/// AssetBundleController
	/// </summary>
	private AssetBundleController m_ctl = null;
	
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public AssetBundleManager2()
	{
	}
	
	/// <summary>
	/// デストラクタ
	/// </summary>
	~AssetBundleManager2()
	{
		
	}
	
	/// <summary>
	/// 破棄
	/// </summary>
	public void Dispose()
	{
		// Only the recorded objects are destroyed; the controller reference is kept.
		DestroyAllObjects();
	}
	
	/// <summary>
	/// 非圧縮のAssetBundleを取得リクエストを出す。
	/// </summary>
	public int Request(ModelType model, string file_wo_ext, bool isLIFO = false, bool useUncomp=false)
	{
		// _init creates the list and fetches the controller on first use, or recreates the list
		// after DestroyAllObjects set it to null.
		_init();
		
		int hash = m_ctl.Request(model, file_wo_ext, isLIFO, useUncomp);
		// Duplicate hashes are skipped, so the list holds each hash once and DestroyAllObjects
		// destroys each at most once.
		if (! m_hashList.Contains(hash))
		{
			m_hashList.Add(hash);
		}
		return hash;
	}
	
	/// <summary>
	/// 非圧縮のAssetBundleを取得リクエストを出す。
	/// </summary>
	public int Request(string datapath, string file_wo_ext, bool isLIFO = false, bool useUncomp=false)
	{
		_init();
		
		int hash = m_ctl.Request(datapath, file_wo_ext, isLIFO, useUncomp);
		if (! m_hashList.Contains(hash))
		{
			m_hashList.Add(hash);
		}
		return hash;
	}
	
	/// <summary>
	/// 非圧縮のSWFを取得リクエストを出す。
	/// </summary>
	public int RequestSWF(string swfpath, string file_wo_ext)
	{
		_init();
		
		int hash = m_ctl.RequestSWF(swfpath, file_wo_ext);
		if (! m_hashList.Contains(hash))
		{
			m_hashList.Add(hash);
		}
		return hash;
	}
	
	/// <summary>
	/// 現在ロード中のAssetBundleがあるかどうか調べる処理
	/// </summary>
	public bool IsLoading()
	{
		// Before any Request there is no controller, and this reports loading rather than idle.
		if (m_ctl == null)
			return true;
		
		return m_ctl.IsLoading();
	}
	
	/// <summary>
	/// 指定したハッシュのロード終了チェック
	/// </summary>
	public bool IsLoading(int hash)
	{
		if (m_ctl == null)
			return true;
		
		// Only DONE counts as finished; every other state returns true.
		return ! (m_ctl.GetState(hash) == AssetBundleDataState.DONE);
	}
	
	/// <summary>
	/// エラーがあったかどうか調べる
	/// </summary>
	public bool IsError()
	{
		// m_ctl is assigned only in _init, so this and the other controller queries need a Request
		// to have been made first.
		return m_ctl.IsError();
	}
	
	/// <summary>
	/// 指定したハッシュのエラーチェック
	/// </summary>
	public bool IsError(int hash)
	{
		return m_ctl.IsError(hash);
	}
	
	/// <summary>
	/// 指定したハッシュのエラーメッセージ取得
	/// </summary>
	public string GetErrorMsg(int hash)
	{
		return m_ctl.GetErrorMsg(hash);
	}
	
	/// <summary>
	/// すべてのエラーメッセージ取得
	/// </summary>
	public string GetAllErrorMsg()
	{
		return m_ctl.GetAllErrorMsg();
	}
	
	/// <summary>
	/// Unity3Dオブジェクト取得。
	/// </summary>
	public Object GetObject(ModelType model, string file_wo_ext)
	{
		// The controller derives the hash from model and name, and it is then checked against this
		// owner's list, so bundles requested elsewhere come back null.
		int hash = m_ctl.GetHash(model, file_wo_ext);
		
		if (m_hashList.FindIndex (i => i == hash) >= 0)
		{
			return m_ctl.GetObject (hash);	
		}
		return null;
	}
	
	/// <summary>
	/// スリーディーオブジェクト取得
	/// </summary>
	public Object GetObject(int hash)
	{
		if (m_hashList.FindIndex (i => i == hash) >= 0)
		{
			return m_ctl.GetObject (hash);	
		}
		return null;
	}
	
	/// <summary>
	/// AssetBundle取得
	/// </summary>
	public AssetBundle GetAssetBundle(int hash)
	{
		if (m_hashList.FindIndex (i => i == hash) >= 0)
		{
			return m_ctl.GetAssetBundle (hash);	
		}
		return null;
	}
	
	/// <summary>
	/// 指定したハッシュのプログレスバー取得
	/// </summary>
	public float GetProgress(int hash)
	{
		return m_ctl.GetProgress(hash);
	}
	
	/// <summary>
	/// 指定したハッシュのステートを取得する
	/// </summary>
	public AssetBundleDataState GetState(int hash)
	{
		return m_ctl.GetState (hash);
	}
	
	/// <summary>
	/// 全体のプログレスバー取得
	/// </summary>
	public float GetProgressAll()
	{
		// Averages progress over this owner's hashes; for example, two requests at 1.0 and 0.5
		// give 0.75.
		float ret = 0f;
		foreach (int hash in m_hashList)
		{
			ret += m_ctl.GetProgress(hash);
		}
		return ret / m_hashList.Count;
	}
	
	/// <summary>
	/// オブジェクトの破棄
	/// </summary>
	public void DestroyObject(ModelType model, string file_wo_ext)
	{
		int hash = m_ctl.GetHash(model, file_wo_ext);
		DestroyObject (hash);
	}
	
	/// <summary>
	/// ハッシュによるオブジェクトの破棄
	/// </summary>
	public void DestroyObject(int hash)
	{
		// Hashes not requested through this instance are ignored, so another owner's objects are
		// not destroyed.
		if (m_hashList.FindIndex (i => i == hash) >= 0)
		{
			m_ctl.DestroyObject(hash);
		}
	}
	
	/// <summary>
	/// すべてのオブジェクト破棄
	/// </summary>
	public void DestroyAllObjects()
	{		
		if (m_hashList != null)
		{
			foreach (int hash in m_hashList)
			{
				DestroyObject (hash);
			}
		}
		
		// With the list gone, GetObject, GetAssetBundle and DestroyObject need a new Request
		// before use, because it recreates the list.
		m_hashList = null;
	}
	
	private void _init()
	{
		if (m_hashList == null)
		{
			m_hashList = new List<int>();
		}
		if (m_ctl == null)
		{
			m_ctl = AssetBundleController.GetInstance();
		}
	}
}
