/// <summary>
/// Stores only the quest id and fetches the user quest again on every access. GetCheckFlg returns 0
/// once that record is checked, and otherwise the local flag that Check sets to 1.
/// </summary>
public class HunterOfficeQuestData
{
	private long user_quest_id;
	private int is_check{ get; set; }

	public NR_parts_user_quest user_quest
	{ 
		get 
		{
			return Global.param.user.GetUserQuestData( user_quest_id, true );
		}
	}

	public HunterOfficeQuestData( NR_parts_user_quest i_user_quest )
	{
		user_quest_id = i_user_quest.user_quest_id;
		is_check = 0;
	}

	// チュートリアル用。強制的にNEWから外す
	public void Check()
	{
		is_check = 1;
	}

	public bool IsShowNew()
	{
		return ( user_quest.is_check == 0 ); 
	}

	public int GetCheckFlg()
	{
		if( !IsShowNew() ) {
			return 0;
		}
		return is_check;
	}
}
