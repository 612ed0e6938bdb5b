/*
 * Shows one quest at a time out of a pageable list. SetQuestList picks the starting page by user
 * quest id, and each page change runs setQuest, which switches status sprites and buttons, builds
 * the three detail texts, shifts the layout down by how much each text grew, and rebuilds the
 * reward rows. Each page shown also records its id in a shared PassingData that is handed to the
 * modal component. A small state machine, driven from Update, idles until the tutorial step runs,
 * and Update re-spaces the reward rows on the call after setQuest flags them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UniLinq;

public class ModalQuestDetail : MonoBehaviour
{
	/// <summary>
	/// Detail label slots: 0 holds the description, 1 the conditions or progress text, and 2 the
	/// end description.
	/// </summary>
	const int DETAIL_MAX = 3;
    /// <summary>
    /// Extra vertical gap added below the first reward row in repositionException.
    /// </summary>
    const int SPACE_Y = 15;
	
	public UISprite m_sp_yet;
	public UISprite m_sp_order;
	public UISprite m_sp_clear;
	public UISprite m_sp_achieve;
	public UILabel m_tx_name;
	public UISprite[] m_sp_title_level;
	public UISprite m_sp_new;
	public UISprite m_sp_not_order;
	
	[Space(5), SerializeField]
	public UILabel m_tx_limit;
	public UILabel m_tx_category;
	public UISprite[] m_sp_level;
	public UILabel[] m_tx_detail = new UILabel[DETAIL_MAX];
	public UnityEngine.Transform[] m_trans_title_1 = new UnityEngine.Transform[2];
	public UnityEngine.Transform m_trans_title_2;
	public UnityEngine.Transform m_trans_reward;
	public UILabel m_tx_exp;
	public UILabel m_tx_gold;
	public UILabel m_tx_progress_num;
	public UIButton m_bt_order;
	public UIButton m_bt_reward;
	public UIButton m_bt_cancel;
	public UIButton m_bt_ok;
	public UIScrollView m_scrollview;
	public ML_UIPageChange m_page;

	bool m_is_view = false;	// true = ビューモード(受注ボタンを外す)など

	[Space(10),SerializeField]
	public GameObject m_item_prefab;

	/// <summary>
	/// Created in Start; OnOpenFinished and its tutorial callback use it, so they depend on Start
	/// having run.
	/// </summary>
	private SimpleStateMachineWaitCnt m_sm = null;
	/// <summary>
	/// False means the reward rows still need the custom spacing pass; setQuest clears it and
	/// Update runs the pass once and sets it back.
	/// </summary>
	bool m_is_reposition = false;

	List<NR_parts_user_quest> m_user_list;

	/// <summary>
	/// Kept across pages, so its dictionary gathers every user quest id shown while the panel is
	/// open.
	/// </summary>
	PassingData m_passing_data = new PassingData();

	void Start()
	{
		m_sm = new SimpleStateMachineWaitCnt();

		m_sm.Goto(_wait);
	}

	void Update()
	{
		m_sm.Update ();
		
		if(m_is_reposition == false)
		{
			repositionException();
			m_is_reposition = true;
		}
	}

	void _wait(bool bFirst)
	{
	}

	/// <summary>
	/// Redraws the current page without touching PassingData.
	/// </summary>
	public void UpddateDisp()
	{
		setQuest(m_user_list[m_page.now]);
	}

	// 選択中のクエストを最初に表示、他のクエストはページ送りで選択させる
	public void SetQuestList(List<NR_parts_user_quest> user_list, long user_quest_id, bool is_view = true)
	{
		m_user_list = user_list;
		m_is_view = is_view;

		// The id must be in the list, because with no match idx ends equal to Count and becomes
		// the page index.
		int idx = 0;
		for(; idx < m_user_list.Count; idx++)
		{
			if(m_user_list[idx].user_quest_id == user_quest_id)
			{
				break;
			}
		}

		m_page.max = m_user_list.Count;
		m_page.now = idx;
		onChangePage();
	}

	/// <summary>
	/// Shows the current page, marks its user quest id true in the shared dictionary, and stores
	/// the same PassingData object on the modal component.
	/// </summary>
	public void onChangePage()
	{
		NR_parts_user_quest user_quest = m_user_list[m_page.now];
		setQuest(user_quest);

		//Modal 破棄時に使用する
		UIModalPassingDataForQuestDetail comp = transform.gameObject.GetComponent<UIModalPassingDataForQuestDetail>();

		m_passing_data.m_user_quset_id = m_user_list [m_page.now].user_quest_id;
		m_passing_data.m_user_quest_dic [m_passing_data.m_user_quset_id] = true;

		comp.ret = m_passing_data;
	}

	/// <summary>
	/// During the tutorial, the officer-talk and take-quest phases play the quest0102 dialogue
	/// first and start the tutorial state when it ends; other phases start it at once, and outside
	/// the tutorial nothing happens.
	/// </summary>
	public void OnOpenFinished()
	{
		if (MLTutorialManager.IsTutorial ())
		{
			MLConstantEnum.Tutorial Current_Tutorial_Phase = MLTutorialManager.GetTutorialStatus();

			//条件分岐
			if (Current_Tutorial_Phase == MLConstantEnum.Tutorial.TP_TALK_OFFICER || Current_Tutorial_Phase == MLConstantEnum.Tutorial.TP_TAKE_ON_QUEST)
			{
				MLTutorialManager.SendSerifOfGroupe(MLTutorialSerifEnum.Groupe.quest0102, () => {
					m_sm.Goto(_tutorial);
				});
			}
			else
			{
				m_sm.Goto(_tutorial);
			}
		}
	}
	
	/// <summary>
	/// On entry it only asks the state machine to wait 30 counts; the next call points an arrow at
	/// the order button, registers that button to hide the arrows when pressed, and returns to
	/// idling.
	/// </summary>
	void _tutorial(bool bFirst)
	{
		if (bFirst)
		{
			m_sm.SetWantCnt(30);
			return;
		}

		MLTutorialGUI.RemoveBallon();
		MLTutorialGUI.ShowArrow(Arrow.Up, m_bt_order);
		MLTutorialManager.SetActiveBtn(m_bt_order, () => {
			MLTutorialGUI.HideArrowAll();
		});

		m_sm.Goto(_wait);
	}

	/// <summary>
	/// Status 2 or below shows the not-yet sprite and the order button, which is disabled at status
	/// 1; status 3 shows the ordered sprite and a cancel button; any higher status shows the
	/// achieved sprite and a reward button.
	/// </summary>
	void setQuest(NR_parts_user_quest user_quest)
	{
		string[] target = new string[DETAIL_MAX];
		NR_parts_mst_quest mst_quest = user_quest.master_data;

		// Everything is hidden first so each branch turns on only what it needs.
		m_bt_order.gameObject.SetActive(false);
		m_bt_cancel.gameObject.SetActive(false);
		m_bt_reward.gameObject.SetActive(false);
		m_bt_ok.gameObject.SetActive(false);
		m_sp_yet.enabled = false;
		m_sp_order.enabled = false;
		m_sp_clear.enabled = false;
		m_sp_achieve.enabled = false;
		m_sp_not_order.enabled = false;

		if(user_quest.status <= 2)
		{
			m_sp_yet.enabled = true;
			m_sp_not_order.enabled = user_quest.status == 1;
			m_trans_title_1[0].gameObject.SetActive(true);
			m_trans_title_1[1].gameObject.SetActive(false);
			m_bt_order.gameObject.SetActive(true);
			if(user_quest.status == 1)
			{
				m_sp_not_order.enabled = true;
				m_bt_order.isEnabled = false;
			}
			else
			{
				m_bt_order.isEnabled = true;
			}

			// 受注条件
			List<string> cond_list = new List<string>();
			if(mst_quest.receive_hr != string.Empty)
			{
				cond_list.Add("■ハンターランク" + mst_quest.receive_hr + "以上");
			}
			if(mst_quest.receive_talk_id != string.Empty)
			{
				NR_parts_mst_talk mst_talk = Global.param.master.GetMstTalkData(mst_quest.receive_talk_id);
				// A talk id with no talk record adds no line.
				if(mst_talk != null)
				{
					NR_parts_mst_guest mst_guest = Global.param.master.GetMstGuestData(mst_talk.guest_id);
					cond_list.Add("■酒場の" + mst_guest.name + "と会話している");
				}
			}
			if(mst_quest.receive_sub_character_class > 0)
			{
				cond_list.Add("メインデッキにレベルが" + mst_quest.receive_sub_character_level.ToString() + "の" + MLTextUtility.GetJobText(mst_quest.receive_sub_character_class) + "がいる");
			}
			if(mst_quest.receive_sub_item_id != String.Empty)
			{
				IItemPropertyMaster master = AppUtility.GetIItemPropertyMaster(mst_quest.receive_sub_item_id);
				cond_list.Add("メインデッキのキャラクター1人が「" + master.name + "」を" + mst_quest.receive_sub_item_num.ToString() + "つ装備している");
			}
			// Conditions are joined one per line and turned red at status 1; with no conditions a
			// fixed none label is shown.
			if(cond_list.Count > 0)
			{
				target[1] = String.Join("\n", cond_list.ToArray());
				if(user_quest.status == 1)
				{
					target[1] = MLTextColor.TextRed(target[1]);
				}
			}
			else
			{
				target[1] = "なし";
			}
			m_tx_progress_num.text = string.Empty;
		}
		else if (user_quest.status == 3)
		{
			m_sp_order.enabled = true;
			m_trans_title_1[0].gameObject.SetActive(false);
			m_trans_title_1[1].gameObject.SetActive(true);
			m_bt_cancel.gameObject.SetActive(true);
			// An empty progress description becomes a single space, so target[1] is never null
			// when its newlines are counted below.
			target[1] = string.IsNullOrEmpty(mst_quest.progress_description) ? " " : mst_quest.progress_description;
			// Reads as progress over the required count, for example 3/10.
			m_tx_progress_num.text = user_quest.progress + "/" + mst_quest.num;
		}
		else
		{
			m_sp_order.enabled = true;
			m_sp_achieve.enabled = true;
			m_trans_title_1[0].gameObject.SetActive(false);
			m_trans_title_1[1].gameObject.SetActive(true);
			m_bt_reward.gameObject.SetActive(true);
			target[1] = string.IsNullOrEmpty(mst_quest.progress_description) ? " " : mst_quest.progress_description;
			m_tx_progress_num.text = user_quest.progress + "/" + mst_quest.num;
		}

		// The cleared sprite can show only while the ordered sprite is off, and only if the quest
		// was cleared at least once.
		if(m_sp_order.enabled == false)
		{
			m_sp_clear.enabled = user_quest.clear_count > 0;
		}
		
		m_tx_name.text = mst_quest.name;
		setRank(m_sp_title_level, mst_quest.rank);
		// An is_check of 0 marks the quest as new.
		m_sp_new.enabled = user_quest.is_check == 0;

		// クエストの種類によって期間の表し方が異なる
		DateTime start_date = NRequestTimeUtil.getDateTimeFromString(mst_quest.start_date);
		DateTime end_date = NRequestTimeUtil.getDateTimeFromString(mst_quest.end_date);

		// Normal quests show fixed text, daily quests fill the template with the end date's year,
		// month and day, and every other type fills it with the start date and then the end date.
		if(mst_quest.type == (int)MLConstantEnum.QUEST_TYPE.NOMRAL)
		{
			m_tx_category.text = "通常クエスト";
			m_tx_limit.text = TextGet.GetText(StringTableKeys.KEY.office_quest_details_receiving_time_date_normal);
		}
		else if(mst_quest.type == (int)MLConstantEnum.QUEST_TYPE.DAIRY)
		{
			m_tx_category.text = "デイリークエスト";
			m_tx_limit.text = string.Format(TextGet.GetText(StringTableKeys.KEY.office_quest_details_receiving_time_date_daily), end_date.Year, end_date.Month, end_date.Day);
		}
		else
		{
			m_tx_category.text = "イベントクエスト";
			m_tx_limit.text = string.Format(TextGet.GetText(StringTableKeys.KEY.office_quest_details_receiving_time_date_event), start_date.Year, start_date.Month, start_date.Day, end_date.Year, end_date.Month, end_date.Day);
		}

		setRank(m_sp_level, mst_quest.rank);

		// position sums how much taller each detail label became, and every later title, label and
		// the reward block moves down by the running total. For example, if label 0 grows by 40
		// and label 1 by 20, the titles and label 1 move 40, the second title and label 2 move 60,
		// and the reward block moves 60 plus label 2's growth. Heights and positions carry over
		// between pages, so each shift is the change since the last page.
		int position = 0;
		target[0] = mst_quest.description;
		target[2] = mst_quest.end_description;
		for(int i = 0; i < DETAIL_MAX; i++)
		{
			if(i == 1)
			{
				addPositionY(m_trans_title_1[0], position);
				addPositionY(m_trans_title_1[1], position);
			}
			else if(i == 2)
			{
				addPositionY(m_trans_title_2, position);
			}
			
			int org_height = m_tx_detail[i].height;
			// Allows the number of line breaks plus 20 lines, so text with 3 breaks may wrap to 23
			// lines.
			m_tx_detail[i].maxLineCount = target[i].ToList().Where(c => c.Equals('\n')).Count () + 20;
			m_tx_detail[i].text = target[i];
			addPositionY(m_tx_detail[i].transform, position);
			position += m_tx_detail[i].height - org_height;
		}

		addPositionY(m_trans_reward, position);

		m_tx_exp.text = mst_quest.hr_exp.ToString();
		m_tx_gold.text = mst_quest.gold.ToString() + "G";

		// Old reward rows are destroyed before up to five items with a positive count are added in
		// slot order.
		clearItem();
		if(mst_quest.item_num_1 > 0)
			addItem(mst_quest.item_id_1, mst_quest.item_num_1);
		if(mst_quest.item_num_2 > 0)
			addItem(mst_quest.item_id_2, mst_quest.item_num_2);
		if(mst_quest.item_num_3 > 0)
			addItem(mst_quest.item_id_3, mst_quest.item_num_3);
		if(mst_quest.item_num_4 > 0)
			addItem(mst_quest.item_id_4, mst_quest.item_num_4);
		if(mst_quest.item_num_5 > 0)
			addItem(mst_quest.item_id_5, mst_quest.item_num_5);
		reposition();
		// Makes the next Update run the custom spacing pass over the new rows.
		m_is_reposition = false;

		// ビューモードならボタンを非表示
		if(m_is_view)
		{
			// View mode overrides the status buttons and shows only the OK button.
			m_bt_ok.gameObject.SetActive(true);
			m_bt_order.gameObject.SetActive(false);
			m_bt_cancel.gameObject.SetActive(false);
			m_bt_reward.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Spawns one reward row under the scroll view's first child and records it so clearItem can
	/// destroy it.
	/// </summary>
	void addItem(string item_id, int num)
	{
		// リストのグリッドを取得
		GameObject grid = m_scrollview.transform.GetChild(0).gameObject;
		
		GameObject go = NGUITools.AddChild(grid, m_item_prefab);
		MLUIQuestRewardListItem item = go.GetComponent<MLUIQuestRewardListItem>();
		item.SetItem(item_id, num, false);
		m_list_item.Add(go);
	}

	void reposition()
	{
		UnityEngine.Transform grid_trans = m_scrollview.transform.GetChild(0);
		UIGrid comp_grid = grid_trans.GetComponent<UIGrid>();
		comp_grid.Reposition();
		m_scrollview.ResetPosition();
	}

	/// <summary>
	/// Gives the first row a collider and moves every later row down by that row's bounds height
	/// minus three and a half cells plus SPACE_Y; with a height of 200 and a cellHeight of 40, each
	/// later row moves 200 - 140 + 15 = 75.
	/// </summary>
	void repositionException()
	{
		UnityEngine.Transform grid_trans = m_scrollview.transform.GetChild(0);
		UIGrid comp_grid = grid_trans.GetComponent<UIGrid>();
		int next_y = 0;
		for(int i = 0; i < grid_trans.childCount; i++)
		{
			UnityEngine.Transform item_trans = grid_trans.GetChild(i);
            if (i == 0)
            {
                NGUITools.AddWidgetCollider(item_trans.gameObject);
				next_y = (int)NGUIMath.CalculateRelativeWidgetBounds(item_trans).size.y - (int)(comp_grid.cellHeight * 3.5f) + SPACE_Y;
            }
            else
            {
				addPositionY(item_trans, next_y);
			}
		}
	}

	/// <summary>
	/// A positive add_y moves the transform down, because it is subtracted from the local y.
	/// </summary>
	void addPositionY(UnityEngine.Transform trans, int add_y)
	{
		trans.localPosition = new Vector3(trans.localPosition.x, trans.localPosition.y - add_y, trans.localPosition.z);
	}

	List<GameObject> m_list_item = new List<GameObject>();
	/// <summary>
	/// DestroyImmediate takes rows out of the grid at once rather than at the end of the frame, so
	/// the rows added next are laid out without them.
	/// </summary>
	void clearItem()
	{
		m_list_item.Do(item =>
		{
			DestroyImmediate(item);
		});
		
		m_list_item.Clear();
	}

	/// <summary>
	/// Lights marks from the left; with rank 2 and four sprites, the first two are on and the last
	/// two off.
	/// </summary>
	void setRank(UISprite[] sp_list, int rank)
	{
		for(int i = 0; i < sp_list.Length; i++)
		{
			sp_list[i].spriteName = i < rank ? "lvMark01" : "lvMark00";
		}
	}

    /// <summary>
    /// Holds the last shown user quest id and every id shown, each mapped to true.
    /// </summary>
    public class PassingData
    {
        public long m_user_quset_id;
        public Dictionary<long, bool> m_user_quest_dic;

        public PassingData ()
        {
            m_user_quset_id = 0;
            m_user_quest_dic = new Dictionary<long, bool>();
        }
    }
}
