/*
 * Fills one row of a dispatch-leader ranking from a RankingListData entry. Setting stores the rank
 * in m_RankingNum and formats the employ count and rank with the 回 and 位 templates. It copies
 * name, player, level and class from the entry's user summary and requests the portrait through
 * PhotoLoder. Ranks 1 to 3 get a crown and rank-mark sprite picked at index rank minus one; any
 * other rank is shown as text instead. With no entry, _testSetting writes placeholders and uses
 * whatever m_RankingNum already holds.
 */
using UnityEngine;

/// <summary>
/// 派遣部隊長ランキングリストのパーツ用クラス.
/// </summary>
public class MLUIRankingParts : MLUIListPartsBase
{
    /// <summary>
    /// Five values, so (int)(A + 1) = 5 bounds the random index into the five-name m_jobArray.
    /// </summary>
    public enum Job_king
    {
        H,S,M,T,A
    }

    public UIButton m_Btn;
    public UILabel m_TxCharaName;
    public UILabel m_TxPlayerName;
    public UILabel m_TxLv;
    public UILabel m_TxRank;
    public UILabel m_TxEmployNum;
    public UILabel m_TxRanking;

    public UISprite m_SpJob;
    public UISprite m_SpRankMark;
    public UISprite m_SpCrown;
    public UITexture m_TexCharaIcon;

    /// <summary>
    /// The placeholder path reads this value without assigning it, so the preset value decides its
    /// crown; a real entry overwrites it.
    /// </summary>
    public int m_RankingNum = 1;


    /// <summary>
    /// Format templates: an employ count of 12 becomes 12回 and a rank of 7 becomes 7位.
    /// </summary>
    private readonly string CTX_RANKING_COUNT = "{0}回";
    private readonly string CTX_RANKING_UNIT = "{0}位";


    // test.
    private string[] m_jobArray = new string[] {
		"jobMark01",
		"jobMark02",
		"jobMark03",
		"jobMark04",
		"jobMark05",
	};
    /// <summary>
    /// Indexes 0 to 2 serve ranks 1 to 3, in the same order as m_rankMarkArray.
    /// </summary>
    private string[] m_crownArray = new string[] {
        "crownGold00",
        "crownSilver00",
        "crownCopper00",
    };
    private string[] m_rankMarkArray = new string[] {
        "rankMark1",
        "rankMark2",
        "rankMark3",
    };


    /// <summary>
    /// 準備.
    /// </summary>
    private void Start()
    {
    }

    /// <summary>
    /// 表示の設定.
    /// </summary>
    public void Setting(RankingList.RankingListData i_RankingListData = null)
    {
        if (null == i_RankingListData)
        {
            _testSetting();
            return;
        }

        m_RankingNum = i_RankingListData.m_RankingEmployEx.ranking_employ.rank;

        // 派遣回数.
        string employCount;
        int ec = i_RankingListData.m_RankingEmployEx.ranking_employ.employ_count;
        employCount = ec.ToString();
        m_TxEmployNum.text = string.Format(CTX_RANKING_COUNT, employCount);

        m_TxCharaName.text = i_RankingListData.m_RankingEmployEx.user_summary.character_name;
        m_TxPlayerName.text = i_RankingListData.m_RankingEmployEx.user_summary.user_name;
        m_TxRank.text = i_RankingListData.m_RankingEmployEx.user_summary.hr.ToString();
        m_TxLv.text = i_RankingListData.m_RankingEmployEx.user_summary.level.ToString();

        m_SpJob.spriteName = AppUtility.GetCharaClassImageName(i_RankingListData.m_RankingEmployEx.user_summary.character_class);

        // ランキング横.
        bool bCrical = false;
        // Rank 2 takes index 1 from both arrays. Ranks outside 1 to 3, including zero or negative
        // values, fall through to the text branch.
        if (1 == m_RankingNum)
        {
            m_SpCrown.spriteName = m_crownArray[0];
            m_SpRankMark.spriteName = m_rankMarkArray[0];
            bCrical = true;
        }
        else if (2 == m_RankingNum)
        {
            m_SpCrown.spriteName = m_crownArray[1];
            m_SpRankMark.spriteName = m_rankMarkArray[1];
            bCrical = true;
        }
        else if (3 == m_RankingNum)
        {
            m_SpCrown.spriteName = m_crownArray[2];
            m_SpRankMark.spriteName = m_rankMarkArray[2];
            bCrical = true;
        }

        // Only this branch writes m_TxRanking, and only the top-three branches write the crown and
        // mark sprites, so each path leaves the other's widgets unchanged.
        if (false == bCrical)
        {
            m_TxRanking.text = string.Format(CTX_RANKING_UNIT, m_RankingNum.ToString());
        }

        // アイコン.
        long playerId = i_RankingListData.m_RankingEmployEx.user_summary.player_id;
        long charaUniqueId = i_RankingListData.m_RankingEmployEx.user_summary.user_character_id;
        // The portrait is set inside the callback, so the row keeps its previous texture until the
        // photo is delivered.
        PhotoLoder.Instance.RequestPhoto(playerId, charaUniqueId, (tex) =>
        {
            m_TexCharaIcon.mainTexture = tex;
        });
    }


    /// <summary>
    /// テストデータ.
    /// </summary>
    private void _testSetting()
    {
        m_TxEmployNum.text = "8888888888回";
        m_TxCharaName.text = "キャラ名です";
        m_TxPlayerName.text = "プレイヤー名です";
        int rankRand = Random.Range(0, 999);
        m_TxRank.text = rankRand.ToString();
        int lvRand = Random.Range(0, 99);
        m_TxLv.text = lvRand.ToString();

        // jobRand runs from 0 to 4 because the upper bound is exclusive.
        int jobRand = Random.Range(0, (int)(Job_king.A + 1));
        m_SpJob.spriteName = m_jobArray[jobRand];

		// ランキング横.
		if(1 == m_RankingNum)
		{
			m_SpCrown.spriteName = m_crownArray[0];
            m_SpRankMark.spriteName = m_rankMarkArray[0];
		}
		else if(2 == m_RankingNum)
		{
			m_SpCrown.spriteName = m_crownArray[1];
            m_SpRankMark.spriteName = m_rankMarkArray[1];
		}
		else if(3 == m_RankingNum)
		{
			m_SpCrown.spriteName = m_crownArray[2];
            m_SpRankMark.spriteName = m_rankMarkArray[2];
		}
		else
		{
			// Gives the same text as the 位 template in Setting, e.g. 12位, built by concatenation.
			m_TxRanking.text = m_RankingNum.ToString() + "位";
		}


    }
}
