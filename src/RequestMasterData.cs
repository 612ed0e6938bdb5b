/*
 * Runs one master-data update as a component attached at run time to the NetworkManager object.
 * Update advances two state machines every frame. The main one requests master data from the
 * server, copies each table of the response into Global.param.master, then starts the sub machine
 * and waits for it to reach S_SUB_END. S_SUB_LOADDATA moves the sub machine straight to S_SUB_END;
 * the chain from the monster model file through the motion file to the CRC calculation also ends
 * there. When both are done, the end callback runs and the component destroys itself.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Security.Cryptography;

public class RequestMasterData : MonoBehaviour {

    static private bool	mst_bInitForDebug=false;                //! デバッグ用初期化

    //! メンバ変数
    private SimpleStateMachineExtend	m_sm = null;			//! ステートマシン
    /// <summary>
    /// Sub machine; it idles in S_SUB_WAIT until S_RESOURCE_REQUEST moves it on, and the main
    /// machine polls it for S_SUB_END.
    /// </summary>
    private SimpleStateMachineExtend    m_sub_sm=null;          //! ステートマシン
    /// <summary>
    /// Completion callback; it may be null, and it is invoked from S_END when bFirst is true.
    /// </summary>
    private Action          m_end_callback=null;

    //! キャッシュ
    private WWWGetText2            m_www = null;

    //! マスターデータの更新を試みる
    public static void StartRequest(Action i_end_callback)
    {
        //! オブジェクトを作成
        GameObject obj = GameObject.Find("NetworkManager");
        // Without a NetworkManager object nothing is attached, no request is made and
        // i_end_callback is never invoked.
        if ( obj == null )
            return;
        // Each call adds a new component, so two calls run two independent updates; the guard in
        // _StartRequest only stops a repeat on the same component.
        RequestMasterData mst_update = obj.AddComponent<RequestMasterData>();
        mst_update._StartRequest(i_end_callback);
    }

    //! リクエストを処理
    private void _StartRequest( Action i_end_callback)
    {
        if ( m_sm != null)
            return;

        //! ステートマシンを登録
        m_sm = new SimpleStateMachineExtend();
        // StartRequest calls this right after AddComponent, before Unity can run Update on the new
        // component, so both machines exist by the time Update dereferences them.
        m_sub_sm = new SimpleStateMachineExtend();

        //! コールバックだけは先に設定
        m_end_callback = i_end_callback;

        //! ステートマシンスタート
        // 1. マスタデータの更新確認
        m_sm.Goto(S_MASTER_VERSION_REQUEST); 
        m_sub_sm.Goto(S_SUB_WAIT);
    }

    // Use this for initialization
    void Start ()
    {
        
	}
	
	// Update is called once per frame
	void Update ()
    {
        //! ステート
        m_sm.Update();
        // The main machine runs before the sub machine, so a state the sub machine reaches in this
        // frame is seen by the poll in S_RESOURCE_REQUEST no earlier than the next frame.
        m_sub_sm.Update();
    }

	//! 待機
	private void S_WAIT( bool bFirst) {}

    private void S_SUB_WAIT(bool bFirst) { }

    //! マスターデータ更新確認開始
	private void S_MASTER_VERSION_REQUEST( bool bFirst){
        if (bFirst)
        {
            m_sm.Goto(S_MASTER_REQUEST);
        }
    }

    //! マスターデータ更新開始
    private void S_MASTER_REQUEST(bool bFirst)
    {
        // The request is started only when bFirst is true; on later calls this state does nothing,
        // and the machine stays here until the response callback moves it on.
        if (bFirst)
        {
            //! マスターデータリクエスト
            NReq_base_get_master_data req = new NReq_base_get_master_data();
            req.start(
                 string.Empty,
                (NReq_base_get_master_data.ResponseData res) =>
                {
                    //! データ
                    _SetMasterDataResponse(res);

                    //! 終了
                    m_sm.Goto(S_RESOURCE_VERSION_REQUEST);
                }
                );
        }
    }
    /// <summary>
    /// Hands each list in the response to its setter on Global.param.master. Field and setter names
    /// mostly match, except that g_operator feeds SetMstOperatorList and metal_ticket feeds
    /// SetMstMLTicketList.
    /// </summary>
    private void _SetMasterDataResponse(NReq_base_get_master_data.ResponseData res)
    {
        //! マスタデータを更新
        Global.param.master.SetMstMapList(res.map);
        Global.param.master.SetMstMapEncountList(res.map_encount);
        Global.param.master.SetMstMapFlagList(res.map_flag);
        Global.param.master.SetMstCampList(res.camp);
        Global.param.master.SetMstRoomList(res.room);
        Global.param.master.SetMstCharacterWeaponList(res.character_weapon);
        Global.param.master.SetMstCharacterArmorList(res.character_armor);
        Global.param.master.SetMstDungeonList(res.dungeon);
        Global.param.master.SetMstDungeonDetailList(res.dungeon_detail);
        Global.param.master.SetMstBattleList(res.battle);
        Global.param.master.SetMstBattlePatternList(res.battle_pattern);
        Global.param.master.SetMstBattleConditionList(res.battle_condition);
        Global.param.master.SetMstBattleAbnormalList(res.battle_abnormal);
        Global.param.master.SetMstBattleActionList(res.battle_action);
        Global.param.master.SetMstBattleActionTypeList(res.battle_action_type);
        Global.param.master.SetMstEnemyList(res.enemy);
        Global.param.master.SetMstEnemySkillList(res.enemy_skill);
        Global.param.master.SetMstEncountDetailList(res.encount_detail);
        Global.param.master.SetMstMachineList(res.machine);
        Global.param.master.SetMstMachineItemList(res.machine_item);
        Global.param.master.SetMstHunterRankList(res.hunter_rank);
        Global.param.master.SetMstFlagList(res.flag);
        Global.param.master.SetMstFlagConditionList(res.flag_condition);
        Global.param.master.SetMstTitleList(res.title);
        Global.param.master.SetMstTitleConditionList(res.title_condition);
        Global.param.master.SetMstInitCharacterList(res.init_character);
        Global.param.master.SetMstCharacterGrowthList(res.character_growth);
        Global.param.master.SetMstCharacterLevelList(res.character_level);
        Global.param.master.SetMstTankBaseList(res.tank_base);
        Global.param.master.SetMstTankPartsList(res.tank_parts);
        Global.param.master.SetMstTankOtherList(res.tank_other);
        Global.param.master.SetMstTankDecalList(res.tank_decal);
        Global.param.master.SetMstTankShellList(res.tank_shell);
        Global.param.master.SetMstTankSlotList(res.tank_slot);
        Global.param.master.SetMstInitTankList(res.init_tank);
        Global.param.master.SetMstToolList(res.tool);
        Global.param.master.SetMstToolEffectList(res.tool_effect);
        Global.param.master.SetMstSkillList(res.skill);
        Global.param.master.SetMstSkillDetailList(res.skill_detail);
        Global.param.master.SetMstSkillEffectList(res.skill_effect);
        Global.param.master.SetMstOperatorList(res.g_operator);
        Global.param.master.SetMstDismantleList(res.dismantle);
        Global.param.master.SetMstEnhanceList(res.enhance);
        Global.param.master.SetMstSerifList(res.serif);
        Global.param.master.SetMstStaffList(res.staff);
        Global.param.master.SetMstMLTicketList(res.metal_ticket);
        Global.param.master.SetMstInitCharacterNameList(res.init_character_name);
        Global.param.master.SetMstVoiceList(res.voice);
        Global.param.master.SetMstVoicePackList(res.voice_pack);        
        // This setter takes nothing from the response and is called after the lists above, the
        // character weapon list among them, have been set.
        Global.param.master.SetMstCharacterWeaponModelListAll();
        Global.param.master.SetMstStaffRollList(res.staff_roll);
    }

    //! リソースデータ更新確認開始
    private void S_RESOURCE_VERSION_REQUEST(bool bFirst){
        if (bFirst)
        {
            m_sm.Goto(S_RESOURCE_REQUEST);
        }
    }

    //! リソースデータ更新開始
    private void S_RESOURCE_REQUEST(bool bFirst){
        if (bFirst)
        {
            // When bFirst is true this starts the sub machine; on later calls it polls until the
            // sub machine is in S_SUB_END.
            m_sub_sm.Goto(S_SUB_LOADDATA);
            
        }
        else if (m_sub_sm.CheckState(S_SUB_END))
        {
            m_sm.Goto(S_END);
        }

    }

    private void S_SUB_LOADDATA( bool bFirst)
    {
        // Moves straight to S_SUB_END without loading anything, so the poll in S_RESOURCE_REQUEST
        // succeeds right away.
        m_sub_sm.Goto(S_SUB_END);
    }

    //! モンスターのモデルデータをファイルから取得
    private void S_SUB_RESOURCE_REQUEST_MONSTER_DATA(bool bFirst)
    {
        // Loads the monster model text and decodes it as JSON; the explicit cast throws if the
        // decoded value is a non-null object other than a Hashtable. m_www keeps the latest
        // loader.
        m_www = new WWWGetText2(this, "contents/Battle/MetalMonsterData.txt",
            (string res) => {
                //! jsonにして一時保存
                Global.commParam.monster_model_data = (Hashtable)RaJsonUtil.decode(res, false);

                //! 終了
                m_sub_sm.Goto(S_SUB_RESOURCE_REQUEST_MONSTER_MOTION_DATA);
            });
    }

    //! モンスターのモーションデータをファイルから取得
    private void S_SUB_RESOURCE_REQUEST_MONSTER_MOTION_DATA(bool bFirst)
    {
        // Loads the motion text, converts its CSV into a Hashtable in Global.commParam, then goes
        // on to the CRC calculation.
        m_www = new WWWGetText2(this, "contents/Battle/MetalMonsterMotionData.txt",
            (string res) => {
                //! ハッシュテーブルにして一時保存
                Global.commParam.monster_motion_data = CsvUtil.ConvertHashtable(res);

                //! 終了
                m_sub_sm.Goto(S_SUB_CALC_MASTER_DATA);
            });
    }

	//! メモリ上に全てのマスデータのハッシュを展開して計算する
	private void S_SUB_CALC_MASTER_DATA_WAIT(bool bFirst){}
    private void S_SUB_CALC_MASTER_DATA(bool bFirst)
    {
        if (bFirst)
        {
            // The move to the wait state comes before CalcAllMstCRC. If the completion callback
            // fires during that call, its move to S_SUB_END still happens last and is not
            // overwritten.
            m_sub_sm.Goto(S_SUB_CALC_MASTER_DATA_WAIT);

            // メモリ展開の結果sha1hash取得 
            Global.param.crc.CalcAllMstCRC(
                true,
                () =>
                {
                    m_sub_sm.Goto(S_SUB_END);           // hash計算完了
                }
                );
        }
    }

    //! 終わり
    private void S_SUB_END(bool bFirst){}

    //! 通信終了
    private void S_END(bool bFirst)
    {
        // When bFirst is true the callback is invoked; the next call destroys only this component,
        // leaving the NetworkManager object in place for a later StartRequest.
        if (bFirst)
        {
            //! コールバック
            if (m_end_callback != null)
                m_end_callback();
        }
        else
        {
            //! もういらん
            Destroy(this);
        }
    }
}
