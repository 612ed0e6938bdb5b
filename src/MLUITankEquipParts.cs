/*
 * Shows one tank equipment row: a name label, an icon sprite and an enhancement count. Setting
 * routes an empty name to placeholder content, where m_bBlank decides whether the row is hidden or
 * filled with a fixed name and a random icon. Otherwise it fades the enhancement label in or out
 * by its count and reactivates the name and icon before writing them.
 */
using UnityEngine;

/// <summary>
/// 戦車の装備パーツ用クラス.
/// </summary>
public class MLUITankEquipParts : MLUIListPartsBase
{
    public UILabel m_TxEquipName;
    public UILabel m_TxenhanceNum;      // 強化上昇.
    public UISprite m_SpEquipIcon;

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
        string i_EquipName = "",
        string i_IconName = "",
        int i_EnhanceNum = 0)
    {
        // The comparison is by value; null does not match and proceeds to the display path.
        if (string.Empty == i_EquipName)
        {
            _testSetting();
            return;
        }

		// 1以上.
		if(0 < i_EnhanceNum)
		{
			m_TxenhanceNum.alpha = 1.0f;
            m_TxenhanceNum.text = i_EnhanceNum.ToString();
		}
		// 空.
		else
		{
			m_TxenhanceNum.alpha = 0.0f;
		}


        m_TxEquipName.gameObject.SetActive(true);
        m_SpEquipIcon.gameObject.SetActive(true);
        m_TxEquipName.text = i_EquipName;
        m_SpEquipIcon.spriteName = i_IconName;
    }


    /// <summary>
    /// テストデータ.
    /// </summary>
    private void _testSetting()
    {
        // The blank branch deactivates the objects, and the else branch reactivates them.
        if (m_bBlank)
        {
            m_TxEquipName.gameObject.SetActive(false);
            m_SpEquipIcon.gameObject.SetActive(false);
        }
        else
        {
            m_TxEquipName.gameObject.SetActive(true);
            m_SpEquipIcon.gameObject.SetActive(true);
            m_TxEquipName.text = "装備名です";

            // Yields 0 to 5, six possible indexes for GetTankEquipIconName.
            int equipRand = Random.Range(0, 6);
            m_SpEquipIcon.spriteName = PlayerCharaDataUtility.GetTankEquipIconName(equipRand);
        }
    }
}
