/*
 * Fills one row of a helper list from a user summary. Setting takes one of three paths:
 * placeholder values when no summary is given, an older path that reads the helper character from
 * the global parameters, or a direct copy of the summary's fields into the labels and sprites. The
 * friend badge comes from a user-id lookup, the class sprite from the character class, and the
 * portrait arrives through PhotoLoder's callback. The older path loads avatar data directly and
 * falls back to a blank icon resource when no photo is found. GetThumbnail returns whatever
 * texture the icon currently shows.
 */
using UnityEngine;

/// <summary>
/// 派遣隊員リストのパーツ用クラス.
/// </summary>
public class MLUIHelperParts : MLUIListPartsBase
{
    public UIButton m_Btn;
    public UILabel m_TxCharaName;
    public UILabel m_TxPlayerName;
    public UILabel m_TxLv;
    public UILabel m_TxRank;
    public UILabel m_TxComment;
    public UISprite m_SpJob;
    public UISprite m_SpFriend;
    public UITexture m_TexCharaIcon;

    // test.
    private string[] m_jobArray = new string[] { "jobMark01", "jobMark02", "jobMark03", "jobMark04", "jobMark05" };
    /// <summary>
    /// Only _setTestData uses these values, where (int)(A + 1) = 5 is the exclusive upper bound for
    /// picking one of the five m_jobArray names.
    /// </summary>
    public enum job_king
    {
        H, S, M, T, A
    }



    /// <summary>
    /// 準備.
    /// </summary>
    private void Start()
    {
    }

    /// <summary>
    /// 表示の設定.
    /// </summary>
    public void Setting(
        NR_parts_user_summary i_UserSummary = null,
        bool i_bOld = false)
    {
        // A null summary, including the default argument, shows placeholder data instead of real
        // fields.
        if (null == i_UserSummary)
        {
            _setTestData();
            return;
        }

        // 以下に改修前仕様で合流した相手の仕様を記載
        // ※新仕様は改修後.
        if (i_bOld)
        {
            // This path takes character name, level and class from the helper character stored
            // globally. Only the comment, user name, rank and friend state come from
            // i_UserSummary.
            _setOldHelpder(i_UserSummary);
            return;
        }

        m_TxComment.text = i_UserSummary.appeal_comment.ToString();
        m_TxCharaName.text = i_UserSummary.character_name;
        m_TxPlayerName.text = i_UserSummary.user_name;
        m_TxRank.text = i_UserSummary.hr.ToString();
        m_TxLv.text = i_UserSummary.level.ToString();

        // The friend badge is shown only when the lookup reports this user id as a friend.
        bool isFriend = AppUtility.IsFriendByUserId(i_UserSummary.user_id);
        m_SpFriend.enabled = isFriend;

        m_SpJob.spriteName = AppUtility.GetCharaClassImageName(i_UserSummary.character_class);

        // アイコン.
        long playerId = i_UserSummary.player_id;
        long charaUniqueId = i_UserSummary.user_character_id;
        // The texture is assigned inside the callback, so until the callback runs the icon keeps
        // its previous texture, and GetThumbnail returns that one.
        PhotoLoder.Instance.RequestPhoto(playerId, charaUniqueId, (tex) =>
        {
            m_TexCharaIcon.mainTexture = tex;
        });
    }
    /// <summary>
    /// 合流古い仕様.
    /// </summary>
    private void _setOldHelpder(NR_parts_user_summary i_UserSummary)
    {
        // Both global lists are indexed by the same helper character id, so an entry must exist
        // under that key in each of them.
        NR_parts_user_character userCharacter = Global.param.user.user_character_list[Global.param.GetHelperCharacterId()];
        NR_parts_user_character_param userCharacterParam = Global.param.user.user_character_param_list[Global.param.GetHelperCharacterId()];

        m_TxComment.text = i_UserSummary.appeal_comment.ToString();
        m_TxCharaName.text = userCharacter.name;
        m_TxPlayerName.text = i_UserSummary.user_name;
        m_TxRank.text = i_UserSummary.hr.ToString();
        m_TxLv.text = userCharacterParam.level.ToString();

        bool isFriend = AppUtility.IsFriendByUserId(i_UserSummary.user_id);
        m_SpFriend.enabled = isFriend;

        m_SpJob.spriteName = AppUtility.GetCharaClassImageName(userCharacter.character_class);

        // アイコン読み込み.
        // 派遣証写真が無ければデフォルトアイコンを読み込む
        AvatarDataUtil.Instance.LoadUserData( userCharacter );
        // If the first load leaves the photo null, the data is loaded and checked once more. The
        // blank icon resource is used only after the second miss.
        Texture2D SendingShow = AvatarAssemblerAPI.GetAvatarData(Global.param.GetHelperCharacterId()).photo;
        if (null == SendingShow)
        {
            AvatarDataUtil.Instance.LoadUserData( userCharacter );
            SendingShow = AvatarAssemblerAPI.GetAvatarData(Global.param.GetHelperCharacterId()).photo;
            if (null == SendingShow)
            {
                // Resources.Load returns null for a missing path and the as cast keeps that null,
                // so the icon can end up with no texture.
                SendingShow = Resources.Load("Data/Image/TankImage/iconBlank") as Texture2D;
            }
        }
        m_TexCharaIcon.mainTexture = SendingShow;
    }


    /// <summary>
    /// テストデータ.
    /// </summary>
    private void _setTestData()
    {
        m_TxComment.text = "アピールコメントが入ります";
        m_TxCharaName.text = "キャラ名です";
        m_TxPlayerName.text = "プレイヤー名です";

        // Random.Range with ints excludes the upper bound, so rank runs from 0 to 998 and level
        // from 0 to 98.
        int rankRand = Random.Range(0, 999);
        m_TxRank.text = rankRand.ToString();
        int lvRand = Random.Range(0, 99);
        m_TxLv.text = lvRand.ToString();

        // Yields 0 or 1, which gives an even chance of showing the friend badge.
        int spFriend = Random.Range(0, 2);
        if (0 == spFriend)
        {
            m_SpFriend.enabled = false;
        }
        else
        {
            m_SpFriend.enabled = true;
        }

        // (int)(A + 1) is 5, so jobRand runs from 0 to 4 and is always a valid index into
        // m_jobArray.
        int jobRand = Random.Range(0, (int)(job_king.A + 1));
        m_SpJob.spriteName = m_jobArray[jobRand];
    }

    /// <summary>
    /// アイコンを返す
    /// </summary>
    /// <returns></returns>
    public Texture2D GetThumbnail()
    {
        // The explicit cast throws if the icon holds a texture that is not a Texture2D; a null
        // texture passes through as null.
        return ( Texture2D )m_TexCharaIcon.mainTexture;
    }
}
