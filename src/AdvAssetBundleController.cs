/*
 * Tracks asset bundle requests by owner mark so that bundles can be freed once their owner stops
 * asking for them. ABUtil builds MARK keys and derives an int key from each bundle's URL string.
 * AdvAssetBundleController is a lazily created singleton that forwards each load to its
 * AssetBundleManager2 and records one AdvAssetBundleControllData per (mark, hash), with a request
 * count. Every tracked request updates the current mark, and leaving a non-scene mark frees that
 * mark's entries that went unrequested since it was last left. Scene marks have their counts
 * zeroed by WorkForStartScene and their zero-count entries freed by
 * CleanAssetBundleFilesForEndScene, so those two calls should bracket a scene.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class ABUtil
{
	/// <summary>
	/// Key for the owner of a request: either a scene (bSceneName true, id is the scene name) or
	/// any other named owner. Equality compares both fields, so a scene mark and a non-scene mark
	/// with the same id are different keys.
	/// </summary>
	public class MARK
	{
		public bool bSceneName;
		public string id;
		public override bool Equals(object obj)
		{
			MARK b = (MARK)obj;
			if (b==null)
				return false;
			return (b.bSceneName == bSceneName) && (b.id == id);
		}

		/// <summary>
		/// True only for a scene mark whose id matches the level loaded right now.
		/// </summary>
		public bool EqualSceneName()
		{
			return bSceneName && ( id == Application.loadedLevelName );
		}
		public MARK Clone()
		{
			MARK r = new MARK();
			r.bSceneName = bSceneName;
			r.id = string.Copy( id );
			return r;
		}
	}
	
	public static MARK NEW_MARK( string id )
	{
		MARK m = new MARK();
		m.bSceneName = false;
		m.id = id;
		return m;
	}

	/// <summary>
	/// Takes the level name at call time, so the mark keeps that name after the level changes.
	/// </summary>
	public static MARK NEW_MARK_AS_SCENE()
	{
		MARK m = new MARK();
		m.bSceneName = true;
		m.id = Application.loadedLevelName;
		return m;
	}
	public static MARK NEW_MARK_AS_SCENE( string name )
	{
		MARK m = new MARK();
		m.bSceneName = true;
		m.id = name;
		return m;
	}

	public static string GetUrl(SysDef.ModelType model, string file_wo_ext)
	{
		return AssetBundleController.GetInstance().GetUrl(model,file_wo_ext);
	}
	public static string GetUrl(string datapath, string file_wo_ext)
	{
		return AssetBundleController.GetInstance().GetUrl(datapath,file_wo_ext);
	}
	public static string GetSWFUrl(string swfpath, string file_wo_ext)
	{
		// For example, swfpath "ui" becomes the data path "Data/Swf/ui", which is then handed to
		// GetUrl.
		return GetUrl("Data/Swf/"+swfpath,file_wo_ext);
	}
	/// <summary>
	/// The key is the string hash of the resolved URL, or 0 when no URL comes back, so equal URLs
	/// give equal keys.
	/// </summary>
	public static int GetHash(SysDef.ModelType model, string file_wo_ext)
	{
		var u = GetUrl(model, file_wo_ext);
		return (u==null)?0:u.GetHashCode();
	}
	public static int GetHash(string datapath, string file_wo_ext)
	{
		var u = GetUrl(datapath, file_wo_ext);
		return (u==null)?0:u.GetHashCode();
	}
	public static int GetSWFHash(string swfpath, string file_wo_ext)
	{
		var u = GetSWFUrl(swfpath, file_wo_ext);
		return (u==null)?0:u.GetHashCode();
	}
}

/// <summary>
/// One tracked bundle per (mark, hash) pair. count is the number of requests made under that mark
/// since its counts were last reset to 0 (a scene's start, or leaving a non-scene mark).
/// </summary>
public class AdvAssetBundleControllData
{
	public int hash;
	public ABUtil.MARK markData;
	public string mark{get{ return (markData==null)?null:markData.id; }}
	public int count;
	private AssetBundleManager2 abm;

	public AdvAssetBundleControllData(AssetBundleManager2 iabm, int ihash, ABUtil.MARK imd)
	{
		abm = iabm;
		hash = ihash;
		markData = imd;
		// The request that creates the entry counts as its first use.
		count = 1;
	}

	public AdvAssetBundleControllData()
	{
	}
}

public class AdvAssetBundleController : MonoBehaviour {

	/// <summary>
	/// Unity serializes this public field; while the loaded level's name is listed here, requests
	/// skip tracking and go straight to the manager.
	/// </summary>
	public string[] m_skipNames = new string[0];
	
	// managers.
	private AssetBundleManager2				m_abm;

	// DATAS
	private List<AdvAssetBundleControllData> m_list;
	/// <summary>
	/// Mark of the most recent tracked request; null before the first one and after the scene-end
	/// cleanup.
	/// </summary>
	private ABUtil.MARK m_curMark;

	private static AdvAssetBundleController	s_instance;
	public static AdvAssetBundleController GetInstance()
	{
		// Created on first access and parented under Global.staticObjectRoot.
		if (s_instance==null)
		{
			GameObject o = new GameObject("AdvAssetBundleController");
			s_instance = o.AddComponent<AdvAssetBundleController>();
			o.transform.parent = Global.staticObjectRoot.transform;

		}
		return s_instance;
	}

	/// <summary>
	/// m_list is created in Awake, which runs as soon as the component is added.
	/// </summary>
	void Awake()
	{
		m_abm = new AssetBundleManager2();
		m_list = new List<AdvAssetBundleControllData>();
	}

	// Update is called once per frame
	void Update () 
	{
		
	}
	
	// function.
    public int Request(ABUtil.MARK mark, SysDef.ModelType model, string file_wo_ext, bool isLIFO)
    {
		// In a skipped scene the request is neither recorded nor allowed to change the current
		// mark.
		if (IsSkip())
			return m_abm.Request(model,file_wo_ext, isLIFO);
		int hash = ABUtil.GetHash(model, file_wo_ext);
		// Entries match on mark value and URL hash, so the same bundle requested under two marks
		// gets two entries and two manager requests.
		AdvAssetBundleControllData data = m_list.Find( i=>{ return (i.markData.Equals(mark)) && (i.hash==hash);} );
		if (data==null)
		{
			// For a new entry, the key that is stored and returned is whatever the manager
			// returns; for a repeat, only the count rises and no new load is started.
			hash = m_abm.Request(model, file_wo_ext, isLIFO);
			data = new AdvAssetBundleControllData(m_abm, hash, mark);
			m_list.Add( data );
		}else{
			data.count ++;
		}
		// This runs after recording, so a mark switch frees only entries of the previous mark and
		// never the entry just requested under the new one.
		_workForAfterRequest( mark );
		return hash;
    }
	public int Request(ABUtil.MARK mark, string datapath, string file_wo_ext, bool isLIFO)
	{
		if (IsSkip())
			return m_abm.Request(datapath,file_wo_ext, isLIFO);
		int hash = ABUtil.GetHash(datapath, file_wo_ext);
		AdvAssetBundleControllData data = m_list.Find( i=>{ return (i.markData.Equals(mark)) && (i.hash==hash);} );
		if (data==null)
		{
			hash = m_abm.Request(datapath, file_wo_ext, isLIFO);
			data = new AdvAssetBundleControllData(m_abm, hash, mark);
			m_list.Add( data );
		}else{
			data.count ++;
		}
		_workForAfterRequest( mark );
		return hash;
	}
	public int RequestSWF(ABUtil.MARK mark, string swfpath, string file_wo_ext)
	{
		if (IsSkip())
			return m_abm.RequestSWF(swfpath,file_wo_ext);
		int hash = ABUtil.GetSWFHash(swfpath, file_wo_ext);
		AdvAssetBundleControllData data = m_list.Find( i=>{ return (i.markData.Equals(mark)) && (i.hash==hash);} );
		if (data==null)
		{
			hash = m_abm.RequestSWF(swfpath, file_wo_ext);
			data = new AdvAssetBundleControllData(m_abm, hash, mark);
			m_list.Add( data );
		}else{
			data.count ++;
		}
		_workForAfterRequest( mark );
		return hash;
	}

	/// <summary>
	/// Updates the current mark. When it moves away from a non-scene mark, entries of the previous
	/// mark whose count is 0 (not requested since it was last left) are freed, and the others count
	/// from 0 again, as WorkForStartScene does for a scene. Scene marks are freed only by
	/// WorkForEndScene.
	/// </summary>
	private void _workForAfterRequest( ABUtil.MARK mark )
	{
		// Copied before m_curMark is replaced by the incoming mark.
		ABUtil.MARK prevMark = (m_curMark==null)?null:m_curMark.Clone();

		// A null on either side counts as a change, as does a different id or a different kind of
		// mark.
		bool bIsNextScene = (m_curMark==null) || (mark==null) || ( mark.id != m_curMark.id ) || ( mark.bSceneName != m_curMark.bSceneName );
		m_curMark = mark;

		if (prevMark == null)
			return;
		if (prevMark.bSceneName)
			return;
		if (bIsNextScene)
		{
			// Example: under non-scene mark A, bundles x and y are requested, so both counts are
			// 1. Switching to B frees nothing and zeroes both counts. If only x is requested under
			// A again before the next switch away from A, then y is freed at that switch and x is
			// zeroed once more.
			RemoveItemsNotUsing(prevMark);
			m_list.ForEach( i => {
				if ( i.markData.Equals( prevMark ) )
				{
					i.count = 0;
				}
			} );
		}
	}

	public void WorkForStartScene()
	{
		ABUtil.MARK scenemark = ABUtil.NEW_MARK_AS_SCENE();
		if ( m_list != null )
		{
			// The current scene's entries count from 0 again, so any entry still at 0 at scene end
			// was not requested during this scene.
			m_list.ForEach( i => {
				if ( i.markData.Equals( scenemark ) )
				{
					i.count = 0;
				}
			} );
		}
	}

	private void WorkForEndScene()
	{
		// Closes out the current mark first and leaves m_curMark null, so a non-scene mark still
		// active at scene end gets its usual cleanup.
		_workForAfterRequest(null);
		// Uses the level loaded at call time, so this must run before the level name changes.
		RemoveItemsNotUsing( ABUtil.NEW_MARK_AS_SCENE() );
	}

	private void RemoveItemsNotUsing( ABUtil.MARK mark )
	{
		int n = m_list.Count;
		// Each pass removes at most one matching entry and then restarts the foreach, because
		// removing from a List during enumeration invalidates the enumerator. The starting count n
		// bounds the number of passes, and a pass that removes nothing ends the loop early.
		for( int i=0 ; i<n ; ++i )
		{
			bool isNoDelete = false;
			foreach( AdvAssetBundleControllData data in m_list )
			{
				if ( (data.markData.Equals(mark))  && ( data.count == 0) )
				{
					// The manager releases the bundle before the entry is dropped from tracking.
					m_abm.DestroyObject( data.hash );
					m_list.Remove( data );
					isNoDelete = true;
					break;
				}
			}
			if (!isNoDelete )
				break;
		}
	}

	public static void CleanAssetBundleFilesForEndScene()
	{
		GetInstance().WorkForEndScene();
	}

    public void Dispose()
    {
		if (IsSkip())
			m_abm.Dispose();
    }

    /// <summary>
    /// Queries from here on pass straight to m_abm, whether or not the bundle is tracked.
    /// </summary>
    public bool IsLoading()
    {
        return m_abm.IsLoading();
    }

    public bool IsLoading(int hash)
    {
        return m_abm.IsLoading(hash);
    }

    public bool IsError()
    {
        return m_abm.IsError();
    }
    public bool IsError(int hash)
    {
        return m_abm.IsError(hash);
    }

    public string GetErrorMsg(int hash)
    {
        return m_abm.GetErrorMsg(hash);
    }

    public string GetAllErrorMsg()
    {
		return m_abm.GetAllErrorMsg();
    }



    public UnityEngine.Object GetObject(SysDef.ModelType model, string file_wo_ext)
    {
		return m_abm.GetObject( model, file_wo_ext );
    }
    public UnityEngine.Object GetObject(int hash)
    {
		return m_abm.GetObject( hash );
    }

    public AssetBundle GetAssetBundle(int hash)
    {
		return m_abm.GetAssetBundle( hash );
    }
	
	public float GetProgress(int hash)
	{
		return m_abm.GetProgress(hash);
	}

	public AssetBundleDataState GetState(int hash)
	{
		return m_abm.GetState(hash);
	}

	public float GetProgressAll()
	{
		return m_abm.GetProgressAll();
	}

    public void DestroyObject(SysDef.ModelType model, string file_wo_ext)
    {
		if (IsSkip())
			m_abm.DestroyObject( model, file_wo_ext );
    }
	
	public void DestroyObject(int hash)
	{
		if (IsSkip())
			m_abm.DestroyObject( hash );
	}
	
    public void DestroyAllObjects()
    {
		if (IsSkip())
			m_abm.DestroyAllObjects();
    }

	private bool IsSkip()
	{
		// Array.Find returns null when no element matches, so this is true only if some listed
		// name equals the loaded level's name.
		return Array.Find( m_skipNames, i=>{ return (i==Application.loadedLevelName); } ) != null;
	}
}
