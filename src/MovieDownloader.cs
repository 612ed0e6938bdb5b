/*
 * A lazily created singleton that downloads the .usm movies named in BasicSeets from the resource
 * host into local storage and returns their local paths. GetFiles collects the files that are not
 * yet saved and runs LoadCueSeets on a loader object's coroutine. The coroutine requests one file
 * at a time, gated by flg, and advances s_count as each one completes. A per-file countdown calls
 * TimeOut, which cancels the work and shows a retryable error. Request failures show an error
 * whose retry re-queues the same request.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

//=============================================================================

public class MovieDownloader
{
    private static MovieDownloader instace;
    public static MovieDownloader Instance
    {
        get
        {
            if (instace == null)
            {
                instace = new MovieDownloader();
            }
            return instace;
        }
    }

    private MovieDownloader()
    {
    }

    #region defind

    private string USM_NAME = ".usm";

    /// <summary>
    /// Names are stored without an extension; appending USM_NAME gives for example
    /// "MetalSagaPv.usm", which serves as both the local relative path and the server path suffix.
    /// </summary>
    private string[] BasicSeets = 
	{
		"MetalSagaPv",
	};

    private string SERVAR_PATH = "resources/Movie/";
    private int RETRY_RIMIT = 3;
    private char SPLIT_MARK = '-';
    #endregion

    #region 必要な物

    private AppHttpRequestManagerUniWeb manager = AppHttpRequestManagerUniWeb.getInstance();
    private Dictionary<string, int> retryCodes = new Dictionary<string, int>();

    private Transform __staticObj = null;
    private Transform staticObj
    {
        get
        {
            if (null == __staticObj)
            {
                __staticObj = Global.staticObjectRoot.transform;
            }
            return __staticObj;
        }
    }

    private AudioLoaderObject __loderObj;
    /// <summary>
    /// Created on first use from a prefab parented under the static root; it runs the coroutine
    /// because this class is not a MonoBehaviour.
    /// </summary>
    private AudioLoaderObject loderObj{
        get{
            if(null == __loderObj){
                GameObject loder_ = Resources.Load<GameObject>("Prefabs/Common/Audio/Loader");
                GameObject tempObj = ModelUtility.InstantiateObject(loder_) as GameObject;
                tempObj.transform.parent = staticObj;
                __loderObj = tempObj.GetComponent<AudioLoaderObject>();

            }
            return __loderObj;
        }
    }

    private WWWForm _WWWForm = null;

    #endregion

    //--------------------------
    //利用処理

    private System.Action<Dictionary<string, string>> loadCollback;

    private Dictionary<string, string> errorCodeList;
    private int s_count = 0;
    private bool flg = false;

    private List<string> loadSeets = null;
    private List<string> _Seets = null;
    private List<string> Seets {
        get {
            if (null == _Seets) {
                _Seets = new List<string>();
                _Seets.AddRange(BasicSeets);
            }
            return _Seets;
        }
    }


    //--------------------------
    public void GetFiles(System.Action<Dictionary<string, string>> errorAction)
    {
        // When audio use is off, the callback gets null right away and nothing is downloaded;
        // LoadDatas treats null as success.
        if(false == MLDebugPrimary.USE_AUDIO.m_use ) {
            errorAction.Invoke(null);
            return;
        }

        // A request failure switches this off while its error is shown, so each run turns it back
        // on.
        timeOutCheck = true;

        loadCollback = errorAction;

        if(null == loadSeets)
        {
            loadSeets = new List<string>();
        }else{
            loadSeets.Clear();
        }

        // The bound comes from BasicSeets while the loop indexes Seets; Seets starts as a copy of
        // BasicSeets, so both hold the same entries.
        var seetMax = BasicSeets.Length;
        for (var i = 0; i < seetMax; ++i)
        {
            var url = Seets[i] + USM_NAME;
            if (_IsVersionCached(url) == false)
            {
                loadSeets.Add(url);
            }
        }

        // The file index restarts at zero. flg is set so the coroutine issues the next request
        // when it checks the flag, because a run stopped by TimeOut may have left it false.
        s_count = 0;
        loderObj.Loader(LoadCueSeets());
        flg = true;
    }

    /// <summary>
    /// Deletes the local copy of each listed movie that exists, so the next GetFiles downloads it
    /// again.
    /// </summary>
    public void Clear()
    {
		List<string> deleteList = new List<string>();
		for(int i=0; i < Seets.Count; ++i)
		{
			var url = Seets[i] + USM_NAME;
			if (_IsVersionCached(url) == true)
			{
				LocalFileManager.Delete(url);
			}
		}
    }

    private bool timeOutCheck = true;
    /// <summary>
    /// Seconds allowed for one file; the coroutine resets its countdown to this after every
    /// completed file.
    /// </summary>
    private float TimeoutTime = 240.0f;
    private void TimeOut()
    {
        if( false == timeOutCheck ) {
            return;
        }

        // The coroutine and pending requests are stopped before the error is shown. The retry
        // reruns GetFiles with the same callback, and that run skips any files already saved.
        loderObj.Coroutine_Stop();
        manager.AllRequestCancel();

        //空のレスポンスを作る
        int code = -2002;
        string mea = "タイムアウトしました。";

        var param = new Dictionary<object, object>();
        param["time"] = 0;
        param["status"] = "fatal";
        param["error_code"] = ( code).ToString();
        param["error_message"] = mea;

        var error = new NR_parts_header();
        error.initialize(param);

        //errorが起こった時にリトライさせるため作る
        ErrorCheck.ResponceConnectErrorCheck(error,string.Empty, () =>
        {
            GetFiles(loadCollback);
        });
    }

    private IEnumerator LoadCueSeets()
    {
        // The countdown is per file, not per batch. For example, with two files each may take up
        // to 240 seconds.
        float time = TimeoutTime;
        while (s_count < loadSeets.Count)
        {
            // flg is false while a request is in flight. The completion callback increments
            // s_count and sets flg, so the next frame requests the following file. With two files,
            // s_count goes 0, 1, 2 and the loop ends.
            if (flg == true)
            {
                var str = loadSeets[s_count];
                GetFile(str, (e) =>
                {
                    ++s_count;
                    time = TimeoutTime;
                    flg = true;
                });
                flg = false;
            }
            time -= Time.deltaTime;
            if (0.0f > time)
            {
                TimeOut();
            }
            yield return null;
        }
        // flg is left true for the next run, and the callback receives errorCodeList.
        flg = true;
        loadCollback(errorCodeList);
    }

    private void GetFile(string fileName, System.Action<string> func)
    {
        if (_IsVersionCached(fileName))
        {
            func(fileName);
            return;
        }

        _Request(_GetSavarPath(fileName), (bool i_bSuccess, uint i_RequestID, HTTP.Response i_Response, object i_RequestParam) =>
        {
            string className = this.GetType().Name;

            // A failed request reports code -2003, or -2002 with a timeout message when no
            // response arrived.
            if (i_bSuccess == false || i_Response == null)
            {
                //--------------
                //client判別用ERRORココから

                //空のレスポンスを作る
                int code = -2003;
                string mea = "通信失敗しました。";

                if (i_Response == null)
                {
                    code = -2002;
                    mea = "タイムアウトしました。";
                }

                // This disables TimeOut while the error is shown, so the countdown running out
                // meanwhile does nothing.
                timeOutCheck = false;

                var param = new Dictionary<object, object>();
                param["time"] = 0;
                param["status"] = "fatal";
                param["error_code"] = (code).ToString();
                param["error_message"] = mea;

                var error = new NR_parts_header();
                error.initialize(param);

                //errorが起こった時にリトライさせるため作る
                ErrorCheck.ResponceConnectErrorCheck( error,string.Empty,() =>
                {
                    timeOutCheck = true;
                    // The retry re-adds the original request parameters, so this same callback
                    // runs again for the same file.
                    AppHttpRequestManagerUniWeb.getInstance().addRequest(i_RequestParam);
                });

                //ここまで
                return;
            }
            var bytes = i_Response.Bytes;
            // The file is saved under the name that _IsVersionCached and GetMoviewPath later
            // resolve against LocalFileManager.getPath().
            LocalFileManager.SaveBytes(fileName, bytes, false, true);
            func(fileName);
        });

    }

    private bool _IsVersionCached(string url)
    {
		// A file counts as cached when it exists; no version or content is compared.
		var path = LocalFileManager.getPath() + url;

		return File.Exists(path);

    }

	/// <summary>
	/// Builds the path without checking that it exists: for example, "MetalSagaPv" gives getPath()
	/// + "MetalSagaPv.usm".
	/// </summary>
	public string GetMoviewPath( string fileName, bool filetype_want = true ) {

		string nameBuff = fileName;

		if( filetype_want ) {
			nameBuff += USM_NAME;
		}

		string path = LocalFileManager.getPath() + nameBuff;

		return path;
	}

    private string _GetSavarPath(string url)
    {
        string serverPath = MLDebugHost.RESOURCE_HOST + SERVAR_PATH + url;
        return serverPath;
    }

    //--------------------------
    private void _Request(string url, AppHttpRequestManagerUniWeb.callbackLoaded collback)
    {
        // One empty form is created once and shared by every request.
        if (_WWWForm == null)
        {
            _WWWForm = new WWWForm();
        }
        var size = 3;
        manager.addRequest(collback, false, url, _WWWForm, size, false);
    }
    private void _DeleteSeet(string url)
    {
		LocalFileManager.Delete( url );
    }
    //--------------------------
}
