/*
 * Downloads CRI audio cue sheet files (.acb, plus .awb for streamed sheets) from the resource host
 * into local storage and registers them with CriAtom on request. GetFiles, AddFile and AddFiles
 * each rebuild loadSeets with only the files not yet on disk. They then hand the LoadCueSeets
 * enumerator to a lazily created AudioLoaderObject, which advances it once per frame. Files are
 * fetched one at a time, and s_count and flg are shared between that enumerator and the request
 * callbacks. Progress and GetRate read s_count to report completion, and the stored callback runs
 * after the last file, or immediately when nothing needs loading.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AudioDownLoader
{
	// シングルトンクラス
	private static AudioDownLoader	instace;
	/// <summary>
	/// Created on first access; with the constructor private, this property is the only way to get
	/// an instance.
	/// </summary>
	public static AudioDownLoader	Instance
	{
		get
		{
			if ( instace == null ) { instace = new AudioDownLoader(); }
			return instace;
		}
	}
	private AudioDownLoader() { }

	private Transform				__staticObj;
	private Transform				staticObj{
		get{
			if(null == __staticObj)
			{
				__staticObj = Global.staticObjectRoot.transform;
			}
			return __staticObj;
		}
	}

	private AudioLoaderObject		__loderObj;
	/// <summary>
	/// Instantiates the loader prefab once and parents it under the static root; its Update drives
	/// both the download and the progress enumerators.
	/// </summary>
	private AudioLoaderObject		loderObj{
		get{
			if(null == __loderObj)
			{
				GameObject loder = (GameObject)Resources.Load("Prefabs/Common/Audio/Loader");
				GameObject o = ModelUtility.InstantiateObject(loder) as GameObject;

				o.transform.parent = staticObj;
				
				__loderObj = o.GetComponent<AudioLoaderObject>();
			}
			return __loderObj;
		}
	}
	private WWWForm					_WWWForm;

	private AppHttpRequestManagerUniWeb manager = AppHttpRequestManagerUniWeb.getInstance();
	private System.Action<Dictionary<string, string>>	loadCollback;
	private Dictionary<string, string>	errorCodeList;	private Dictionary<string, int>		retryCodes = new Dictionary<string, int>();

	/// <summary>
	/// Index of the next file in loadSeets, incremented by each request callback, so it also counts
	/// finished files.
	/// </summary>
	private int						s_count = 0;
	/// <summary>
	/// True when the next request may be issued; cleared after each GetFile call and set again by
	/// that request's completion callback.
	/// </summary>
	private bool					flg = false;

	private List<string>			_Seets;			private List<string>			loadSeets;

	private string[]				BasicSeets =
	{
		"BuildIn", "BGM_0", "BGM_1", "BGM_2", "JNG", "TitleColl", 
		"Success", "OpSelect", "10001", "10002", "10003", "10004", 
		"10005", "10006", "10007", "10008", "10009", "10010", 
		"SE-20151021"
	};
	private string[]				ExtendSeets =
	{
		"20001", "20002", "20003", "20004", "20005", "20006", 
		"20007", "20008", "20009", "20010", "20011", "20012", 
		"20013", "20014", "20015", "20016", "20017", "20018", 
		"20019", "20020", "20021", "20022", "20023", "20024", 
		"20025", "20026", "20027", "20028", "20029", "20030", 
		"20031", "20032", "20033", "20034", "20035", "20036", 
		"20037"
	};
	/// <summary>
	/// Deleted from local storage at the start of GetFiles when a cached .acb exists.
	/// </summary>
	private string[]				DeleteSeets ={
		"SE-20151019", "SE-20150914", "SE-201580819"
	};
	/// <summary>
	/// These sheets also have their .awb downloaded in GetFiles and deleted in Clear.
	/// </summary>
	private string[]				StSeets = 
	{
		"BGM_0", "BGM_1", "BGM_2", "JNG"		// ストリーミング再生する
	};

	private string					SE_NAME =			string.Empty;
	private string					ACB_NAME = 			".acb";
	private string					AWB_NAME = 			".awb";
	private string					SERVAR_PATH = 		"resources/Audio/";
	private int						RETRY_RIMIT = 		3;
	private char					SPLIT_MARK = 		'-';
	
	/// <summary>
	/// Fraction of loadSeets finished, e.g. 3 of 12 gives 0.25; returns 1 for a null or empty list
	/// so progress waiters end at once.
	/// </summary>
	public float Progress
	{
		get
		{
			if (null == loadSeets || 0 >= loadSeets.Count)	return 1;
			return (float)s_count / (float)loadSeets.Count;
		}
	}

	/// <summary>
	/// BasicSeets followed by ExtendSeets, built once; GetFiles relies on the basic names coming
	/// first.
	/// </summary>
	private List<string> Seets
	{
		get
		{
			if (null == _Seets)
			{
				_Seets = new List<string>();
				_Seets.AddRange(BasicSeets);
				_Seets.AddRange(ExtendSeets);
			}

			return _Seets;
		}
	}
	/**
	 * ファイルを入手
	 */
	public void GetFiles(List<string> fileList, System.Action<Dictionary<string, string>> errorAction)
	{
		// With audio disabled nothing is loaded and the callback receives null immediately.
		if (!MLDebugPrimary.USE_AUDIO.m_use) { errorAction(null); return; }

		loadCollback = errorAction;

		int size = DeleteSeets.Length;
		for(int i = 0; i < size; i++)
		{
			string acb = DeleteSeets[i] + ACB_NAME;
			if(IsCache(acb))
				_DeleteSeet(acb);
		}

		if (null == loadSeets) loadSeets = new List<string>();
		else loadSeets.Clear();
		
		size = BasicSeets.Length;
		for (int i = 0; i < size; i++)
		{
			// Indexing Seets below BasicSeets.Length yields exactly the basic names, since they
			// are added first.
			string acb = Seets[i] + ACB_NAME;
			if (!IsCache(acb)) loadSeets.Add(acb);
			// SE_NAME is recorded whether or not the file is cached, because IsVersionCached uses
			// it for SE checks.
			if (acb.Contains("SE-"))	SE_NAME = acb;
		}
		
		size = StSeets.Length;
		for ( int i = 0; i < size; i++ )
		{
			string awb = StSeets[i] + AWB_NAME;
			if ( !IsCache( awb ) ) loadSeets.Add( awb );
		}
		

		size = fileList.Count;
		for (int i = 0; i < size; i++)
		{
			string acb = fileList[i] + ACB_NAME;
			if (!IsCache(acb)) loadSeets.Add(acb);
		}


		// Everything is already cached, so completion is reported with null without starting the
		// loader.
		if (0 >= loadSeets.Count)
		{
			errorAction(null);
			return;
		}

		s_count = 0;
		
		// flg is set after handing over the enumerator; the loader only advances it on its next
		// Update, so the first request still sees flg true.
		loderObj.Loader(LoadCueSeets());
		flg = true;
	}


	public void AddFile(string addSeet, System.Action<Dictionary<string, string>> errorAction)
	{
		loadCollback = errorAction;

		if (null == loadSeets) loadSeets = new List<string>();
		else loadSeets.Clear();

		int size = BasicSeets.Length;

		string acb = addSeet + ACB_NAME;
		if (IsCache(acb))
		{
			errorAction(null);
			return;
		}
		loadSeets.Add(acb);

		s_count = 0;

		loderObj.Loader(LoadCueSeets());
		flg = true;

	}

	public void AddFiles(List<string> addSeets, System.Action<Dictionary<string, string>> errorAction)
	{
		loadCollback = errorAction;

		if (null == loadSeets) loadSeets = new List<string>();
		else loadSeets.Clear();

		int size = addSeets.Count;
		for (int i = 0; i < size; i++)
		{
			string acb = addSeets[i] + ACB_NAME;
			if (!IsCache(acb)) loadSeets.Add(acb);
		}

		if (0 >= loadSeets.Count)
		{
			errorAction(null);
			return;
		}


		s_count = 0;
		loderObj.Loader(LoadCueSeets());
		flg = true;

	}

	/**
	 * ロード状況を取得
	 */
	public void GetRate(System.Action<float> collback)
	{
		// Runs in the loader's second slot, so it advances alongside the download without
		// replacing it.
		loderObj.Check(_getrate(collback));
	}

	IEnumerator _getrate(System.Action<float> collback)
	{
		float rate = 0;
		// Calls back only when progress rises and stops once it reaches 1.
		while (rate < 1)
		{
			float progress = Progress;

			if (rate < progress)
			{
				rate = progress;
				collback(progress);
			}

			yield return null;
		}
	}


	public void Clear()
	{
		List<string> ClearList = new List<string>();

		int size = Seets.Count;
		for (int i = 0; i < size; i++)
		{
			string acb = Seets[i] + ACB_NAME;
			if (IsCache(acb)) LocalFileManager.Delete(acb);
		}

		size = StSeets.Length;
		for ( int i = 0; i < size; i++ )
		{
			string awb = StSeets[i] + AWB_NAME;
			if ( IsCache( awb ) ) LocalFileManager.Delete( awb );
		}
	}


	#region private methods


	bool timeOutCheck = true;
	float TimeoutTime = 240f;

	/// <summary>
	/// timeOutCheck keeps the dialog from being raised again every frame while the timer stays
	/// negative; confirming the dialog re-arms it and asks AudioManager to reload.
	/// </summary>
	private void TimeOut()
	{
		if (!timeOutCheck)
			return;

		timeOutCheck = false;

		loderObj.Coroutine_Stop();
		manager.AllRequestCancel();

		int code = -2002;// -2002 = サーバからのレスポンスに時間がかかりすぎて処理を中断しました。
		string message = "タイムアウトしました。";

		Dictionary<object,object>		error_info = new Dictionary<object, object>();

		error_info["time"] = 0;
		error_info[ "status" ] = "fatal";
		error_info[ "error_code" ] = code.ToString();
		error_info[ "error_message" ] = message;

		NR_parts_header resp = new NR_parts_header();
		resp.initialize(error_info);
		ErrorCheck.ResponceConnectErrorCheck(resp, string.Empty
			, delegate()
			{
				timeOutCheck = true;

				AudioManager.RetryLoadDatas(null);
			}
		);
	}


	/// <summary>
	/// Issues one request at a time: each completion advances s_count, resets the timer to
	/// TimeoutTime and re-enables flg. The timer drops by frame time every frame, so a single file
	/// taking longer than 240 seconds triggers TimeOut.
	/// </summary>
	IEnumerator LoadCueSeets()
	{
		float time = TimeoutTime;
		while (s_count < loadSeets.Count)
		{
			if (flg)
			{
				GetFile(loadSeets[s_count], delegate(string e)
				{
					s_count++;
					time = TimeoutTime;
					flg = true;
				});
				flg = false;
			}

			time -= Time.deltaTime;
			if (0 > time)
			{
				TimeOut();
			}
			yield return null;
		}

		flg = true;

		// The stored callback receives errorCodeList once every file in loadSeets has completed.
		loadCollback(errorCodeList);
	}

	public CriAtomCueSheet GetCueSeet(string seetName, bool StreamingAssets = false)
	{
		CriAtomCueSheet seet = CriAtom.GetCueSheet(seetName);
		string path = string.Empty;
		// Registers the sheet only when CriAtom holds none under that name.
		if (null == seet)
		{
			if ( StreamingAssets )
			{
				// Streaming sheets use the bare name, prefixed with the local path only on
				// split-APK builds.
				string cutPath = ( Global.isSplitAPK ) ? LocalFileManager.getPath() : string.Empty;
				path = cutPath + seetName;
			}
			else
			{
				path = _GetPath( seetName );
			}

			seet = CriAtom.AddCueSheet(seetName, path + ACB_NAME, path + AWB_NAME);
		}
		
		return seet;
	}

	/**
	 * ロードを行うメソッド
	 */
	void GetFile(string fileName, System.Action<string> func)
	{
		// Cached files complete synchronously without a request.
		if ( IsCache( fileName ) ) { func( fileName ); return; }
		_Request(_GetSavarPath(fileName),
			delegate (bool i_bSuccess, uint i_RequestID, HTTP.Response i_Response, object i_RequestParam)
			{
				string nowScene = GetType().Name;
				// Failure (-2003) or a null response (-2002) shows an error dialog; timeOutCheck
				// is cleared so the frame timer cannot raise a second one, and confirming re-adds
				// the same request.
				if (!i_bSuccess || i_Response == null)
				{
					int code = -2003;// -2003 = HTTP通信に失敗しました。
					string message = "通信失敗しました。";
					if (i_Response == null)
					{
						code = -2002;// -2002 = サーバからのレスポンスに時間がかかりすぎて処理を中断しました。
						message = "タイムアウトしました。";
					}

					timeOutCheck = false;

					Dictionary<object,object>		error_info = new Dictionary<object, object>();
					error_info["time"] = 0;
					error_info[ "status" ] = "fatal";
					error_info[ "error_code" ] = code.ToString();
					error_info[ "error_message" ] = message;
					
					NR_parts_header resp = new NR_parts_header();
					resp.initialize(error_info);
					ErrorCheck.ResponceConnectErrorCheck(resp, string.Empty
						, delegate()
						{
							timeOutCheck = true;
							
							AppHttpRequestManagerUniWeb.getInstance().addRequest(i_RequestParam);
						}
					);
					return;
				}

				byte[] content = i_Response.Bytes;
				// Saved under the same name IsCache checks, so later loads skip this file.
				LocalFileManager.SaveBytes( fileName, content, false, true );

				func( fileName );
			}
		);
	}
	


	/// <summary>
	/// Ises the version cached.
	/// </summary>
	/// <returns><c>true</c>, if version cached was ised, <c>false</c> otherwise.</returns>
	/// <param name="soundId">Sound id.</param>
	/// <param name="type">Audio type.</param>
	public bool IsVersionCached(string soundId, AudioManager.AUDIO_TYPE type = AudioManager.AUDIO_TYPE.Voice)
	{
		// For voice, the key is the text before the first underscore, e.g. "1234_05" checks
		// 1234.acb.
		var key = soundId;
		if (type.Equals(AudioManager.AUDIO_TYPE.Voice))
		{
			string[] text = soundId.Split('_');
			key = text[0];
		}
		
		if (type.Equals(AudioManager.AUDIO_TYPE.SE))
		{
			// SE checks the single file recorded in SE_NAME by GetFiles, not soundId.
			string path = LocalFileManager.getPath() + SE_NAME;
			return System.IO.File.Exists(path);
		}
		string acbPath = LocalFileManager.getPath() + key + ".acb";
		bool flg = System.IO.File.Exists( acbPath );

		// BGM counts as cached only when both .acb and .awb exist.
		if (type.Equals(AudioManager.AUDIO_TYPE.BGM))
		{
			string awb = LocalFileManager.getPath() + key + ".awb";
			flg = ( !System.IO.File.Exists( awb ) ) ? false : flg;
		}


		return flg;
	}


	private bool IsCache(string url)
	{
		string path = LocalFileManager.getPath() + url;
		return System.IO.File.Exists(path);
	}


	/**
	 * pathの転換
	 */
	private string _GetPath(string url)
	{
		string filename = url.Replace( ".acb", string.Empty );
		return LocalFileManager.getPath() + filename;
	}

	private string _GetSavarPath(string url)
	{
		return MLDebugHost.RESOURCE_HOST + SERVAR_PATH + url;
	}

	private void _Request(string url, AppHttpRequestManagerUniWeb.callbackLoaded collback)
	{
		// One empty form is shared by all requests, and each request re-arms timeOutCheck.
		if (null == _WWWForm) _WWWForm = new WWWForm();
		timeOutCheck = true;

		manager.addRequest(collback, false, url, _WWWForm, RETRY_RIMIT, false);
	}

	/**
	 * Localにあるファイルを削除
	 */
	private void _DeleteSeet(string url)
	{
		LocalFileManager.Delete(url);
	}

	public CriAtomCueSheet GetSeet(string seet)
	{

		if (!string.IsNullOrEmpty(seet))
		{
			foreach (string fileName in Seets)
			{
				string file = fileName;
				// Names match on the part before the first '-', e.g. "SE-20151021" matches "SE";
				// names without '-' match whole.
				if (fileName.Contains(SPLIT_MARK.ToString()))
				{
					string[] type = fileName.Split(SPLIT_MARK);
					file = type[0];
				}

				if (file.Equals(seet))
				{
					// The first basic sheet is passed with StreamingAssets set; all others resolve
					// to the local cache.
					if (BasicSeets[0].Equals(seet))
					{
						return GetCueSeet(fileName, true);
					}
					else
					{
						return GetCueSeet(fileName);
					}
				}
			}
		}
		return null;
	}
	#endregion
}
