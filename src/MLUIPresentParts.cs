/*
 * Fills one present row from a user present: relative send time, title and an item line. If the id
 * resolves to an item master, the row shows that item's icon, its rarity sprite and its display
 * name with the count. Otherwise the id goes to AppUtility's currency lookups for the display
 * name, unit name and icon. A null present writes fixed texts and leaves the icons unchanged.
 */
using UnityEngine;

public class MLUIPresentParts : MLUIListPartsBase
{
	public UIButton m_GetBtn;
	public UISprite m_ItemIcon;
	public UISprite m_RarityIcon;
	public UILabel m_Date;
	public UILabel m_TitleInfo;
	public UILabel m_ItemName;

	void Start()
	{

	}

	public void Setting( NR_parts_user_present i_UserPresent )
	{
		if (i_UserPresent == null)
		{
			_setTestData();
			return;
		}

        m_Date.text = AppUtility.GetTimeStringByNowTime(System.DateTime.Parse(i_UserPresent.send_date));
		m_TitleInfo.text = i_UserPresent.title;
		// Cleared first so the label never keeps the text of a previous present.
		m_ItemName.text = string.Empty;

        var item = AppUtility.GetIItemPropertyMaster(i_UserPresent.item_id);

        if (item != null)
        {
            m_ItemIcon.spriteName = item.icon;
            m_RarityIcon.spriteName = AppUtility.GetRarityImageName(item.rarity);
            var name = item.GetNameForDisplay();
            m_ItemName.text = name + " " + i_UserPresent.num + "個";

        }else
        {
            // Currency line: display name, a space, the count, then the unit name with no space
            // before it.
            m_ItemName.text = AppUtility.GetCurrencyDisplayName(i_UserPresent.item_id) +" "+ i_UserPresent.num + AppUtility.GetCurrencyName(i_UserPresent.item_id);
            m_ItemIcon.spriteName = AppUtility.GetCurrencyIconName(i_UserPresent.item_id);
        }
	}

	void _setTestData()
	{
		m_Date.text = "○日前";
		m_TitleInfo.text = "プレゼントタイトル";
		m_ItemName.text = "ヘルパーポイント表示";
	}

	public void SetDelegate(NGUIEventDelegate i_NguiDelegate)
	{
		var param = new NGUIEventDelegate.Parameter(m_ListId);
		// Slot 0 of the shared delegate's parameters is overwritten with this row's id before
		// handlers are replaced.
		i_NguiDelegate.parameters[0] = param;


        m_GetBtn.onClick.Clear();

		m_GetBtn.onClick.Add(i_NguiDelegate);
	}
}
