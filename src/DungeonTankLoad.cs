/*
 * Loads the models for the tanks of the user's main team one at a time through a small state
 * machine. Each model goes under a shared "Tank Parent" object, gets a shadow and smoke, is handed
 * to the DungeonPlayer, and is then hidden. Init must be called first, since it creates the state
 * machine and stores the player and templates. LoadMainTeamTank rebuilds the id list and loops
 * S_LOAD_TANK_START → S_LOAD_TANK → S_PREPARE_TANK until the index passes the list, then
 * S_LOAD_TANK_END sets IsDone. ChangeRideAction swaps the front character between tank and avatar
 * models. ReturnModel undoes this setup and hands the models back to the assembler APIs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DungeonTankLoad : MonoBehaviour {
    /// <summary>
    /// Filled by getMainTeamUserTankId, and m_iIndex is the position of the next tank to load. Zero
    /// ids are never added.
    /// </summary>
    List<long> m_tank_id_list = new List<long>();
    int        m_iIndex       = 0;

    GameObject m_charaObj = null;
    GameObject m_tankObj  = null;
    /// <summary>
    /// False from reset until the loading loop finishes, or until LoadMainTeamTank finds no ids.
    /// </summary>
    public bool IsDone { get; private set; }

    /// <summary>
    /// Only the first instance to call Init is stored here. Later instances do not overwrite it.
    /// </summary>
    public static DungeonTankLoad V = null;

    public void AddChara( long user_charactor_id, GameObject goChara ) {
        // A duplicate id is ignored, so the first object registered for an id is the one Clear
        // later resets.
        if ( m_CharaList.ContainsKey( user_charactor_id ) ) return;
        m_CharaList.Add( user_charactor_id, goChara );
    }

    public void SetChara( GameObject _charaObj ) {
        m_charaObj = _charaObj;
    }

    public void SetTank( GameObject _tankObj ) {
        m_tankObj = _tankObj;
    }

    List<GameObject>             m_tankList = new List<GameObject>();
    Dictionary<long,GameObject>  m_CharaList = new Dictionary<long,GameObject>();

    /// <summary>
    /// Removes the smoke component from every loaded tank, releases their children, resets each
    /// registered character's transform and returns the shadow model. It does not empty the lists,
    /// since reset does that.
    /// </summary>
    void Clear() {
        // スモークお掃除
        foreach ( var tank in m_tankList ) {
            var smoke = tank.GetComponent<DungeonTankSmoke3>();
            if ( smoke != null ) GameObject.Destroy( smoke );

            foreach( Transform child in tank.transform ) {
                Release(child.gameObject);
            }
        }

        // キャラお掃除
        foreach ( var chara in m_CharaList.Values ) {
            ResetModel(chara);
        }
        if ( m_dungeon_CharaShadow != null ) m_dungeon_CharaShadow.ReturnModel();
    }

    void ResetModel( GameObject go ) {
        go.transform.localPosition = Vector3.zero;
        go.transform.localEulerAngles = Vector3.zero;
        go.transform.localScale    = Vector3.one;
    }

    /// <summary>
    /// Children whose names contain "Tank_all", "Tank_turret" or "Tank_chassis" are kept and only
    /// have their transform reset, and their subtrees are left alone. Any other object has its
    /// children released first and is then destroyed.
    /// </summary>
    void Release( GameObject go ) {
        if ( go != null ) {
            if ( go.name.Contains( "Tank_all" ) ) {
                ResetModel(go);
                return;
            }
            else
            if ( go.name.Contains( "Tank_turret" ) ) {
                ResetModel(go);                
                return;
            }
            else
            if ( go.name.Contains( "Tank_chassis" ) ) {                
                ResetModel(go);                
                return;
            }
            
            foreach( Transform child in go.transform ) {
                Release(child.gameObject);
            }
            GameObject.Destroy(go);
            go = null;
        }
    }

    public void ReturnModel() {
        Clear();

        // Runs after Clear. Every character and tank in the local data is given back to its
        // assembler by id string, and zero ids are skipped.
        foreach ( MLLocalCharaData.CHARADATA chara in MLLocalCharaData.m_data ) {
            if ( chara.user_character_id != 0 ) {
                AvatarAssemblerAPI.ReturnModel(chara.user_character_id.ToString());
            }

            if ( chara.user_tank_id != 0 ) {
                TankAssemblerAPI.ReturnModel(chara.user_tank_id.ToString());
            }
        }
    }

    public GameObject m_goNophisics { get; private set; }

    public void SetPlayer( DungeonPlayer _player ) {
        m_player = _player;
    }

    DgTTankControlSimple m_TankTemplate           = null;
    DungeonModelProfile  m_tankProfile            = null;
    Material             m_tankShadowMaterial     = null;
    GameObject           m_tankMotionPrefab       = null;

    public void SetTankTemplate( DgTTankControlSimple _tankTemplate ) {
        m_TankTemplate = _tankTemplate;
    }

    public void SetTankProfile( DungeonModelProfile _tankProfile ) {
        m_tankProfile = _tankProfile;
    }

    public void SetShadowMaterial( Material _tankShadowMaterial ) {
        m_tankShadowMaterial = _tankShadowMaterial;
    }

    public void SetTankMotionPrefab( GameObject _tankMotionPrefab ) {
        m_tankMotionPrefab = _tankMotionPrefab;
    }

    /// <summary>
    /// Created by the first S_PREPARE_TANK and reused for every tank after that.
    /// </summary>
    public GameObject m_tankParent { get; private set; }

    public Dungeon_CharaShadow m_dungeon_CharaShadow = null;

    SimpleStateMachineWaitCnt m_sm     = null;
    DungeonPlayer             m_player = null;

    void Start() {
    }

    void Update() {
        // The states only advance once Init has created m_sm.
        if ( m_sm != null ) m_sm.Update();
    }

    public void Init( DungeonPlayer _player, DgTTankControlSimple _tankTemplate, DungeonModelProfile _tankProfile, Material _tankShadowMaterial, GameObject _tankMotionPrefab ) {
        if ( V == null ) V = this;

        if ( m_sm == null ) m_sm = new SimpleStateMachineWaitCnt();
        SetPlayer( _player );
        SetTankTemplate( _tankTemplate );
        SetTankProfile( _tankProfile );
        SetShadowMaterial( _tankShadowMaterial );
        SetTankMotionPrefab( _tankMotionPrefab );
        // Init ends in idle, and nothing loads until LoadMainTeamTank is called.
        m_sm.Goto( S_IDLE );
    }

    public void ChangeRideAction() {
        // m_sm exists only after Init, so this call must come after Init.
        m_sm.Goto( S_CHANGE_RIDE_ACTION );
    }


    public void LoadMainTeamTank() {
        reset();

        if ( m_tank_id_list.Count > 0 ) {
            m_sm.Goto( S_LOAD_TANK_START );
        } else {
            // Happens when there is no main team or every id is zero. IsDone is set at once and
            // nothing is loaded.
            IsDone = true;
            m_sm.Goto( S_IDLE );
        }
    }

    void reset() {
        m_iIndex = 0;
        IsDone = false;
        m_tankList.Clear();
        m_CharaList.Clear();
        getMainTeamUserTankId();
    }

    void addUserTankId( long user_tank_id ) {
        if ( user_tank_id != 0 ) {
            m_tank_id_list.Add( user_tank_id );
        }
    }

    /// <summary>
    /// The order is leader, member1, member2, then the helper only when helper_flag is nonzero. For
    /// example, leader 5, member1 0, member2 7 and helper_flag 0 give [5, 7]. With no main team the
    /// list stays empty.
    /// </summary>
    void getMainTeamUserTankId() {
        m_tank_id_list.Clear();

        NR_parts_user_team team = Global.param.user.GetUserMainTeam();
        if ( team == null ) {
            return;
        }
        addUserTankId( team.leader_user_tank_id  );
        addUserTankId( team.member1_user_tank_id );
        addUserTankId( team.member2_user_tank_id );
        if ( team.helper_flag != 0 ) {
            addUserTankId( team.helper_user_tank_id );
        }
    }

    //--------------------------------------------
    // StateMachine
    //--------------------------------------------
    void S_IDLE( bool bFirst ) {
        if ( bFirst ) {
        }
    }

    //-------------------------------------------
    void S_LOAD_TANK_START( bool bFirst ) {
        if ( bFirst ) {
            // Loads the next tank while the index is within the list, and otherwise finishes.
            if ( m_iIndex < m_tank_id_list.Count ) {
                m_sm.Goto( S_LOAD_TANK );
            } else {
                m_sm.Goto( S_LOAD_TANK_END );
            }
        }
    }

    void S_LOAD_TANK( bool bFirst ) {
        if ( bFirst ) {
            long user_tank_id = m_tank_id_list[m_iIndex];

            // The state stays here until the load callback runs and moves the machine to
            // S_PREPARE_TANK.
            PartyLoadAPI.Procession( () => {
                if ( user_tank_id.ToString() != "0" ) {
                    TankAssemblerAPI.LoadData( user_tank_id.ToString(), o => {
                        // オブジェクト取得
                        m_tankObj = o;

                        m_tankObj.transform.localScale = Vector3.one;

                        m_sm.Goto( S_PREPARE_TANK );
                    }, true );
                } else {
                    m_tankObj = (GameObject)GameObject.Instantiate( Resources.Load("Temp/tank") );
                    m_sm.Goto( S_PREPARE_TANK );
                }
            }, this );
        }
    }

    //--------------------

    void S_PREPARE_TANK( bool bFirst ) {
        if ( bFirst ) {
            GameObject obj = m_tankObj;
            GameObject parent;
            // For the first tank, m_tankObj is replaced by the new parent object, while obj still
            // holds the loaded model.
            if ( m_tankParent == null ) {
                parent = new GameObject( "Tank Parent" );
                obj.transform.parent = parent.transform;
                obj.transform.localPosition = Vector3.zero;

                m_tankObj = parent;

                m_tankParent = m_tankObj;
            } else {
                obj.transform.parent = m_tankParent.transform;
                obj.transform.localPosition = Vector3.zero;
            }

            // オブジェクトの配置修正
            Battle2ControlTank Battle2ControlTankRef = obj.GetComponent<Battle2ControlTank>();
            // The Battle2ControlTank component is removed from the dungeon copy of the model.
            if ( Battle2ControlTankRef != null ) GameObject.Destroy( Battle2ControlTankRef );

            obj.transform.position = Vector3.zero;

            // 影を展開
            GameObject shadow = DungeonModelUtil.CreateShadowAndSmoke(obj);
            // The shadow is named with the tank id, gets the shadow material and shader, and sits
            // at the model's local origin with a DungeonShadowPosition component.
            if ( shadow != null ) {
                shadow.name = "Tank Catapillar Shadow_" + m_tank_id_list[m_iIndex];
                shadow.renderer.material = m_tankShadowMaterial;
                shadow.renderer.material.shader = Shader.Find("Metal/Dungeon/Chara Shadow");
                shadow.SetActive(true);
                shadow.transform.parent        = obj.transform;
                shadow.transform.localPosition = Vector3.zero;
                shadow.transform.localRotation = Quaternion.identity;
                shadow.AddComponent<DungeonShadowPosition>();
            }

            // Every renderer in the model's hierarchy is given sorting order 3100.
            HierarchyUtility.TraverseGameObject( obj.transform, t => {
                if ( t.renderer != null ) {
                    t.renderer.sortingOrder = 3100;
                }
            } );

            // 親を付け替える
            obj.transform.parent = m_tankParent.transform;

            // Passes the shared parent, the model, the profile, the shadow (which may be null) and
            // the motion prefab to the player.
            m_player.SetupTankTemplate(m_TankTemplate, m_tankParent, obj, m_tankProfile, shadow, m_tankMotionPrefab);

            m_tankList.Add( obj );

            DungeonTankSmoke3 tankSmoke = obj.GetComponent<DungeonTankSmoke3>();
            // An existing smoke component is cleared first. Clear resets bDone, so SetUp rebuilds
            // the smoke instead of returning early.
            if ( tankSmoke == null ) {
                tankSmoke = obj.AddComponent<DungeonTankSmoke3>();
                tankSmoke.SetUp(m_player);
            } else {
                tankSmoke.Clear();
                tankSmoke.SetUp(m_player);
            }
            

            // The model is hidden, the index advances, and the machine goes back to
            // S_LOAD_TANK_START for the next id.
            obj.SetActive(false);
            m_iIndex += 1;

            // 次のタンクロード
            m_sm.Goto( S_LOAD_TANK_START );
        }
    }

    //--------------------

    void S_SET_UP_SMOKE( bool bFirst ) {
        if ( bFirst ) {
            // Reached after a ride change loads a tank. There is no Goto, so the machine stays in
            // this state afterwards.
            var smoke = m_tankObj.GetComponent<DungeonTankSmoke3>();
            if ( smoke != null ) smoke.SetUp(m_player);
        }
    }

    void S_LOAD_TANK_END( bool bFirst ) {
        if ( bFirst ) {
            IsDone = true;
            m_sm.Goto( S_IDLE );
        }
    }

    // -------------------------------
    void S_CHANGE_RIDE_ACTION( bool bFirst ) {
        if ( bFirst ) {
            var chara = MLLocalCharaData.front_user_character;
            bool isRide = chara.bRideTank;

            if ( isRide ) {
                // アニメーションを戦車用読込
                if ( DungeonInfo.dbg_useTempModel ) {
                    // With the debug flag set, the prefab from Resources is used without any
                    // parenting, and the machine returns to idle.
                    m_tankObj = (GameObject)GameObject.Instantiate( Resources.Load("Temp/tank") );
                    m_sm.Goto( S_IDLE );
                } else {
                    // 今の姿を消す
                    if ( m_tankObj != null ) m_tankObj.SetActive(false);

                    PartyLoadAPI.Procession( () => {
                        TankAssemblerAPI.LoadData( chara.user_tank_id.ToString(),
                            o => {
                                // オブジェクト取得
                                m_tankObj = o;

                                // The model is placed under the player's tank model at identity
                                // position, rotation and scale.
                                m_tankObj.transform.parent = m_player.m_tank.m_model.transform;
                                m_tankObj.transform.localPosition = Vector3.zero;
                                m_tankObj.transform.localRotation = Quaternion.identity;
                                m_tankObj.transform.localScale = Vector3.one;

                                HierarchyUtility.TraverseGameObject( m_tankObj.transform, t => {
                                        // Every object in the model is moved to the "MLCharacter"
                                        // layer.
                                        t.gameObject.layer = LayerMask.NameToLayer("MLCharacter");
                                    } 
                                );

                                m_player.ShowupTank( false, m_tankObj );
                                m_sm.Goto( S_SET_UP_SMOKE );
                            }, true
                        );
                    }, this );
                }
            } else {
                // 今の姿を消す
                if ( m_charaObj != null ) m_charaObj.SetActive(false);

                // The avatar path: the current character object is hidden first, then reloaded and
                // shown.
                PartyLoadAPI.Procession( () => {
                    if ( chara.user_character_id != 0 ) {
                        AvatarAssemblerAPI.LoadData( chara.user_character_id.ToString(),
                            o => {
                                // オブジェクト取得
                                m_charaObj = o;
                                
                                m_charaObj.transform.localScale = Vector3.one;

                                // Hides the weapon and plays the _mapwait animation. The character
                                // is registered with AddChara so that Clear resets it later, and
                                // its shadow is set up.
                                AvatarAssemblerAPI.HideWeapon(chara.user_character_id);

                                // ダンジョン内で棒立ち
                                AvatarAssemblerAPI.PlayAnimation(chara.user_character_id, AvatarAssemblerAPI.AnimationType._mapwait, "XX");
                                m_player.SetRideTank(chara.bRideTank);
                                m_player.ShowupChara(false, m_charaObj);

                                AddChara( chara.user_character_id, o );

                                // シャドーの表示設定
                                m_player.SetUpCharaShadow( m_charaObj );

                                m_sm.Goto( S_IDLE );
                            }, true
                        );
                    } else {
                        // A zero character id returns to idle without loading, so the hidden
                        // object stays hidden.
                        m_sm.Goto( S_IDLE );
                    }
                }, this );
            }
        }
    }

}
