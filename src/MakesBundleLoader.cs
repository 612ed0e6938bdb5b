/*
 * Runs queued bundle load requests one at a time on top of AssetBundleManager2. The Request
 * methods only enqueue LoadQueue records. Once caching is ready, the MaterialLoadCheck coroutine,
 * stepped in Update, takes the next record when none is current, issues its first request and
 * switches the state machine to S_WAIT. S_WAIT polls the manager until it is idle, and S_EMERGE
 * then passes the result to the finish handler for the record's type; multi-file records request
 * their next file until FinishCheck succeeds. Setting nowQ to null is what lets the coroutine take
 * the next record.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

public class MakesBundleLoader : MonoBehaviour
{
    public delegate void onFinish(UnityEngine.Object obj);
	public delegate void onFinishAll(List<UnityEngine.Object> obj);
	SimpleStateMachine	m_sm = null;
    AssetBundleManager2	m_abm = null;
	public onFinish				m_curFunc		= null; // アセットバンドルコールバック
	public onFinishAll			m_curFuncAll	= null; // アセットバンドルコールバック
	IEnumerator					_IEnumerator	= null;
	List<int>					m_idList		= new List<int>();
	Queue<LoadQueue>			queue;
	LoadQueue					nowQ;
	bool						nowLoading;
	/// <summary>
	/// Managers retired by NextManagerSet, kept so that DisposeAll can release them.
	/// </summary>
	List<AssetBundleManager2>	managerList;

    void Awake()
	{
		m_sm		= new SimpleStateMachine();
		m_abm		= new AssetBundleManager2();
		queue		= new Queue<LoadQueue>();
		managerList = new List<AssetBundleManager2>();
		// The coroutine is created here and stepped by hand from Update rather than started with
		// StartCoroutine.
		_IEnumerator= MaterialLoadCheck();
	}

	void Start ()
	{
	}
	
	void Update()
	{
		if (m_sm != null) {
	        m_sm.Update();
		}
		if (_IEnumerator != null) _IEnumerator.MoveNext();
    }
	
	public bool IsLoading
	{
		get {
			return m_abm.IsLoading();
		}
	}
    
	void S_WAIT(bool bFirst)
	{
		// Stays in this state until the manager reports that no load is in progress.
		if (!m_abm.IsLoading())
		{
			m_sm.Goto(S_EMERGE);
		}
	}
	
	void S_EMERGE(bool bFirst)
	{
		if (bFirst) {
			// The result is fetched by the hash of the request just made and routed by record
			// type; single-file records finish here, while multi-file ones may issue their next
			// request.
			if (nowQ is SomeLoadQueue) {
				SomeFileLoadFinish(m_abm.GetObject(nowQ.hash));
			}
			else if (nowQ is AssetLoadQueue) {
				AssetFileLoadFinish(m_abm.GetAssetBundle(nowQ.hash));
			}
			else {
				BundleLoadFinish(m_abm.GetObject(nowQ.hash));
			}
		}
	}
	
	public void RequestOneModel(SysDef.ModelType model, string fileName, onFinish collback) 
	{
		LoadQueue loadData = new LoadQueue(model, fileName, collback);
		queue.Enqueue(loadData);
	}

	public void RequestOneMaterial(string path, string fileName, onFinish collback) 
	{
		LoadQueue loadData = new LoadQueue(path, fileName, collback);
		queue.Enqueue(loadData);
	}

	/// <summary>
	/// Builds the same path-based record as RequestOneMaterial.
	/// </summary>
	public void RequestOneFile(string path, string fileName, onFinish collback) 
	{
		LoadQueue loadData = new LoadQueue(path, fileName, collback);
		queue.Enqueue(loadData);
	}
	
	public void RequestSomeModels(SysDef.ModelType model, List<string> models, onFinishAll collback)
	{
		LoadQueue loadData = new SomeLoadQueue(model, models, collback);
		queue.Enqueue(loadData);
	}

	public void RequestSomeFiles(List<string> paths, List<string> faleName, onFinishAll collback)
	{
		LoadQueue loadData = new SomeLoadQueue(paths, faleName, collback);
		queue.Enqueue(loadData);
	}

	public void RequestSomeAssets(List<string> paths, List<string> faleName, Action<List<AssetBundle>> collback)
	{
		LoadQueue loadData = new AssetLoadQueue(paths, faleName, collback);
		queue.Enqueue(loadData);
	}

	void BundleLoadFinish (UnityEngine.Object obj)
	{
		// Clearing nowQ lets MaterialLoadCheck dequeue the next record on its next step.
		nowQ.onFinish(obj);
		nowQ = null;
	}
	
	void SomeFileLoadFinish (UnityEngine.Object obj)
	{
		SomeLoadQueue saveQ = (SomeLoadQueue)nowQ;
		if (saveQ.FinishCheck(obj)) {
			saveQ.onFinishAll(saveQ.getObjs);
			nowQ = null;
		}
		else {
			// finishCount, advanced by FinishCheck, is the index of the next file; paths, when
			// present, are indexed in step with fileNames, otherwise modelType is used.
			List<string> dataPaths	= saveQ.paths;
			List<string> dataNames	= saveQ.fileNames;
			if (null == dataPaths || 0 >= dataPaths.Count) {
				nowQ.hash = m_abm.Request(saveQ.modelType, dataNames[saveQ.finishCount], false, false);
			}
			else {
				nowQ.hash = m_abm.Request(dataPaths[saveQ.finishCount], dataNames[saveQ.finishCount], false, false);
			}
			m_sm.Goto(S_WAIT);
		}
	}
	
	void AssetFileLoadFinish (AssetBundle obj)
	{
		AssetLoadQueue saveQ = (AssetLoadQueue)nowQ;
		if (saveQ.FinishCheck(obj)) {
			saveQ.onFinishAll(saveQ.getObjs);
			nowQ = null;
		}
		else {
			List<string> dataPaths	= saveQ.paths;
			List<string> dataNames	= saveQ.fileNames;
			if (null == dataPaths || 0 >= dataPaths.Count) {
				nowQ.hash = m_abm.Request(saveQ.modelType, dataNames[saveQ.finishCount], false, false);
			}
			else {
				nowQ.hash = m_abm.Request(dataPaths[saveQ.finishCount], dataNames[saveQ.finishCount], false, false);
			}
			m_sm.Goto(S_WAIT);
		}
	}

	IEnumerator MaterialLoadCheck()
	{
		while (!Caching.enabled || !Caching.ready) yield return null;
		while (true) {
			if (nowQ == null) {
				if (null != queue && 0 < queue.Count) {
					nowQ = queue.Dequeue();
					// nowLoading is reset for each record, so its first request is issued on the
					// following step.
					nowLoading = false;
				}
			}
			else if (!nowLoading) {
				if (nowQ is SomeLoadQueue) {
					SomeLoadQueue saveQ		= (SomeLoadQueue)nowQ;
					List<string> dataPaths	= saveQ.paths;
					List<string> dataNames	= saveQ.fileNames;
					// An empty SomeLoadQueue completes at once with its empty result list and no
					// request.
					if (null == dataNames || 0 >= dataNames.Count) {
						saveQ.onFinishAll(saveQ.getObjs);
						nowQ = null;
						yield return null;
						continue;
					}
					if (null == dataPaths || 0 >= dataPaths.Count) {
						nowQ.hash = m_abm.Request(saveQ.modelType, dataNames[0], false, false);
					}
					else {
						nowQ.hash = m_abm.Request(dataPaths[0], dataNames[0], false, false);
					}
					m_sm.Goto(S_WAIT);
					nowLoading = true;
				}
				else if (nowQ is AssetLoadQueue) {
					AssetLoadQueue saveQ		= (AssetLoadQueue)nowQ;
					List<string> dataPaths	= saveQ.paths;
					List<string> dataNames	= saveQ.fileNames;
					if (null == dataPaths || 0 >= dataPaths.Count) {
						nowQ.hash = m_abm.Request(saveQ.modelType, dataNames[0], false, false);
					}
					else {
						nowQ.hash = m_abm.Request(dataPaths[0], dataNames[0], false, false);
					}
					m_sm.Goto(S_WAIT);
					nowLoading = true;
				}
				else {
					// A single record uses the path form when a path was given, otherwise the
					// model-type form.
					if (string.IsNullOrEmpty(nowQ.path)) {
						nowQ.hash = m_abm.Request(nowQ.modelType, nowQ.fileName, false, false);
					}
					else {
						nowQ.hash = m_abm.Request(nowQ.path, nowQ.fileName, false, false);
					}
					m_sm.Goto(S_WAIT);
					nowLoading = true;
				}
			}
			yield return null;
		}
	}

	void OnDestroy()
	{
		// Clearing these stops Update from stepping the coroutine and the state machine, so queued
		// records are left unserved.
		_IEnumerator = null;
		m_sm = null;
	}

	public void Destroy()
	{
		OnDestroy();
	}

	/// <summary>
	/// Starts a fresh manager for later requests and keeps the old one for DisposeAll.
	/// </summary>
	public void NextManagerSet()
	{
		managerList.Add(m_abm);
		m_abm = new AssetBundleManager2();
	}

	public void Dispose()
	{
		m_abm.Dispose();
	}
	
	public void DisposeAll()
	{
		for (int i = 0, max = managerList.Count; i < max; i++)
		{
			managerList[i].Dispose();
		}
		if (m_abm != null) {
			m_abm.Dispose();
		}
	}
}
