/*
 * Fills a monster reward dialog for target or wanted kills. The single-record overloads fill the
 * Simple labels. The array overloads add one list item per record under the scroll view's grid and
 * sum their gold. Every overload then writes the gold total and, during the tutorial, points an
 * arrow at the OK button and makes it the active tutorial button.
 */
using UnityEngine;

public class ModalTargetReward : UIModalPassingData
{
	[Header("Common")]
	public UILabel m_tx_gold;
	public UIButton m_bt_ok;
	[Header("Simple")]
    public UILabel m_tx_name;
    public UILabel m_tx_num;
	[Header("Multi")]
	public UIScrollView m_scrollview;
	[Space(5f)] public GameObject m_item_prefab;

	/// <summary>
	/// Gold total; the single-record overloads set it, the array overloads add to it.
	/// </summary>
	private int m_gold;
	
	//----------------------------------------------------------------
	//----------------------------------------------------------------

	public ModalTargetReward Args(NR_parts_user_target user_target)
	{
		NR_parts_mst_enemy mst_enemy = Global.param.master.GetMstEnemyData( user_target.master_data.enemy_id, true );
		setMonster( mst_enemy.name, user_target.win_count, user_target.master_data.gold );

		setReward();

		setTutorial();

		return this;
	}

	public ModalTargetReward Args(NR_parts_user_target[] user_target)
	{ 
		foreach( NR_parts_user_target val in user_target )
		{
			NR_parts_mst_enemy mst_enemy = Global.param.master.GetMstEnemyData( val.master_data.enemy_id, true );
			addMonster( mst_enemy.name, val.win_count, val.master_data.gold );
		}
		reposition();

		setReward();

		setTutorial();

		return this;
	}

	public ModalTargetReward Args(NR_parts_user_wanted user_wanted)
	{
		NR_parts_mst_enemy mst_enemy = Global.param.master.GetMstEnemyData( user_wanted.master_data.enemy_id, true );
		// Wanted records pass -1 as the count, so no count text is shown.
		setMonster( mst_enemy.name, -1, user_wanted.master_data.gold );

		setReward();

		setTutorial();

		return this;
	}

	public ModalTargetReward Args(NR_parts_user_wanted[] user_wanted)
	{
		foreach( NR_parts_user_wanted val in user_wanted )
		{
			NR_parts_mst_enemy mst_enemy = Global.param.master.GetMstEnemyData( val.master_data.enemy_id, true );
			addMonster( mst_enemy.name, -1, val.master_data.gold );
		}
		reposition();

		setReward();

		setTutorial();

		return this;
	}

	private void setMonster( string name, int win_count, int gold )
	{
		m_tx_name.text = name;
		// A count of zero or less clears the label; a count of 3 shows "3体".
		if(win_count <= 0)
		{
			m_tx_num.text = string.Empty;
		}
		else
		{
			m_tx_num.text = win_count.ToString()+ "体";
		}
		m_gold = gold;
	}

	private void addMonster( string name, int win_count, int gold )
	{
		// The list item goes under the scroll view's first child, which reposition lays out once
		// all records are added.
		GameObject obj_prefab  = m_scrollview.transform.GetChild (0).gameObject;
		GameObject obj  = NGUITools.AddChild( obj_prefab, m_item_prefab );
		MLUITargetRewardListItem item = obj.GetComponent<MLUITargetRewardListItem>();
		item.SetMonster( name, win_count );
		// For example, two targets worth 100 and 250, starting from zero, give 350, and setReward
		// shows "350 G".
		m_gold += gold;
	}

	private void reposition()
	{
		Transform trf = m_scrollview.transform.GetChild(0);
		UIGrid grid = trf.GetComponent<UIGrid>();
		grid.Reposition();
		m_scrollview.ResetPosition();
	}

	private	void	setReward()
	{
		m_tx_gold.text = m_gold.ToString() + " G";
	}

	private void setTutorial()
	{
		if(MLTutorialManager.IsTutorial())
		{
			MLTutorialGUI.ShowArrow( Arrow.Up, m_bt_ok );
			MLTutorialManager.SetActiveBtn( m_bt_ok, () =>
			{
				MLTutorialManager.HideArrowAll();
			});
		}
	}
}
