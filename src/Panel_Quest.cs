/*
 * Lists the user's hunter office quests under three tabs with paging, and handles ordering,
 * cancelling and reward collection through the server. On the first show since the panel was
 * created it fetches quest data and builds a cached list of quests with non-zero status; the
 * _create state then marks tabs that hold unchecked quests and shows page 0 of the current tab.
 * Showing a row marks it checked locally, and saveCheck sends those marks to the server before
 * leaving the panel or before acting on a choice made in the detail modal. The quest id chosen in
 * that modal is the one that gets ordered, cancelled or rewarded.
 */
using UnityEngine;
using UniLinq;
using System.Collections.Generic;

public class Panel_Quest : ML_UIPanelBase
{
	private const int PAGE_ITEM_MAX = 30;	//１ページの最大数（タブ・クエストランク・マス目別） 5 * 2 * 3

	[SerializeField] public HunterOfficeScene m_scene;

	[SerializeField, Space(5)] public UISprite[] m_sp_new;
	[SerializeField] public UIToggle[] m_tg_tab;
	[SerializeField] public QuestList m_quest_list;
	[SerializeField] public ML_UIPageChange m_page;
	[SerializeField] public UIButton m_bt_back;

	/// <summary>
	/// Id of the quest that the order, cancel and reward handlers act on; set from the detail
	/// modal's choice.
	/// </summary>
	private long m_sel_user_quest_id;

	private SimpleStateMachine m_StateMachine;
	private List<HunterOfficeQuestData> m_data_list;

	/// <summary>
	/// When true, the next show fetches quest data from the server; it is cleared only after a
	/// successful fetch, so a failed fetch is retried on the next show.
	/// </summary>
	[HideInInspector]
	public bool m_is_communicate;
	/// <summary>
	/// Current tab as a quest master type, 1 to 3; it indexes m_tg_tab and m_sp_new as m_type - 1.
	/// </summary>
	[HideInInspector]
	public int m_type;


	#region public param

	public long sel_user_quest_id
	{
		get
		{ 
			return m_sel_user_quest_id; 
		}
		set {
			m_sel_user_quest_id = value;
		}
	}

	#endregion

	#region Monobehaviour

	// Use this for initialization
	void Awake()
	{
		m_StateMachine = new SimpleStateMachine();
		m_StateMachine.Goto(_wait);

		m_is_communicate = true;
		m_type = 1;

		// The list reports detail clicks to onDetailClick.
		m_quest_list.SetDetailAction(onDetailClick);
	}

	void Start()
	{
		m_is_communicate = true;
	}

	// Update is called once per frame
	void Update()
	{
		m_StateMachine.Update();
	}
	
	void OnDestroy()
	{
	}

	#endregion

	// ----------------------------------------------- //

	#region Callback function

	//初回表示時にコールバック
	protected void _beforeShowPanel(bool i_bFirst)
	{
		if (i_bFirst) {
			m_scene.HideChara();

			// Restores the toggle of the remembered tab; values outside 1 to 3 leave every toggle
			// unchanged.
			switch (m_type) {
			case 1:
				m_tg_tab[0].value = true;
				break;
			case 2:
				m_tg_tab[1].value = true;
				break;
			case 3:
				m_tg_tab[2].value = true;
				break;
			default:
				break;
			}

			if (m_is_communicate) {
				NReq_hunteroffice_get_quest request_list = new NReq_hunteroffice_get_quest();
				request_list.start("", delegate(NReq_hunteroffice_get_quest.ResponseData res) {
					InteractionBlocker.End();
					if(!ErrorCheck.ResponceErrorCheck(res.header)){
						m_is_communicate = false;
						Global.param.master.SetMstQuestList(res.quest);
						Global.param.user.SetUserQuestList(res.user_quest);
						// The cache is rebuilt only here, after the global user quest list has
						// been replaced, so _create relies on this fetch having succeeded once.
						createItemInfo();
						m_StateMachine.Goto(_create);
					}
				});
				InteractionBlocker.Start();
			} else {
				m_StateMachine.Goto(_create);
			}
		}
	}

	//非表示になるのにコールバック
	protected void _beforeShutPanel(bool i_bFirst)
	{
		//表示処理終了
		_endRady();

		//待機に戻る
		m_StateMachine.Goto(_wait);
	}

	void _create(bool i_bFirst)
	{
		//表示更新
		updateTab();
		reloadList();

		//表示処理終了
		_endRady();

		//待機に戻る
		m_StateMachine.Goto(_wait);
	}

	void _tutorialEnd(bool i_bFirst)
	{
		// The first tick starts the tutorial line; the next tick returns to waiting.
		if (i_bFirst) {
			MLTutorialManager.SendSerifOfSerialNumber(MLTutorialSerifEnum.Serial.serif_01038, () => {
				// After the tutorial line, the back button becomes the one active button, marked
				// by an upward arrow.
				setTutorialButton (Arrow.Up, m_bt_back);
			}, 0f);
		} else {
			//待機に戻る
			m_StateMachine.Goto(_wait);
		}
	}

	#endregion

	// ----------------------------------------------- //

	#region Button function

	[HideInInspector] // ボタンのイベント設定時に表示させるため
	public override void StartPanel()
	{
		m_StateMachine.Goto(_beforeShowPanel);
		base.StartPanel();
	}
	[HideInInspector] // ボタンのイベント設定時に表示させるため
	public override void ShutPanel()
	{
		m_StateMachine.Goto(_beforeShutPanel);
		base.ShutPanel();
	}
	public void AfterHide()
	{
		// Rows are removed after hiding, while the cached quest data stays for the next show.
		m_quest_list.ClearItem();
	}

	public NR_parts_user_quest GetSelUserQuest()
	{
		return getUserQuest(m_sel_user_quest_id);
	}

	private void createItemInfo()
	{
		m_data_list = new List<HunterOfficeQuestData>();
		Global.param.user.user_quest_list.Do(e => {
			// Quests with status 0 are never cached, so no tab, count or lookup sees them.
			if (e.Value.status != 0) {
				m_data_list.Add(new HunterOfficeQuestData(e.Value));
			}
		});
	}

	/// <summary>
	/// タブ表示設定
	/// </summary>
	private void updateTab()
	{
		m_sp_new.Do(e => {
			e.enabled = false;
		});
		m_data_list.Do(e => {
			if (e.user_quest.is_check == 0) {
				// Each unchecked quest lights the badge of its tab, found at master type minus 1.
				m_sp_new[e.user_quest.master_data.type - 1].enabled = true;
			}
		});
	}

	/// <summary>
	/// リスト設定
	/// </summary>
	private void setList()
	{
		int itemNum = getItemNum(m_type);
		List<HunterOfficeQuestData> list = getItemList(m_type);
		int start = m_page.now * PAGE_ITEM_MAX;
		
		m_quest_list.ClearItem();
		for (int i = start; i < (start + PAGE_ITEM_MAX); i++) {
			// itemNum and the list come from the same filter, so this bound equals the list
			// length.
			if (i >= itemNum)
				break;
			m_quest_list.AddItem(list[i].user_quest);
			// Marking shown rows checked is local only; onBack sends them to the server.
			list[i].Check();
		}
		m_quest_list.Reposition();
	}

	private void reloadList()
	{
		setPage(0);
		setList();
	}

	/// <summary>
	/// ページ設定
	/// </summary>
	private void setPage(int page_now)
	{
		int itemNum = getItemNum(m_type);
		int maxPage;
		// Example: 61 quests gives ceil(61/30) = 3 pages; 0 or 1 quest gives 1 page.
		if (itemNum > 1)
			maxPage = (int)System.Math.Ceiling((double)(itemNum / (double)PAGE_ITEM_MAX));
		else
			maxPage = 1;
		
		m_page.max = maxPage;
		m_page.now = page_now;
	}

	/// <summary>
	/// アイテム数チェック
	/// </summary>
	private int getItemNum(int type)
	{
		int num = 0;
		m_data_list.Where(e => e.user_quest.master_data.type == type).Do(e => {
			if (isShowQuest(e.user_quest)) {
				num++;
			}
		});
		return num;
	}

	/// <summary>
	/// アイテムリスト取得
	/// </summary>
	private List<HunterOfficeQuestData> getItemList(int type)
	{
		List<HunterOfficeQuestData> list = new List<HunterOfficeQuestData>();
		m_data_list.Where(e => e.user_quest.master_data.type == type).Do(e => {
			if (isShowQuest(e.user_quest)) {
				list.Add(e);
			}
		});
		return list;
	}

	/// <summary>
	/// クエストリスト（NR_parts_user_quest）取得
	/// </summary>
	private List<NR_parts_user_quest> getUserQuestList(int type)
	{
		List<NR_parts_user_quest> list = new List<NR_parts_user_quest>();
		m_data_list.Where(e => e.user_quest.master_data.type == type).Do(e => {
			if (isShowQuest(e.user_quest)) {
				list.Add(e.user_quest);
			}
		});
		return list;
	}

	/// <summary>
	/// クエストデータ（NR_parts_user_quest）取得
	/// </summary>
	private NR_parts_user_quest getUserQuest(long user_quest_id)
	{
		foreach (var data in m_data_list) {
			if (data.user_quest.user_quest_id == user_quest_id) {
				return data.user_quest;
			}
		}
		// Returns null when the id is not in the cache.
		return null;
	}

	/// <summary>
	/// クエスト受注数取得
	/// </summary>
	private int getOrderNum()
	{
		int num = 0;
		m_data_list.Do (e => {
			// Statuses 3 and 4 are the ones that count toward the order limit checked in onOrder.
			if (e.user_quest.status == 3 || e.user_quest.status == 4) {
				num++;
			}
		});
		return num;
	}

	/// <summary>
	/// クエスト確認状態サーバー保存
	/// </summary>
	private void saveCheck(List<string> user_quest_list, System.Action action)
	{
		// An empty list skips the request and runs the action at once.
		if (user_quest_list.Count > 0) {
			string user_quest_ids = string.Join (",", user_quest_list.ToArray());

			NReq_user_check request = new NReq_user_check ();
			request.start ("", "", "", "", "", user_quest_ids, "", "", "",
				delegate(NReq_user_check.ResponseData res) {
					InteractionBlocker.End();
					if(!ErrorCheck.ResponceErrorCheck(res.header)){
						Global.param.user.SetUserQuestList(res.user_quest);
						if (res.user_quest != null) {
							foreach (NR_parts_user_quest user_quest in res.user_quest) {
								m_quest_list.UpdateItem(user_quest);
							}
						}
					}
					// The action runs after any response, whether or not the error check passed.
					action();
				}
			);

			InteractionBlocker.Start();
		} else {
			action();
		}
	}

	/// <summary>
	/// クエスト表示可能チェック
	/// </summary>
	private bool isShowQuest(NR_parts_user_quest user_quest)
	{
		// Only statuses 1 to 4 are listed or counted; 0 or below and 5 or above are hidden.
		if (user_quest.status <= 0)	{
			return false;
		}
		if (user_quest.status >= 5) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// クエスト情報取得
	/// </summary>
	private HunterOfficeQuestData getQuestData(long user_quest_id)
	{
		foreach (var data in m_data_list) {
			if (data.user_quest.user_quest_id == user_quest_id) {
				return data;
			}
		}
		return null;
	}


	// ----------------------------------------------- //
	// チュートリアルセット
	// ----------------------------------------------- //
	private void setTutorialButton(Arrow arrow, UIButton button, System.Action ActCallback = null )
	{
		MLTutorialGUI.ShowArrow (arrow, button);
		// Restricts input to this button for a single click; the click clears arrows and balloon
		// before running the optional callback.
		MLTutorialManager.SetActiveBtn(button, () => {
			MLTutorialGUI.HideArrowAll();
			MLTutorialGUI.RemoveBallon();
			if (ActCallback != null) {
				ActCallback();
			}
		}, BtnClick.Once);
	}


	public void onBack()
	{
		List<string> user_quest_list = new List<string>();
		// Gathers every cached quest checked locally, not only those on the current page.
		m_data_list.Where(e => e.GetCheckFlg() != 0).Do(e => {
			user_quest_list.Add(e.user_quest.user_quest_id.ToString());
		});

		saveCheck(user_quest_list, () => {
			m_scene.panelManager.PanelChangeByIndex((int)MLHOfficePanelManager.Panel_Kind.Top);
		});
	}

	public void onChangeTab(GameObject obj)
	{
		// The id comes from the object's name: 2 selects type 1, 3 selects type 2, and any other
		// id type 3.
		int id = int.Parse(ML_NguiUtility.GetIdName(obj.name));

		if (id == 2) {
			m_type = 1;
		} else if (id == 3) {
			m_type = 2;
		} else {
			m_type = 3;
		}

		reloadList();
	}

	public void onChangePage()
	{
		setList();
	}

	private void onDetailClick(NR_parts_user_quest click_quest)
	{
		var modal_detail = m_scene.modalManager.Open<UIModalPassingDataForQuestDetail>(m_scene.m_mo_quest_detail.GetComponent<UIModalPassingDataForQuestDetail>())
			.Callback(e =>
			{
				// サーバーーに選択状態のクエストを保存、反映
				List<string> user_quest_list = new List<string>();
				// Only quests the modal marks true and that the server has not yet recorded as
				// checked are sent.
				e.m_user_quest_dic.Do(dc => {
					if (dc.Value) {
						var user_quest = getUserQuest(dc.Key);
						if(user_quest.is_check == 0) {
							user_quest_list.Add(user_quest.user_quest_id.ToString());
						}
					}
				});

				saveCheck(user_quest_list, () => {
					// モーダル表示時の受注処理
					if (e.m_user_quset_id != 0) {
						m_sel_user_quest_id = e.m_user_quset_id;

						NR_parts_user_quest user_quest = GetSelUserQuest ();

						if (user_quest.status == 2) {
							onPreOrder ();
						} else if (user_quest.status == 3) {
							onCancelOrder ();
						} else if (user_quest.status == 4) {
							onReward ();
						}

						m_quest_list.Select (m_sel_user_quest_id);
					}
				});
			}).modal;
		var detail = modal_detail.GetComponent<ModalQuestDetail>();
		// The modal receives every displayable quest of the current tab, not just the current
		// page, starting at the clicked one.
		var quest_list = getUserQuestList(m_type);
		detail.SetQuestList(quest_list, click_quest.user_quest_id);
	}

	// クエスト受注前の確認チェック
	public void onPreOrder()
	{
		NR_parts_user_quest user_quest = GetSelUserQuest ();
		// Tutorial quests after the main tutorial is finished need a confirmation modal; every
		// other quest is ordered directly.
		if (MLTutorialManager.IsTutorialQuest(user_quest.quest_id) && MLTutorialManager.IsFinishedMainTutorial()) {
			m_scene.modalManager.Open<ModalOrderQuestCheck>(m_scene.m_mo_order_quest_check)
					.Args(user_quest)
					.Callback(f => {
						if (f) {
							onOrder();
						}
					});
		} else {
			onOrder();
		}
	}

	private void onOrder()
	{
		// At most five quests may have status 3 or 4 at once; a further order shows a failure
		// alert instead of a request.
		if (5 > getOrderNum()) {
			AudioManager.StopSE();
			AudioManager.PlaySE("se_084");
			NReq_hunteroffice_begin_quest request = new NReq_hunteroffice_begin_quest();
			request.start(m_sel_user_quest_id,
				delegate (NReq_hunteroffice_begin_quest.ResponseData res)
				{
					InteractionBlocker.End ();
					if (!ErrorCheck.ResponceErrorCheck(res.header))
					{
						// ユーザークエスト
						Global.param.user.SetUserQuestList (new NR_parts_user_quest[] { res.user_quest });

						// 主観アリーナ用
						NR_parts_user_data user_data;
						NR_parts_user_team user_team;
						// For a tutorial quest after the main tutorial, the response may carry a
						// full user data set; it replaces the stored team, characters and tools,
						// and avatar data is reloaded for the current team's leader character.
						if (MLTutorialManager.IsTutorialQuest (res.user_quest.quest_id) && MLTutorialManager.IsFinishedMainTutorial ()) {
							user_data = res.user_data;
							if (user_data != null) {
								Global.param.user.SetUserDetail(res.user_detail);
								Global.param.user.SetUserParam (user_data.user_param);
								Global.param.user.SetUserTeamList (user_data.user_team, true);
								Global.param.user.SetUserCharacterList (user_data.user_character, true);
								Global.param.user.SetUserCharacterParamList (user_data.user_character_param, true);
								Global.param.user.SetUserCharacterSkillList (user_data.user_character_skill, true);
								Global.param.user.SetUserCharacterWeaponList (user_data.user_character_weapon, true);
								Global.param.user.SetUserCharacterArmorList (user_data.user_character_armor, true);
								Global.param.user.SetUserToolList (user_data.user_tool, true);
								// 親魔物変更反映
								user_team = Global.param.user.GetUserTeamData (Global.param.user.user_detail.user_team_id, true);
								AvatarDataUtil.Instance.LoadUserData (user_team.leader_user_character_id.ToString (), false);
								MLLocalCharaData.Reset();
							}
						}

						// 選択状態設定
						HunterOfficeQuestData quest_data = getQuestData (res.user_quest.user_quest_id);
						m_quest_list.UpdateItem (quest_data.user_quest);
						m_quest_list.ResetSelect ();

						// The receiving alert is shown from this callback; if a tutorial started,
						// the alert's first button becomes the only active one and leads to
						// _tutorialEnd.
						startTutorial (quest_data.user_quest.quest_id, (f) => {
							var modal_alert = m_scene.modalManager.GetComponent<UIModalGeneralPurpose>();
							var modal = modal_alert.Alert(TextGet.GetText(StringTableKeys.KEY.office_quest_modal_receiving_done));

							if (f) {
								MLTutorialManager.ResetActiveBtnList();
								MLTutorialManager.SendSerifOfSerialNumber(MLTutorialSerifEnum.Serial.serif_01036, () => {
									setTutorialButton (Arrow.Up, modal.Buttons [0], () => {
										m_StateMachine.Goto(_tutorialEnd);
									});
								}, 0f);
							}
						});
					}
				}
			);
			InteractionBlocker.Start ();
		} else {
			var modal_alert = m_scene.modalManager.GetComponent<UIModalGeneralPurpose>();
			modal_alert.Alert(TextGet.GetText(StringTableKeys.KEY.office_quest_modal_receiving_fail));
			AudioManager.StopSE();
			AudioManager.PlaySE("se_003");
		}
	}

	private void startTutorial(string quest_id, System.Action<bool> action)
	{
		// With tutorials disabled the callback is never called, so onOrder shows no alert in that
		// case.
		if (!MLDebugPrimary.USE_TUTORIAL.m_use) {
			return;
		}
		MLConstantEnum.Tutorial status;
		// Three fixed quest ids map to tutorial start states; any other id reports false.
		if (quest_id == "qid_00000") {
			status = MLConstantEnum.Tutorial.TP_TQ1_START;
		} else if (quest_id == "qid_00001") {
			status = MLConstantEnum.Tutorial.TP_TQ2_START;
		} else if (quest_id == "qid_00002") {
			status = MLConstantEnum.Tutorial.TP_TQ3_START;
		} else {
			action(false);
			return;
		}
		// The tutorial quest is started only after the status has been set.
		MLTutorialManager.SetStatus(status, () => {
			MLTutorialManager.StartTutorialQuest(status);
			action(true);
		});
	}

	// クエスト報酬受け取り
	public void onReward()
	{
		NR_parts_user_quest user_quest = GetSelUserQuest ();

		NReq_hunteroffice_receive_quest_reward request = new NReq_hunteroffice_receive_quest_reward ();
		request.start(user_quest.user_quest_id,
			delegate(NReq_hunteroffice_receive_quest_reward.ResponseData res) {
				InteractionBlocker.End();
				if(!ErrorCheck.ResponceErrorCheck(res.header)){
					// The response replaces master quests and the user's resources before the
					// reward panel shows it.
					Global.param.master.SetMstQuestList(res.quest);
					Global.param.user.SetUserQuestList(res.user_quest);
					Global.param.user.SetUserParam (res.user_param);
					Global.param.user.SetUserTeam (res.user_team);
					Global.param.user.SetUserCharacterParam (res.user_character_param);
					Global.param.user.SetUserCharacterWeaponList (res.user_character_weapon, true);
					Global.param.user.SetUserCharacterArmorList (res.user_character_armor, true);
					Global.param.user.SetUserToolList (res.user_tool, true);
					Global.param.user.SetUserTankList (res.user_tank, false);
					Global.param.user.SetUserTankBaseList (res.user_tank_base, true);
					Global.param.user.SetUserTankPartsList (res.user_tank_parts, true);
					Global.param.user.SetUserTankOtherList (res.user_tank_other, true);
					Global.param.user.SetUserTankShellList (res.user_tank_shell, true);
					Global.param.user.SetUserGetItemList (res.user_get_item);

					var panel_reward = (Panel_RewardOk)m_scene.panelManager.PanelChangeByIndex((int)MLHOfficePanelManager.Panel_Kind.RewardOk);
					panel_reward.SetRewardQuest (res);
				}
			}
		);
		InteractionBlocker.Start ();
	}

	// クエストキャンセル処理
	public void onCancelOrder()
	{
		NR_parts_user_quest user_quest = GetSelUserQuest ();
		m_scene.modalManager.Open<ModalThrowQuestCheck>(m_scene.m_mo_quest_throw)
			.Args(user_quest)
			.Callback(user_qust => {
				// A null result from the modal means nothing changed.
				if (user_qust != null) {
					// A quest that is still listable is redrawn in place; one that is not triggers
					// a full reload back to page 0.
					if (isShowQuest(user_qust)) {
						HunterOfficeQuestData quest_data = getQuestData (user_qust.user_quest_id);
						m_quest_list.UpdateItem (quest_data.user_quest);
						m_quest_list.ResetSelect();
					} else {
						reloadList();
					}

					// モーダル表示
					var modal_alert = m_scene.modalManager.GetComponent<UIModalGeneralPurpose>();
					modal_alert.Alert("クエストをキャンセルしました。");
				}
			}
		);
	}

	#endregion
}
