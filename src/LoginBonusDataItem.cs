/*
 * Fills one login bonus row. The name and icon come from the item master, or from the currency
 * lookups when the master has no entry for the id. The row also shows the count and a day label
 * formatted from a string table entry, and SetEndMark toggles the end mark separately.
 */
using UnityEngine;

public class LoginBonusDataItem : ItemBase
{
	#region cs_properties

	//表示ラベル
	public UILabel nameLabel;
	public UILabel numLabel;
	public UILabel dayLabel;
	public UISprite icon;
	public GameObject endMark;

	#endregion

	#region publicマシン

	public void SetData(NR_parts_mst_login_bonus inData)
	{
		//アイテムマスターから情報獲得
		IItemPropertyMaster data = AppUtility.GetIItemPropertyMaster(inData.item_id);
		//nullの時はアイテムマスター以外（ガチャルードのデータなど）から獲得
		if(data == null)
		{
			// this.name is the GameObject's name, which the name label reads below.
			this.name = AppUtility.GetCurrencyDisplayName(inData.item_id);
			this.icon.spriteName = AppUtility.GetCurrencyIconName(inData.item_id);
		}
		else
		{
			this.name = data.name;
			this.icon.spriteName = data.icon;
		}


		//ラベルに情報を入れる
		nameLabel.text = name;
		numLabel.text = "×" + inData.item_num.ToString();

		// 「#日目」
		string format = TextGet.GetText(StringTableKeys.KEY.loginbonus_list_describe);
		dayLabel.text = string.Format(format, inData.days);
	}

	public void SetEndMark(bool flg)
	{
		endMark.SetActive(flg);
	}
	#endregion
}
