/*
 * Builds a dungeon room scene through a frame-driven state machine: it queues asset bundle
 * requests, tells the server the dungeon has started when needed, loads the avatar and tanks,
 * loads the battle stage, then instantiates the room and sets its fog, entry point, shaders and
 * layers before fading in and starting play. Each S_ method is a state that does its setup when
 * bFirst is true and polls on later ticks, and Update drives the machine every frame. The exit
 * paths, reached through the dog-button callback or LOADPRESCENE, fade out, notify the server and
 * change scene. State is shared through static DungeonInfo and TQ_MainControl flags, the static V
 * and DungeonTankLoad.V instances, and the bundle ids stored between S_START and S_EMERGE.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;


public class DungeonSetup2 : MonoBehaviour
{
	/// <summary>
	/// Static handle to the setup component. S_START assigns it only while it is still null, so a
	/// later instance never replaces the first one.
	/// </summary>
	public static DungeonSetup2 V;

	//restore2との定義合わせで打ち替え
	private static SysDef.DungeonType ____roomType = SysDef.DungeonType.RM_Wld1;
	public  float m_fTimer{ get; private set; }

	public Camera                  m_bgCamera;
	public Camera                  m_MainCamera;
	public CtrlMiniMapCamera       m_ctrlMiniMapCamera;

	/// <summary>
	/// Added as a component in S_START and initialised in S_LOAD_ALL_TANK. The load progress is
	/// then read through the static DungeonTankLoad.V.
	/// </summary>
	DungeonTankLoad                m_dungeonTankLoad;

	/// <summary>
	/// Created in Start only after DungeonInfo.m_ai is known to be set. Update checks it for null
	/// because Start can return before creating it.
	/// </summary>
	SimpleStateMachineWaitCnt m_sm;

	/// <summary>
	/// Bundle loader. S_START queues all requests, S_WAIT polls IsLoading, S_EMERGE fetches the
	/// loaded objects by id, and OnDestroy disposes it.
	/// </summary>
	AdvAssetBundleManager          m_abm;

	public GameObject m_goNophisics = null;

	/// <summary>
	/// Ids returned by m_abm.Request in S_START. They are the keys passed to m_abm.GetObject later,
	/// so each must be requested before S_EMERGE runs.
	/// </summary>
	int                     m_stageId;
	int                     m_treasureBoxId;
	int                     m_slotId;
	/// <summary>
	/// Nullable because the brick bundle is requested only for Bld1 rooms. S_EMERGE fetches it only
	/// when it has a value, so m_bldbrockObj otherwise stays null.
	/// </summary>
	int?                    m_bldbrockId;
	int                     m_exitId;
	int                     m_nextId;
	int                     m_detectorCircleId;

	GameObject              tmpTank;

	/// <summary>
	/// Only m_stageObj and m_detectorCircleObj are instantiated copies. The treasure box, slot,
	/// exit and next fields hold the bundle objects exactly as GetObject returns them.
	/// </summary>
	GameObject              m_stageObj;
	GameObject              m_tankObj;
	GameObject              m_charaObj;
	GameObject              m_treasureBoxObj;
	GameObject              m_slotObj;
	GameObject              m_bldbrockObj;
	GameObject              m_exitObj;
	GameObject              m_nextObj;
	GameObject              m_detectorObj;//レーダー
	GameObject              m_detectorCircleObj;//レーダー
	GameObject              m_tankCaterpillarShadow;//走行中の履
	int                     m_tankMotionId;
	/// <summary>
	/// Fetched from the bundle in S_LOAD_ALL_TANK and passed to DungeonTankLoad.Init together with
	/// the tank template and profile.
	/// </summary>
	GameObject              m_tankMotionPrefab;

	public DungeonModelProfile  m_stageProfile;
	public DungeonModelProfile  m_tankProfile;
	public DungeonModelProfile  m_charaProfile;

	public DungeonStage         m_stage;
	public DungeonPlayer        m_player;

	public GameObject			m_tank;
	public DgTTankControl		m_TankTemplate;
	public DgTTankControlSimple m_TankTemplateSimple;
	public Material             m_tankShadowMaterial;

	public Shader               m_floorShader;
	public Shader               m_rockfloorShader;
	public Shader               m_grsShader;
	public Shader               m_metalShader;
	public Shader               m_othrWallShader;
	public Shader               m_watterAdditiveShader;
	public Shader               m_watterBottomShader;
	public Shader               m_raderCircleShader;

	public DungeonDrumPad       m_drumPad;

	public static string m_dbgMsg1;
	public static string m_dbgMsg2;

	/// <summary>
	/// Loaded from the Resources prefab "DungeonRoomConfig" on the first read and cached in
	/// __roomConfig. Every later read returns the same component.
	/// </summary>
	public static DungeonRoomConfig m_roomConfig
	{
		get
		{
			if( __roomConfig == null )
			{
				__roomConfig = ( ( GameObject )Resources.Load( "DungeonRoomConfig" ) ).GetComponent< DungeonRoomConfig >();
			}
			return __roomConfig;
		}
	}

	/// <summary>
	/// Looked up again on every read from the cached config and the current
	/// DungeonInfo.m_dungeonType. TweakStage reads it many times, and each read repeats the lookup.
	/// </summary>
	public static DungoenRC_ITEM m_roomConfigItem
	{
		get
		{
			return DungeonRoomConfigWork.GetItem( m_roomConfig, DungeonInfo.m_dungeonType );
		}
	}

	/// <summary>
	/// The room id must spell a SysDef.DungeonType member name exactly, because Enum.Parse throws
	/// ArgumentException for a name it does not know.
	/// </summary>
	public static DungoenRC_ITEM GetRoomConfigDataByRoomId( string i_mst_room_id )
	{

		return DungeonRoomConfigWork.GetItem( m_roomConfig, ( SysDef.DungeonType )Enum.Parse( typeof(SysDef.DungeonType), i_mst_room_id ) );
	}

	static DungeonRoomConfig __roomConfig;

	/// <summary>
	/// Counter for dbg_StageAppend. It is only ever incremented.
	/// </summary>
	static int dbg_StageAppendix = 0;
	public static string dbg_room
	{
		get
		{
			return ____roomType.ToString();
		}

		// Ignores the assigned value. Each assignment moves ____roomType to the next released type
		// in the config and passes it on to DungeonInfo.
		set
		{
			____roomType = DungeonRoomConfigWork.GetNextReleasedType( m_roomConfig, ____roomType );
			DungeonInfo.dbg_SetDungeonType( ____roomType );
		}
	}
	/// <summary>
	/// Reports the comment of the debug room type rather than the current room, since rooms of one
	/// type are random.
	/// </summary>
	public static string dbg_room_comment{
		get
		{
			// 同じRoomタイプのものでも、部屋はランダムだから現在値では表示しない
			var item = DungeonRoomConfigWork.GetItem( m_roomConfig, ____roomType );
			return item.comment;
		}
	}

	public static string dbg_StageAppend
	{
		get
		{
			// 'k' - 'a' + 1 is 11, so l runs from 0 to 10. For a counter of 12, l is 1 and the
			// result is "a". For a counter of 11, l is 0 and the result is "?". The highest value,
			// l = 10, gives 'j'.
			var l = dbg_StageAppendix % ( 'k' - 'a' + 1 );
			if (l == 0){ return "?"; }

			return new String( (char)('a'  + (l-1)),1 );
		}

		// Like dbg_room, the assigned value is ignored. Each assignment just steps the counter by
		// one.
		set
		{
			++dbg_StageAppendix;
		}
			
	}

	// Use this for initialization
	void Start()
	{
		DungeonInfo.m_bEncountHakidame = false;	//BATTLEへ戻る場合はフラグを初期化する。
		DungeonInfo.m_bGUI = true;
		UniSwf.SetUsedMouse(false);

		// With no room data the scene hands control upward to load the debug select scene and
		// stops. m_sm and m_abm then stay null, so Update and OnDestroy do nothing.
		if (DungeonInfo.m_ai == null)
		{
			SendMessageUpwards("LoadDungeonDbgSelScene");
			return;
		}

		DungeonInfo.m_displaying = false;
		Dungeon3dPause.ClearPause();

		m_sm = new SimpleStateMachineWaitCnt();
		m_abm = new AdvAssetBundleManager();

		m_bgCamera.enabled = true;

		// Resets the fade before the first state runs, so S_FADEIN always starts from a known fade
		// state.
		FadeObject.FadeReset(false);

		m_sm.Goto( S_START );
	}

	// Update is called once per frame
	void Update()
	{
		if( m_sm != null )
		{
			m_sm.Update();
		}

		// A new touch forces a full garbage collection on that frame.
		if( Input.touchCount > 0 )
		{
			if( Input.GetTouch( 0 ).phase == TouchPhase.Began )
			{
				System.GC.Collect();
			}
		}
	}

	void OnGUI()
	{
		if( DungeonInfo.m_bGUI == false )
		{
			return;
		}
	}

	//------------------------------------------------------
	void S_INIT( bool bFirst )
	{

	}

	//------------------------------------------------------
	void S_START( bool bFirst )
	{
		if( bFirst )
		{
			// Coming back from battle, the walk counters are reset and the encounter rate is
			// recalculated, if a watcher exists, before the room is rebuilt.
			if( DungeonInfo.m_returnFrom == DungeonInfo.RETRURNFROM.BATTLE )
			{
				DungeonInfo.m_decide_encount_walk_num = 0;
				DungeonInfo.m_now_walk_num = 0;

				FadeObject.FadeInReset();
			    if( DungeonInfo.m_DungeonWatchPlayer != null )
			    {
			        DungeonInfo.m_DungeonWatchPlayer.CalcEncountRate();
			    }
			}
		    if ( V == null )
			{
				V = this;
			}


		    // The battle restore file is deleted here on every entry to the room.
		    Battle2Restore.DeleteRestoreFile();

			// バンドル
			string file_name = DungeonInfo.m_ai == null ? "DungeonRoom_Wld1a" : DungeonInfo.m_ai.GetCurProf().filename;

			DungeonDebugGUI2.V.m_msg = "Loading Assetbundles..." + file_name;

			// Every bundle is requested at once so they can download while the server call and
			// avatar load run. Loading is awaited only in S_WAIT.
			m_stageId         = m_abm.Request( SysDef.ModelType.DUNGEONROOM, file_name );
			m_treasureBoxId   = m_abm.Request( SysDef.ModelType.DUNGEONROOM, "DungeonRoom_Cmn_Item" );
			m_slotId          = m_abm.Request( SysDef.ModelType.DUNGEONROOM, "DungeonRoom_Cmn_Slot" );
			m_tankMotionId    = m_abm.Request( SysDef.ModelType.TANK_MOTION, "Tank_chassis" );

			if( DungeonInfo.m_ai != null && DungeonInfo.m_ai.GetCurProf().type == DUNGEONROOMTYPE.Bld1)
			{
				m_bldbrockId      = m_abm.Request(SysDef.ModelType.DUNGEONROOM, "DungeonRoom_Bld1_Brcd");
			}
			else
			{
				m_bldbrockId = null;
			}

			m_exitId          = m_abm.Request( SysDef.ModelType.DUNGEONROOM, "DungeonRoom_Cmn_Guide_exit" );
			m_nextId          = m_abm.Request( SysDef.ModelType.DUNGEONROOM, "DungeonRoom_Cmn_Guide_next" );
			m_detectorCircleId = m_abm.Request(SysDef.ModelType.DUNGEONROOM, "DungeonRoom_Cmn_Guide_radar");


			{
				// Installs the dog-button handler on Dungeon2D. When both quest input flags are
				// set, it reports quest completion and leaves through S_RETURNFROM_DOGBUTTON only
				// after a reply without error, so on an error it stays in the current state.
				// Otherwise it disables the button and leaves through S_IMMIDIATE_RETURN_TO_MAP at
				// once.
				Dungeon2D.instance.dogSystemAction = () => {
					DungeonInfo.m_returnFrom = DungeonInfo.RETRURNFROM.INSIDE;	// 多分だいじょうぶ
					if(TQ_MainControl.Dungeon_DisableAllInput && TQ_MainControl.Dungeon_2_6_CanTouchUP_Only){
						// イベント
						var req = new NReq_hunteroffice_complete_quest();
						req.start( 0, TQ_MainControl.m_quest_id, (NReq_hunteroffice_complete_quest.ResponseData res)=>{
							if (!ErrorCheck.ResponceErrorCheck(res.header, true))
							{//通信エラー無し
								TQ_MainControl.Dungeon_2_6_Done = true;
								Dungeon2D.instance.mainUIMovieClip.SetDogSystemEnable(false);
								// 戻る
								m_sm.Goto( S_RETURNFROM_DOGBUTTON );
							}
						} );
					}else{
						Dungeon2D.instance.mainUIMovieClip.SetDogSystemEnable(false);

						// すぐ戻る
						m_sm.Goto( S_IMMIDIATE_RETURN_TO_MAP );
					}
				};
			}


			// A NORMAL or NONE start also clears the walk counters. For a return from battle with
			// one of these start modes, the counters are reset twice, which gives the same result.
			if (DungeonInfo.m_DungeonStartMode == Battle2.STARTMODE.NORMAL || DungeonInfo.m_DungeonStartMode == Battle2.STARTMODE.NONE)
			{
				DungeonInfo.m_decide_encount_walk_num = 0;
				DungeonInfo.m_now_walk_num = 0;
			    if( DungeonInfo.m_DungeonWatchPlayer != null )
			    {
			        DungeonInfo.m_DungeonWatchPlayer.CalcEncountRate();
			    }
			}

			// True means the avatar walks on foot. S_EMERGE uses it to choose between showing the
			// character and loading the tank model.
			DungeonInfo.m_charaOrTank = !MLLocalCharaData.front_user_character.bRideTank;

			m_dungeonTankLoad = gameObject.AddComponent< DungeonTankLoad >();

			// On a real first entry the server is notified first, and S_DUNGEON_START moves on to
			// S_WAIT. In debug mode, or when already inside, the state goes straight to S_WAIT.
			if(  DungeonInfo.m_bDungeonDebungOn == false
			  && DungeonInfo.m_bDungeonInside   == false
			  )
			{
				m_sm.Goto( S_DUNGEON_START );
			}
			else
			{
				m_sm.Goto( S_WAIT );
			}
		}
	}

	//------------------------------------------------------
	void S_WAIT( bool bFirst )
	{
		// Polled every tick until every queued bundle has loaded. dbg_useTempModel swaps the
		// avatar load for a local test model.
		if( m_abm.IsLoading() == false )
		{
			if( DungeonInfo.dbg_useTempModel )
			{
				m_sm.Goto( S_LOADCHARA_TEMP );
			}
			else
			{
				m_sm.Goto( S_LOADCHARA );
			}
		}
	}

	//------------------------------------------------------
	void S_LOADCHARA( bool bFirst )
	{
		if( bFirst )
		{
			// Both branches move on only from inside the callback, so the state machine idles here
			// until the party and avatar loads finish. With a character id of 0, no avatar is
			// loaded and m_charaObj stays null.
			PartyLoadAPI.Procession(()=>{
				long user_character_id = MLLocalCharaData.front_user_character_id;
				if(0 != user_character_id){
					AvatarAssemblerAPI.LoadData( user_character_id.ToString() , (GameObject o)=>{
						m_charaObj = o;
						m_charaObj.transform.localScale = Vector3.one;
						AvatarAssemblerAPI.HideWeapon(user_character_id);
						AvatarAssemblerAPI.PlayAnimation( user_character_id, AvatarAssemblerAPI.AnimationType._mapwait, "XX" );
						m_dungeonTankLoad.AddChara(user_character_id , o);
						m_sm.Goto( S_LOAD_ALL_TANK );
					}, true );
				}else{
					m_sm.Goto( S_LOAD_ALL_TANK );
				}
			},this);
		}
	}

	//------------------------------------------------------
	void S_LOADCHARA_TEMP( bool bFirst )
	{
		if( bFirst )
		{
			// Debug-only avatar from Resources. Renderers whose name contains "_hir" get the hair
			// shader, and every other renderer gets the default character shader, applied to each
			// of its materials.
			var prefab = ((GameObject)Resources.Load("AL_Test"));

			m_charaObj = (GameObject)GameObject.Instantiate( prefab );
			var ms = m_charaObj.GetComponentsInChildren<SkinnedMeshRenderer>();
			foreach( var m in ms)
			{
				foreach( var mat in m.materials)
				{
					if( m.name.Contains("_hir"))
					{
						mat.shader = m_chara_hair;
					}
					else
					{
						mat.shader = m_chara_def;
					}
				}

			}
			m_sm.Goto( S_LOAD_ALL_TANK );
		}

	}

	//------------------------------------------------------
	void S_LOAD_ALL_TANK( bool bFirst )
	{
		// Initialisation runs once, and only if S_START added the loader. Completion is then read
		// from the static DungeonTankLoad.V on each tick.
		if (   bFirst == true
		    && m_dungeonTankLoad != null
		   )
		{
			m_tankMotionPrefab = (GameObject)m_abm.GetObject(m_tankMotionId);

			m_dungeonTankLoad.Init(m_player, m_TankTemplateSimple, m_tankProfile, m_tankShadowMaterial, m_tankMotionPrefab );
			m_dungeonTankLoad.LoadMainTeamTank();
		}

		if( DungeonTankLoad.V.IsDone )
		{
			m_sm.Goto(S_LOAD_BATTLE_STAGE);
		}
	}

	//------------------------------------------------------
	void S_LOAD_BATTLE_STAGE(bool bFirst)
	{
		// Create is called on every tick, and the object it returns is polled. Loading for the
		// current dungeon type starts only on the first tick.
		var load =Battle2ABLoadStage.Create();
		if (bFirst)
		{
			var t= DungeonInfo.m_dungeonType;
			load.Load(t);
		}
		else
		{
			if (load.IsDone())
			{
				m_sm.Goto(S_EMERGE);
			}
		}
	}

    /// <summary>
    /// Shaders used only by S_LOADCHARA_TEMP for the test model.
    /// </summary>
    public Shader m_chara_hair;
    public Shader m_chara_def;

	//------------------------------------------------------
	void S_EMERGE( bool bFirst )
	{
		if( bFirst )
		{
			// SET
			m_stageObj        = (GameObject)GameObject.Instantiate( m_abm.GetObject( m_stageId ) );
			// The instantiated room is passed to WaterAnim, so every animation on its root object
			// loops.
			WaterAnim(m_stageObj);

			m_treasureBoxObj  = (GameObject)m_abm.GetObject( m_treasureBoxId );
			m_slotObj         = (GameObject)m_abm.GetObject( m_slotId );

			if( m_bldbrockId != null )
			{
				m_bldbrockObj = (GameObject)m_abm.GetObject(m_bldbrockId.Value);
			}

			m_exitObj         = (GameObject)m_abm.GetObject( m_exitId );
			m_nextObj         = (GameObject)m_abm.GetObject( m_nextId );
			// The radar circle is instantiated hidden and wired into a new DungeonDetector on the
			// player, which shows it once a radar mode is switched on in S_PLAY.
			m_detectorCircleObj = (GameObject)GameObject.Instantiate(m_abm.GetObject(m_detectorCircleId));
			m_detectorCircleObj.SetActive(false);
			
			//レーダー設置
			m_detectorObj = new GameObject("Detactor");
			m_player.m_detectorRader = m_detectorObj.AddComponent<DungeonDetector>();
			m_player.m_detectorRader.m_detector_circle = m_detectorCircleObj;
			m_detectorCircleObj.renderer.material.shader = m_raderCircleShader;
			m_player.m_detectorRader.m_setup = this;

			// SET
			var exclamationMark = UnityEngine.Resources.Load("PrefExclamationMark") as GameObject;
			var exclamationMarkObject = (GameObject)Instantiate(exclamationMark, Vector3.zero, Quaternion.identity);
			exclamationMarkObject.transform.localPosition = new Vector3(0.0f, 20.0f, 0.0f);
			exclamationMarkObject.transform.localEulerAngles = new Vector3(50.0f, -30.0f, 0.0f);
			exclamationMarkObject.SetActive(true);
			
			m_player.SetExclamationMark (exclamationMarkObject);

			DungeonInfo.SetPlayer( m_player );

			// SETUP
			var stageRam                = new DungeonStage.SetUpRaram();

			stageRam.stageObj           = m_stageObj;
			stageRam.itemObj            = m_treasureBoxObj;
			stageRam.slotObj            = m_slotObj;
			stageRam.blkObj             = m_bldbrockObj;
			stageRam.exitObj            = m_exitObj;
			stageRam.nextObj            = m_nextObj;
			stageRam.prof               = m_stageProfile;
			stageRam.bgCamera           = m_bgCamera;

			m_stage.Setup( stageRam );

			// ロールによるフォグ

			if (DungeonInfo.m_ai != null)
			{
				// Copies fog colour, mode, density and distances from the room's config. When use
				// and roomRandom are both set, fog is turned on or off by the parity of a random
				// integer, about half the time each. Otherwise fog follows use.
				var prof = DungeonInfo.m_ai.GetCurProf();
				if ( prof != null && prof.roomConfigItem != null && prof.roomConfigItem.fog != null)
				{
					var fog = DungeonInfo.m_ai.GetCurProf().roomConfigItem.fog;
					
					RenderSettings.fogColor = fog.color;
					RenderSettings.fogMode = fog.mode;
					RenderSettings.fogDensity = fog.density;
					RenderSettings.fogStartDistance = fog.startDistant;
					RenderSettings.fogEndDistance = fog.endDistant;

					if (fog.use && fog.roomRandom)
					{
						// OFFの側がCOLORを重視する必要があるので、ONだけランダム
						RenderSettings.fog = (UnityEngine.Random.Range(0, int.MaxValue) % 2 == 0);
					}
					else
					{
						RenderSettings.fog = fog.use;
					}
				}

			}

			// Exit 設定
            if (DungeonInfo.m_ai != null)
            {
                // The entry point comes from the exit data the room was entered through.
                // exit.Setup must see the room object before GetEnterPosDir is called.
                var exitData = DungeonInfo.m_ai.GetCurEnterExit();

                DungeonRoomExit exit = GetComponent<DungeonRoomExit>();
                exit.Setup(m_stageObj, DungeonInfo.m_ai.GetCurProf());

                Vector3  eyePos;
                Vector3  eyeDir;
                exit.GetEnterPosDir(exitData, out eyePos, out eyeDir);
                m_stage.m_dungeonRoomExit = exit;

                // A resumed battle or an encounter puts the player back at the saved encounter
                // position and direction. The start mode is then reset to NONE, so the next entry
                // uses the door. The chained assignment sets the player parent and both profiles
                // to the same value.
                if (DungeonInfo.m_DungeonStartMode == Battle2.STARTMODE.RESUME || DungeonInfo.m_encount_flag == true)
                {//戦闘にて途中から.
                    m_player.gameObject.transform.parent.position = m_tankProfile.position = m_charaProfile.position = DungeonInfo.m_encountPos;

                    m_tankProfile.dir    =
                    m_charaProfile.dir   = DungeonInfo.m_encountDir;

                    DungeonInfo.m_DungeonStartMode = Battle2.STARTMODE.NONE;
                }
                else
                {//入ったところから.
                    // Otherwise the player starts at the entry position and direction. Without
                    // room data, no position is set here at all.
                    m_player.gameObject.transform.parent.position = m_tankProfile.position = m_charaProfile.position = eyePos;

                    m_tankProfile.dir    =
                    m_charaProfile.dir   = eyeDir;
                }

            }

			m_player.SetupCharaTemplate( m_TankTemplateSimple, m_charaObj, m_charaProfile );

			m_stage.Place();

			DungeonWeather.SetUp( m_bgCamera );

			// On foot, the character is shown at once and the tank object is hidden. On the tank
			// path, the tank model loads asynchronously, is parented under the player's tank model
			// with an identity local transform, has every child moved to the "MLCharacter" layer,
			// and only then is shown and the state advanced.
			if( DungeonInfo.m_charaOrTank == true )
			{
				m_player.ShowupChara(true,m_charaObj);
				m_tank.SetActive( false );
				m_sm.Goto( S_EMERGE_2 );
			}
			else
			{
				TankAssemblerAPI.LoadData( MLLocalCharaData.front_user_character.user_tank_id.ToString() , (GameObject o)=>{
						m_tankObj = o;
						m_tankObj.transform.parent = m_player.m_tank.m_model.transform;
						m_tankObj.transform.localPosition = Vector3.zero;
						m_tankObj.transform.localRotation = Quaternion.identity;
						m_tankObj.transform.localScale = Vector3.one;
						
						HierarchyUtility.TraverseGameObject(m_tankObj.transform, (t) =>
						{
							t.gameObject.layer = LayerMask.NameToLayer("MLCharacter");
						});
						
						m_player.ShowupTank(true,m_tankObj);
						m_sm.Goto( S_EMERGE_2 );
					}, true);
			}
		}
	}

	//------------------------------------------------------
	void S_EMERGE_2( bool bFirst )
	{
		if( bFirst )
		{
			// Runs after the avatar or tank exists, because TweakStage sets sorting orders on
			// m_tankObj and m_charaObj.
			SpecialWork();
			TweakStage();
			
			RenderSettings.ambientLight = Color.white;

			if (m_ctrlMiniMapCamera != null)
			{
				Color backColor = new Color( 0.18f, 0.18f, 0.08f, 1 );

				m_ctrlMiniMapCamera.SetBackCroundColor( backColor );
			}

			DungeonInfo.m_displaying = true;
			// The background camera is switched off for one counted tick and switched back on in
			// the else branch before the fade step.
			m_bgCamera.gameObject.SetActive( false );
			m_sm.SetWantCnt( 1 );
		}
		else
		{
			m_bgCamera.gameObject.SetActive( true );
			m_sm.Goto( S_FADEORSHUTTER );
		}
	}

	//------------------------------------------------------
	void S_FADEORSHUTTER( bool bFirst )
	{
		// Starts the room music if one is set and installs the ride-change handler. After a
		// battle, no transition happens on the first tick, so the next tick hides loading and goes
		// straight to S_STARTPLAY without a fade. Any other entry fades in.
		if( bFirst )
		{
			if ( string.IsNullOrEmpty(DungeonInfo.m_bgm) == false )
			{
				AudioManager.PlayMusic( DungeonInfo.m_bgm, DungeonInfo.m_bgm );
			}
		
			Dungeon2D.instance.changeRideAction = ()=>{ DungeonTankLoad.V.ChangeRideAction(); };
			if ( DungeonInfo.m_returnFrom == DungeonInfo.RETRURNFROM.BATTLE )
			{
				// バトルから帰るときはJOINSTART以外出てることが前提で直ちにオープン
			}
			else
			{
				m_sm.Goto( S_FADEIN );
			}
		}
		else
		{
			MLLoading.Show (false);
			m_sm.Goto( S_STARTPLAY );
		}
	}

	//------------------------------------------------------
	void S_FADEIN( bool bFirst )
	{
		if( bFirst )
		{
			// Starts the fade, then polls every later tick until fading has finished.
			FadeObject.FadeInStart();	// フェードイン開始
			m_sm.SetWantCnt( 1 );
		}
		else
		{
			if( FadeObject.IsFading() == false )
			{
				m_sm.Goto( S_STARTPLAY );
			}
		}
	}

	//------------------------------------------------------
	void S_STARTPLAY( bool bFirst )
	{
		if( bFirst )
		{
			// BroadcastMessage sends "ENDOFFADEIN" to every component on this object and its
			// children. If the shutter is not closed, play starts at once. Otherwise later ticks
			// call Battle2Shutter.OPEN, and the state moves to play and hides loading when it
			// returns true.
			BroadcastMessage( "ENDOFFADEIN" );
			if(!Battle2Shutter.IsClosed()){
				m_sm.Goto( S_PLAY );
				return;
			}
		}
		else
		{
			//シャッター待ち
			if( Battle2Shutter.OPEN() )	// false が返るまで待つ
			{
				MLLoading.Hide (false);
				m_sm.Goto( S_PLAY );
			}
		}
	}

	//------------------------------------------------------
	void S_PLAY( bool bFirst )
	{
		// One-time entry into play: it enables the radar, starts the drum pad, saves the position
		// and restore data, clears the encounter flag and marks the quest scene change flags.
		if( bFirst )
		{
			DetectorRader_ON();

			m_drumPad.StartEvent();
			DungeonInfo.m_DungeonWatchPlayer.SavePlayerPosition();	// 動作位置取得しリストア用に保存
			DungeonRestore.Save();

			DungeonInfo.m_encount_flag = false;
			
			TQ_MainControl.Dungeon_DoneSceneChanged = true;
			if(TQ_MainControl.Dungeon_2_4_Done){
				TQ_MainControl.Dungeon_2_4_SceneChanged = true;
			}
		}
	}

	//------------------------------------------------------
	void S_FADEOUT_LOAD_PRESCENE( bool bFirst )
	{
		// Reached through LOADPRESCENE. Starts the fade-out and hands over to S_FADEOUT, which
		// waits for it to end.
		if( bFirst )
		{
			FadeObject.FadeOutStart();	// フェードアウト開始
			m_sm.SetWantCnt( 1 );
		}
		else
		{
			m_sm.Goto( S_FADEOUT );
		}
	}

	/**
	 * すぐ戻る
	 */
	void S_RETURNFROM_DOGBUTTON( bool bFirst )
	{
		if( bFirst )
		{
			// The exit goes to the my-page scene. The saved map point is set to null and the map
			// direction is set to zero before DungeonInfo.Clear, and the fade-out runs while the
			// map-end request is sent.
			DungeonInfo.m_dungeon_GoingToMyPage = true;
			DungeonInfo.m_returnToMapImmidate = false;
			DungeonInfo.m_saveMapPoint = null;
			DungeonInfo.m_mapDir = Vector3.zero;

			FadeObject.FadeOutStart();	// フェードアウト開始
			
			DungeonInfo.Clear();
			
			m_sm.SetWantCnt( 1 );
		}
		else
		{
			m_sm.Goto( S_REQUEST_MAP_END_MAP );
		}
	}

	private NReq_map_end_map m_req_map_end_map;
	/// <summary>
	/// Sends the map-end request for the current map id. Only a reply without error marks the
	/// player as outside the map and moves on, to S_DUNGEON_END normally or straight to S_FADEOUT
	/// in debug mode. On an error the state stays here.
	/// </summary>
	private void S_REQUEST_MAP_END_MAP( bool bFirst ){
		if(bFirst){
			m_req_map_end_map = new NReq_map_end_map();
	
			var map_id = DungeonDB.Get_map_id() ;
			m_req_map_end_map.start(map_id,(NReq_map_end_map.ResponseData res)=>{
				if (!ErrorCheck.ResponceErrorCheck(res.header, true))
				{//通信エラー無し
					DungeonInfo.m_bMapInside = false;
					
					if( DungeonInfo.m_bDungeonDebungOn == false )
					{
						m_sm.Goto( S_DUNGEON_END );
					}
					else
					{
						m_sm.Goto( S_FADEOUT );
					}
				}
			} );
		}
	}

	// エラーの報告はらずに戻る的なの
	void S_IMMIDIATE_RETURN_TO_MAP( bool bFirst )
	{
		if( bFirst )
		{
			// Immediate exit back to the map, with no quest report. It starts the fade-out, clears
			// DungeonInfo and then, like the map-end path, closes the dungeon on the server unless
			// debug mode is on.
			DungeonInfo.m_dungeon_GoingToMyPage = false;
			DungeonInfo.m_returnToMapImmidate = true;

			FadeObject.FadeOutStart();	// フェードアウト開始
			
			DungeonInfo.Clear();
			
			m_sm.SetWantCnt( 1 );
		}
		else
		{
			if( DungeonInfo.m_bDungeonDebungOn == false )
			{
				m_sm.Goto( S_DUNGEON_END );
			}
			else
			{
				m_sm.Goto( S_FADEOUT );
			}
		}
	}
	
	//----------------------------
	//とコロンで戻る
	void S_FADEOUT( bool bFirst )
	{
		if( bFirst )
		{
		}

		// Waits on every tick until the fade-out ends, then returns the tank models and changes
		// scene. The my-page flag is cleared as it is used, and the machine parks in the empty
		// S_INIT state.
		if( FadeObject.IsFading() == false )
		{
			DungeonTankLoad.V.ReturnModel();
			
			if(DungeonInfo.m_dungeon_GoingToMyPage)
			{
				DungeonInfo.m_dungeon_GoingToMyPage = false;
				MLSceneManager.ChangeScene ("MyPageScene");
			}else{
				MLSceneManager.ChangeScene("DungeonPreScene");
			}
			

			m_sm.Goto( S_INIT );
		}
	}

	//***********************************************
	void DetectorRader_ON()
	{
		//任務によるレーダー付加

		if (TQ_MainControl.Dungeon_RoomSet_TQ1)
		{
			//無し
		}
		else if (TQ_MainControl.Dungeon_RoomSet_TQ2)
		{
			//SMALL
			m_player.detectorRaderFlip(DungeonDetector.Mode.SMALL);
		}
		else if (TQ_MainControl.Dungeon_RoomSet_TQ3)
		{
			//無し
		}
		else
		{
		    var tool_list = new Dictionary<string, BattleToolParam>();
		    DictionaryUtil.Foreach(Global.param.user.user_tool_list, (e) =>
		    {
		        var p = new BattleToolParam(e.Value, e.Value.num);
		        if (!tool_list.ContainsKey(e.Value.tool_id))
		        {
		            tool_list.Add(e.Value.tool_id, p);
		        }
		    });

		    //通常ルーム

		    if (tool_list.ContainsKey("HI_00059"))
		    {
		        m_player.detectorRaderFlip(DungeonDetector.Mode.LARGE);
		    }
		    else if (tool_list.ContainsKey("HI_00058"))
		    {
		        m_player.detectorRaderFlip(DungeonDetector.Mode.MEDIUM);
		    }
		    else if (tool_list.ContainsKey("HI_00057"))
		    {
		        m_player.detectorRaderFlip(DungeonDetector.Mode.SMALL);
		    }
		}
	}

	void OnDestroy()
	{
		// m_abm is null when Start returned early for missing room data.
		if( m_abm != null )
		{
			m_abm.Dispose();
		}
	}

	/// <summary>
	/// Sets looping on the legacy Animation component and on each of its states. A null object, or
	/// one without an Animation, is left unchanged.
	/// </summary>
	void WaterAnim(GameObject _goWater )
	{
		if( _goWater == null ) return;
		if( _goWater.animation != null )
		{
			_goWater.animation.wrapMode = WrapMode.Loop;
			foreach( AnimationState state in _goWater.animation )
			{
				state.wrapMode = WrapMode.Loop;
			}
		}
	}

#region 特殊処理
	/// <summary>
	/// Turns off shadow casting and shadow receiving on each Renderer that the traversal visits.
	/// </summary>
	void SpecialWork()
	{
		HierarchyUtility.TraverseGameObject(t =>
		{
			var renderer = t.GetComponent<Renderer>();
			if (renderer != null)
			{
				renderer.castShadows = false;
				renderer.receiveShadows = false;
			}
		});
	}

	/// <summary>
	/// Post-processes the room by object and material name. Objects are found by substrings under
	/// the room instance, and the collision, post, slot and brick objects are searched under
	/// m_stage. Each group gets its shaders, layers and colours from the room config, and walls are
	/// handled after the other groups, so an object that matches both ends up with the wall shader
	/// and the GROUND layer.
	/// </summary>
	void TweakStage()
	{
		//マテリアル調整
		Renderer[] renderers =m_stageObj.GetComponentsInChildren<Renderer>();
		foreach( Renderer r in renderers )
		{
			foreach( Material m in r.materials )
			{
				// Materials on the mobile vertex-colour transparent shader get a mid-grey _Color.
				if(m.shader.name == "Mobile/Transparent/Vertex Color" )
				{
					m.SetColor("_Color",new Color(0.5f,0.5f,0.5f,1.0f) );
				}
			}
		}

		GameObject goFloor        = HierarchyUtility.FindGameObjectContains( m_stageObj.transform, "_Floor" );
		GameObject[] goCactuss   = HierarchyUtility.CollectGameObjectContains( m_stageObj.transform, "_Cactus_" );
		GameObject[] goDrums     = HierarchyUtility.CollectGameObjectContains( m_stageObj.transform, "_drum" );
		GameObject[] goMetals    = HierarchyUtility.CollectGameObjectContains( m_stageObj.transform, "_matel" );
		GameObject[] goJunks     = HierarchyUtility.CollectGameObjectContains( m_stageObj.transform, "_jnk" );
		GameObject[] goGrss      = HierarchyUtility.CollectGameObjectContains( m_stageObj.transform, "_grs_" );
		GameObject[] goTrees     = HierarchyUtility.CollectGameObjectContains( m_stageObj.transform, "_tree_" );

		//以下のゲームオブジェクトは周囲の壁に一番影響があったため、一番最後に区別しておくものへ入れた
		GameObject[] goWalls      = HierarchyUtility.CollectGameObjectContains( m_stageObj.transform, "_Wall" );

		GameObject goWaterAdd     = HierarchyUtility.FindGameObjectContains( m_stageObj.transform, "_Water_a" );		// ステ名は"_wtr_a" ?
		GameObject goWaterBottom  = HierarchyUtility.FindGameObjectContains( m_stageObj.transform, "_Water_b" );		// ステ名は"_wtr_b" ?
		GameObject[] goWaters     = HierarchyUtility.CollectGameObjectContains( m_stageObj.transform, "_Water" );	// ステ名は"_wtr_c" ?
		
		GameObject[] goClsns      = HierarchyUtility.CollectGameObjectContains( m_stage.transform, "_Clsn" );
		GameObject[] goPosts      = HierarchyUtility.CollectGameObjectContains( m_stage.transform, "_Post" );
		GameObject[] goSlot      = HierarchyUtility.CollectGameObjectContains( m_stage.transform, "_Slot" );
		GameObject[] goBrock      = HierarchyUtility.CollectGameObjectContains( m_stage.transform, "_Brcd" );

		//戦車のシャドウのオーダー調整
		GameObject tankGoShadow = HierarchyUtility.FindGameObjectContains( m_TankTemplateSimple.transform, "Shadow" );
		if( tankGoShadow != null )
		{
			tankGoShadow.renderer.sortingOrder = 3200;//SYS_MAP_ORDER_SHADOW
		}

		//戦車のオーダー調整
		if (m_tankObj != null)
		{
			HierarchyUtility.TraverseGameObject(m_tankObj.transform,(t)=>{
				if( t.renderer != null )
				{
					t.renderer.sortingOrder = 3100;
				}
			});
		}

		//キャラチップのオーダー調整
		if (m_charaObj != null)
		{
			HierarchyUtility.TraverseGameObject(m_charaObj.transform,(t)=>{
				if( t.renderer != null )
				{
					t.renderer.sortingOrder = 3100;
				}
			});
		}

		{
			// Assigns shaders by material name, and the first substring that matches wins. For
			// example, "x_grs_floor" matches "_grs" before "_floor" and gets the rock floor
			// shader. Unlike the ToLower checks further down, these matches are case-sensitive.
			System.Action<GameObject> writeRock = ( o ) =>
				{
					foreach( Material m in o.renderer.materials )
					{
						if( m.name.Contains( "_rock" ) )
						{
							m.shader = m_rockfloorShader;
						}
						else if( m.name.Contains( "_grs" ) )
						{
							m.shader = m_rockfloorShader;
						}
						else if( m.name.Contains( "_floor" ) )
						{
							m.shader = m_floorShader;
						}
						else if( m.name.Contains( "_tree" ) )
						{
							m.shader = m_rockfloorShader;
						}
						else if (m.name.Contains("_komono"))
						{
							m.shader = m_rockfloorShader;
						}
						else
						{
							m.shader = m_othrWallShader;
						}
					}
				};

			writeRock( goFloor );

			if (goFloor != null)
			{
				// The floor hierarchy goes on the FLOOR layer after its shaders are set.
				HierarchyUtility.TraverseSetLayerMask(goFloor.transform, LayerMask.NameToLayer("FLOOR"));
			}
		}

		//床シェーダー調整
		//stage全体のfloormaterial調整
        if (goCactuss != null)
        {
            foreach (GameObject g in goCactuss)
            {
                HierarchyUtility.TraverseSetShader(g.transform, m_grsShader);
            }
        }

        if (goDrums != null)
        {
            foreach (GameObject g in goDrums)
            {
                HierarchyUtility.TraverseSetShader(g.transform, m_metalShader);
            }
        }

        if (goMetals != null)
        {
            foreach (GameObject g in goMetals)
            {
                HierarchyUtility.TraverseSetShader(g.transform, m_metalShader);
            }
        }

        if (goJunks != null)
        {
            foreach (GameObject g in goJunks)
            {
                HierarchyUtility.TraverseSetShader(g.transform, m_metalShader);
            }
        }

        if (goGrss != null)
        {
            foreach (GameObject g in goGrss)
            {
                HierarchyUtility.TraverseSetShader(g.transform, m_grsShader);
            }
        }

		if (goSlot != null)
		{
			foreach( GameObject g in goSlot ){
				HierarchyUtility.TraverseSetShader(g.transform, m_grsShader);
			}
		}

		if (goBrock!= null)
		{
			foreach( GameObject g in goBrock ){
				HierarchyUtility.TraverseSetShader(g.transform, m_grsShader);
			}
		}

        if (goPosts != null)
        {
            foreach (GameObject g in goPosts)
            {
                HierarchyUtility.TraverseSetShader(g.transform, m_othrWallShader);
            }
        }

        if (goTrees!= null)
        {
            foreach (GameObject g in goTrees)
            {
                HierarchyUtility.TraverseSetShader(g.transform, m_grsShader);
            }
        }

		//以下のゲームオブジェクトは周囲の壁に一番影響があったため、一番最後に区別しておくものへ入れた
        if (goWalls != null)
        {
            foreach (GameObject g in goWalls)
            {

				// Walls go on the GROUND layer, get the wall shader and the configured edge
				// colour, and use smooth sphere collisions where they have a MeshCollider.
				HierarchyUtility.TraverseSetLayerMask(g.transform, LayerMask.NameToLayer("GROUND"));
                HierarchyUtility.TraverseSetShader(g.transform, m_othrWallShader);
				HierarchyUtility.TraverseMaterial(g.transform, (m) =>
				{
					m.SetColor( "_EdgeColor", m_roomConfigItem.edgeColor );

				});

				var mc = g.GetComponent<MeshCollider>();
				if (mc != null)
				{
					mc.smoothSphereCollisions = true;
				}

			}
        }

		HierarchyUtility.TraverseMaterial(goFloor.transform, (m) =>
		{
			m.SetColor( "_EdgeColor", m_roomConfigItem.edgeColor );
		});

		// ステージ部分のフォグ
		{
			// Every camera under this object's parent takes the room's background colour.
			var t = base.transform.parent;
			HierarchyUtility.TraverseGameObject(t, (g)=>{
				if(g.camera != null)
				{
					g.camera.backgroundColor = m_roomConfigItem.backgroundColor;
				}
			});
		}

		//水なんとか調整（朝夜の設定用・水色の変更は各ステージEdit）
		if (goWaterAdd != null)
		{
			// The surface water scrolls its UVs by 1/26 on both axes, and the bottom water scrolls
			// by -2/26 and -1/26. The config colour replaces _Base only when overwrite is set.
			RenderUtil.SetScrollUV(goWaterAdd, 1.0f / 26.0f, 1.0f / 26.0f);
			goWaterAdd.renderer.material.shader = m_watterBottomShader;

			if (m_roomConfigItem.waterColor.overwrite)
			{
				goWaterAdd.renderer.material.SetColor("_Base", m_roomConfigItem.waterColor.color);
			}

			goWaterAdd.renderer.material.SetColor("_EdgeColor", m_roomConfigItem.edgeColor);

		}
		if (goWaterBottom != null)
		{
			RenderUtil.SetScrollUV(goWaterBottom, -2.0f / 26.0f, -1.0f / 26.0f);
			//uvスクロールはあったりなかったりなので、必要最低限とした。
			goWaterBottom.renderer.material.shader = m_watterAdditiveShader;
		}

		// "_Water" also matches the "_Water_a" and "_Water_b" objects, so they move to the
		// UNDERGROUND layer as well.
		if ( goWaters != null )
		{
			//水面分離
			foreach( GameObject g in goWaters){
				HierarchyUtility.TraverseSetLayerMask( g.transform, LayerMask.NameToLayer( "UNDERGROUND" ) );
			}
		}

		//嫌な床判定消去
		if( goClsns != null )
		{
			// Collision-only meshes get a MeshCollider and have their renderer hidden, so they
			// block movement without being drawn.
			foreach( GameObject g in goClsns )
			{
				g.AddComponent< MeshCollider >();	// 床/天井判定のためにアウトウォールを無理に生成していたもの
				g.renderer.enabled = false;
			}
		}

		//各種色効果なんとか
		if ( m_roomConfigItem.alphaTexColor.overwrite )
		{
			var color = m_roomConfigItem.alphaTexColor.color;
			//アルファマスクは別とする
			if( goTrees != null )
			{
				foreach( GameObject g in goTrees )
				{
					HierarchyUtility.TraverseMaterial( g.transform, (m)=>{
						m.SetColor( "_Color", color );
						m.SetColor( "_Base", color );
					});
				}
			}

			if( goGrss != null)
			{
				foreach( GameObject g in goGrss )
				{
					HierarchyUtility.TraverseMaterial( g.transform, ( m )=>
			        {
				        m.SetColor( "_Color", color );
				        m.SetColor( "_Base", color );
			        } );
				}
			}

			//以下調整
			HierarchyUtility.TraverseMaterial( goFloor.transform, ( m )=>
		    {
				if ( m.name.ToLower().Contains("_cactus_") )
				{
					m.SetColor("_Color", color);
					m.SetColor("_Base", color);
				}
			});
			HierarchyUtility.TraverseMaterial( goFloor.transform, ( m )=>
			{
				if ( m.name.ToLower().Contains("_drum") )
				{
					m.SetColor("_Color", color);
					m.SetColor("_Base", color);
				}
			});
			HierarchyUtility.TraverseMaterial( goFloor.transform, ( m )=>
			{
				if ( m.name.ToLower().Contains("_matel") )
				{
					m.SetColor("_Color", color);
					m.SetColor("_Base", color);
				}
			});
			HierarchyUtility.TraverseMaterial( goFloor.transform, ( m )=>
			{
				if ( m.name.ToLower().Contains("_jnk") )
				{
					m.SetColor("_Color", color);
					m.SetColor("_Base", color);
				}
			});
			HierarchyUtility.TraverseMaterial( goFloor.transform, ( m )=>
			{
				if ( m.name.ToLower().Contains("_grs") )
				{
					m.SetColor("_Color", color);
					m.SetColor("_Base", color);
				}
			});
			HierarchyUtility.TraverseMaterial( goFloor.transform, ( m )=>
			{
				if ( m.name.ToLower().Contains("_tree") )
				{
					m.SetColor("_Color", color);
					m.SetColor("_Base", color);
				}
			});
			HierarchyUtility.TraverseMaterial( goFloor.transform, ( m )=>
			{
				if ( m.name.ToLower().Contains("_komono") )
				{
					m.SetColor("_Color", color);
					m.SetColor("_Base", color);
				}
			});
			
			HierarchyUtility.TraverseMaterial( goFloor.transform, ( m )=>
			{
				if ( m.name.ToLower().Contains("_floor") )
				{
					m.SetColor("_Color", color);
					m.SetColor("_Base", color);
				}
			});
			HierarchyUtility.TraverseMaterial( goFloor.transform, ( m )=>
			{
				if ( m.name.ToLower().Contains("_rock") )
				{
					m.SetColor("_Color", color);
					m.SetColor("_Base", color);
				}
			});

			if( goWalls != null)
			{
				foreach( GameObject g in goWalls )
				{
					HierarchyUtility.TraverseMaterial( g.transform, ( m )=>
				    {
						m.SetColor( "_Color", color );
						m.SetColor( "_Base", color );
			        } );
				}
			}

		}

	}
#endregion

	/// <summary>
	/// No method in this class calls it, so it is reached from outside. It switches the machine
	/// onto the fade-out path back to the pre-scene.
	/// </summary>
	void LOADPRESCENE()
	{
		m_sm.Goto( S_FADEOUT_LOAD_PRESCENE );
	}

	//--- ダンジョンの開始をサーバーに通知
	void S_DUNGEON_START( bool bFirst )
	{
		// The bundles requested in S_START keep loading during this call. Only a reply without
		// error stores the user's object details, marks the player as inside the dungeon and moves
		// to S_WAIT.
		if( bFirst )
		{
			var req = new NReq_dungeon_start_dungeon();
			req.start(
				DungeonInfo.m_mapId,
				DungeonInfo.m_dungeon_detail_id,
				(NReq_dungeon_start_dungeon.ResponseData res)=>{
				if (!ErrorCheck.ResponceErrorCheck(res.header, true))
				{//通信エラー無し
					var user_object_detail = res.user_object_detail;
					Global.param.user.SetUserObjectDetailList( user_object_detail );
					
					DungeonInfo.m_bDungeonInside = true;	// あえて先に入れておく
	
					m_sm.Goto( S_WAIT );
				}
			} );
		}
	}

	//--- ダンジョンの終了をサーバーに通知
	void S_DUNGEON_END( bool bFirst )
	{
		// The fade-out step is entered whether or not the reply has an error. The inside flag is
		// cleared only when there is no error.
		if( bFirst )
		{
			var req = new NReq_dungeon_end_dungeon();
			req.start( DungeonInfo.m_mapId, DungeonInfo.m_dungeon_detail_id,
					  (NReq_dungeon_end_dungeon.ResponseData res)=>{
				if (!ErrorCheck.ResponceErrorCheck(res.header, true))
				{//通信エラー無し
					DungeonInfo.m_bDungeonInside = false;	// あえて先に戻しておく
				}
				m_sm.Goto( S_FADEOUT );

			} );
		}
	}
}
