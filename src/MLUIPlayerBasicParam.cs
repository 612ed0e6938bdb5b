/*
 * Shows a player's profile: name, player id, rank (hr), title, comment and a friend marker. A null
 * summary switches to fixed sample text with a random rank and friend state. Each widget is
 * optional and is skipped when unassigned.
 */
using UnityEngine;

public class MLUIPlayerBasicParam : MonoBehaviour
{
	public UILabel m_TxPlayerName;
	public UILabel m_TxId;
	public UILabel m_TxRank;
	public UILabel m_TxTitle;
	public UILabel m_TxComment;
	public UISprite m_SpFriend;

	// Use this for initialization
	void Start()
	{
	}

	public void Setting(NR_parts_user_summary i_UserSummary)
	{
		if(i_UserSummary == null)
		{
			_setTest();
			return;
		}

		if(null != m_TxPlayerName)
		{
			m_TxPlayerName.text = i_UserSummary.user_name;
		}
		if(null != m_TxId)
		{
			m_TxId.text = i_UserSummary.player_id.ToString();
		}

		if(null != m_TxRank)
		{
			m_TxRank.text = i_UserSummary.hr.ToString();
		}
		if(null != m_TxTitle)
		{
			m_TxTitle.text = _getTitleName(i_UserSummary.title_id);
		}
		if(null != m_TxComment)
		{
			m_TxComment.text = i_UserSummary.comment;
		}

		if(null != m_SpFriend)
		{
			// The friend marker is shown only when AppUtility.IsFriendByUserId accepts the
			// summary's user_id. It is keyed by user_id, not player_id.
			if(AppUtility.IsFriendByUserId(i_UserSummary.user_id))
			{
				m_SpFriend.enabled = true;
			}
			else
			{
				m_SpFriend.enabled = false;				
			}
		}
	}

	void _setTest()
	{
		if(null != m_TxPlayerName)
		{
			m_TxPlayerName.text = "プレイヤー名です";
		}
		if(null != m_TxId)
		{
			m_TxId.text = "888-888-888";
		}

		if(null != m_TxRank)
		{
			// Random.Range with ints excludes the top value, so the sample rank is 0 to 998.
			int rank = Random.Range( 0, 999 );
			m_TxRank.text = rank.ToString();
		}
		if(null != m_TxTitle)
		{
			m_TxTitle.text = "称号が入ります";
		}
		if(null != m_TxComment)
		{
			m_TxComment.text = "ユーザーが設定したコメントが入ります。\n入りますったら入ります。";
		}
		
		if(null != m_SpFriend)
		{
			if(AppUtility.GetRandomBool())
			{
				m_SpFriend.enabled = true;
			}
			else
			{
				m_SpFriend.enabled = false;				
			}
		}
	}

	/// <summary>
	/// Returns an empty string when the id is null or the master table has no matching title, so
	/// callers can assign the result directly.
	/// </summary>
	protected string _getTitleName(string i_TitleId)
	{
		string resName = string.Empty;
		if(i_TitleId != null)
		{
			NR_parts_mst_title mstTitle = Global.param.master.GetMstTitleListData(i_TitleId, false);
			if(mstTitle != null)
			{
				resName = mstTitle.name;
			}
		}
		return resName;

	}
}
