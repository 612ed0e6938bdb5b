/*
 * Fills a quest reward dialog from a user quest's master data: name, experience, gold, rank marks,
 * and one list item for each of the five drop slots with a positive count. After the list is laid
 * out, during the tutorial it points an arrow at the OK button and makes it the active tutorial
 * button. When the tutorial is at the reward-collection step, it first plays a dialogue group.
 */
using UnityEngine;

public class ModalQuestReward : UIModalPassingData
{
	public UIScrollView m_scrollview;
	public UILabel m_tx_name;
	public UISprite[] m_sp_level;
	public UILabel m_tx_exp;
	public UILabel m_tx_gold;
	public UIButton m_bt_ok;

	[Space(10f)] public GameObject m_item_prefab;
	
	//----------------------------------------------------------------
	//----------------------------------------------------------------

	public ModalQuestReward Args(NR_parts_user_quest user_quest)
	{
		m_tx_name.text = user_quest.master_data.name;
		m_tx_exp.text = user_quest.master_data.hr_exp.ToString();
		m_tx_gold.text = user_quest.master_data.gold.ToString() + "G";
		setRank(m_sp_level, user_quest.master_data.rank);
		// Slots with a count of zero or less get no list item.
		if(user_quest.master_data.item_num_1 > 0)
		{
			addDrop(user_quest.master_data.item_id_1, user_quest.master_data.item_num_1);
		}
		if(user_quest.master_data.item_num_2 > 0)
		{
			addDrop(user_quest.master_data.item_id_2, user_quest.master_data.item_num_2);
		}
		if(user_quest.master_data.item_num_3 > 0)
		{
			addDrop(user_quest.master_data.item_id_3, user_quest.master_data.item_num_3);
		}
		if(user_quest.master_data.item_num_4 > 0)
		{
			addDrop(user_quest.master_data.item_id_4, user_quest.master_data.item_num_4);
		}
		if(user_quest.master_data.item_num_5 > 0)
		{
			addDrop(user_quest.master_data.item_id_5, user_quest.master_data.item_num_5);
		}
		reposition();

		// チュートリアルやり取り
		if( MLTutorialManager.IsTutorial() )
		{
			MLConstantEnum.Tutorial	tutorialStatus	= MLTutorialManager.GetTutorialStatus();
			// At this step the arrow and active button are set only from the dialogue callback,
			// after its balloon is removed.
			if( tutorialStatus == MLConstantEnum.Tutorial.TP_TQ1_GET_REWARD )
			{
				// 汎用処理を呼ぶ
				MLTutorialManager.SendSerifOfGroupe( MLTutorialSerifEnum.Groupe.quest0113, delegate()
				{
					MLTutorialManager.RemoveBallon();
					setTutorialButton ( m_bt_ok );
				});
			}
			else
			{
				setTutorialButton ( m_bt_ok );
			}
		}
		
		return this;
	}

	private void addDrop(string item_id, int num)
	{
		// Items are parented to the scroll view's first child, the grid that reposition lays out.
		GameObject obj_prefab = m_scrollview.transform.GetChild (0).gameObject;
		GameObject obj = NGUITools.AddChild( obj_prefab, m_item_prefab );
		MLUIQuestRewardListItem item = obj.GetComponent<MLUIQuestRewardListItem>();
		// AppUtility.IsNewItem decides the new-item flag passed to the list item.
		bool is_new = AppUtility.IsNewItem(item_id);
		item.SetItem( item_id, num, is_new );

	}

	private void reposition()
	{
		Transform trf = m_scrollview.transform.GetChild(0);
		UIGrid grid = trf.GetComponent<UIGrid>();
		grid.Reposition();
		m_scrollview.ResetPosition();
	}

	private void setTutorialButton( UIButton button )
	{
		MLTutorialGUI.ShowArrow( Arrow.Up, button );
		MLTutorialManager.SetActiveBtn( button, () =>
		{
			MLTutorialManager.HideArrowAll();
		});
	}

	private void setRank(UISprite[] sp_list, int rank)
	{
		for( int i = 0; i < sp_list.Length; i++ )
		{
			// Fills rank sprites from the start; with rank 3 and five sprites, three show lvMark01
			// and two lvMark00, and a rank of zero or less fills none.
			sp_list[i].spriteName = (i < rank) ? "lvMark01" : "lvMark00";
		}
	}
}
