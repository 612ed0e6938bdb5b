/*
 * Extends the player profile with level, last login time, class mark and a user photo. Its Setting
 * hides the base one rather than overriding it. A caller holding an MLUIPlayerBasicParam reference
 * therefore runs the base version, and these extra fields stay untouched.
 */
using UnityEngine;

public class MLUIPlayerFriendParam : MLUIPlayerBasicParam
{
	public UILabel m_TxLv;
	public UILabel m_LastLogin;
	public UISprite m_SpJob;
	public UITexture m_TexUser;
	
	// Use this for initialization
	void Start()
	{

	}

	public void Setting(NR_parts_user_summary i_UserSummary)
	{
		if(i_UserSummary == null)
		{
			// Fills the inherited fields with sample data first, then adds a random level (0 to
			// 98) and class mark index (0 to 4).
			base.Setting(null);

			if(null != m_TxLv)
			{
				int level = Random.Range( 0, 99 );
				m_TxLv.text = level.ToString();
			}

			int charaClass = Random.Range(0, 5);
			if (null != m_SpJob)
			{
				m_SpJob.spriteName = PlayerCharaDataUtility.GetJobMarkSpName(charaClass);
			}

			return;
		}

		if(null != m_TxComment)
		{
			m_TxComment.text = i_UserSummary.comment;
		}
		if(null != m_TxPlayerName)
		{
			m_TxPlayerName.text = i_UserSummary.user_name;
		}
		if(null != m_TxTitle)
		{
			m_TxTitle.text = _getTitleName(i_UserSummary.title_id);
		}
		if(null != m_TxRank)
		{
			m_TxRank.text = i_UserSummary.hr.ToString();
		}
		if(null != m_TxLv)
		{
			m_TxLv.text = i_UserSummary.level.ToString();
		}
		if (null != m_SpJob)
		{
			m_SpJob.spriteName = AppUtility.GetCharaClassImageName( i_UserSummary.character_class );
		}
		if(null != m_LastLogin)
		{
			// DateTime.Parse throws on a null or unparseable login_date. That aborts the remaining
			// steps, so the id and photo are not set.
			m_LastLogin.text = AppUtility.GetTimeStringByNowTime( System.DateTime.Parse(i_UserSummary.login_date) );
		}
		if(null != m_TxId)
		{
			m_TxId.text = i_UserSummary.player_id.ToString();
		}

		if(null != m_TexUser)
		{
			long player_id = i_UserSummary.player_id;
			long user_character_id = i_UserSummary.user_character_id;
			PhotoLoder.Instance.RequestPhoto(player_id, user_character_id, (tex) => {
				m_TexUser.mainTexture = tex;
			});
		}
	}
}
