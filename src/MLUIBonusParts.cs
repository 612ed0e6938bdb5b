/*
 * Fills one login bonus row with the item's name, count, icon sprite and a rarity sprite resolved
 * through AppUtility. A null entry writes fixed name and count text instead.
 */
using UnityEngine;

public class MLUIBonusParts : MLUIListPartsBase
{
	public UISprite m_ItemRarity;
	public UISprite m_ItemIcon;
	public UILabel m_ItemName;
	public UILabel m_ItemNum;

	void Start()
	{

	}

	public void Setting(LoginBonusList.LoginBonusListData i_BonusData)
	{
		if (i_BonusData == null)
		{
			_setTestData();
			return;
		}

		m_ItemName.text = i_BonusData.m_ItemName;
		m_ItemNum.text = i_BonusData.m_ItemNum.ToString();
		m_ItemIcon.spriteName = i_BonusData.m_ItemIcon;
		m_ItemRarity.spriteName = AppUtility.GetRarityImageName(i_BonusData.m_ItemRarity);
	}

	void _setTestData()
	{
		m_ItemName.text = "アイテム名が入ります。";
		m_ItemNum.text = "88";
	}

}
