/*
 * Drives the world-map scene as a state machine that Update ticks once per frame. The bFirst
 * branch of each state does one-time setup, and later calls poll for completion. Start resets
 * dungeon and restore globals, hooks the pause event and enters S_INIT. The states then run in a
 * chain: server map requests, asset-bundle map models, avatar and party tanks, CSV (local file or
 * encrypted web file), map, fog and cloud setup, textures, camera bounds, markers, position
 * restore, fade-in, and finally the touch loop. From the touch loop, message handlers and
 * callbacks branch to dungeon entry, encounter and battle, the landship return, or ending the map
 * for MyPage. Data passes between states through the static DungeonInfo, MLLocalCharaData and
 * Global.param and through the GameObjects held in fields.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Expects MapDataManager, MapCameraMove, MapTouchControl2, MapLocateMarker, MapSetupTextures,
/// MapModelMove, MapModelAnime, MapCameraFocus and MapPathFinder on the same GameObject. The states
/// fetch each of these with GetComponent and use the result without a null check. MapModelManager
/// is the exception: it is added at runtime in S_INIT.
/// </summary>
public class MapSetup4 : MonoBehaviour
{
	// Temp
	public bool m_onGui;

	//===============================================================================
	// PUBLIC
	//===============================================================================
	//====================================================
	// ContextMenuPanel
	//====================================================
	public UnityEngine.GUISkin m_smSkin;
	//====================================================
	// DataMember
	//====================================================
	public enum DBGMAP		// Copy to DBGMENU
	{
		/// <summary>
		/// Declared order matters. The m_dbgMapIdStr setter steps through these by integer value.
		/// S_LOADMODELS lowercases the chosen name ("map00", "map91", ...) into the map name id, so
		/// every name starting "map9" loads the map00 ground models.
		/// </summary>
		MAP00 = 0,
		MAP91,
		MAP92,
		MAP93,
	};
	/// <summary>
	/// Holds the current state. Every S_ and REQUEST_ method is a handler passed to Goto, and only
	/// Update advances the machine, so no scene flow runs until the first Update after Start.
	/// </summary>
	private SimpleStateMachineWaitCnt m_sm;
	/// <summary>
	/// Tracks the two map model loads. S_SETUPMAP instantiates its objects by the ids kept in
	/// m_mapModelId and m_mapModelId1, and OnDestroy disposes it.
	/// </summary>
	private AdvAssetBundleManager m_abm;
	public static string m_dbgMsg;
	private MapDataManager m_dataman;

	// Member
	private int m_mapModelId;
	/// <summary>
	/// Instance of the _ALL map model, parented under this transform. The later _camfog, _cloud and
	/// _root searches all run over its hierarchy.
	/// </summary>
	private GameObject m_mapObj;
	/// <summary>
	/// The hidden _col child of the _only model. Its bounds limit camera movement in S_SETUPCAMERA.
	/// </summary>
	private GameObject m_mapColObj;
	private int m_mapModelId1;
	private GameObject m_mapObj1;
	private GameObject m_charaObj;
	private GameObject m_tankObj;

	/// <summary>
	/// Largest distance reported by FindNearest for which a touch on an unnamed collider still
	/// selects the nearest map point. S_INIT sets it to 100.
	/// </summary>
	private float m_validTouchDistance;
	/// <summary>
	/// Filled by the level-select callback and copied into DungeonInfo in S_LEAVESCENE once the
	/// fade-out ends.
	/// </summary>
	private string m_dungeon_detail_id;

	public float m_cloudSpeed = 0.2f;		// public because of DBGMENU

	// Const
	public Color32 m_background;
	public Shader m_backgroundShader;
	public Shader m_cloudShader;
	public Shader m_fogShader;
	public Texture2D m_fogBmp;
	/// <summary>
	/// Seconds spent in S_ENCOUNT_START, compared against MapModelManager.m_fWaitTime.
	/// </summary>
	private float m_ftime;
	private int m_guiWait;

	// Callback
	private Action m_mvUp;
	/// <summary>
	/// These and m_mvUp are camera nudge callbacks built in S_SETUPCAMERA, each moving
	/// MapCameraMove 10 units along one axis. They stay null until that state runs.
	/// </summary>
	private Action m_mvLeft;
	private Action m_mvRight;
	private Action m_mvDown;
	private Action m_guiAction;

	// TEMP
	private string m_rawCsv;
	/// <summary>
	/// Web fetch for the encrypted map CSV, polled through IsEnd in S_LOADCSV_WEB.
	/// </summary>
	private WWWGetText2 m_wgt;

	// Dataman参照
	public MapModelManager m_mapModelManager;
	// タッチしたマーカを保持(ガウス振動させるため)
	private CtrlDungeonIcon m_prevIcon;

	// MapCamera参照
	public Camera m_bgCamera;
	/// <summary>
	/// Camera that the generated FogBmp quad is parented to, placed 10 units in front of it.
	/// </summary>
	public Camera m_fogCamera;
	//===============================================================================
	// METHOD
	//===============================================================================
	//================================================
	//
	// Debug
	//
	//================================================
	//------------------------------------------------
	static private DBGMAP m_dbgMapId; 	// set DBGMENU
	/// <summary>
	/// The getter maps the static debug map id to a menu label and throws for any value outside the
	/// four members. The setter ignores the assigned value: any assignment advances to the next
	/// DBGMAP member and wraps. For example, MAP93 (3) becomes (3+1)%4 = 0, which is MAP00.
	/// </summary>
	static public string m_dbgMapIdStr						// pulldow dbgmenu
	{
		get
		{
			if(m_dbgMapId==DBGMAP.MAP00)		return "STARFALL";
			else if(m_dbgMapId==DBGMAP.MAP91)	return "TEST#1";
			else if(m_dbgMapId==DBGMAP.MAP92)	return "TEST#2";
			else if(m_dbgMapId==DBGMAP.MAP93)	return "TEST#3";
			else throw new System.Exception();
		}
		set
		{
			int i = (int)m_dbgMapId;
			i = (i+1)%Enum.GetNames(typeof(DBGMAP)).Length;
			m_dbgMapId = (DBGMAP)i;
		}
	}

    //------------------------------------------------
    public void SetValidTouchDistance(float _validTouchDistance)
    {
        m_validTouchDistance = _validTouchDistance;
    }
    //------------------------------------------------
	public string m_db_map_id
    {
        get 
        {
			// Reads the map id from DungeonDB on each access. It is the argument to the end-map
			// request.
			return DungeonDB.Get_map_id();
		}
	}

	//------------------------------------------------
	// Dungeon3dPauseから呼ばれる
	private void _setPause(bool b)
	{
		// Does nothing while there is no Map2D instance. Otherwise m_bStop makes
		// S_START_TOUCHEVENT return before it reads any touch.
		if(Map2D.instance==null)	return;

		// タッチを止める
		Map2D.instance.m_bStop = b;
	}

	//------------------------------------------------
	//
	// ↑ここまで
	// 汎用コードはここまで真似して記述すること
	//
	//================================================
	//------------------------------------------------
	void Start()
	{
		// Marks that the map, not a dungeon, is running, and deletes both the battle and the
		// dungeon restore files on entering the map.
		DungeonInfo.m_bDungeonInside = false;			// ダンジョン内インスタンスではない
		DungeonInfo.m_DungeonStartMode = Battle2.STARTMODE.NORMAL;
		Battle2Restore.DeleteRestoreFile();
		DungeonRestore.DeleteRestoreFile();

		// 倉庫のアイテムを消す
		if(DungeonInfo.m_ai!=null)		DungeonInfo.m_ai.Clear();

		m_guiAction = null;
		m_sm = new SimpleStateMachineWaitCnt();
		m_abm = new AdvAssetBundleManager();
		m_dataman = GetComponent<MapDataManager>();

		// BGカメラON
		m_bgCamera.enabled = true;
		Vector3 pos = m_bgCamera.transform.position;													// 初期座標
		m_bgCamera.transform.position = new Vector3(pos.z, 450, pos.z);									// BGカメラ
		m_bgCamera.transform.eulerAngles = new Vector3(60,0,0);										// BGカメラ

		// フェードカメラをリセット
		if(DungeonInfo.m_returnFrom==DungeonInfo.RETRURNFROM.BATTLE)	FadeObject.FadeInReset();
		else															FadeObject.FadeOutReset();

		// 戻り先がマップ
		DungeonInfo.m_returnFrom = DungeonInfo.RETRURNFROM.MAP;

		// ダンジョンの3D操作停止
		Dungeon3dPause.ClearPause();
		// Registered right after ClearPause. From here on, pause events reach _setPause, which
		// stops touch handling.
		Dungeon3dPause.OnPause += _setPause;

		// 変数初期化
		DungeonInfo.m_bDungeonDebungOn = false;
		DungeonInfo.m_noEntryMark = false;

		// 開始
		m_sm.Goto(S_INIT);
	}
	//------------------------------------------------
	void OnDestroy()
	{
		if(m_abm!=null)				m_abm.Dispose();
	}
	//------------------------------------------------
	void Update()
	{
		// All scene flow runs from this call: each frame the state machine invokes the current
		// state handler.
		m_sm.Update();
	}
	//------------------------------------------------
	void S_IDLE(bool bFirst)
	{ 
	}
	//------------------------------------------------
	void S_DBGSTART(bool bFirst)
	{
		// Debug state: pressing A restarts the flow from S_INIT.
		if(Input.GetKeyDown(KeyCode.A))
		{
 			m_sm.Goto(S_INIT);
		}
	}
	//------------------------------------------------
	void S_ERROR(bool bFirst)
	{
	}
	//------------------------------------------------
	void S_INIT(bool bFirst)
	{
		// The first call restores saved map state for RESUME, or clears the walk counters, saved
		// point and facing for NORMAL; any other start mode does neither. Later calls wait for
		// DungeonDB.isReady. Then, if not yet inside the map, they fetch the map list and start a
		// map; if already inside, they only refresh map info.
		if(bFirst)
		{
			SetValidTouchDistance( 100 );

			if(DungeonInfo.m_MapStartMode==Battle2.STARTMODE.RESUME)
			{
				MapRestore.Load();
			}
			else if(DungeonInfo.m_MapStartMode==Battle2.STARTMODE.NORMAL)
			{
				DungeonInfo.m_decide_encount_walk_num = 0;			// 戦闘歩数を0にセット
				DungeonInfo.m_now_walk_num = 0;						//

				DungeonInfo.m_saveMapPoint = null;
				DungeonInfo.m_mapDir = new Vector3(0,-180,0);
			}
			// マップ上オブジェクトの初期化
			m_mapModelManager = gameObject.AddComponent<MapModelManager>();
			// Added before any avatar or tank load, because those load callbacks call AddChara and
			// AddTank on it.
			if (m_mapModelManager != null)
			{
                m_mapModelManager.Init();
			}

            // 野良で飼い主だったので犬系システムは非表示にしておく(犬ボタンが出てくるようになったから)
            Map2D.instance.dogSystemAction = () =>
                {
                    // The dog button hides the dog system UI and sends the machine to
                    // S_RETURNFROM_DOGBUTTON, which ends the map and heads to MyPage.
                    Map2D.instance.mainUIMovieClip.SetDogSystemEnable(false);
					m_sm.Goto(S_RETURNFROM_DOGBUTTON);
                    return;
                };

		}
		else if(DungeonDB.isReady)
		{
			if(DungeonInfo.m_bMapInside==false)		m_sm.Goto(REQUEST_MAP_GET_MAP);
			else									m_sm.Goto(REQUEST_GET_MAP_INFO);
		}
	}
	/// <summary>
	/// Kept in a field so later frames can poll isDone on the same request.
	/// </summary>
	private NReq_map_get_map_info						m_req_map_get_map_info;
	//-----------------------------------
	void REQUEST_GET_MAP_INFO(bool bFirst)
	{
		if (bFirst)
		{
			m_req_map_get_map_info = new NReq_map_get_map_info();
			// The callback copies map flags, quests and wanted data into Global.param only when
			// the error check returns false. A failed header leaves that data untouched. In both
			// cases the state advances to S_LOADMODELS once isDone is true.
			m_req_map_get_map_info.start(DungeonInfo.m_mapId, (NReq_map_get_map_info.ResponseData res) =>
			{
				if (ErrorCheck.ResponceErrorCheck(res.header))
				{
				}
				else
				{
					Global.param.user.SetUserMapFlagList(res.user_map_flag);
					Global.param.user.SetUserQuestList(res.user_quest);
					Global.param.master.SetMstQuestList(res.quest);
					Global.param.master.SetMstWantedList(res.wanted);
					Global.param.user.SetUserWantedList(res.user_wanted);
					Global.param.user.SetUserDungeonQuestMark(res.dungeon_quest_mark);
					Global.param.user.SetUserWantedQuestMark(res.wanted_quest_mark);

					return;
				}
			});
		}
		if (m_req_map_get_map_info.isDone())
		{
			m_sm.Goto(S_LOADMODELS);
		}
	}
	private NReq_map_get_map							m_req_map_get_map;
	//-----------------------------------
	void REQUEST_MAP_GET_MAP(bool bFirst)
	{
		if (bFirst)
		{
			m_req_map_get_map = new NReq_map_get_map();
			m_req_map_get_map.start((NReq_map_get_map.ResponseData res) =>
			{
				if (ErrorCheck.ResponceErrorCheck(res.header))
				{
				}
				else
				{
					// Stores the user's map list, which REQUEST_MAP_START_MAP iterates next.
					Global.param.user.SetUserMapList(res.user_map);
					return;
				}
			});
		}
		if (m_req_map_get_map.isDone())
		{
			m_sm.Goto(REQUEST_MAP_START_MAP);
		}
	}
	private NReq_map_start_map							m_req_map_start_map;
	//-----------------------------------
	void REQUEST_MAP_START_MAP(bool bFirst)
	{
		if (bFirst)
		{
			// 初期化
			m_req_map_start_map = new NReq_map_start_map();

			// Calls start on this one request object once per user map, and isDone is polled on
			// that same object. A successful response sets m_bMapInside, so a later S_INIT takes
			// the map-info path instead.
			foreach(NR_parts_user_map user_map in Global.param.user.user_map_list.Values)
			{
				m_req_map_start_map.start(user_map.map_id, (NReq_map_start_map.ResponseData res) =>
				{
					if (ErrorCheck.ResponceErrorCheck(res.header))
					{
					}
					else
					{
						Global.param.user.SetUserMapFlagList(res.user_map_flag);
						Global.param.user.SetUserQuestList(res.user_quest);
						Global.param.master.SetMstQuestList(res.quest);
						Global.param.master.SetMstWantedList(res.wanted);
						Global.param.user.SetUserWantedList(res.user_wanted);
						Global.param.user.SetUserDungeonQuestMark(res.dungeon_quest_mark);
						Global.param.user.SetUserWantedQuestMark(res.wanted_quest_mark);

						DungeonInfo.m_bMapInside = true;						// マップの中に入った
						return;
					}
				});
			}
		}
		if (m_req_map_start_map.isDone())
		{
			m_sm.Goto(S_LOADMODELS);
		}
	}
	/// <summary>
	/// Used only by S_REQUEST_MAP_END_MAP when leaving through the dog button.
	/// </summary>
	private NReq_map_end_map							m_req_map_end_map;
	//-----------------------------------
	void S_LOADMODELS(bool bFirst)
	{
		if(bFirst)
		{
			// マップ名
			DungeonInfo.m_mapNameId = m_dbgMapId.ToString().ToLower();

			// ステージ
			if(StringUtil.CheckPrefix(DungeonInfo.m_mapNameId, "map9"))
			{
				// Both loads are started together, and the state leaves only once IsLoading
				// reports false. Non-test maps take their model names from DungeonInfo.m_mapName
				// with _ALL and _only suffixes.
				m_mapModelId  = m_abm.Request(SysDef.ModelType.MAP,"map00_ground_ALL",false);
				m_mapModelId1 = m_abm.Request(SysDef.ModelType.MAP,"map00_ground_only",false);
			}
			else
			{
				m_mapModelId  = m_abm.Request(SysDef.ModelType.MAP,DungeonInfo.m_mapName + "_ALL",false);
				m_mapModelId1 = m_abm.Request(SysDef.ModelType.MAP,DungeonInfo.m_mapName + "_only",false);
			}
		}
		else if(m_abm.IsLoading()==false)
		{
			// dbg_useTempModel replaces the avatar load with a Resources prefab.
			if(DungeonInfo.dbg_useTempModel)
				m_sm.Goto(S_LOADAVATAR_TEMP);
			else
				m_sm.Goto(S_LOADAVATAR);
		}
	}
	//-----------------------------------
	void S_LOADAVATAR(bool bFirst)
	{
		if(bFirst)
		{
			// The front character loads inside PartyLoadAPI.Procession, and the state advances
			// only from the load callback, so it waits in place until that fires. A character id
			// of 0 skips the avatar, leaving m_charaObj null for the fallback in S_DISPLAYCHARA.
			PartyLoadAPI.Procession(() => {
				long ucid = MLLocalCharaData.front_user_character_id;
				if (ucid != 0)
				{
					AvatarAssemblerAPI.LoadData(ucid.ToString() , (GameObject o) =>
					{
						m_charaObj = o;
						AvatarAssemblerAPI.HideWeapon(ucid);			// 武器を消しておく
						AvatarAssemblerAPI.PlayAnimation(ucid, AvatarAssemblerAPI.AnimationType._mapwait, "XX");
						m_mapModelManager.AddChara(ucid, o);
						m_sm.Goto(S_LOAD_LEADER_TANK);
					}, true);
				}
				else
				{
					m_sm.Goto(S_LOAD_LEADER_TANK);
				}}, this);
		}
	}
	//-----------------------------------
	void S_LOADAVATAR_TEMP(bool bFirst)
	{
		if(bFirst)
		{
			m_charaObj = (GameObject)Instantiate(Resources.Load("AL_Test"));
			m_sm.Goto(S_LOAD_LEADER_TANK);
		}
	}
	
	//-----------------------------------
	void S_LOAD_LEADER_TANK(bool bFirst)
	{
		if(bFirst)
		{
			// The tank chain runs leader, member 1, member 2, helper, then CSV. Each step advances
			// from its load callback, or at once when the id string is "0". Unlike the members, a
			// leader with no tank still gets the Temp/tank prefab.
			string tank_id = MLLocalCharaData.front_user_character.user_tank_id.ToString();
			if (DungeonInfo.dbg_useTempModel)
			{
				m_tankObj = (GameObject)Instantiate(Resources.Load("Temp/tank"));
				m_sm.Goto(S_LOAD_MEMBER_1_TANK);
				return;
			}
			else
			{
				PartyLoadAPI.Procession(() =>
				{
					if (tank_id != "0")
					{
						TankAssemblerAPI.LoadData(tank_id, (GameObject o) =>
						{
							m_tankObj = o;
							m_mapModelManager.AddTank(o);
							m_sm.Goto(S_LOAD_MEMBER_1_TANK);
						}, true);
					}
					else
					{
						m_tankObj = (GameObject)Instantiate(Resources.Load("Temp/tank"));
						m_sm.Goto(S_LOAD_MEMBER_1_TANK);
					}
				}, this);
			}
		}
	}

	//-----------------------------------
	void S_LOAD_MEMBER_1_TANK(bool bFirst)
	{
		if (bFirst)
		{
			string tank_id = MLLocalCharaData.m_mem1.user_tank_id.ToString();
			if (tank_id != "0")
			{
				PartyLoadAPI.Procession(() =>
				{
					TankAssemblerAPI.LoadData(tank_id, (GameObject o) =>
					{
						m_mapModelManager.AddTank(o);
						m_sm.Goto(S_LOAD_MEMBER_2_TANK);
					}, true);
				}, this);
			}
			else
				m_sm.Goto(S_LOAD_MEMBER_2_TANK);
		}
	}

	//-----------------------------------
	void S_LOAD_MEMBER_2_TANK(bool bFirst)
	{
		if (bFirst)
		{
			string tank_id = MLLocalCharaData.m_mem2.user_tank_id.ToString();
			if (tank_id != "0")
			{
				PartyLoadAPI.Procession(() =>
				{
					TankAssemblerAPI.LoadData(tank_id, (GameObject o) =>
					{
						m_mapModelManager.AddTank(o);
						m_sm.Goto(S_LOAD_HELPER_TANK);
					}, true);
				}, this);
			}
			else
				m_sm.Goto(S_LOAD_HELPER_TANK);
		}
	}
	
	//-----------------------------------
	void S_LOAD_HELPER_TANK(bool bFirst)
	{
		if (bFirst)
		{
			// Last tank step: both branches continue to the CSV load.
			string tank_id = MLLocalCharaData.m_helper.user_tank_id.ToString();
			if (tank_id != "0")
			{
				PartyLoadAPI.Procession(() =>
				{
					TankAssemblerAPI.LoadData(tank_id, (GameObject o) =>
					{
						m_mapModelManager.AddTank(o);
						m_sm.Goto(S_LOADCSV);
					}, true);
				}, this);
			}
			else
				m_sm.Goto(S_LOADCSV);
		}
	}
	//-----------------------------------
	void S_LOADCSV(bool bFirst)
	{
		if(bFirst)
		{
			// Picks the CSV source; both branches end in S_SETUPMAP.
			if(DungeonInfo.dbg_useLocalCsvForMap==true)
				m_sm.Goto(S_LOADCSV_FILE);
			else
				m_sm.Goto(S_LOADCSV_WEB);
		}
	}
	//-----------------------------------
	void S_LOADCSV_FILE(bool bFirst)
	{
		if(bFirst)
		{
			string path = DungeonInfo.dbg_localMapCsvFile;
			// A missing file leaves m_rawCsv unchanged (null on first entry) and still moves on.
			// The text is parsed only later, in S_LOCATEMARKER.
			if(System.IO.File.Exists(path))
			{
				m_rawCsv = File.ReadAllText(path);
			}
		
			m_sm.Goto(S_SETUPMAP);
		}
	}
	//-----------------------------------
	void S_LOADCSV_WEB(bool bFirst)
	{
		if(bFirst)
		{
			// The encrypted CSV sits beside the map model bundles, named after the map with the
			// suffix _csv_crypt.txt.
			string path = SysDef.GetPath(SysDef.ModelType.MAP) + DungeonInfo.m_mapName + "_csv_crypt.txt";
			m_wgt = new WWWGetText2(this, path);
		}
		else if(m_wgt.IsEnd())
		{
			// On a fetch error the machine is parked in S_ERROR, which does nothing, and the
			// exception then propagates out of Update.
			if(m_wgt.GetError()!=null)
			{
				m_sm.Goto(S_ERROR);
				throw new System.ApplicationException("MapSetup4-WWW Error");
			}
			
			byte[] bytes = m_wgt.GetBytes();
			// The bytes are decrypted and decompressed by MLCryption, then read as UTF-8 text.
			m_rawCsv = System.Text.Encoding.UTF8.GetString(MLCryption.DecodeWithCompress(bytes, "MAP_CSV_KEY_PLACEHOLDER"));
		
			m_sm.Goto(S_SETUPMAP);
		}
	}
	//-----------------------------------
	void S_SETUPMAP(bool bFirst)
	{
		if(bFirst)
		{
			// モデル
			m_mapObj = (GameObject)Instantiate(m_abm.GetObject(m_mapModelId));
			m_mapObj.transform.parent = transform;
			// コリジョン用モデル
			m_mapObj1 = (GameObject)Instantiate(m_abm.GetObject(m_mapModelId1));
			// The _ALL model's _ground_00 child supplies the position for the _only model. The
			// _only model is parented under the _ALL model at that local position with zero
			// rotation.
			GameObject go1 = HierarchyUtility.FindGameObjectContains(m_mapObj.transform, "_ground_00");
			GameObject go2 = m_mapObj1;
			go2.transform.parent = m_mapObj.transform;
			go2.transform.localPosition = go1.transform.localPosition;
			go2.transform.localEulerAngles = Vector3.zero;
			GameObject go3 = HierarchyUtility.FindGameObjectContains(m_mapObj1.transform, "_col");
			// The collision mesh stays in the scene but is not drawn; only its bounds are used
			// later.
			go3.renderer.enabled = false;
			m_mapColObj = go3;				// コリジョンを保持しておく（後でカメラとキャラの範囲設定のため）

			// モデル（_all）の_ground_00は_allモデルにアタッチかな
			go1.transform.parent = null;	// 親からはずして脱出
			// Detached and then destroyed immediately rather than at frame end, so later searches
			// on m_mapObj no longer find it and the _only ground takes its place.
			GameObject.DestroyImmediate(go1);	// 消去
			go1 = null;

			// カメラ霧
			GameObject go = HierarchyUtility.FindGameObjectContains(m_mapObj.transform, "_camfog");
			// The model's own _camfog is hidden and replaced by a quad sized to m_fogBmp in
			// pixels, drawn by the fog camera on the FOG layer.
			go.SetActive(false);
			GameObject camfogBmp = new GameObject("FogBmp");
			Mesh mesh = MeshUtility.CreateRectangle((float) m_fogBmp.width ,(float) m_fogBmp.height , true);
			MeshFilter meshFilter = camfogBmp.AddComponent<MeshFilter> ();
			MeshRenderer meshRenderer = camfogBmp.AddComponent<MeshRenderer> ();
			meshFilter.mesh = mesh;
			meshFilter.mesh.RecalculateBounds ();
			meshFilter.renderer.material.shader = m_fogShader;
			meshFilter.renderer.material.SetTexture("_MainTex" , (Texture) m_fogBmp);
			camfogBmp.transform.parent = m_fogCamera.transform;
			camfogBmp.transform.localPosition = Vector3.forward * 10f;
			camfogBmp.layer = LayerMask.NameToLayer("FOG");

			// カメラ雲 (親作る)
			GameObject cloudParent = new GameObject("Cloid");
			cloudParent.transform.parent = transform;
			// Each pass finds one _cloud object still under m_mapObj and moves it under
			// cloudParent, so the next search finds a different one. The loop stops after 10
			// objects or when none is left.
			for(int i=0;i<10;++i)		// 10個の雲
			{
				GameObject cloud_Mesh = HierarchyUtility.FindGameObjectContains(m_mapObj.transform, "_cloud");
				if(cloud_Mesh!=null)		cloud_Mesh.transform.parent = cloudParent.transform;
				else						break;
			}
			HierarchyUtility.TraverseSetLayerMask(cloudParent.transform, LayerMask.NameToLayer("CLOUD"));
			cloudParent.transform.localPosition = Vector3.up;
			// Each cloud gets a MapCloud initialised with its child index, from 0 to childCount-1.
			for(int i=0;i<cloudParent.transform.childCount;++i)
			{
				Transform childTrans = cloudParent.transform.GetChild(i);
				MapCloud cld = childTrans.gameObject.AddComponent<MapCloud>();
				cld.Init(i);
			}

			// シェーダを設定する
			HierarchyUtility.TraverseSetShader(m_mapObj.transform, m_backgroundShader);
			HierarchyUtility.TraverseSetShader(cloudParent.transform, m_cloudShader);

			// マップ座標補正
			m_mapObj.transform.localPosition = Vector3.zero;

			// レイヤー調整
			HierarchyUtility.TraverseGameObject(m_mapObj.transform, ( Transform t ) => { t.gameObject.layer = LayerMask.NameToLayer("BG"); });

			//ｴﾘｱ間の裂け目の調整
			HierarchyUtility.TraverseGameObject(m_mapObj.transform, (Transform t ) =>
				{
					// Every renderer under the map that has a _MainTex gets point filtering.
					// Reading renderer.material gives each renderer its own material instance.
					if(t.renderer != null &&
					   t.renderer.material != null &&
					   t.renderer.material.GetTexture("_MainTex") != null)
					{
						Texture tex = t.renderer.material.GetTexture("_MainTex");
						tex.filterMode = FilterMode.Point;
					}
				});

			// カメラ色
			m_bgCamera.backgroundColor = m_background;

			// ステート
			m_sm.Goto(S_SETUPMAPTEX);
		}
	}

	//-----------------------------------
	void S_SETUPMAPTEX(bool bFirst)
	{
		// Hands the _only ground (now under the map) to MapSetupTextures and starts it with GO;
		// later frames poll IsDone.
		MapSetupTextures mst = GetComponent<MapSetupTextures>();

		if(bFirst)
		{
			//OnlyのGround
			mst.m_map_only = HierarchyUtility.FindGameObjectContains(m_mapObj1.transform, "_ground_00");
			mst.GO();
		}
		else if(mst.IsDone())
		{
			m_sm.Goto(S_SETUPCAMERA);
		}
	}
	//-----------------------------------
	void S_SETUPCAMERA(bool bFirst)
	{
		if(bFirst)
		{
			// Ambient light goes white before the camera is placed and bounded.
			RenderSettings.ambientLight = Color.white;

			// 配置
			MapCameraMove CamMove = GetComponent<MapCameraMove>();
			CamMove.Setup( m_bgCamera );

			GameObject camrootobj = HierarchyUtility.FindGameObjectContains(m_mapObj.transform, "_root");
						

			// カメラのブレ幅
			Bounds worldbounds = new Bounds(m_bgCamera.transform.position , Vector3.zero);

			//カメラの可動幅算出
			Bounds b = ModelUtility.GetModelBounds(m_mapColObj);

			//カメラの高さが分かってる分、視野角をtanで何とかする。
			//カメラの画面下端と現在地のわな
			float lowflg = Mathf.Tan((90 - m_bgCamera.transform.eulerAngles.x - (m_bgCamera.fieldOfView/2)) * Mathf.Deg2Rad) * m_bgCamera.transform.position.y;
			//カメラの画面上端と現在地のわな
			float highflag = Mathf.Tan((90 - m_bgCamera.transform.eulerAngles.x + (m_bgCamera.fieldOfView/2)) * Mathf.Deg2Rad) * m_bgCamera.transform.position.y;
			//カメラの画面幅
			float height = highflag - lowflg;

			//カメラを動かして良い幅を計算
			worldbounds.Encapsulate (new Vector3 (b.min.x + (height / 5) , 0 , b.min.z - lowflg));	//下のビットを"-"にすると自機が画面外まで行ける
			worldbounds.Encapsulate (new Vector3 (b.max.x - (height / 5), 0 , b.max.z - (height / 4)));	//上のビットを"-"にすると自機が画面外まで行ける

			// worldbounds starts as a point at the camera and grows to cover both corners. lowflg
			// and highflag are the ground distances from below the camera to the bottom and top
			// screen edges: the tangent of the angle from vertical times the camera height.
			// Example with pitch 60 and height 450, as Start sets them, and a 60-degree field of
			// view: lowflg = tan(0)·450 = 0, highflag = tan(60°)·450 ≈ 779, height ≈ 779. So x
			// runs from min.x+156 to max.x−156, and z from min.z to max.z−195.
			CamMove.SetupBounds (worldbounds);
			m_mvUp = () =>
			{
				CamMove.Move(Vector3.forward * 10);
			};
			m_mvDown = () =>
			{
				CamMove.Move(Vector3.back * 10);
			};
			m_mvRight = () =>
			{
				CamMove.Move(Vector3.right * 10);
			};
			m_mvLeft = () =>
			{
				CamMove.Move(Vector3.left * 10);
			};

			// MapTouchControl2初期化
			{
				// Touch, drag and swipe input from MapTouchControl2 goes to MapCameraMove. Its
				// touches stay disabled until S_START_TOUCHEVENT, after the fade-in.
				MapTouchControl2 c = GetComponent<MapTouchControl2>();
				MapCameraMove t = GetComponent<MapCameraMove>();
				c.SetTouchAction( t.Touched);
				c.SetDragAction( t.Dragging);
				c.SetSwipeAction( t.Swiping);
				t.m_touchEnable = false;
			}
			m_sm.Goto(S_LOCATEMARKER);
		}
	}
	//-----------------------------------
	void S_LOCATEMARKER(bool bFirst)
	{
		MapLocateMarker mlm = GetComponent<MapLocateMarker>();
		
		if(bFirst)
		{
			// CSV再生
			m_dataman.Setup(m_rawCsv);
			// Parses the CSV into map data, then places the markers from it on m_mapObj with a
			// one-unit upward offset. SetWantCnt(10) is set before the else branch moves to
			// S_RESTORE_MAP_DATA.
			mlm.LoadDungeon(m_dataman.GetOrgMapDataList(), m_mapObj , new Vector3(0,1,0),m_bgCamera);
			m_sm.SetWantCnt(10);		// ここはMapMarkerでの生成を
		}
		else
		{
			m_sm.Goto(S_RESTORE_MAP_DATA);
		}
	}
	//-----------------------------------
	void S_RESTORE_MAP_DATA(bool bFirst)
	{
		if (bFirst)
		{
			// RESUME keeps the saved point's area while that point still exists in the map data,
			// and otherwise falls back to the landship. NORMAL always starts at the landship,
			// recomputes the encounter rate and saves. Both then set the start mode to NONE, so a
			// later return runs neither branch.
			if (DungeonInfo.m_MapStartMode == Battle2.STARTMODE.RESUME)
			{
				MapDataManager.MapData data = m_dataman.Find(DungeonInfo.m_saveMapPoint);
				if (data!=null)
				{
					DungeonInfo.m_areaId = data.area_id;
				}
				else
				{
					// ランドシップ
					MapDataManager.MapData dataLandShip = m_dataman.FindLandship();
					DungeonInfo.m_saveMapPoint = dataLandShip.guid;
					DungeonInfo.m_mapId = dataLandShip.map_id;
					DungeonInfo.m_areaId = dataLandShip.area_id;
				}
				DungeonInfo.m_MapStartMode = Battle2.STARTMODE.NONE;
			}
			else if (DungeonInfo.m_MapStartMode == Battle2.STARTMODE.NORMAL)
			{
				// ランドシップ
				MapDataManager.MapData dataLandShip = m_dataman.FindLandship();
				DungeonInfo.m_saveMapPoint = dataLandShip.guid;
				DungeonInfo.m_mapId = dataLandShip.map_id;
				DungeonInfo.m_areaId = dataLandShip.area_id;
				DungeonInfo.m_map_encount_rate = DungeonDB.Get_Map_encount_rate(DungeonInfo.m_mapId, DungeonInfo.m_areaId.ToString());

				GetComponent<MapModelMove>().CalcEncountRate();

				MapRestore.Save();
				DungeonInfo.m_MapStartMode = Battle2.STARTMODE.NONE;
			}

			// Set by SHOWDUMMYENCOUNT and SHOWREALENCOUNT. On coming back, the walk counters are
			// reset, the rate for the current area is recomputed and saved, and the flag is
			// cleared.
			if (DungeonInfo.m_encount_flag == true)
			{
				// 戦闘歩数を決定
				DungeonInfo.m_decide_encount_walk_num = 0;
				DungeonInfo.m_now_walk_num = 0;
				DungeonInfo.m_map_encount_rate = DungeonDB.Get_Map_encount_rate(DungeonInfo.m_mapId, DungeonInfo.m_areaId.ToString());
				GetComponent<MapModelMove>().CalcEncountRate();
				MapRestore.Save();

				DungeonInfo.m_encount_flag = false;
			}
			DungeonInfo.m_areaId = DungeonInfo.m_areaId;
		}
		else
		{
			m_sm.Goto(S_DISPLAYCHARA);
		}
	}
	//-----------------------------------
	void S_DISPLAYCHARA(bool bFirst)
	{
		if(bFirst)
		{
			// データ無しの時の予備
			if (m_charaObj == null)
			{
				// Fallbacks for when no model was loaded: a dummy character prefab, and a TA200
				// model wrapped in an empty "Tank Parent".
				m_charaObj = (GameObject)Instantiate(Resources.Load("Prefabs/9200_Make/Dummy/alpha_AL", typeof(GameObject)));
			}

			// データ無しの時の予備
			if (m_tankObj == null)
			{
				m_tankObj = new GameObject("Tank Parent");

				GameObject obj = (GameObject)Instantiate(Resources.Load("Data/Model/Tank/TA200/TA200", typeof(GameObject)));
				obj.transform.parent = m_tankObj.transform;
				m_tankObj.transform.localPosition = Vector3.zero;
				m_tankObj.transform.localRotation = Quaternion.identity;
			}

			// キャラのｵﾌﾞｼﾞｪｸﾄを画面に表示
			{
				// ﾓﾃﾞﾙﾃﾞｰﾀを割り振る
				HierarchyUtility.TraverseGameObject(m_charaObj.transform, (Transform t) => { t.gameObject.layer = LayerMask.NameToLayer("MLCharacter"); });
				HierarchyUtility.TraverseGameObject(m_tankObj.transform, (Transform t) => { t.gameObject.layer = LayerMask.NameToLayer("MLCharacter"); });
				MapModelAnime modelAnimation = GetComponent<MapModelAnime>();
				// MapModelAnime receives both models and shows one according to m_charaOrTank.
				// GetCurObj returns that current object, which is the one placed on the map.
				modelAnimation.Setup(m_charaObj, m_tankObj, DungeonInfo.m_charaOrTank);
				modelAnimation.Emerge(Vector3.zero);

				GameObject pmd = modelAnimation.GetCurObj();

				// キャラの表示位置を決める
				//--------------------------------リストア--------------------
				if (DungeonInfo.m_saveMapPoint != null && DungeonInfo.m_saveMapPoint != "")
				{
					MapModelMove modelPosition = GetComponent<MapModelMove>();
					modelPosition.SetPosition(pmd, DungeonInfo.m_saveMapPoint);
					DungeonInfo.m_saveMapPoint = null;
				}
				else
				{
					// ランドシップ
					MapDataManager.MapData dataLandShip = m_dataman.FindLandship();
					MapModelMove modelPosition = GetComponent<MapModelMove>();
					modelPosition.SetPosition(pmd, dataLandShip.guid);
					DungeonInfo.m_areaId = dataLandShip.area_id;
				}

				// カメラの表示位置を決める
				MapCameraFocus cameraFocusController = GetComponent<MapCameraFocus>();
				// Focus runs after placement so the camera centres on the new position.
				cameraFocusController.FocusNow();
			}
			{
				// Syncs MapModelAnime with the front character's ride flag.
				updateCharaorTank();
			}

			AvatarAssemblerAPI.HideWeapon(MLLocalCharaData.front_user_character.user_character_id);			// 武器を消しておく
			m_sm.Goto(S_SHUTTEROPEN);
		}
	}
	//-----------------------------------
	void S_SHUTTEROPEN(bool bFirst)
	{
		if (bFirst)
		{
			// Opens the shutter before the fade-in starts.
			Battle2Shutter.OPEN();
			m_sm.Goto(S_FADEIN);
		}
	}
	//-----------------------------------
	void S_FADEIN(bool bFirst)
	{
		if(bFirst)
		{
			// BGM
			AudioManager.PlayMusic("bgm_002", "bgm_002");

			// FADEIN
			FadeObject.FadeInStart();

			// ラムールとキャラクターの変更
			Map2D.instance.changeRideAction =() =>
				{
					// Runs when the ride state changes. Riding hides both models and reloads the
					// tank under MapModelAnime's model, scaled by m_tankScale and on the character
					// layer. Not riding hides both and reloads the avatar when the id is non-zero.
					// In temp-model mode the tank prefab is only instantiated. SetRideTank runs at
					// once, before any async load completes.
					var chara = MLLocalCharaData.front_user_character;
					if (chara.GetRideTank_and_check_sp() == true)
					{
						//スキンシャーを適応させるため、削除して、読み込む
						if (DungeonInfo.dbg_useTempModel)
						{
							m_tankObj = (GameObject)Instantiate(Resources.Load("Temp/tank"));
						}
						else
						{
							if (m_tankObj != null)
								m_tankObj.SetActive(false);

							if (m_charaObj != null)
								m_charaObj.SetActive(false);

							PartyLoadAPI.Procession(() =>
							{
								TankAssemblerAPI.LoadData(chara.user_tank_id.ToString(), (GameObject o) =>
								{
									m_tankObj = o;
									m_tankObj.transform.parent = MapModelAnime.V.m_modelObj.transform;
									m_tankObj.transform.localPosition = Vector3.zero;
									m_tankObj.transform.localRotation = Quaternion.identity;
									m_tankObj.transform.localScale = Vector3.one * MapModelAnime.V.m_tankScale;
									HierarchyUtility.TraverseGameObject(m_tankObj.transform, (Transform t) => { t.gameObject.layer = LayerMask.NameToLayer("MLCharacter"); });
									m_tankObj.SetActive(true);
								}, true);
							}, this);
						}
					}
					else
					{
						//スキンシャーを適応させるため、削除して、読み込む
						if (m_tankObj != null)
							m_tankObj.SetActive(false);

						if (m_charaObj != null)
							m_charaObj.SetActive(false);

						PartyLoadAPI.Procession(() =>
						{
							if (chara.user_character_id != 0)
							{
								AvatarAssemblerAPI.LoadData(chara.user_character_id.ToString(), (GameObject o) =>
								{
									m_charaObj = o;
									AvatarAssemblerAPI.HideWeapon(chara.user_character_id);			// 武器を消しておく
									AvatarAssemblerAPI.PlayAnimation(chara.user_character_id, AvatarAssemblerAPI.AnimationType._mapwait, "XX");
									m_mapModelManager.AddChara(chara.user_character_id, o);
									m_charaObj.SetActive(true);
								}, true);
							}
						}, this);
					}

					MapModelAnime.V.SetRideTank(chara.GetRideTank_and_check_sp());									// ラムウェルMODE
				};

			MLExLoading.HideWithTips( false );
			m_sm.SetWantCnt(1);		// メッセージがFadeで消えるから1
		}
		else if(FadeObject.IsFading()==false)
		{
			// Touch handling starts only after the fade has finished.
			m_sm.Goto(S_START_TOUCHEVENT);
		}
	}
	//-----------------------------------
	void S_START_TOUCHEVENT(bool bFirst)
	{
		if(bFirst)
		{
			// The first call enables touches and the debug GUI. The block below runs on every
			// call, including the first.
			TQ_MainControl.Map_DoneSceneChanged = true;	// changeMap終了
			MapCameraMove CamMove = GetComponent<MapCameraMove>();
			CamMove.m_touchEnable = true;

			MapDebugGUI.V.ShowDefaultGUI();
		}
		{
			bool bTouched = false;

			// While paused through Dungeon3dPause, no touch is processed.
			if(Map2D.instance.m_bStop==true)		return;
		
			// タッチされたマーカー
			RaycastHit? rh = GetComponent<MapCameraMove>().GetTouchedHitInfo();
			if(rh!=null)
			{
				RaycastHit rh_notnull = rh.Value;

				//------------------------------------
				string go_name = rh_notnull.collider.gameObject.name;		// タッチされたマーカ名前

				// ダンジョンアイコン
				CtrlDungeonIcon icon = rh_notnull.collider.gameObject.GetComponent<CtrlDungeonIcon>();		// アイコンコンポーネント
				//------------------------------------
				if(icon!=null && icon!=m_prevIcon)
				{
					// A first tap on a dungeon icon only selects it: the previous icon's name
					// hides, this one's shows, and no move starts. A second tap on the same icon
					// plays the sound and moves. A quest icon moves at once, after showing a modal
					// if is_lock is 1. A hit on anything that is not an icon also moves.
					if(icon.is_dungeon)
					{
						// ダンジョンだった
						if(m_prevIcon!=null)												m_prevIcon.DispDungeonName(false);
						AudioManager.PlaySE("se_056");
						icon.DispDungeonName(true);
						m_prevIcon = icon;
					}
					else
					{
						// クエストだった
						if(icon.is_lock==1)													{ AudioManager.PlaySE("se_003");icon.ShowModal(); }
						bTouched = true;
					}
				}
				else if(icon!=null && icon==m_prevIcon)
				{
					AudioManager.PlaySE("se_056");
					bTouched = true;
				}
				else
				{
					// アイコンじゃない場合
					bTouched = true;
				}

                //------------------------------------
				if (go_name == null)
				{
					// Only for a null collider name: the nearest map point within
					// m_validTouchDistance becomes the target.
					float valid_dist = 0;
					MapDataManager.MapData nearestMapData = m_dataman.FindNearest(rh_notnull.point, out valid_dist);
					if (nearestMapData != null && valid_dist < m_validTouchDistance)
					{
						go_name = nearestMapData.guid;
					}
				}

				if(go_name!=null)
				{
					GameObject pmd = GetComponent<MapModelAnime>().GetCurObj();								// 自キャラモデル
					string cur_pathid = GetComponent<MapModelMove>().GetCurPathId();						// 現在のパスID
					// The path runs from the current path id to the touched id. A null path, or a
					// first tap on a dungeon, means no move.
					List<MapDataManager.MapData> found_list = GetComponent<MapPathFinder>().CreatePath(cur_pathid, go_name);	// 発見された配列
					if(bTouched && found_list!=null)
					{
						// During tutorial step 2-6, touching the second tutorial quest guid marks
						// that step done; the move starts either way.
						if( TQ_MainControl.Map_2_6_CanTouchUP_Only )
						if( go_name==TQ_MainControl.tutorial_quest_guid_list[1] )
						{
							TQ_MainControl.Map_2_6_Done = true;
						}
						GetComponent<MapModelMove>().StartMove(pmd, found_list);
					}
				}
			}
		}
	}
	//-----------------------------------
	void S_SHOW_DUMMY_SELECT_DUNGEON(bool bFirst)
	{
		if(bFirst)
		{
			// Confirming fades out toward the dungeon; cancelling returns to touch handling.
			MapDebugGUI.V.ShowDummySelectDungeon((bool b)=>
			{
				if(b)		m_sm.Goto(S_FADEOUT);
				else		m_sm.Goto(S_START_TOUCHEVENT);
			});
		}
	}
	//-----------------------------------
	void S_SHOW_REAL_SELECT_DUNGEON(bool bFirst)
	{
		if(bFirst)
		{
			// Either tutorial room flag marks tutorial step 2-9 done.
			if(TQ_MainControl.Dungeon_RoomSet_TQ2 )//đi qua ụ xe cụt
			{
				TQ_MainControl.Map_2_9_Done = true;
			}
			else if(TQ_MainControl.Dungeon_RoomSet_TQ3 )//đi xe tăng
			{
				TQ_MainControl.Map_2_9_Done = true;
			}

			NR_parts_mst_dungeon mst_dungeon = Global.param.master.GetMstDungeonData(DungeonInfo.m_dungeon_id);
			Map2D.instance.modalManager.OpenLevelSelectModal(
				mst_dungeon, 
				(NR_parts_user_dungeon_detail detail) =>
				{
					// A null detail means the modal was cancelled, so touch handling resumes.
					if(detail!=null)
					{
						m_dungeon_detail_id = detail.dungeon_detail_id;
						m_sm.Goto(S_FADEOUT);
					}
					else
					{
						m_sm.Goto(S_START_TOUCHEVENT);
					}
				});
		}
	}
	//-----------------------------------
	void S_SHOW_DUMMY_ENCOUNT(bool bFirst)
	{
		if(bFirst)
		{
			MapDebugGUI.V.ShowDummySelectEncount((bool b)=>
			{
				if (b)
				{
					// Accepting returns the map objects and switches straight to Battle2Scene,
					// with no fade or shutter; declining resumes touch handling.
					m_mapModelManager.ReturnModel();													// マップ上に置いてあるオブジェクトを返却
					//--------------------------------- コンバット スタートモード
					Battle2Info.m_startMode = Battle2.STARTMODE.NORMAL;
					MLSceneManager.ChangeScene( "Battle2Scene", null);
				}
				else
				{
					m_sm.Goto(S_START_TOUCHEVENT);
				}
			});
		}
	}

	//-----------------------------------
	void S_FADEOUT(bool bFirst)
	{
		if(bFirst)
		{
			AudioManager.StopMusic(string.Empty);
			FadeObject.FadeOutStart();
			m_sm.Goto(S_LEAVESCENE);
		}
	}
	//-----------------------------------
	void S_LEAVESCENE(bool bFirst)
	{
		if(bFirst)
		{
		}
		else
		{
			// Waits for the fade-out. It then passes the chosen detail id to DungeonInfo, zeroes
			// the walk counters, saves the position, and asks a parent through SendMessageUpwards
			// to load the dungeon. S_IDLE then holds the machine.
			if(FadeObject.IsFading())	return;
			DungeonInfo.m_dungeon_detail_id = m_dungeon_detail_id;		// ダンジョンID

			DungeonInfo.m_decide_encount_walk_num = 0;				// 戦闘歩数を0にセット
			DungeonInfo.m_now_walk_num = 0;							//	（trueでもfalseでも進めない）

			GetComponent<MapModelMove>().CalcEncountRate();
			MapRestore.Save();										// リストアに今いる位置を保存する

			SendMessageUpwards("LoadDungeonScene");
			m_sm.Goto(S_IDLE);
		}
	}

	//-----------------------------------
	void S_RETURNFROM_DOGBUTTON(bool bFirst)
	{
		if (bFirst)
		{
			// Clears the saved point and facing so the next map entry does not resume from here.
			DungeonInfo.m_saveMapPoint = null;
			DungeonInfo.m_mapDir = Vector3.zero;
			m_sm.Goto(S_REQUEST_MAP_END_MAP);
			return;
		}
	}
	//-----------------------------------
	void S_REQUEST_MAP_END_MAP(bool bFirst)
	{
		if (bFirst)
		{
			m_req_map_end_map = new NReq_map_end_map();
			// On success, clears m_bMapInside and moves on. A failed header sets no next state, so
			// the machine stays in this state.
			m_req_map_end_map.start(m_db_map_id, (NReq_map_end_map.ResponseData res) =>
			{
				if (ErrorCheck.ResponceErrorCheck(res.header))
				{
				}
				else
				{
					// リクエスト成功
					DungeonInfo.m_bMapInside = false;								// マップ内部インスタンス抜けた

					m_sm.Goto(S_START_GOTO_MYPAGE);
					return;
				}
			});
		}

	}
	//-----------------------------------
	void S_START_GOTO_MYPAGE(bool bFirst)
	{
		if(bFirst)
		{
			// BGM
			AudioManager.StopMusic(string.Empty);

			FadeObject.FadeOutStart();
			m_sm.Goto(S_GOTO_MYPAGE);
		}
	}
	//-----------------------------------
	void S_GOTO_MYPAGE(bool bFirst)
	{
		if(bFirst)
		{
		}
		else
		{
			if(FadeObject.IsFading())	return;

			// Uses the static MapModelManager.V, checked for null, before changing scene.
			if (MapModelManager.V != null) MapModelManager.V.ReturnModel();			// マップ上に置いてあるオブジェクトを返却

			MLSceneManager.ChangeScene("MyPageScene", null);	// Scene Destroy!
			m_sm.Goto(S_IDLE);
		}
	}

	//-----------------------------------
	void S_FADEOUT_FOR_LANDSHIP(bool bFirst)
	{
		// Landship return: fade out, move the model to the landship and refocus, reset
		// MLLocalCharaData, fade back in, then resume touch handling.
		if(bFirst)
		{
			FadeObject.FadeOutStart();
			m_sm.SetWantCnt(5);
		}
		else
		{
			if(FadeObject.IsFading())	return;
			m_sm.Goto(S_GOTO_LANDSHIP);
		}
	}
	//-----------------------------------
	void S_GOTO_LANDSHIP(bool bFirst)
	{
		if(bFirst)
		{
			// 自キャラモデル
			GameObject pmd = GetComponent<MapModelAnime>().GetCurObj();

			// ランドシップの位置を割り出す
			MapDataManager.MapData dataLandShip = m_dataman.FindLandship();
			GetComponent<MapModelMove>().SetPosition(pmd , dataLandShip.guid);

			// カメラポジション設定
			GetComponent<MapCameraFocus>().FocusNow();

			// ステート
			m_sm.Goto(S_FADEIN_FOR_LANDSHIP);
		}
	}
	//-----------------------------------
	void S_FADEIN_FOR_LANDSHIP(bool bFirst)
	{
		if(bFirst)
		{
			// ステート
			MLLocalCharaData.Reset();
			FadeObject.FadeInStart();

			m_sm.SetWantCnt(5);
		}
		else
		{
			if(FadeObject.IsFading())	return;
			m_sm.Goto(S_START_TOUCHEVENT);
		}
	}
	
//************************************************** SelectDungeonでつかう関数
	// Dungeonへ行く
	private void LOADDUNGEONSCENE()
	{
		// These handlers only change state. The two encounter handlers also set m_encount_flag, so
		// S_RESTORE_MAP_DATA resets the walk counters on the next entry to the map.
		m_sm.Goto(S_FADEOUT);
	}
	private void SHOWDUMMYSELECTDUNGEON()		// result.SendMessage
	{
		m_sm.Goto(S_SHOW_DUMMY_SELECT_DUNGEON);
	}
	private void SHOWDUMMYENCOUNT()
	{
		DungeonInfo.m_encount_flag = true;
		m_sm.Goto(S_SHOW_DUMMY_ENCOUNT);
	}
	//-----------------------------------
	private void SHOWREALSELECTDUNGEON()		// result.SendMessage
	{
		m_sm.Goto(S_SHOW_REAL_SELECT_DUNGEON);
	}
	//-----------------------------------
	private void SHOWREALENCOUNT()
	{
		DungeonInfo.m_encount_flag = true;

		m_sm.Goto(S_LOAD_BATTLE_STAGE);
	}
	//-------
	void S_LOAD_BATTLE_STAGE(bool bFirst)
	{
		// Create is called on every frame of this state. The stage for the area's dungeon type is
		// loaded on the first call, and later calls poll IsDone.
		Battle2ABLoadStage ll = Battle2ABLoadStage.Create();
		if (bFirst)
		{
			SysDef.DungeonType dungeonType = DungeonDB.Get_map_DungeonType(DungeonInfo.m_areaId);		// areaIdからMapを引いてダンジョンタイプを取得する
			ll.Load(dungeonType);
		}
		else if(ll.IsDone())
		{
			m_sm.Goto(S_ENCOUNT_START);
		}
	}
	//-------
	void S_ENCOUNT_START(bool bFirst)
	{
		if (bFirst)
		{
			m_ftime = 0f;

			// ！マークを作る
			Vector3 fromLocation = GetComponent<MapModelMove>().m_savePos;
			// The ! mark appears at the model's saved position, raised to y 80 when riding a tank
			// and to y 120 otherwise.
			if( MLLocalCharaData.front_user_character.GetRideTank_and_check_sp() == true)
			{
				fromLocation = VectorUtil.Set_Y(fromLocation,80F);
			}
			else
			{
				fromLocation = VectorUtil.Set_Y(fromLocation,120F);
			}

			m_mapModelManager.ShowExclamationMark( fromLocation );// 再生位置を送る
		}
        // The check runs before m_ftime grows, so on the first call (m_ftime 0) it passes only if
        // m_fWaitTime is 0 or less.
        if (m_ftime >= m_mapModelManager.m_fWaitTime)
        {
            m_sm.Goto(S_ENCOUNT);
        }

		// 更新
		m_ftime += Time.deltaTime;
	}
	
	void S_ENCOUNT(bool bFirst)
	{
		if( bFirst )
		{
			AudioManager.StopMusic( "bgm_002" );
			Battle2Shutter.CLOSE(Battle2Shutter.TYPE.BATTLE_FIN);
			m_sm.Goto(S_ENCOUNT_END , 10);
		}
	}

	//-------
	void S_ENCOUNT_END(bool bFirst)
	{
		if(bFirst)
		{
			// 戦闘歩数を0にセット
			DungeonInfo.m_decide_encount_walk_num = 0;
			DungeonInfo.m_now_walk_num = 0;

			// Walk counters are zeroed and the restore file saved before the map objects are
			// returned, isEncountOnMap is set, and Battle2Scene loads.
			MapRestore.Save();

			m_mapModelManager.ReturnModel();													// マップ上に置いてあるオブジェクトを返却
			m_mapModelManager.DispBattleExclamationMark(false);

//---------------------------------
			Battle2DB.isEncountOnMap = true;													// エンカウントしたのでtrue
			Battle2Info.m_startMode = Battle2.STARTMODE.NORMAL;
			MLSceneManager.ChangeScene( "Battle2Scene", null);
			m_sm.Goto(S_IDLE);
		}
	}

	private void	updateCharaorTank()
	{
		try
		{
			// Any exception from reading the front character or setting the ride state is
			// swallowed, leaving the ride state as it was.
			MapModelAnime.V.SetRideTank(MLLocalCharaData.front_user_character.bRideTank);
		}
		catch(System.Exception)
		{}
	}
}
