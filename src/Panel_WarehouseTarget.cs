/*
 * Lets the player pick one owned character or tank as the target of a consumable tool and then
 * applies the tool. StartPanel reloads the tool with setItem. startList then derives the effect
 * kind from the tool's effect id, and reloadList builds a paged, filtered and sorted list through
 * setPage and setList, which all share m_filter, m_sortData and m_kind. onClick dispatches on
 * m_kind: a profile change moves to another panel, while gloss up, skill reset and repair send a
 * server request, store the returned data, refresh the tool and show a result modal. After a use
 * the panel either stays or reloads if tools remain, and otherwise leaves through onBack.
 */
using System.Collections.Generic;
using UnityEngine;
using UniLinq;

public class Panel_WarehouseTarget : ML_UIPanelBase
{
    /// <summary>
    /// Effect categories this panel can apply; NONE covers every effect id absent from m_kinds and
    /// makes onClick only show the result text.
    /// </summary>
    enum KIND
    {
        CHANGE_CHARA,	// キャラ昇華
        GLOSS_UP,		// ペット進化
        REPAIR,			// 修復
        RESET_SKILL,	// 特訓リセット
        NONE,			// 該当なし
    }

    /// <summary>
    /// Rows per page: setList shows indices from page*30 up to page*30+29, and updatePage divides
    /// the total count by it.
    /// </summary>
    const int PAGE_ITEM_MAX = 30;
    public UILabel m_tx_item_name;			// 名前ラベル
    public UILabel m_tx_item_num;			// 個数ラベル
    public UISprite m_sp_icon;				// アイコン
    public UISprite m_sp_rarity;			// レアリティ
    public UIButton m_bt_filter;			// フィルター

    public UILabel m_tx_filter;				// フィルター名
    public UILabel m_tx_sort;				// ソート名

    public UILabel m_tx_msg;                // 使用メッセージ
    public UILabel m_tx_none;				// 該当キャラなしメッセージ
    public WarehouseTargetItemList m_item_list;
    public ML_UIPageChange m_page;

    [Space(5)]
    public WarehouseScene m_scene;

    // --------------------------------------------------
    [Header("Modal")]
    public UIFilterModal m_mo_filter;          // 絞り込みモーダル
    public UIAvatarSortModal m_mo_sortChara;   // ソートモーダル(アバター用)
    public UITankSortModal m_mo_sortTank;		// ソートモーダル(タンク用)
    public ModalProfileChangeCheck m_mo_profile_check;

    /// <summary>
    /// Drives the show and shut transitions; Update ticks it each frame, and both transition states
    /// send it back to _wait.
    /// </summary>
    SimpleStateMachine m_StateMachine;
    NR_parts_user_tool m_user_tool;
    KIND m_kind;
    /// <summary>
    /// Character class to keep in the list, or 0 for no filter; tank lists ignore it.
    /// </summary>
    int m_filter;
    SortData m_sortData;
    /// <summary>
    /// Set by onClickStatus before leaving for a status panel so that the next StartPanel keeps the
    /// current filter, sort and list instead of rebuilding them; StartPanel and onBack clear it.
    /// </summary>
    bool m_isStay;		// ステータス画面で使用

    PartyDataUtil partyUtil;
    AvatarDataIndex avatarIndex;
    TankDataIndex tankIndex;
    PartyPanalViewData myViewData;
    AvatarDataUtil avatarUtil;
    TankDataUtil tankUtil;

    /// <summary>
    /// Maps a tool's effect id to a KIND; two different repair ids share KIND.REPAIR, and startList
    /// turns any other id into KIND.NONE.
    /// </summary>
    Dictionary<string, KIND> m_kinds = new Dictionary<string, KIND>()
	{
		{ "change_profile",	KIND.CHANGE_CHARA },
		{ "increase_gloss",	KIND.GLOSS_UP },
		{ "resurrect_sp_fix", KIND.REPAIR },
		{ "resurrect_sp_max", KIND.REPAIR },
        { "reset_skill", KIND.RESET_SKILL },
    };

	/// <summary>
	/// Puts the panel in the idle state with no filter and default sorting before any panel call.
	/// </summary>
	void Awake ()
    {
        m_StateMachine = new SimpleStateMachine();
        m_StateMachine.Goto(_wait);

        m_filter = 0;
        m_sortData = new SortData();
        m_isStay = false;
    }

    /// <summary>
    /// Each shared data source is filled only while still null, so an instance assigned earlier is
    /// kept.
    /// </summary>
    void Start()
    {
        if (null == partyUtil)
            partyUtil = PartyDataUtil.Instance;

        if (null == avatarIndex)
            avatarIndex = AvatarAssemblerAPI.AvatarsDatas;

        if (null == tankIndex)
            tankIndex = TankAssemblerAPI.TankDatas;

        m_tx_msg.text = TextGet.GetText(StringTableKeys.KEY.warehouse_use_target);
    }

    void Update()
    {
        m_StateMachine.Update();
    }

    void OnDestroy()
    {

    }

    /// <summary>
    /// State entered from StartPanel; it ends whatever _endRady ends and returns to waiting, as the
    /// shut state does.
    /// </summary>
    protected void _beforeShowPanel(bool i_bFirst)
    {
        _endRady();
        m_StateMachine.Goto(_wait);
    }

    protected void _beforeShutPanel(bool i_bFirst)
    {
        _endRady();
        m_StateMachine.Goto(_wait);
    }

    /// <summary>
    /// setItem must run before startList and setList, because both read m_user_tool, which it
    /// reloads from m_scene.user_tool_id.
    /// </summary>
    public override void StartPanel()
    {
        m_scene.bgManager.DisplayBg(UIBgManager.BgKind.bg00_common01, null);

        setItem();

        // Coming back from the status screen: the flag is consumed once and the list built before
        // leaving is left untouched.
        if (m_isStay)
        {
            m_isStay = false;
        }
        else
        {
            startList();
        }

        m_StateMachine.Goto(_beforeShowPanel);
        base.StartPanel();
    }

    public override void ShutPanel()
    {
        m_StateMachine.Goto(_beforeShutPanel);

        base.ShutPanel();
    }

    // リスト開始
    void startList()
    {
        // A fresh entry always drops the previous filter and sort choice.
        m_filter = 0;
        m_sortData = new SortData();

        if (m_kinds.ContainsKey(m_user_tool.master_data.tool_effect_id))
            m_kind = m_kinds[m_user_tool.master_data.tool_effect_id];
        else
            m_kind = KIND.NONE;

        // Tool type 3 is handled as tanks throughout this panel; tanks get no filter button, and
        // the sort label shows the tank or avatar sort enum name for the current sort code.
        if (m_user_tool.type == 3)
        {// タンク
            m_bt_filter.isEnabled = false;
            m_tx_sort.text = ((PartyDataUtil.SortType_Tank)m_sortData.SortTypeCode).ToString();
        }
        else
        {// アバター
            m_bt_filter.isEnabled = true;
            m_tx_sort.text = ((PartyDataUtil.SortType_Avatar)m_sortData.SortTypeCode).ToString();
        }

        // Only repair tools get the repair OK button; every other kind, NONE included, gets the
        // use button.
        if (m_kind == KIND.REPAIR)
            m_item_list.OkButtonNo(WarehouseTargetItemList.OK_BUTTON.REPAIR);
        else
            m_item_list.OkButtonNo(WarehouseTargetItemList.OK_BUTTON.USE);

        reloadList();
    }

    // リスト設定
    private void setList()
    {
        // First index of the current page, e.g. page 2 starts at 60 and the loop stops early once
        // it passes the list end.
        int num = m_page.now * PAGE_ITEM_MAX;
        m_item_list.ClearItem();

        if (m_user_tool.type == 3)
        {
            var list = getTankList();

            for (int i = num; i < num + PAGE_ITEM_MAX; i++)
            {
                if (i >= list.Count) break;

                // A tank row is usable only while its lp is above zero.
                bool isUse = list[i].lp > 0;
                m_item_list.AddTank(list[i], false, isUse);
            }
        }
        else
        {
            var list = getCharaList();
            for (int i = num; i < num + PAGE_ITEM_MAX ; i++)
            {
                if (i >= list.Count) break;

                bool isUse = true;
                // For pet evolution a character whose gloss is 9999 or more is still listed but
                // marked unusable.
                if (m_kind == KIND.GLOSS_UP)
                {
                    var charaData = Global.param.user.GetUserCharacterParamData(list[i].user_character_id, true);
                    if (charaData.gloss >= 9999)
                        isUse = false;
                }

                m_item_list.AddChara(list[i], false, isUse);
            }
        }

        m_item_list.Reposition();

        // An empty page shows the tank or character "none" message; otherwise the message is
        // cleared.
        if (0 == m_item_list.GetCount())
        {
            if (m_user_tool.type == 3)
                m_tx_none.text = TextGet.GetText(StringTableKeys.KEY.warehouse_use_no_tank);
            else
                m_tx_none.text = TextGet.GetText(StringTableKeys.KEY.warehouse_use_no_character);
        }
        else
        {
            m_tx_none.text = string.Empty;
        }
    }
    // リスト再読み込み
    void reloadList()
    {
        // setPage must come before setList, because setList reads m_page.now, which setPage resets
        // to 0.
        setFilterMsg();
        setPage(0);
        setList();
    }

    // ページ設定
    void setPage(int page_now)
    {
        int item_num = getItemNum();

        updatePage(page_now, item_num);
    }
    void updatePage(int page_now, int item_num)
    {
        int page_max;
        // Page count rounds up, e.g. 61 items give ceil(61/30) = 3 pages; zero or one item still
        // gives one page.
        if (1 < item_num)
            page_max = (int)System.Math.Ceiling((float)item_num / PAGE_ITEM_MAX);
        else
            page_max = 1;

        m_page.max = page_max;
        m_page.now = page_now;
    }
    // 件数
    int getItemNum()
    {
        // Applies the same filters as getCharaList and getTankList so the page count matches the
        // rows: for repair only tanks in state 0 count, and characters must match the filter class
        // and, for pet evolution, be class 210.
        int num = 0;
        if (m_user_tool.type == 3)
        {
            Global.param.user.user_tank_list.Do((m) =>
            {
                if (m_kind == KIND.REPAIR)
                {
                    if (m.Value.state == 0) num++;
                }
                else
                    num++;
            });
        }
        else
        {
            foreach (var chara in Global.param.user.user_character_list)
            {
                if ((m_filter != 0) && (chara.Value.character_class != m_filter)) continue;

                if (m_kind == KIND.GLOSS_UP)
                {// ペット進化
                    if (chara.Value.character_class == 210) num += 1;
                }
                else
                    num += 1;
            }
        }
        return num;
    }

    // 所持キャラ一覧取得
    List<NR_parts_user_character> getCharaList()
    {
        // Result follows the sorted avatar order, with filtered-out characters skipped.
        List<NR_parts_user_character> list = new List<NR_parts_user_character>();

        // とりあえず所持しているキャラ一覧をこの場で取得する
        if (avatarUtil == null)
        {
            // avatarutilでキャッシュがあるので取得する（戻ってきた時の方が早い）
            avatarUtil = AvatarDataUtil.Instance;
            // The avatar utility is fetched and fully loaded only on the first call; later calls
            // reuse it.
            avatarUtil.LoadAllUserData();
        }

        var avatarList = partyUtil.GetParamList(avatarIndex.avatars, false);
        // Sorts in place by the chosen sort code and direction; each avatar id string is then
        // parsed to look up the matching user character.
        partyUtil.SortDataItems(ref avatarList, m_sortData.SortTypeCode, m_sortData.SortUpBotCode);

        foreach (var avatarParam in avatarList)
        {
            NR_parts_user_character charactor = Global.param.user.GetUserCharacterData(int.Parse(avatarParam.id), true);

            // A nonzero filter drops characters of any other class.
            if ((m_filter != 0) && (charactor.character_class != m_filter)) continue;

            if (m_kind == KIND.GLOSS_UP)
            {// ペット進化
                if (charactor.character_class == 210) list.Add(charactor);
            }
            else
                list.Add(charactor);
        }

        return list;
    }

    // 所持タンク一覧取得
    System.Collections.Generic.List<NR_parts_user_tank> getTankList()
    {
        System.Collections.Generic.List<NR_parts_user_tank> list = new System.Collections.Generic.List<NR_parts_user_tank>();

        // とりあえず所持しているタンク一覧をこの場で取得する
        if (tankUtil == null)
        {
            // tankutilでキャッシュがあるので取得する（戻ってきた時の方が早い）
            tankUtil = TankDataUtil.Instance;
            // Like the avatar case, the tank utility is loaded only once per panel instance.
            tankUtil.LoadAllUserData(null);
        }

        var tankList = partyUtil.GetParamList(tankIndex.tanks, false);
        partyUtil.SortDataItems(ref tankList, m_sortData.SortTypeCode, m_sortData.SortUpBotCode);

        foreach (var tankParam in tankList)
        {
            NR_parts_user_tank tank = Global.param.user.GetUserTankData(int.Parse(tankParam.id), true);

            // Repair lists only tanks in state 0, the state that repairTank's request moves to 1.
            if (m_kind == KIND.REPAIR)
            {
                if (tank.state == 0) list.Add(tank);
            }
            else
                list.Add(tank);
        }

        return list;
    }

    // 絞り込みメッセージ
    void setFilterMsg()
    {
        // Tanks have no filter, so the filter text stays empty for them.
        if (m_user_tool.type == 3)
            m_tx_filter.text = string.Empty;
        else
            m_tx_filter.text = MLTextUtility.GetFilterJobText(m_filter);
    }

    // プロフィール変更
	void changeProfile()
	{
		// Opens the confirmation modal; only a true answer goes on to makeChara.
		m_scene.modalManager.Open(m_mo_profile_check).Callback((bool f) =>
        {
            if (f) makeChara();
        });
	}

    // プロフィール変更
	void makeChara()
	{
		int PanelNo;
		var target = Global.param.user.GetUserCharacterData(m_item_list.select, true);
		// Class 210 targets open panel 11, every other class panel 10.
		if ( target.character_class == 210 )
		{
			PanelNo = 11;
		}
		else
		{
			PanelNo = 10;
		}

        // Runs when the next panel finishes: the tool is reloaded, and the panel returns here
        // while any remain, otherwise goes back through onBack.
        WarehouseMakeCharacterData param = new WarehouseMakeCharacterData(m_item_list.select, m_user_tool.user_tool_id, () =>
        {
            m_user_tool = Global.param.user.GetUserToolData(m_scene.user_tool_id, true);
            if (0 < m_user_tool.num)
            {// まだアイテムがある
                m_scene.panelManager.PanelChangeByGameObject(this.gameObject, false);
            }
            else
            {// 無くなったら一覧に戻る
                this.onBack();
            }
        });

        var panel = m_scene.panelManager.GetPanel(PanelNo);

        m_scene.panelManager.PanelChangeByIndex(PanelNo, false);
        // The target panel receives the selected id, the tool id and the callback through
        // m_ExData.
        panel.m_ExData = param;
	}

    // ペット進化
    void glossUp()
    {
        NReq_store_increase_character_param req = new NReq_store_increase_character_param();
        // The response callback lifts the input block started just after the request is sent.
        req.start(m_item_list.select, m_user_tool.user_tool_id, res =>
        {
            // Input is unblocked before the error check so it returns on failure too; a failed
            // response changes nothing else.
            InteractionBlocker.End();		// 操作禁止解除

            if (ErrorCheck.ResponceErrorCheck(res.header, true))
            {
            }
            else
            {
                // The old gloss is read before SetUserCharacterParam overwrites it, e.g. old 100
                // and returned 130 put 30 into the message.
                var oldParam = Global.param.user.GetUserCharacterParamData(m_item_list.select, true);
                var up = res.user_character_param.gloss - oldParam.gloss;

                // とりあえずモーダルで進化した結果を表示
                string value = string.Format(TextGet.GetText(StringTableKeys.KEY.warehouse_use_animal_food_item), up);
                var modal = m_scene.modalManager.GetComponent<UIModalGeneralPurpose>();
                modal.Alert(value, () =>
                {
                    // The lambda reads m_user_tool when the modal closes, so it sees the tool that
                    // setItem below has reloaded with the new count.
                    if (0 < m_user_tool.num)
                    {// まだアイテムがある
                        reloadList();
                    }
                    else
                    {// 無くなったら一覧に戻る
                        onBack();
                    }
                });
                
                Global.param.user.SetUserCharacterParam(res.user_character_param);
                Global.param.user.SetUserTool(res.user_tool);

                var chara = Global.param.user.GetUserCharacterData(m_item_list.select, true);
                // Refreshes the cached avatar so the next list build sorts and shows the new
                // values.
                AvatarDataUtil.Instance.UpdateAvatarData(chara);

                // Reloads the tool and updates the name, count, icon and rarity shown at the top.
                setItem();
            }
        });
        InteractionBlocker.Start();		// 操作禁止
    }

    // 特訓リセット
    void resetSkill()
    {
        NReq_organizechar_reset_character_skill req = new NReq_organizechar_reset_character_skill();
        // Same flow as glossUp: block input, unblock in the callback, then store the response only
        // on success.
        req.start(this.m_item_list.select, this.m_user_tool.user_tool_id, res =>
        {
            InteractionBlocker.End();

            if (!ErrorCheck.ResponceErrorCheck(res.header, true))
            {
                // The result text comes from the tool's description; its modal returns through
                // onBack only once the tool count has run out.
                this.modalResult();

                Global.param.user.SetUserCharacterParam(res.user_character_param);
                // Stores the returned skill list together with the parameters and tool so later
                // screens see the reset.
                Global.param.user.SetUserCharacterSkillList(res.user_character_skill, false);
                Global.param.user.SetUserTool(res.user_tool);

                var chara = Global.param.user.GetUserCharacterData(this.m_item_list.select, true);
                AvatarDataUtil.Instance.UpdateAvatarData(chara);

                setItem();
            }
        });
        InteractionBlocker.Start();
    }

    // タンク修復
    void repairTank()
    {
        // after_use describes the tool change and after the tank change; both are sent as JSON
        // array text.
        JSONObject after_use = new JSONObject(JSONObject.Type.ARRAY);
        JSONObject after = new JSONObject(JSONObject.Type.ARRAY);

        // Remaining count sent alongside a diff of -1, e.g. holding 3 tools sends num 2.
        int num = m_user_tool.num - 1;

        JSONObject use = new JSONObject(JSONObject.Type.OBJECT);
        use.AddField("user_tool_id", m_user_tool.user_tool_id.ToString());
        use.AddField("diff_num", -1);
        use.AddField("num", num);

        after_use.Add(use);

        var tank = Global.param.user.GetUserTankData(m_item_list.select, true);

        JSONObject tank_data = new JSONObject(JSONObject.Type.OBJECT);
        tank_data.AddField("user_tank_id", tank.user_tank_id.ToString());
        // State 1 takes the repaired tank out of the state-0 list that repair uses.
        tank_data.AddField("state", 1);

        after.Add(tank_data);

        NReq_map_use_map_tool req = new NReq_map_use_map_tool();
        req.start(
            after_use.ToString(),
            string.Empty,
            after.ToString(),
            res =>
            {
                InteractionBlocker.End();

                if (ErrorCheck.ResponceErrorCheck(res.header, true))
                {
                }
                else
                {
                    // Stores the returned characters, tanks and tools before the alert's callback
                    // can recount them.
                    Global.param.user.SetUserCharacterParamList(res.user_character_param, true);
                    Global.param.user.SetUserTankList(res.user_tank, false);
                    Global.param.user.SetUserToolList(res.user_tool, true);

                    // とりあえずモーダルで修復した結果を表示
                    var modal = m_scene.modalManager.GetComponent<UIModalGeneralPurpose>();
                    modal.Alert(
                        TextGet.GetText(StringTableKeys.KEY.warehouse_use_repair_item),
                        () =>
                        {
                            // Reloads only when tools remain and another tank in state 0 is still
                            // there; getItemNum runs against the tank list stored above.
                            if (0 < m_user_tool.num && 0 < getItemNum())
                            {// まだアイテムがある
                                reloadList();
                            }
                            else
                            {// 無くなったら一覧に戻る
                                onBack();
                            }
                        });

                    setItem();
                }
            });
        InteractionBlocker.Start();
    }

    // 設定（消費アイテム）
    void setItem()
    {
        // Always reloads the tool from the scene's tool id, so counts reflect the latest stored
        // data.
        m_user_tool = Global.param.user.GetUserToolData(m_scene.user_tool_id, true);

        m_tx_item_name.text = m_user_tool.GetNameForDisplay();
        m_tx_item_num.text = m_user_tool.num.ToString();
        m_sp_icon.spriteName = m_user_tool.icon;

        // The rarity star sprite is shown only for a rarity above zero.
        if (0 < m_user_tool.rarity)
        {// レアリティあり（☆）
            m_sp_rarity.enabled = true;
            m_sp_rarity.spriteName = AppUtility.GetRarityImageName(m_user_tool.rarity);
        }
        else
        {
            m_sp_rarity.enabled = false;
        }
    }

    // 結果モーダル
    void modalResult()
    {
        string target = string.Empty;

        // The target name is a tank's or a character's, chosen by tool type, for the selected id.
        if (m_user_tool.type == 3)
        {
            var tank = Global.param.user.GetUserTankData(m_item_list.select, true);
            target = tank.name;
        }
        else
        {
            var chara = Global.param.user.GetUserCharacterData(m_item_list.select, true);
            target = chara.name;
        }

        string value = m_user_tool.master_data.use_description;
        // Both [name] and [target] take the target's name; [item] takes the tool's name.
        value = value.Replace("[name]", target);
        value = value.Replace("[target]", target);
        value = value.Replace("[item]", m_user_tool.name);

        var modal = m_scene.modalManager.GetComponent<UIModalGeneralPurpose>();
        modal.Alert(
            value,
            () =>
            {
                // While tools remain the panel stays as it is; at zero it leaves through onBack.
                if (0 < m_user_tool.num)
                {// まだアイテムがある
                }
                else
                {// 無くなったら戻る
                    this.onBack();
                }
            });

    }

    /*-----------
    コマンド類
    ------------*/
    // 戻る
    public void onBack()
    {
        // Clears the stay flag so a later StartPanel rebuilds the list, then opens the scene's
        // boot panel.
        m_isStay = false;
        m_scene.panelManager.PanelChangeByIndex(m_scene.panelManager.m_BootNumber, false);
    }

    // 使用
    public void onClick()
    {
        var effect_id = m_user_tool.master_data.tool_effect_id;

        // Each kind has its own handler; NONE only shows the result text.
        if (m_kind == KIND.CHANGE_CHARA)
        {// プロフィール変更
            changeProfile();
        }
        else if (m_kind == KIND.GLOSS_UP)
        {// ペット進化
            glossUp();
        }
        else if (m_kind == KIND.RESET_SKILL)
        {// 特訓リセット
            resetSkill();
        }
        else if (m_kind == KIND.REPAIR)
        {// 修復
            repairTank();
        }
        else
        {
            modalResult();
        }
    }

    // ページ変更のコールバック
    public void onChangePage()
    {
        // Rebuilds only the current page rows; setList takes the page from m_page.now.
        setList();
    }

    // ステータス表示
    public void onClickStatus()
    {
        ML_UIPanelBase panel;

        if (m_user_tool.type == 3)
        {
            // Tanks open status panel 4, characters panel 5, each given the selected id and this
            // panel's object.
            panel = m_scene.panelManager.GetPanel(4);
            m_scene.panelManager.PanelChangeByIndex(4, false);
        }
        else
        {
            panel = m_scene.panelManager.GetPanel(5);
            m_scene.panelManager.PanelChangeByIndex(5, false);
        }

        PartyPanalViewData viewData = new PartyPanalViewData(m_item_list.select.ToString(), this.gameObject, MLPartyPanelManager.ViewMode.LandShip);

        panel.m_ExData = viewData;
        // Makes the next StartPanel keep the current list when returning here.
        m_isStay = true;
    }

    // 絞り込みモーダルを開く
    public void onClickFilter()
    {
        // Tanks have no filter, so the button does nothing for them.
        if (m_user_tool.type == 3)
        {// タンクの絞り込みは未実装
            return;
        }

        // The modal starts from the current filter; a chosen filter rebuilds the list from page 0.
        m_scene.modalManager.Open(m_mo_filter).Args(m_filter).Callback((int filter) => 
        {
            m_filter = filter;
            reloadList();
        });
    }

    // ソートモーダルを開く
    public void onSort()
    {
        if (m_user_tool.type == 3)
        {// タンク用のソートモーダル
            // The tank and avatar sort modals both edit m_sortData; the label shows the new code's
            // enum name and the list restarts at page 0.
            m_scene.modalManager.Open(m_mo_sortTank).Args(m_sortData).Callback((SortData sort) =>
            {
                m_sortData = sort;
                m_tx_sort.text = ((PartyDataUtil.SortType_Tank)m_sortData.SortTypeCode).ToString();
                reloadList();
            });
        }
        else
        {// アバター用のソートモーダル
            m_scene.modalManager.Open(m_mo_sortChara).Args(m_sortData).Callback((SortData sort) =>
            {
                m_sortData = sort;
                m_tx_sort.text = ((PartyDataUtil.SortType_Avatar)m_sortData.SortTypeCode).ToString();
                reloadList();
            });
        }
    }
}
