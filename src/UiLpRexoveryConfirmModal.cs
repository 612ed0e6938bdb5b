/*
 * Confirms an LP recovery chosen in the recovery modal and sends it to the server. Args picks one
 * of four requests by two tests: an empty lpMstId means paying with recovery points, otherwise
 * with metal, and IsTank selects the tank or the character endpoint. It also fills the balance
 * display and stores the send as exectAction. OK runs that action; on success the user data is
 * updated and the finish modal opens, and its callback closes this modal with the data it returns.
 * Cancel marks the data Cancel before closing.
 */
using UnityEngine;

//==============================================
//-index4 / struct_FormationTanks -
//==============================================
public class UiLpRexoveryConfirmModal : UIModalPassingData<LpRexoveryData>
{
	/// <summary>
	/// Member names double as sprite names through ToString for the balance background.
	/// </summary>
	private enum havebakeSprite
	{
		haveMTBack,
		haveActBack
	}
	//モーダル
	public UIModal myModal;
	public UISprite haveNum;
	public UILabel haveNumLabel;
	public UISprite haveBack;
	public UILabel myLabel;
	public UIButton buy_button;
	public UIModal uiLpRexoveryFinishModal;

	public LpRexoveryItemData lpRexoveryItemData;
	

	private LpRexoveryData selectData;
	private UIModalManager myModalManager;
	/// <summary>
	/// Built in Args and run by OnClickOk, so Args must run before OK is pressed.
	/// </summary>
	private System.Action exectAction;

	/// <summary>
	/// Each request object is created on first use and reused by later Args calls.
	/// </summary>
	private NReq_labo_recovery_character_lp						reqLp_avatar;
	private NReq_labo_recovery_character_lp_by_pt				reqLp_avatar_pt;
	private NReq_labo_recovery_tank_lp							reqLp_tank;
	private NReq_labo_recovery_tank_lp_by_pt					reqLp_tank_pt;

	/// <summary>
	/// 引数設定＆ビュー設定
	/// </summary>
	/// <returns></returns>
	/// <param name="value">Value.</param>
	public UiLpRexoveryConfirmModal Args( LpRexoveryData value )
	{
		if(null == myModalManager)
		{
			myModalManager = PartyDataUtil.Instance.ModalInstance;
		}

		selectData = value;
		// An empty master id marks a point-based recovery: the point balance and activator text
		// are shown, and the item display gets no master row.
		if(string.IsNullOrEmpty(selectData.lpMstId))
		{
			haveNum.spriteName =  havebakeSprite.haveActBack.ToString();
			haveNumLabel.text =  Global.param.user.user_param.recovery_pt.ToString();
			myLabel.text = TextGet.GetText(StringTableKeys.KEY.RECOVER_LIFEPOINT_MODAL_CONFIRM_ACTIVATOR_BODY);
			lpRexoveryItemData.SetData(null);

			//ポイント回復
			if(selectData.IsTank)
			{
				if(reqLp_tank_pt == null)
				{
					reqLp_tank_pt = new NReq_labo_recovery_tank_lp_by_pt();
				}

				exectAction = ()=>
				{
					InteractionBlocker.Start ();
					reqLp_tank_pt.start (selectData.myParam.id,
					                     selectData.useRexovertyPoint,
					                     (NReq_labo_recovery_tank_lp_by_pt.ResponseData e) =>
						{
							InteractionBlocker.End ();
							// Error code 10 sets Error and leaves this modal open with input
							// unblocked; any other code takes the success path.
							if (10.Equals (e.header.error_code)) {
								selectData.returnCode = LpRexoveryData.LP_RECOVERY_CODE.Error;
							} else {
								Global.param.user.SetUserParam (e.user_param);
								// The returned tank replaces the cached entry under its own id, so
								// later reads see the new LP.
								Global.param.user.user_tank_list [e.user_tank.user_tank_id] = e.user_tank;

								//終了したよモーダル
								LpRexoveryFinith ();
							}
					});
				};
			}
			else
			{
				if(reqLp_avatar_pt == null)
				{
					reqLp_avatar_pt = new NReq_labo_recovery_character_lp_by_pt();
				}

				exectAction = ()=>
				{
					InteractionBlocker.Start ();

					reqLp_avatar_pt.start (selectData.myParam.id,
					                       selectData.useRexovertyPoint,
					                       (NReq_labo_recovery_character_lp_by_pt.ResponseData e) =>
						{
							InteractionBlocker.End ();
							if (10.Equals (e.header.error_code)) {
								selectData.returnCode = LpRexoveryData.LP_RECOVERY_CODE.Error;
							} else {
								Global.param.user.SetUserParam (e.user_param);
								// The returned character parameters replace the cached entry under
								// the character id.
								Global.param.user.user_character_param_list[e.user_character_param.user_character_id] = e.user_character_param;

								//終了したよモーダル
								LpRexoveryFinith ();
							}
						});
				};
			}

		}
		else
		{
			haveNum.spriteName = havebakeSprite.haveMTBack.ToString ();
			haveNumLabel.text =  Global.param.user.user_param.mt_all.ToString();
			myLabel.text = TextGet.GetText(StringTableKeys.KEY.RECOVER_LIFEPOINT_MODAL_CONFIRM_MT_BODY);
			// The item display is filled from the chosen master row.
			lpRexoveryItemData.SetData(Global.param.master.GetMstLpRecoveryData(selectData.lpMstId), null);

			if(selectData.IsTank)
			{
				if(reqLp_tank == null)
				{
					reqLp_tank = new NReq_labo_recovery_tank_lp();
				}

				exectAction = ()=>
				{
					InteractionBlocker.Start ();

					// The metal path sends the master id and the metal amount instead of a point
					// count.
					reqLp_tank.start (selectData.myParam.id,
					                  selectData.lpMstId,
					                  selectData.useMt,
					                  (NReq_labo_recovery_tank_lp.ResponseData e) =>
						{
							InteractionBlocker.End ();
							if (10.Equals (e.header.error_code)) {
								selectData.returnCode = LpRexoveryData.LP_RECOVERY_CODE.Error;
							} else {
								Global.param.user.SetUserParam (e.user_param);
								Global.param.user.user_tank_list[e.user_tank.user_tank_id] = e.user_tank;

								//終了したよモーダル
								LpRexoveryFinith ();
							}
						});
				};
			}
			else
			{
				if(reqLp_avatar == null)
				{
					reqLp_avatar = new NReq_labo_recovery_character_lp();
				}

				exectAction = ()=>
				{
					InteractionBlocker.Start ();

					reqLp_avatar.start (selectData.myParam.id,
					                    selectData.lpMstId,
					                    selectData.useMt,
					                    (NReq_labo_recovery_character_lp.ResponseData e) =>
						{
							InteractionBlocker.End ();

							if (10.Equals (e.header.error_code)) {
								selectData.returnCode = LpRexoveryData.LP_RECOVERY_CODE.Error;
							} else {
								Global.param.user.SetUserParam (e.user_param);
								Global.param.user.user_character_param_list[e.user_character_param.user_character_id] = e.user_character_param;

								//終了したよモーダル
								LpRexoveryFinith ();
							}
						});
				};
			}

		}

		

		return this;
	}

	/// <summary>
	/// リターンデータ入れとくとこ
	/// </summary>
	/// <returns></returns>
	public override LpRexoveryData Return()
	{
		return selectData;
	}

	/// <summary>
	/// キャンセルが押された
	/// </summary>
	public void OnClickCancel()
	{
		// The recovery modal closes only on NomalEnd, so Cancel returns the user to it.
		selectData.returnCode = LpRexoveryData.LP_RECOVERY_CODE.Cancel;
		
		//モーダルを閉じる
		myModal.Close();
	}

	public void OnClickOk()
	{
		exectAction();
	}

	private void LpRexoveryFinith()
	{
		// NomalEnd is set before the finish modal opens, so the data it receives and hands back
		// already carries success.
		selectData.returnCode = LpRexoveryData.LP_RECOVERY_CODE.NomalEnd;

		//終了したよモーダル
		myModalManager.Open<UiLpRexoveryFinishModal>(uiLpRexoveryFinishModal).Args(selectData).Callback(LpRexoveryFinishCollBack);
	}

	private void LpRexoveryFinishCollBack(LpRexoveryData value)
	{
		// The finish modal returns the data with refreshed parameters, which becomes this modal's
		// result.
		selectData = value;
		//モーダルを閉じる
		myModal.Close();
	}

}
