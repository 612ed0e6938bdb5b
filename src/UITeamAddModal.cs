/*
 * Confirms buying an extra team slot with metal. Args shows the current team count and the metal
 * balance. OK sends the add-frame request when the cached balance is at least 100, stores the
 * returned user data and closes with a true result. Otherwise it opens the not-enough-metal modal
 * and refreshes the labels when that modal returns. Cancel closes with false.
 */
using UnityEngine;

//==============================================
//-index4 / struct_FormationTanks -
//==============================================
public class UITeamAddModal : UIModalPassingData<bool>
{

	//モーダル
	public UIModal myModal;
	//代確メッセージ
	public UILabel modalLabel;
	//メタルの数
	public UILabel maneyNumLabel;
	//購入完了モーダル
	public UIModal teamAddFinishModal;
	//金が足りない時
	public UIModal notEnoughMetalTicketsModal;

	private UIModalManager myModalManager;
	//結果
	private UIModalGeneralPurpose myUIModalGeneralPurpose;
	private NReq_organizeteam_add_frame neqAddTeam;
	private int coinNum;
	/// <summary>
	/// The modal's result; it becomes true only after a response carrying all four user data parts.
	/// </summary>
	private bool buyFlg;

	/// <summary>
	/// 引数設定＆ビュー設定
	/// </summary>
	/// <returns></returns>
	/// <param name="value">Value.</param>
	public UITeamAddModal Args( bool value )
	{
		if(null == myModalManager)
		{
			myModalManager = PartyDataUtil.Instance.ModalInstance;
		}


		int num = Global.param.user.user_detail.team_max;
		string textKey = TextGet.GetText(StringTableKeys.KEY.team_up_modal_expansion_team_body);
		modalLabel.text = string.Format(textKey, num);

		//メタルの数
		coinNum = Global.param.user.user_param.int_mt_all;
		maneyNumLabel.text = coinNum.ToString();

		return this;
	}

	/// <summary>
	/// リターンデータ入れとくとこ
	/// </summary>
	/// <returns></returns>
	public override bool Return()
	{
		return buyFlg;
	}

	/// <summary>
	/// キャンセルが押された
	/// </summary>
	public void OnClickCancel()
	{
		buyFlg = false;

		//モーダルを閉じる
		myModal.Close();
	}

	public void OnClickOk()
	{
		// The balance compared here is the one cached in Args or in the shortage callback, not
		// re-read from the user data.
		if(coinNum >= 100)
		{
			if(neqAddTeam == null)
			{
				neqAddTeam = new NReq_organizeteam_add_frame();
			}

			// Input is blocked and the loader shown until the response callback undoes both, on
			// failure as well as on success.
			InteractionBlocker.Start ();
			MLLoading.Show(false);

			neqAddTeam.start ((NReq_organizeteam_add_frame.ResponseData e) => 
			{
				InteractionBlocker.End();
				MLLoading.Hide(false);

				// A failed response leaves the user data and buyFlg untouched and keeps the modal open.
				if(e == null || e.user_param == null || e.user_detail == null || e.user_team == null)
				{
					return;
				}

				Global.param.user.SetUserParam( e.user_param );
				Global.param.user.SetUserDetail( e.user_detail );
				Global.param.user.SetUserTeamList( e.user_team, true );

				buyFlg = true;

				//モーダルを閉じる
				myModal.Close();
			});
		}
		else
		{
			// When the shortage modal closes, the text and coinNum are read again, so the next OK
			// checks the updated balance.
			myModalManager.Open<NotEnoughMetalTicketsModal>(notEnoughMetalTicketsModal).Args().Callback( ()=>
			{
				int num = Global.param.user.user_detail.team_max;
				string textKey = TextGet.GetText(StringTableKeys.KEY.team_up_modal_expansion_team_body);
				modalLabel.text = string.Format(textKey, num);

				//メタルの数
				coinNum = Global.param.user.user_param.int_mt_all;
				maneyNumLabel.text = coinNum.ToString();
			});
		}
	}
}
