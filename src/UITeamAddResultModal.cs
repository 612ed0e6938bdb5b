/*
 * Shows the team count before and after an expansion, taking the current team_max as the new count
 * and one less as the old; its result is always true.
 */
using UnityEngine;

//==============================================
//-index4 / struct_FormationTanks -
//==============================================
public class UITeamAddResultModal : UIModalPassingData<bool>
{

	//モーダル
	public UIModal myModal;
	//前のチーム数
	public UILabel beforeLabel;
	//後のチーム数
	public UILabel afterLabel;
	//おめでとう
	public UILabel teamAddLabel;

	/// <summary>
	/// 引数設定＆ビュー設定
	/// </summary>
	/// <returns></returns>
	/// <param name="value">Value.</param>
	public UITeamAddResultModal Args( bool value )
	{
		int num = Global.param.user.user_detail.team_max;
		// With team_max 5 the labels read 4 and 5, and the message is formatted with 5 first, then
		// 4.
		int oldNum = num -1;

		afterLabel.text = num.ToString();
		beforeLabel.text = (num -1).ToString();

		string textKey = TextGet.GetText(StringTableKeys.KEY.team_up_modal_expansion_team_done);
		teamAddLabel.text = string.Format(textKey, num, oldNum);

		return this;
	}

	/// <summary>
	/// リターンデータ入れとくとこ
	/// </summary>
	/// <returns></returns>
	public override bool Return()
	{
		return true;
	}

	public void OnClickOk()
	{
		//モーダルを閉じる
		myModal.Close();
	}
}
