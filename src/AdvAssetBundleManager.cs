/*
 * Routes every bundle call to one of two backends: AdvAssetBundle_Sub when
 * MLDebugPrimary.USE_ADV_ASSETBUNDLE.m_use is true, and AdvAssetBundle_Compatible otherwise. Each
 * backend is created on first use through its property. The flag is read again on every call, so a
 * request and later queries with its hash reach the same backend only while the flag stays
 * unchanged.
 */
using System;
using UnityEngine;

public class AdvAssetBundleManager
{
	private AdvAssetBundle_Sub				__sub = null;
	private AdvAssetBundle_Compatible		__com = null;

	/// <summary>
	/// Reading this getter creates the backend, which is why Dispose checks the backing fields
	/// instead.
	/// </summary>
	private AdvAssetBundle_Sub m_sub
	{
		get
		{
			if (__sub==null)
			{
				__sub = new AdvAssetBundle_Sub();
			}
			return __sub;
		}
	}
	private AdvAssetBundle_Compatible m_com
	{
		get
		{
			if (__com==null)
			{
				__com = new AdvAssetBundle_Compatible();
			}
			return __com;
		}
	}
	/// <summary>
	/// Read on each access rather than cached, so flipping the flag redirects the very next call.
	/// </summary>
	private bool m_bUseAdvMode { get{return MLDebugPrimary.USE_ADV_ASSETBUNDLE.m_use;} }

	public void Dispose()
	{
		// Only the backend the flag selects now is disposed, and only if it was ever created.
		if ( m_bUseAdvMode )
		{
			if ( __sub != null )
				__sub.Dispose();
		}else{
			if ( __com != null )
				__com.Dispose();
		}
	}

	// ----------------------------------------------
	// 1st function.
	// create a hash and send request.
	public int Request(SysDef.ModelType model, string file_wo_ext, bool isLIFO=false)
	{
		// isLIFO defaults to false and is passed unchanged to either backend.
		return (!m_bUseAdvMode) ? m_com.Request( model, file_wo_ext, isLIFO ) : m_sub.Request( model, file_wo_ext, isLIFO );
	}
	public int Request(string datapath, string file_wo_ext, bool isLIFO=false)
	{
		return (!m_bUseAdvMode) ? m_com.Request( datapath, file_wo_ext, isLIFO ) : m_sub.Request( datapath, file_wo_ext, isLIFO );
	}

	public int RequestSWF(string swfpath, string file_wo_ext)
	{
		return (!m_bUseAdvMode) ? m_com.RequestSWF(swfpath, file_wo_ext) : m_sub.RequestSWF( swfpath, file_wo_ext );
	}
	// ----------------------------------------------
	
	// ----------------------------------------------
	// 2nd function.
	// access to check state
	public bool IsLoading()
	{
		return (!m_bUseAdvMode) ? m_com.IsLoading() : m_sub.IsLoading();
	}
	public bool IsLoading(int hash)
	{
		return (!m_bUseAdvMode) ? m_com.IsLoading(hash) : m_sub.IsLoading( hash );
	}
	public bool IsError()
	{
		return (!m_bUseAdvMode) ? m_com.IsError() : m_sub.IsError();
	}
	public bool IsError(int hash)
	{
		return (!m_bUseAdvMode) ? m_com.IsError(hash) : m_sub.IsError( hash );
	}

	public string GetErrorMsg(int hash)
	{
		return (!m_bUseAdvMode) ? m_com.GetErrorMsg(hash) : m_sub.GetErrorMsg( hash );
	}
	
	public string GetAllErrorMsg()
	{
		return (!m_bUseAdvMode) ? m_com.GetAllErrorMsg() : m_sub.GetAllErrorMsg();
	}
	
	// access to get Object by model and file name;
	public UnityEngine.Object GetObject(SysDef.ModelType model, string file_wo_ext)
	{
		return (!m_bUseAdvMode) ? m_com.GetObject( model, file_wo_ext ) : m_sub.GetObject( model, file_wo_ext );
	}
	
	// access to get Object by hash of data;
	public UnityEngine.Object GetObject(int hash)
	{
		return (!m_bUseAdvMode) ? m_com.GetObject(hash) : m_sub.GetObject( hash );
	}
	
	// access to get AssetBundle of hash
	public UnityEngine.AssetBundle GetAssetBundle(int hash)
	{
		return (!m_bUseAdvMode) ? m_com.GetAssetBundle(hash) : m_sub.GetAssetBundle( hash );
	}
	
	public float GetProgress(int hash)
	{
		return (!m_bUseAdvMode) ? m_com.GetProgress(hash) : m_sub.GetProgress( hash );
	}

	public AssetBundleDataState GetState(int hash)
	{
		return (!m_bUseAdvMode) ? m_com.GetState(hash) : m_sub.GetState( hash );
	}

	public float GetProgressAll()
	{
		return (!m_bUseAdvMode) ? m_com.GetProgressAll() : m_sub.GetProgressAll();
	}

	// access to destroy buffer
	public void DestroyObject(SysDef.ModelType model, string file_wo_ext)
	{
		// The destroy calls use if/else but follow the same flag rule as the expressions above.
		if ( m_bUseAdvMode )
		{
			m_sub.DestroyObject( model, file_wo_ext );
		}else{
			m_com.DestroyObject( model, file_wo_ext );
		}
	}

	public void DestroyObject(int hash)
	{
		if ( m_bUseAdvMode )
		{
			m_sub.DestroyObject( hash );
		}else{
			m_com.DestroyObject( hash );
		}
	}
	
	// access to destroy all buffer
	public void DestroyAllObjects()
	{
		if( m_bUseAdvMode )
		{
			m_sub.DestroyAllObjects();
		}else{
			m_com.DestroyAllObjects();
		}
	}
	// ----------------------------------------------



	public int Request( ABUtil.MARK mark, SysDef.ModelType model, string file_wo_ext, bool isLIFO=false)
	{
		return (!m_bUseAdvMode) ? m_com.Request( model, file_wo_ext, isLIFO ) : m_sub.Request(mark, model, file_wo_ext, isLIFO);
	}
	public int Request( ABUtil.MARK mark, string datapath, string file_wo_ext, bool isLIFO=false)
	{
		return (!m_bUseAdvMode) ? m_com.Request( datapath, file_wo_ext, isLIFO ) : m_sub.Request(mark, datapath, file_wo_ext, isLIFO);
	}
	public int RequestSWF( ABUtil.MARK mark, string swfpath, string file_wo_ext)
	{
		return (!m_bUseAdvMode) ? m_com.RequestSWF(swfpath, file_wo_ext) : m_sub.RequestSWF(mark, swfpath, file_wo_ext);
	}
}
