/*
 * Shows the entered birth year and month and, on yes, sends them to the server as a yyyymm string
 * while input is blocked and loading is shown.
 */
using System;
using UniLinq;

using UnityEngine;

public class MetalShopModalAgeChk02 : UIModalPassingData
{
	public UILabel birthDateLabel;
	
	private System.DateTime birthDate;

	public MetalShopModalAgeChk02 Args( System.DateTime birthDate ) {
		this.birthDate = birthDate;

		birthDateLabel.text = string.Format("{0} 年 {1} 月 生まれ", birthDate.Year, birthDate.Month);

		return this;
	}
	
	public void OnClickYes()
	{
		InteractionBlocker.Start();
		MLLoading.Show();

		// 誕生日設定リクエスト発行.
		NReq_user_set_birthday req = new NReq_user_set_birthday();
		string birthday;
		// The month is zero-padded to two digits, e.g. March 1990 becomes "199003".
		birthday = birthDate.Year + ( birthDate.Month >= 10 ? birthDate.Month.ToString() : "0" + birthDate.Month.ToString());

		req.start(
			birthday,
			delegate( NReq_user_set_birthday.ResponseData i_res_birth ) {

			MLLoading.Hide();
			InteractionBlocker.End();

			if (!ErrorCheck.ResponceErrorCheck( i_res_birth.header, true ))
			{
				// On a response without error, closes the last two entries in the manager's
				// non-null modal list.
				this.modal.manager.modals.NotNull().Reverse().Take( 2 ).Do( e => e.Close() );
			}
		});

	}
	
	public void OnClickNo() {
		this.modal.Close();
	}
}
