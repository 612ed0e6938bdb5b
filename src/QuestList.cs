/*
 * Lists the player's quests for the office panel. AddItem spawns a row for each user quest with
 * click and detail callbacks, and during the tutorial it guides the player to the detail button of
 * the one quest that matches the phase. A row click records the selected id on the quest panel and
 * switches the order, cancel and reward buttons to match the quest's status. ClearItem and
 * ResetSelect bring back a disabled order button, and the empty-list label stays only until a row
 * is added.
 */
using UniLinq;
using UnityEngine;
using System.Collections.Generic;

public class QuestList : MLMonoBehaviour
{
	public UIScrollView m_scrollview;
	public UIButton m_bt_order;
	public UIButton m_bt_reward;
	public UIButton m_bt_cancel;
    public UILabel m_tx_none;
    
	[SerializeField, Space(10)]
	public MLHOfficePanelManager m_PanelManager;

	[SerializeField, Header("Prefab")]
	public MLUIQuestListItem m_item_prefab;

	private List<MLUIQuestListItem> m_list = new List<MLUIQuestListItem>();

    private UIButton m_btn_tuto_quest = null;

	/// <summary>
	/// Set through SetDetailAction; while it is null, detail clicks do nothing.
	/// </summary>
	private System.Action<NR_parts_user_quest> m_action = null;

	public void SetDetailAction(System.Action<NR_parts_user_quest> action)
	{
		m_action = action;
	}
	
	public void ClearItem()
	{
		m_list.Do(item =>
		{
			// Both buttons are unregistered from the tutorial manager before the row is destroyed.
			MLTutorialManager.UnSetActiveBtn(item.m_btn_bg);
			MLTutorialManager.UnSetActiveBtn(item.m_btn_detail);
			DestroyImmediate(item.gameObject);
		});

		m_list.Clear();

		setButton(null);
        m_tx_none.text = "クエストはありません";
    }

	public void AddItem(NR_parts_user_quest user_quest)
	{
		GameObject go = NGUITools.AddChild(gameObject, m_item_prefab.gameObject);
		MLUIQuestListItem item = go.GetComponent<MLUIQuestListItem>();
		item.SetItem(user_quest, onClickItem, onClickDetail);
		m_list.Add(item);

		// Only the row whose quest id matches the current tutorial phase gets the prompt; every
		// other row is added normally.
		if (MLTutorialManager.IsTutorial())
		{
			UIButton m_btn_tuto_quest = item.m_btn_detail;

			MLConstantEnum.Tutorial Current_Tutorial_Phase = MLTutorialManager.GetTutorialStatus();
			
			if (Current_Tutorial_Phase == MLConstantEnum.Tutorial.TP_TALK_OFFICER || Current_Tutorial_Phase == MLConstantEnum.Tutorial.TP_TAKE_ON_QUEST)
			{
				if (user_quest.master_data.quest_id == "qid_00000")
				{
					tutorial(m_btn_tuto_quest);
				}
			}
			else if (Current_Tutorial_Phase == MLConstantEnum.Tutorial.TP_GO_OFFICE_TQ2 || Current_Tutorial_Phase == MLConstantEnum.Tutorial.TP_TAKE_ON_TQ2)
			{
				if (user_quest.master_data.quest_id == "qid_00001")
				{
					tutorial(m_btn_tuto_quest);
				}
			}
			else
			{
				if (user_quest.master_data.quest_id == "qid_00002")
				{
					tutorial(m_btn_tuto_quest);
				}
			}
		}
        m_tx_none.text = string.Empty;
    }

	/// <summary>
	/// Plays a dialogue line, then points an arrow at the button and registers it so a press hides
	/// the arrows and the balloon.
	/// </summary>
	private void tutorial(UIButton btn)
	{
		MLTutorialManager.SendSerifOfSerialNumber(MLTutorialSerifEnum.Serial.serif_01033, () => {
			MLTutorialGUI.RemoveBallon();
			MLTutorialGUI.ShowArrow(Arrow.Up, btn);
			MLTutorialManager.SetActiveBtn(btn, () => {
				MLTutorialGUI.HideArrowAll();
				MLTutorialGUI.RemoveBallon();
			});
        }, 0f);
	}
	
	public void Reposition()
	{
		UIGrid grid = GetComponent<UIGrid>();
		grid.Reposition();
		m_scrollview.ResetPosition();
	}

	private void onClickItem(NR_parts_user_quest user_quest)
	{
		Panel_Quest panel = (Panel_Quest)m_PanelManager.GetPanel((int)MLHOfficePanelManager.Panel_Kind.Quest);
		panel.sel_user_quest_id = user_quest.user_quest_id;
		setButton(user_quest);
	}

	private void onClickDetail(NR_parts_user_quest user_quest)
	{
		if(m_action != null)
		{
			m_action(user_quest);
		}
	}

	/// <summary>
	/// Turns on the toggle of every row with that id and matches the buttons to it; with no match
	/// the buttons stay as they were.
	/// </summary>
	public void Select(long user_quest_id)
	{
		foreach(MLUIQuestListItem item in m_list)
		{
			if(item.user_quest.user_quest_id == user_quest_id)
			{
				item.ToggleValue(true);
				setButton(item.user_quest);
			}
		}
	}

	/// <summary>
	/// Refreshes only the first row with the same id.
	/// </summary>
	public void UpdateItem(NR_parts_user_quest user_quest)
	{
		foreach(MLUIQuestListItem item in m_list)
		{
			if(item.user_quest.user_quest_id == user_quest.user_quest_id)
			{
				item.UpdateItem(user_quest);
				break;
			}
		}
	}

	public void ResetSelect()
	{
		// The group number is read from the prefab's toggle, which the rows are instantiated from.
		UIToggle toggle = m_item_prefab.m_btn_bg.GetComponent<UIToggle>();
		int group = toggle.group;
		UIToggle active_toggle = UIToggle.GetActiveToggle(group);
		if(active_toggle != null)
		{
			// optionCanBeNone is raised only for this change so the grouped toggle can be switched
			// off, then restored.
			active_toggle.optionCanBeNone = true;
			active_toggle.value = false;
			active_toggle.optionCanBeNone = false;
		}
		setButton(null);
	}

	/// <summary>
	/// No quest shows a disabled order button; status 2 or below shows order, enabled only at
	/// exactly 2; status 3 shows cancel; any higher status shows reward.
	/// </summary>
	private void setButton(NR_parts_user_quest user_quest)
	{
		m_bt_order.gameObject.SetActive(false);
		m_bt_cancel.gameObject.SetActive(false);
		m_bt_reward.gameObject.SetActive(false);

		if(user_quest == null)
		{
			m_bt_order.gameObject.SetActive(true);
			m_bt_order.isEnabled = false;
		}
		else if(user_quest.status <= 2)
		{
			m_bt_order.gameObject.SetActive(true);
			m_bt_order.isEnabled = user_quest.status == 2;
		}
		else if(user_quest.status == 3)
		{
			m_bt_cancel.gameObject.SetActive(true);
			m_bt_cancel.isEnabled = true;
		}
		else
		{
			m_bt_reward.gameObject.SetActive(true);
			m_bt_reward.isEnabled = true;
		}
	}
}
