/*
 * Keeps app-wide static state: the debug config, server and communication parameters, local save
 * data, the shared static object and the latest exception details. Initialize builds this state in
 * order. It reads the debug config from the "developer" resource when present, else from
 * "develop_build", and switches local files to XML. It then loads the save data, creates and
 * initializes ServerParam, creates CommParam, and creates the scene-manager and allocation
 * singletons. dc, param and commParam stay null until Initialize runs.
 */
using System;
using UnityEngine;

public class Global
{
	private static string						mst_revision;
	private static MLDebugConfig				mst_dc;
	private static System.Exception				mst_exception;
	public static string						exception_conditon;
	public static string						exception_stacktrace;
	public static string						exception_usermsg;
	public static string						exception_systemstacktrace;
	public static NR_parts_header				response_header;
	public static bool							isMetalDebug		{ get{ return false; } }
	public static bool							isMetalRelease		{ get{ return true; } }
	public static bool							isSplitAPK			{ get{ return false; } }
	private static bool							m_bCreateError;
	public static ServerParam					param;
	public static CommParam						commParam;
	private static MetalSaveData				m_save_data;


	// いろんな共有のStaticObject.
	public static UnityEngine.GameObject	staticObjectRoot;
	public static StaticGameObject			staticObject;			// StaticObjectComponent.
	
	public static string							revision {
		get {
			// The revision is loaded on first read and cached. A missing revision resource caches
			// "na", so the load is not repeated.
			if(mst_revision == null){
				TextAsset textAsset = (TextAsset)Resources.Load("revision");
				if (textAsset != null) {
					mst_revision	= textAsset.text.Trim();
				} else {
					mst_revision	= "na";
				}
			}

			return mst_revision;
		}
	}

	public static MLDebugConfig					dc {
		get {
			return mst_dc;
		}
	}
	
	public static System.Exception								exception {
		get {
			return mst_exception;
		}
		set {
			mst_exception = value;
		}
	}

	public static bool		bCreateError {
		get { return m_bCreateError; }
		set { m_bCreateError = value; }
	}


	// ローカルセーブデータ
	public static MetalSaveData		save_data {
		get { return m_save_data; }
		set { m_save_data = value; }
	}

	// タッチイベント.
	public static bool					usedMouseOn2D
	{
		// True while UniSwf reports mouse use or UICamera has any active touch.
		get{ return (UniSwf.usedMouse == true) || (UICamera.touchCount > 0); }
	}

	// 初期化実体ここから
	public static void Initialize()
	{
		// バージョン情報のテキスト読み込み
		MLDebugConfig dc = new MLDebugConfig();
		string data_path = (Resources.Load ("developer")==null) ? "develop_build" : "developer";
		
		// 開発用デバッグフラグ格納
		dc.initialize(data_path);

		// 開発設定
		mst_dc = dc;
		
		// ローカルファイルマネージャのフォーマット変更
		MLLocalFile.SetFileFormat(MLLocalFile.FORMAT.XML);
		LoadLocalData();

		param = new ServerParam();
		param.Init();

		commParam = new CommParam();

		CreateStaticObject();
	}

	// スタティックオブジェクトの生成
	public static void CreateStaticObject()
	{
		MLSceneManager.CreateInstance();
		AllocMem.CreateInstance();
	}

	// ローカルデータのロード
	public static void LoadLocalData()
	{
		MLLocalFile lf = new MLLocalFile();
		m_save_data = lf.Load<MetalSaveData>("MLSaveData");

		// When Load returns null, a default MetalSaveData is created and written at once, so the
		// file exists on the next launch.
		if(m_save_data == null) {
			m_save_data = new MetalSaveData();
			SaveLocalData();
		}
	}
	
	// ローカルデータの保存
	public static void SaveLocalData()
	{
		MLLocalFile lf = new MLLocalFile();
		lf.Save("MLSaveData", m_save_data);
	}

}
