/*
 * Shows the result of a finished LP recovery. Args picks the message by whether a master id was
 * used, reloads the unit's parameters by id from the tank or avatar model cache, and shows its
 * icon animating the LP gain. It swaps the refreshed parameters into the data that Return hands
 * back.
 */
using UnityEngine;

//==============================================
//-index4 / struct_FormationTanks -
//==============================================
public class UiLpRexoveryFinishModal : UIModalPassingData<LpRexoveryData>
{

	//メッセージ
	public UILabel myLabel;
	public LpCharacterItemData characterIcon;

	//モーダル
	public UIModal myModal;


	private LpRexoveryData selectData;


	private bool IsLabo
	{
		get
		{
			return "LaboScene".Equals(Application.loadedLevelName);
		}
	}

	/// <summary>
	/// 引数設定＆ビュー設定
	/// </summary>
	/// <returns></returns>
	/// <param name="value">Value.</param>
	public UiLpRexoveryFinishModal Args( LpRexoveryData value )
	{
		selectData = value;

		if(string.IsNullOrEmpty(selectData.lpMstId))
		{
			myLabel.text = TextGet.GetText(StringTableKeys.KEY.RECOVER_LIFEPOINT_MODAL_DONE_ACTIVATOR);
		}
		else
		{
			myLabel.text = TextGet.GetText(StringTableKeys.KEY.RECOVER_LIFEPOINT_MODAL_DONE_MT);
		}

		if(value.IsTank)
		{
			long myId = selectData.myParam.id;
			TankModelData tankData = TankAssemblerAPI.TankDatas.tanks[myId.ToString()];
            // SetData runs before userDataCache is read, and that cache replaces myParam in the
            // returned data.
            tankData.tankParam.SetData(myId);
			characterIcon.SetData_Tank(tankData);

			selectData.myParam = tankData.tankParam.userDataCache;
		}
		else
		{
			long myId = selectData.myParam.id;
			AvatarModelData avtarData = AvatarAssemblerAPI.AvatarsDatas.avatars[myId.ToString()];
            avtarData.avatarParam.SetData(myId);
			characterIcon.SetData_Avatar(avtarData);

			selectData.myParam = avtarData.avatarParam.userDataCache;
		}

		// The completion voice plays only when the loaded scene is the lab.
		if( IsLabo ) AudioManager.PlayVoice( MLConstantEnum.SERIF.LABO_LP_RECOVERY_DONE );

		characterIcon.PlayAnimation(value.upLp);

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

	public void OnClickOk()
	{
		//モーダルを閉じる
		myModal.Close();
	}


}
