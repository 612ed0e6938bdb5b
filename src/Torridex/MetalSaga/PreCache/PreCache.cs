/*
 * Pre-caches asset bundles. After Create sets the file paths and builds the shared static state,
 * the LoadStart coroutine fetches a version list and a file-structure list from the resource host
 * when either is missing locally, saves them, loads them, and hands the parsed data to
 * CollatesCacheList. That coroutine picks the directories listed under each priority bit set in
 * the mode mask and passes every file in matching directories to RequestGetAssetBundle, which
 * queues it on the shared AssetBundleManager2. LoadStart then polls the manager until it stops
 * loading and sets the finished flag read through isPreCacheFinished.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using AssetBundleVersionFileData;
using AssetBundlePreCacheFile;

/// <summary>
/// アセットバンドルのプリキャッシュを行うクラス
/// </summary>
namespace Torridex.MetalSaga.PreCache
{
    using SaveData = AssetBundleVersionFileData.SaveData;
    public class PreCache : MonoBehaviour
    {
        /// <summary>
        /// Filled by SetFilePath during Create; every use in LoadStart depends on Create having run
        /// first.
        /// </summary>
        private static string LOCAL_VERSION_LIST_PATH;
        private static string REMOTE_VERSION_LIST_PATH;
        private static string LOCAL_ASSETFILE_LIST_PATH;
        private static string REMOTE_ASSETFILE_LIST_PATH;
        private static string FILE_STRUCTURE_LIST_FILE_NAME;
        
        private static readonly string VERSION_LIST_FILE_NAME = "PreCache_crp.bin";
        private static readonly string PRECACHE_TOOL_VERSION = "2";
        /// <summary>
        /// Verbatim string with backslashes, matched only at the start of a directory path in
        /// RequestGetAssetBundle.
        /// </summary>
        private static readonly string REMOTE_RESOURCE_FLASH_PATH = @"Data\Swf\";
        private static readonly string OS_PATH = "Android";

        /// <summary>
        /// The single component instance, set at the end of Create; LoadStart must be started as a
        /// coroutine on it.
        /// </summary>
        public static PreCache V;
        private static SimpleStateMachine m_sm;
        private static AssetBundleManager2 m_abm;
        private static HTTP.Request m_requestVersionList;
        private static HTTP.Request m_requestAssetList;
        /// <summary>
        /// Bit flags for the LoadStart mask; ALL is 7, and a mask such as 5 selects the low and
        /// high lists but not normal.
        /// </summary>
        public readonly int CACHE_PRIORITY_MODE_ONLY_LOW    = 1;
        public readonly int CACHE_PRIORITY_MODE_ONLY_NORMAL = 2;
        public readonly int CACHE_PRIORITY_MODE_ONLY_HIGH   = 4;
        public readonly int CACHE_PRIORITY_MODE_ALL = 1|2|4;

        private static List<Dictionary<string, string>> m_DirsLowList;
        private static List<Dictionary<string, string>> m_DirsNormalList;
        private static List<Dictionary<string, string>> m_DirsHighList;
        
        private static bool m_isLoadFinished = false;
        public static bool isPreCacheFinished { get { return m_isLoadFinished; } }

        void Update()
        {
            m_sm.Update();
        }

        private static void SetFilePath()
        {
            
            LOCAL_VERSION_LIST_PATH = LocalFileManager.getPath() + VERSION_LIST_FILE_NAME;            
            REMOTE_VERSION_LIST_PATH =  NRequestBase.GetAppResourceHost() + "contents/" + VERSION_LIST_FILE_NAME;

            // With the constants above this yields "version2_Android_crp.bin", which is used for
            // both the remote URL and the local copy.
            FILE_STRUCTURE_LIST_FILE_NAME = "version" + PRECACHE_TOOL_VERSION + "_" + OS_PATH + "_crp.bin";
            REMOTE_ASSETFILE_LIST_PATH = NRequestBase.GetAppResourceHost() + "resources/" + OS_PATH + "/Crc/" + FILE_STRUCTURE_LIST_FILE_NAME;
            LOCAL_ASSETFILE_LIST_PATH = LocalFileManager.getPath() + FILE_STRUCTURE_LIST_FILE_NAME;            
        }
        
        private static void Init()
        {
            m_DirsLowList = new List<Dictionary<string, string>>();
            m_DirsNormalList = new List<Dictionary<string, string>>();
            m_DirsHighList = new List<Dictionary<string, string>>();
            m_isLoadFinished = false;            
        }
        
        public static void Create()
        {
            // A second call while V is set throws, so creation happens once.
            if (V != null) throw new System.Exception();
            m_sm = new SimpleStateMachine();
            m_abm = new AssetBundleManager2();

            SetFilePath();

            GameObject gameObject = new GameObject("PreCache");
            PreCache sp = gameObject.AddComponent<PreCache>();
            // Global.staticObjectRoot must already exist when Create runs.
            gameObject.transform.parent = Global.staticObjectRoot.transform;
            V = sp;
        }
        
        
        /// <summary>
        /// Create()後にコルーチンで実行せよ.
        /// </summary>
        public IEnumerator LoadStart(int i_priorityType)
        {
            // Resets the finished flag, so isPreCacheFinished reads false again until this run
            // completes.
            Init();
            bool isNeedDownloadVersionList = false;
            bool isNeedDownloadAssetList = false;

            // A list is downloaded only when no local copy exists; an existing copy is used as it
            // is.
            if (!LocalFileManager.IsSaveFileExist(VERSION_LIST_FILE_NAME))
            {
                m_requestVersionList = new HTTP.Request("GET", REMOTE_VERSION_LIST_PATH);
                m_requestVersionList.Send();
                isNeedDownloadVersionList = true;
            }
            else
            {
                // A placeholder request marked done lets the same wait loop below serve both
                // branches without waiting.
                m_requestVersionList = new HTTP.Request();
                m_requestVersionList.isDone = true;
            }

            while (!m_requestVersionList.isDone)
            { yield return new WaitForSeconds(0.5f); }

            if (isNeedDownloadVersionList)
            {
                // Any exception while saving is swallowed; the existence check further down then
                // decides whether collation runs.
                try
                {
                    File.WriteAllBytes(LOCAL_VERSION_LIST_PATH, m_requestVersionList.response.Bytes);
                }
                catch
                {                    
                }
            }
            
            if (!LocalFileManager.IsSaveFileExist(FILE_STRUCTURE_LIST_FILE_NAME))
            {
                m_requestAssetList = new HTTP.Request("GET", REMOTE_ASSETFILE_LIST_PATH);
                m_requestAssetList.Send();
                isNeedDownloadAssetList = true;
            }
            else
            {
                m_requestAssetList = new HTTP.Request();
                m_requestAssetList.isDone = true;
            }

            while (!m_requestAssetList.isDone)
            { yield return new WaitForSeconds(0.5f); }

            if (isNeedDownloadAssetList)
            {
                try
                {
                    File.WriteAllBytes(LOCAL_ASSETFILE_LIST_PATH, m_requestAssetList.response.Bytes);
                }
                catch
                {                    
                }
            }

            // If either list is still missing, or loading throws, no bundles are requested, yet
            // the coroutine still waits on the manager and sets the finished flag.
            if (LocalFileManager.IsSaveFileExist(VERSION_LIST_FILE_NAME) && LocalFileManager.IsSaveFileExist(FILE_STRUCTURE_LIST_FILE_NAME))
            {
                try
                {
                    // The loaders publish their results through static fields, so each load must
                    // come before G_PreCacheDirs or G_SAVEDATA is read.
                    AssetBundlePreCacheFile.PreCache.LoadPreCacheData(LOCAL_VERSION_LIST_PATH);
                    PreCacheDirs priority_data = AssetBundlePreCacheFile.PreCache.G_PreCacheDirs;
                    SaveData2.LoadWithCript(LOCAL_ASSETFILE_LIST_PATH);
                    SaveData file_struct_data = SaveData2.G_SAVEDATA;

                    // Unity runs a started coroutine up to its first yield at once;
                    // CollatesCacheList yields only at its end, so all requests are queued before
                    // the wait loop below checks IsLoading.
                    StartCoroutine(CollatesCacheList(priority_data, file_struct_data, i_priorityType));
                }
                catch
                {
                }
            }
            
            while (m_abm.IsLoading()) { yield return new WaitForSeconds(0.5f); }
            
            m_isLoadFinished = true;
        }


        private IEnumerator CollatesCacheList(PreCacheDirs i_cacheList, SaveData i_saveData, int i_mode)
        {
            HashSet<string> checkTable = new HashSet<string>();

            if ((i_mode & CACHE_PRIORITY_MODE_ONLY_LOW) != 0)
            {
                for (int folder=0; folder < i_cacheList.dirs_low.Length; folder++)
                {
                    for (int i=0; i < i_saveData.dirs.Count; i++)
                    {
                        if (i_saveData.dirs[i].path.LastIndexOf(i_cacheList.dirs_low[folder]) >= 0)
                        {
                            foreach (FileData data in i_saveData.dirs[i].files)
                            {
                                if (checkTable.Add(data.filename))
                                {
                                    // The extension is dropped, so "map01.unity3d" is requested as
                                    // "map01" under the directory's full path.
                                    StartCoroutine(RequestGetAssetBundle(i_saveData.dirs[i].path, Path.GetFileNameWithoutExtension(data.filename)));
                                }
                            }
                        }
                    }
                }
            }

            if ((i_mode & CACHE_PRIORITY_MODE_ONLY_NORMAL) != 0)
            {
                for (int folder = 0; folder < i_cacheList.dirs_normal.Length; folder++)
                {
                    for (int i = 0; i < i_saveData.dirs.Count; i++)
                    {
                        if (i_saveData.dirs[i].path.LastIndexOf(i_cacheList.dirs_normal[folder]) >= 0)
                        {
                            foreach (FileData data in i_saveData.dirs[i].files)
                            {
                                if (checkTable.Add(data.filename))
                                {
                                    StartCoroutine(RequestGetAssetBundle(i_saveData.dirs[i].path, Path.GetFileNameWithoutExtension(data.filename)));
                                }
                            }
                        }
                    }
                }
            }

            if ((i_mode & CACHE_PRIORITY_MODE_ONLY_HIGH) != 0)
            {
                for (int folder = 0; folder < i_cacheList.dirs_high.Length; folder++)
                {
                    for (int i = 0; i < i_saveData.dirs.Count; i++)
                    {
                        if (i_saveData.dirs[i].path.LastIndexOf(i_cacheList.dirs_high[folder]) >= 0)
                        {
                            foreach (FileData data in i_saveData.dirs[i].files)
                            {
                                if (checkTable.Add(data.filename))
                                {
                                    StartCoroutine(RequestGetAssetBundle(i_saveData.dirs[i].path, Path.GetFileNameWithoutExtension(data.filename)));
                                }
                            }
                        }
                    }
                }
            }
            yield break;
        }

        private IEnumerator RequestGetAssetBundle(string i_path, string i_fileName)
        {
            // Only paths that begin with the Data\Swf\ prefix go to RequestSWF; Replace removes
            // every occurrence of that prefix, so "Data\Swf\title" becomes "title".
            if(i_path.IndexOf(REMOTE_RESOURCE_FLASH_PATH) == 0)
            {
                // パスに"Data\"が付いていると処理されないため削除
                i_path = i_path.Replace(REMOTE_RESOURCE_FLASH_PATH,string.Empty);

                m_abm.RequestSWF(i_path, i_fileName);
            }
            else
            {
                m_abm.Request(i_path, i_fileName, false, false);
            }
            // The request is only queued here; the manager tracks loading progress, not this
            // coroutine.
            yield break;
        }
    }
}
