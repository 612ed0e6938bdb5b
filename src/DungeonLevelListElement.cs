/*
 * Shows one dungeon rank row, with the rank, the recommended level range, and lock, tank-ban and
 * new marks. The user-record overload stores the record and then runs the master overload, where a
 * null user_detail means locked. Clicks on an unlocked row go to the DungeonLevelList above it.
 */
using UnityEngine;
using UniLinq;

public class DungeonLevelListElement : MonoBehaviour 
{
	public UILabel		rank ;
	public UILabel		level ;
	public UISprite		noEntryMark ;
	public UISprite 	lockMark;
	public UIButton		questButton;
	public UIButton 	backgroundButton;
	public UISprite 	newMark;

	public NR_parts_user_dungeon_detail  user_detail { get; private set ;}
	public NR_parts_mst_dungeon_detail   mst_detail  { get; private set ;} 
	
	public void	SetParam( NR_parts_user_dungeon_detail detail )
	{
		user_detail = detail;
		// user_detail has to be set before this call, because the master overload derives the lock
		// from it and also clears newMark, which is why newMark is set after the call returns.
		SetParam(detail.master_data);
		newMark.enabled = !lockMark.gameObject.activeSelf && detail.is_check == 0;
	}
	public void	SetParam( NR_parts_mst_dungeon_detail detail )
	{	var master = mst_detail = detail;

		rank.text = string.Format( "RANK {0}" ,  master.rank );

		int min_lv = master.recommend_lv_min;
		int max_lv = master.recommend_lv_max;
		
		// Four separate tests cover every sign combination; for example, min 10 with max 0 gives
		// "10以上", and min 5 with max 12 gives "5～12".
		if( min_lv <= 0 && max_lv <= 0 )
		{
			level.text = "なし";
		}
		if( min_lv > 0 && max_lv <= 0 )
		{
			level.text = min_lv + "以上";
		}
		if( min_lv <= 0 && max_lv > 0 )
		{
			level.text = max_lv + "以下" ;
		}
		if( min_lv > 0 && max_lv > 0 )
		{
			level.text = min_lv + "～" + max_lv ;
		}

		var isLocked = (user_detail == null);
		lockMark.gameObject.SetActive(isLocked);
		if (isLocked)
		{
			// Disables the press offset on both buttons of a locked row; NotNull skips a button
			// that has no UIButtonOffset.
			new[] {questButton.GetComponent<UIButtonOffset>(), backgroundButton.GetComponent<UIButtonOffset>()}.NotNull().Do(e => e.enabled = false);
		}
		noEntryMark.enabled = master.not_tank != 0;
		newMark.enabled = false;
	}

	/// <summary>
	/// OnClickElement and OnClickQuest do the same thing and ignore clicks while the lock mark is
	/// active.
	/// </summary>
	public void	OnClickElement()
	{
		if( ! lockMark.gameObject.activeSelf )
		{
			gameObject.GetComponentInParent<DungeonLevelList>().QuestChoice( this ) ;
		}
	}

	public void	OnClickQuest()
	{
		if( ! lockMark.gameObject.activeSelf )
		{
			gameObject.GetComponentInParent<DungeonLevelList>().QuestChoice( this ) ;
		}
	}
}
