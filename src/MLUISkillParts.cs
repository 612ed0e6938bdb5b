/*
 * Shows one skill row, made of a name label and an icon sprite. Setting treats an empty name as a
 * request for placeholder content. _testSetting then either hides both widgets when m_bBlank is
 * set, or shows a fixed label with a random skill icon. A non-empty name reactivates both widgets
 * before writing them, so a row hidden earlier becomes visible again.
 */
using UnityEngine;

/// <summary>
/// スキルリストのパーツ用クラス.
/// </summary>
public class MLUISkillParts : MLUIListPartsBase
{
    public UILabel m_TxSkillName;
    public UISprite m_SpSkillIcon;

    public bool m_bBlank = false;       // 空を入れたい時用の変数.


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
        string i_SkillName = "",
        string i_SkillIconName = "")
    {
        // The comparison is by value; a null name is not equal to the empty string and takes the
        // display path.
        if (string.Empty == i_SkillName)
        {
            _testSetting();
            return;
        }

        m_TxSkillName.gameObject.SetActive(true);
        m_SpSkillIcon.gameObject.SetActive(true);
        m_TxSkillName.text = i_SkillName;
        m_SpSkillIcon.spriteName = i_SkillIconName;
    }


    /// <summary>
    /// テストデータ.
    /// </summary>
    private void _testSetting()
    {
        if (m_bBlank)
        {
            m_TxSkillName.gameObject.SetActive(false);
            m_SpSkillIcon.gameObject.SetActive(false);
        }
        else
        {
            m_TxSkillName.gameObject.SetActive(true);
            m_SpSkillIcon.gameObject.SetActive(true);
            m_TxSkillName.text = "スキル名";

            // Yields 0 to 5, six possible indexes for GetSkillIconName.
            int skillRand = Random.Range(0, 6);
            m_SpSkillIcon.spriteName = PlayerCharaDataUtility.GetSkillIconName(skillRand);
        }
    }
}
