/*
 * Drives the modal dialogs of the map and dungeon screens: a pause menu with sound settings and a
 * help web view, item and skill use, the accepted quest list, tank boarding, the escape
 * confirmation and the status panel. Item use runs through a small state machine. A handler stores
 * the request payloads in fields and jumps to a request state. That state starts the server call
 * on its entry tick, polls it on every Update, and then returns to idle through
 * S_UPDATE_LOCAL_PARAM. Update also watches the number of open modals and, whenever it changes,
 * enables or disables 2D input and the dungeon 3D pause, combining this with the status panel
 * flag. The modal openers first fire startTriggerOpenCallback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using pumpkin.display;
using pumpkin.display2DObjects;

public abstract class CommonModalManager : MonoBehaviour
{
	public UIModalManager manager;
	public UIModalGeneralPurpose general;

	public ML_PanelManager panelManager;

	public System.Action startTriggerOpenCallback { get; set; }
	/// <summary>
	/// True while the modal manager holds at least one modal.
	/// </summary>
	public bool isOpenModal { get { return manager.modals.Count > 0; } }

	// Decrease the generated garbage.
	private NReq_map_use_map_tool m_req_use_map_tool = new NReq_map_use_map_tool();

	[HeaderAttribute("Prefab")]
    [SerializeField] BattleModalOption pauseModal;
    [SerializeField] BattleModalSound soundSetting;
	[SerializeField] UIHelpModal helpModal;
	[SerializeField] BattleModalItem useItem;
    [SerializeField] BattleModalTargetSelect targetSelect;
    [SerializeField] DungeonQuestOrder dungeonQuestOrder;
    [SerializeField] DungeonGetOnOff dungeonGetOnOff;

    /// <summary>
    /// Last modal count that Update acted on. Update reacts only when the live count differs, and
    /// the initial 0 matches having no modals open.
    /// </summary>
    private int preModalCount = 0;
	/// <summary>
	/// True while the status panel is closed. Update combines it with the modal count, so input
	/// stays disabled when the last modal closes over an open status panel.
	/// </summary>
	private bool isNothingPanel = true;

    /// <summary>
    /// Ticked at the end of every Update. The state methods treat a true bFirst as their entry
    /// tick.
    /// </summary>
    private SimpleStateMachineWaitCnt m_sm;
	/// <summary>
	/// User tool json　
	/// </summary>
	private string m_user_tool_json;

	/// <summary>
	/// Result character json.
	/// </summary>
	private string m_result_character_json;
	
	/// <summary>
	/// Result tank json.
	/// </summary>
	private string m_result_tank_json;

	/// <summary>
	/// マップ時の WebView 利用に使用.
	/// </summary>
	private WebViewManager m_WebViewManager = null;
	
    /// <summary>
	/// WebView取得
	/// </summary>
	private WebUrlData data = null;

	/// <summary>
	/// Update calls m_sm.Update unconditionally, so the machine must exist before the first Update;
	/// Unity runs Start before that.
	/// </summary>
	void Start()
	{
		// SMコールバック初期化
        m_sm = new SimpleStateMachineWaitCnt();
        m_sm.Goto(S_IDLE, 0);
	}

    /// <summary>
    /// Idle does nothing. OpenUseItemModal proceeds only while this is the current state, so a new
    /// item use waits until any pending request finishes.
    /// </summary>
    void S_IDLE(bool bFirst)
    {
    }

    // ================================================================
    // SM
    // ================================================================
    void S_REQUEST_USE_MAP_TOOL(bool bFirst)
    {
        // On entry, sends the three JSON fields filled by useToolItem. The callback copies the
        // returned tool, character and tank lists into the global user data only when
        // ResponceErrorCheck returns false.
        if (bFirst == true)
        {
            m_req_use_map_tool = new NReq_map_use_map_tool();
            m_req_use_map_tool.start(m_user_tool_json, m_result_character_json, m_result_tank_json, (NReq_map_use_map_tool.ResponseData res) =>
                {
                    if (false == ErrorCheck.ResponceErrorCheck(res.header, true))
                    {
                        Global.param.user.SetUserToolList(res.user_tool, true);
                        Global.param.user.SetUserCharacterParamList(res.user_character_param, true);
                        Global.param.user.SetUserTankList(res.user_tank, false);
                    }
                });
        }

		// Also polled on the entry tick. Once the request is done, the machine moves on whatever
		// the server's answer was.
		if( m_req_use_map_tool.isDone()==true)
		{
            m_sm.Goto(S_UPDATE_LOCAL_PARAM, 0);
		}
    }

    /// <summary>
    /// Passes straight to idle one tick later.
    /// </summary>
    void S_UPDATE_LOCAL_PARAM(bool bFirst)
    {
        m_sm.Goto(S_IDLE, 0);
    }
    //==============================================================
    // public
    //==============================================================
    /// <summary>
    /// ポーズモーダル呼び出し　
    /// </summary>
	public void OpenPauseModal()
	{
		NoticeOnClickCommandButtonCallback();

		// Flag 1 opens sound settings and reopens this menu when they close. Flag 2 opens the help
		// web view. Any other flag simply leaves the menu closed.
		manager.Open<BattleModalOption>(pauseModal).Callback(flag =>
		{
			switch (flag)
			{
				case 1:
				manager.Open<BattleModalSound>(soundSetting).Callback(OpenPauseModal);
				break;
				case 2:
					// A web view session is still held, so nothing opens and the pause menu is not
					// reopened.
					if( m_WebViewManager!=null)
					{
						// Misc error!
						break;
					}

					m_WebViewManager = (WebViewManager)WebViewManager.Instance;
					
					// Loads the URL asset and overwrites its url with the help page on the app
					// host. The asset is unloaded again in both close paths below.
					data = Resources.Load<WebUrlData>("Prefabs/9300_WebView/BattleUrlData");
					data.url = MLDebugHost.APP_HOST + "help/index4.php";
					
					// Ends the web view, releases the asset and returns to the pause menu.
					m_WebViewManager.CloseCallBack = () =>
					{
						m_WebViewManager.end();
						m_WebViewManager = null;
						if (null != data)
						{
							Resources.UnloadAsset(data);
							data = null;
						}
						// メニューに戻る！
		                OpenPauseModal();
					};
					
					//UiＰａｎｅｌを親にする ため
					manager.Open<UIModalPassingDataForWebView>(UIStaticRoot.GetUIStaticObjectPool().m_ModalWebView).Args(m_WebViewManager, data).Callback(() =>
					{
						// Null once CloseCallBack has already cleaned up; this check keeps cleanup
						// and the reopening of the menu from running a second time.
						if (m_WebViewManager != null)
						{
							m_WebViewManager.end();
							m_WebViewManager = null;
							if (null != data)
							{
								Resources.UnloadAsset(data);
								data = null;
							}

							// 戻るフラグで閉じた時 //　メニューに戻る！
							OpenPauseModal();
						}
					}).GetComponent<UIPanel>().depth = 150;
					break;
			}
		});
	}

	/// <summary>
	/// What bolt item modal. Use on Battle. Skillrest_list:0 
	/// </summary>
    [System.Obsolete]
	public void OpenUseItemModal()
	{
        // Returns silently while a map tool or boost request is in progress.
        if (m_sm.GetNowFuncName() != "S_IDLE")
        {
            return;
        }
            
        NoticeOnClickCommandButtonCallback();

		// Snapshot of every owned tool, handed to the selection modal.
		List<NR_parts_user_tool> toolList = Global.param.user.user_tool_list.Values.ToList();
        manager.Open<BattleModalItem>(useItem).Args(toolList, MLLocalCharaData.m_data).Callback(PassingData =>
        {
            NR_parts_user_tool retdata = PassingData.m_user_tool;

            // Null when the modal closed without a choice.
            if (retdata == null)
            {
                return;
            }

            NR_parts_mst_tool toolMst = Global.param.master.GetMstToolData(retdata.tool_id);
            // The master's target_2 is read as the target range and type as the tool type; only
            // the non-boost branch uses them.
            MLConstantEnum.TARGET_RANGE eTargetRange = (MLConstantEnum.TARGET_RANGE)toolMst.target_2;
            MLConstantEnum.ITEM_TYPE_TOOL eItemType = (MLConstantEnum.ITEM_TYPE_TOOL)toolMst.type;
            string tool_effect_id = retdata.master_data.tool_effect_id;
			// An effect id containing "up_battle_" marks a boost item, which gets the boost
			// request and an alert with an empty user name. Otherwise range ALL heals everyone at
			// once, and any other range asks for a target.
			if (tool_effect_id.Contains("up_battle_"))
			{
				useBoostToolItem(retdata);
				open_use_description_modal(retdata.master_data.use_description, string.Empty, retdata.master_data.name);
			}
			else
			{
				// アイテムとして使用
				switch (eTargetRange)
				{
					case MLConstantEnum.TARGET_RANGE.ALL:
						useRecoveryItemAllCharacter(retdata);
						break;
					default:
						openModalSelectedCharacter(retdata, eItemType);
						break;
				}
			}
        });
	}
    // Boostアイテム
    public long m_user_tool_id { get; private set; }
    /// <summary>
    /// Boostアイテムを使用
    /// </summary>
    /// <param name="user_tool"></param>
    private void useBoostToolItem(NR_parts_user_tool user_tool)
    {
        // Kept in a property because S_REQUEST_USE_BOOST_TOOL reads it on its entry tick.
        m_user_tool_id = user_tool.user_tool_id;

        //アイテム使用
        if (user_tool.num > 0)
        {
            // With a count of 0 no request is sent, though the caller still shows the description
            // alert.
            m_sm.Goto(S_REQUEST_USE_BOOST_TOOL, 0);
        }
       
    }
    private NReq_store_use_boost_tool m_req_store_use_boost_tool;
    /// <summary>
    /// Mirrors S_REQUEST_USE_MAP_TOOL: sends m_user_tool_id, stores the returned tool and user
    /// param if the error check passes, then returns to idle through S_UPDATE_LOCAL_PARAM.
    /// </summary>
    void S_REQUEST_USE_BOOST_TOOL(bool bFirst)
    {
        if (bFirst == true)
        {
            m_req_store_use_boost_tool = new NReq_store_use_boost_tool();
            m_req_store_use_boost_tool.start(m_user_tool_id, (NReq_store_use_boost_tool.ResponseData res) =>
            {
                if (false == ErrorCheck.ResponceErrorCheck(res.header, true))
                {
                    Global.param.user.SetUserTool(res.user_tool);
                    Global.param.user.SetUserParam(res.user_param);
                }
            });
        }

        if (m_req_store_use_boost_tool.isDone() == true)
        {
            m_sm.Goto(S_UPDATE_LOCAL_PARAM, 0);
        }
    }

	/// <summary>
	/// Both [target] and [name] are replaced by userName and [item] by itemName; "[name] used
	/// [item]" with "Hero" and "Potion" becomes "Hero used Potion". The alert's callback does
	/// nothing.
	/// </summary>
	private void open_use_description_modal(string _use_description, string userName, string itemName)
	{
		string _message = string.Empty;
		_message = _use_description.Replace("[target]", userName);
		_message = _message.Replace("[name]", userName);
		_message = _message.Replace("[item]", itemName);

		general.Alert(
			_message,
			() => {},
			UIModalCallbackTiming.Default
			);
	}

	/// <summary>
	/// Uses the item.
	/// </summary>
	private void useToolItem(NR_parts_user_tool _user_tool, int _iUseNum = 0, string result_character_json = null, string result_tank_json = null, System.Action callback = null)
	{
		// 所持数を使用した分減らすがコールバック時に所持数に応じて有効かを判断するため減らさない
		if (_user_tool.num > 0)
		{
			// 引数が－なので足しているのは正解
			int iRetNum = _user_tool.num + _iUseNum;
			// With num 3 and _iUseNum -1, the payload carries diff_num -1 and num 2.
			m_user_tool_json = convert_use_tool_json(_user_tool, _iUseNum, iRetNum);
			m_result_character_json = result_character_json;
			m_result_tank_json = result_tank_json;
			// When num is 0, nothing is sent and the three fields keep their previous values.
			m_sm.Goto(S_REQUEST_USE_MAP_TOOL, 0);
		}
	}

	/// <summary>
	/// Uses the recovery item all character.
	/// </summary>
	/// <param name="_user_tool">User tool.</param>
	private void useRecoveryItemAllCharacter(NR_parts_user_tool _user_tool)
	{
		// MapToolManager applies the recovery and leaves the result JSON and m_userName in static
		// fields. These are read on the next two lines, so this call must come first.
		MapToolManager.UseRecoveryItemAllCharacter(_user_tool);
		useToolItem(_user_tool, -1, MapToolManager.m_result_character_json, MapToolManager.m_result_tank_json, null);
		open_use_description_modal(_user_tool.master_data.use_description, MapToolManager.m_userName, _user_tool.master_data.name);
	}

	/// <summary>
	/// Opens the modal selected character.
	/// </summary>
	/// <param name="_user_tool">User tool.</param>
	/// <param name="eType">Tool type.</param>
	private void openModalSelectedCharacter(NR_parts_user_tool _user_tool, MLConstantEnum.ITEM_TYPE_TOOL eType)
	{
		// Cleared first, so when eType matches neither case below, the request carries null result
		// JSON rather than values left by an earlier item.
		MapToolManager.m_result_character_json = null;
		MapToolManager.m_result_tank_json = null;
		System.Action callback = null;

		manager.Open<BattleModalTargetSelect>(targetSelect).Args(MLLocalCharaData.m_data, _user_tool)
			.Callback(passingData =>
				{
					// Both params null means the selection was cancelled.
					if (passingData.m_chara_param == null && passingData.m_tank_param == null)
					{
						return;
					}

					switch (eType)
					{
						case MLConstantEnum.ITEM_TYPE_TOOL.HUMAN:
							MapToolManager.UseRecoveryItemCharacter(_user_tool, passingData.m_chara_param, eType);
							break;
						case MLConstantEnum.ITEM_TYPE_TOOL.TANK:
							MapToolManager.UseRecoveryItemCharacter(_user_tool, passingData.m_tank_param, eType);
							break;
					}
					// Same order as the all-character path: request first, then the alert built
					// from m_userName.
					useToolItem(_user_tool, -1, MapToolManager.m_result_character_json, MapToolManager.m_result_tank_json, null);
					open_use_description_modal(_user_tool.master_data.use_description, MapToolManager.m_userName, _user_tool.master_data.name);
				});
	}

	/// <summary>
	/// Converts the use tool json.
	/// </summary>
	/// <returns>The use tool json.</returns>
	/// <param name="_user_tool">User tool.</param>
	/// <param name="_iUseNum">I use number.</param>
	/// <param name="_iRetNum">I ret number.</param>
	private string convert_use_tool_json(NR_parts_user_tool _user_tool, int _iUseNum, int _iRetNum)
	{
		// Builds a one-element array, e.g. [{"user_tool_id":12,"diff_num":-1,"num":2}].
		string _json = "[";
		JSONObject jsonObj = new JSONObject(JSONObject.Type.OBJECT);
		jsonObj.AddField("user_tool_id", _user_tool.user_tool_id);
		jsonObj.AddField("diff_num", _iUseNum);
		jsonObj.AddField("num", _iRetNum);
		_json += jsonObj.ToString();
		_json += "]";

		return _json;
	}

	//バトルスキルモーダル呼び出し
	public void OpenUseSkillModal()
	{
		NoticeOnClickCommandButtonCallback();
		
		// One entry per pair in each living character's skillrest_list; characters with hp 0 are
		// skipped. The key is passed to Init and the value becomes use_num.
		List<MetalActiveSkillParam> skillParamList = new List<MetalActiveSkillParam>();
		
		//プレーヤーパーティーのメタルアクティブを取得
		foreach( MLLocalCharaData.CHARADATA a_chara_data in MLLocalCharaData.m_data)
		{
			if( a_chara_data.hp==0)
			{
				continue;
			}
			foreach( KeyValuePair<long, int> skillKeyValue in a_chara_data.skillrest_list)
			{
				MetalActiveSkillParam metalActiveSkillParam = new MetalActiveSkillParam();
				metalActiveSkillParam.Init(skillKeyValue.Key);
				metalActiveSkillParam.use_num = skillKeyValue.Value;
				skillParamList.Add(metalActiveSkillParam);
			}
		}

		// Reuses the item modal prefab, this time with the skill list; the callback reads
		// m_metal_skill_param instead of a tool.
		manager.Open<BattleModalItem>(useItem).Args(skillParamList).Callback(retdata =>
			{
                MetalActiveSkillParam skillDataParam = retdata.m_metal_skill_param;
                if (skillDataParam == null)
				{
					return;
				}

				NR_parts_user_character  user_skill_data = Global.param.user.GetUserCharacterData( skillDataParam.user_data.user_character_id );
				string user_name = string.Empty;

				user_name = user_skill_data.name;

				// These static ids are set before the target side is checked, so they are updated
				// even when the side matches no case.
				MapSkillManager.m_user_character_id = skillDataParam.user_data.user_character_id;
				MapSkillManager.m_user_character_skill_id = skillDataParam.user_data.user_character_skill_id;

				NR_parts_mst_skill_detail skillDetailData = skillDataParam.master;
				MLConstantEnum.TARGET_SIDE eTargetSide = (MLConstantEnum.TARGET_SIDE)skillDetailData.target_1;

				// MIKATA asks for a target, OWN uses the skill on its user and shows the alert,
				// and any other side does nothing further.
				switch (eTargetSide)
				{
					default:
					break;
					case MLConstantEnum.TARGET_SIDE.MIKATA:
					openModalSelectedCharacter(skillDataParam, (MLConstantEnum.SKILL_TARGET3)skillDataParam.master.target_3, user_name);
					break;
					case MLConstantEnum.TARGET_SIDE.OWN:
					MapSkillManager.V.UseSkillSelf(skillDataParam);
					open_use_skill_description_modal(skillDataParam.master.use_description, user_name);
					break;
				}
			});
	}

	/// <summary>
	/// Opens the modal selected character.
	/// </summary>
	/// <param name="_skillParam">Skill param.</param>
	/// <param name="_eTarget">E target skill.</param>
	/// <param name="user_name">User name.</param>
	private void openModalSelectedCharacter(MetalActiveSkillParam _skillParam, MLConstantEnum.SKILL_TARGET3 _eTarget, string user_name)
	{
		// Only target3 TANK is handled; for any other value the selection closes without effect.
		manager.Open<BattleModalTargetSelect>(targetSelect).Args(MLLocalCharaData.m_data, _skillParam)
			.Callback(passingData =>
				{
					switch (_eTarget)
					{
						case MLConstantEnum.SKILL_TARGET3.TANK:
							// A null tank means no tank was chosen.
							if (passingData.m_tank_param == null)
							{
								return;
							}
							MapSkillManager.V.UseSkill(_skillParam, passingData.m_tank_param.index);
							open_use_skill_description_modal(_skillParam.master.use_description, user_name);
							break;
					}
				});
	}

	/// <summary>
	/// Only the [name] placeholder is replaced here.
	/// </summary>
	private void open_use_skill_description_modal(string _use_description, string userName)
	{
		string _message = string.Empty;
		_message = _use_description.Replace("[name]", userName);

		general.Alert(
			_message,
			() => {},
			UIModalCallbackTiming.Default
			);
	}

	public void OpenDungeonQuestOrderModal()
	{
		NoticeOnClickCommandButtonCallback();

		StartCoroutine(OpenDungeonQuestOrderModalForCoroutine());
	}

	/// <summary>
	/// Runs as a coroutine so the frame loop continues while waiting. Input is blocked and the
	/// loading indicator is shown until the request is done.
	/// </summary>
	private IEnumerator<YieldInstruction> OpenDungeonQuestOrderModalForCoroutine()
	{
		NReq_hunteroffice_get_receive_quest req = new NReq_hunteroffice_get_receive_quest();
        req.start(null);

		// Paired with InteractionBlocker.End below. Both run around the wait loop.
		InteractionBlocker.Start();
		MLLoading.Show(false);
		while (!req.isDone())
		{
			yield return null;
		}
		InteractionBlocker.End();
		MLLoading.Hide(false);

		NReq_hunteroffice_get_receive_quest.ResponseData res = req.getResponseData();
		// The check's return value is not used, so the quest master list is stored either way.
		ErrorCheck.ResponceErrorCheck(res.header, true);
		Global.param.master.SetMstQuestList(res.quest);
		
		NR_parts_user_quest[] questList = res.user_quest;
		// A null or empty list shows an alert that no quests are accepted instead of opening the
		// list.
		if (questList != null && questList.Length > 0)
		{
			manager.Open<DungeonQuestOrder>(dungeonQuestOrder).Args(questList, DungeonQuestOrder.Type.InOrder, string.Empty, 0);
		}
		else
		{
			general.Alert("受注しているクエストがありません。");
		}
	}

    public void OpenDungeonGetOnOff()
    {
        NoticeOnClickCommandButtonCallback();
        // When the dungeon has the no-entry mark, only an alert is shown.
        if (DungeonInfo.m_noEntryMark)
        {
            general.Alert("このダンジョンでは、乗降を行うことができません。");
            return;
        }

		// Tank id and riding state before the modal opens; they are compared after it closes to
		// detect a change.
		long user_tank_id = MLLocalCharaData.front_user_character.user_tank_id;
		bool bRideTank = MLLocalCharaData.front_user_character.bRideTank;
		string[] ride_user_tank_ids = {
			MLLocalCharaData.m_leader.user_tank_id.ToString(),
			MLLocalCharaData.m_mem1.user_tank_id.ToString(),
			MLLocalCharaData.m_mem2.user_tank_id.ToString(),
			MLLocalCharaData.m_helper.user_tank_id.ToString()
		};
		string ride_user_tank_ids_string = string.Join(",", ride_user_tank_ids);

        manager.Open<DungeonGetOnOff>(dungeonGetOnOff).Args().Callback(b =>
        {
            // The callback acts only when changeRideAction is set and the modal returned true.
            if (Main2DBase.baseInstance.changeRideAction != null)
            {
                if (b)
                {
					// Becomes the opposite of the front character's riding state as it stands
					// after the modal.
					DungeonInfo.m_charaOrTank = !MLLocalCharaData.front_user_character.bRideTank;
					if (Dungeon2D.instance != null)
					{
						Dungeon2D.instance.mainUIMovieClip.statePanel.Reflesh();
					}
					// The sound and the ride action run only when the tank or the riding state
					// differs from the snapshot taken before the modal opened.
					if (user_tank_id != MLLocalCharaData.front_user_character.user_tank_id || bRideTank != MLLocalCharaData.front_user_character.bRideTank)
					{
						AudioManager.PlaySE("se_055");
						Main2DBase.baseInstance.changeRideAction();
					}
					string[] _ride_user_tank_ids = {
						MLLocalCharaData.m_leader.user_tank_id.ToString(),
						MLLocalCharaData.m_mem1.user_tank_id.ToString(),
						MLLocalCharaData.m_mem2.user_tank_id.ToString(),
						MLLocalCharaData.m_helper.user_tank_id.ToString()
					};
					string _ride_user_tank_ids_string = string.Join(",", _ride_user_tank_ids);
                }
            }
        });
    }

	/// <summary>
	/// 犬ぞりモーダル表示.
	/// </summary>
	public void OpenDogSystemModal(bool is_se)
	{
        NoticeOnClickCommandButtonCallback();

        TQ_MainControl.Dungeon_2_6_CanTouchUP_Only = true; // Enable OK-Button ONLY.

        string txt = string.Empty;

        // The text depends on the scene: escape the dungeon in Dungeon2D, return to the landship
        // in Map2D. With neither scene present, the text stays empty.
        if (Dungeon2D.instance != null)
		{
			txt = "ダンジョンを脱出します\nよろしいですか？";
		}
		else if (Map2D.instance != null)
		{
			txt = "ランドシップに帰還します\nよろしいですか？";
		}

        UIModal _modal = general.Confirm(
            txt,
            (bool b) =>
            {
                // On yes, and only when dogSystemAction is set, optionally plays the sound and
                // then runs the action.
                if (b == true)
                {
                    if (null != Main2DBase.baseInstance.dogSystemAction)
                    {
                        if (is_se)
                        {
                            AudioManager.PlaySE("se_107");
                        }

                        Main2DBase.baseInstance.dogSystemAction();
                    }
                }
            },
            UIModalCallbackTiming.Default,
            UIModalGeneralPurposeFlags.Default,
            false
            );

        // Since CanTouchUP_Only was set true above, this reduces to Dungeon_DisableAllInput. In
        // that case the first button is registered with the tutorial manager as a one-click
        // button.
        if (TQ_MainControl.Dungeon_DisableAllInput
            &&
            TQ_MainControl.Dungeon_2_6_CanTouchUP_Only)
        {
            MLTutorialManager.SetActiveBtn(_modal.Buttons[0], default(System.Action), BtnClick.Once);
        }
    }

	/// <summary>
	/// Clears isNothingPanel, pauses the 3D view, shows panel 0 and turns 2D input off.
	/// </summary>
	public void OpenStatusPanel()
	{
		isNothingPanel = false;
		Dungeon3dPause.SetPause(!isNothingPanel);
		panelManager.ShowPanel(0);
		Main2DBase.baseInstance.baseUIMovieClip.instance.mouseChildrenEnabled = isNothingPanel;
	}

	/// <summary>
	/// Restores the flag, unpauses and turns 2D input back on, whatever the modal count is at that
	/// moment.
	/// </summary>
	public void CloseStatusPanel()
	{
		isNothingPanel = true;
		Dungeon3dPause.SetPause(!isNothingPanel);
		Main2DBase.baseInstance.baseUIMovieClip.instance.mouseChildrenEnabled = isNothingPanel;
	}
	
	protected void NoticeOnClickCommandButtonCallback()
	{
		if (startTriggerOpenCallback != null)
		{
			startTriggerOpenCallback();
		}
	}

	protected virtual void Update()
	{
		// Example: the count goes from 0 to 1, so b is false, 2D input turns off and the 3D view
		// pauses. When it drops back to 0 with the panel closed, b is true and both are restored.
		int l = manager.modals.Count;
		if (this.preModalCount != l)
		{
			preModalCount = l;
			bool b = (l == 0 && isNothingPanel);
			Main2DBase.baseInstance.baseUIMovieClip.instance.mouseChildrenEnabled = b;
			Dungeon3dPause.SetPause(!b);
		}

        m_sm.Update();
    }
}
