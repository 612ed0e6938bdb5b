/*
 * Main LP recovery picker for a tank or a character. Args shows the unit, its recovery points and
 * metal, loads the LP recovery master if it is not cached, and fills one icon per master row,
 * disabling rows that restore more LP than was lost. Choosing an icon and pressing buy fills the
 * shared LpRexoveryData and opens the confirm modal, or the not-enough-metal modal when metal is
 * short. Only a NomalEnd result closes this modal.
 */
using UnityEngine;

//==============================================
//-index4 / struct_FormationTanks -
//==============================================
public class UiLpRexoveryModal : UIModalPassingData<LpRexoveryData>
{
	//モーダル
	public UIModal myModal;
	public UIModal uiLpRexoveryConfirmModal;
	public UIModal notEnoughMetalTicketsModal;

	public UILabel maneyNumLabel; //メタルの数
	public UILabel recoveryPtLabel;
	public LpCharacterItemData characterIcon;
	public LpRexoveryItemData[] icons;
	public UIButton buy_button;
	
	
	private LpRexoveryData selectData;
	private UIModalManager myModalManager;
	private LpRexoveryItemData selectIconData;
	private int coinNum;
	private long recoveryPt;
	/// <summary>
	/// LP missing from the maximum of 5; for example lp 3 gives 2.
	/// </summary>
	private int lostLp;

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
	public UiLpRexoveryModal Args( LpRexoveryData value )
	{
		if(null == myModalManager)
		{
			myModalManager = PartyDataUtil.Instance.ModalInstance;
		}

		selectData = value;

		MakeLpRexoveryView();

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
		selectData.returnCode = LpRexoveryData.LP_RECOVERY_CODE.Cancel;
		
		//モーダルを閉じる
		myModal.Close();
	}

	public void OnClickBay()
	{
		// Nothing happens until an icon has been clicked.
		if(null == selectIconData) return;


		// An icon without a master row is the points option: one point for one LP, no metal, and
		// an empty master id.
		if(selectIconData.myParam == null)
		{
			selectData.lpMstId			= string.Empty;
			selectData.upLp				= 1;
			selectData.useRexovertyPoint= 1;
			selectData.useMt			= 0;
			myModalManager.Open<UiLpRexoveryConfirmModal>(uiLpRexoveryConfirmModal).Args(selectData).Callback(LpRexoveryCollBack);
		}
		else if(coinNum < selectIconData.myParam.price) //お金も足りない時のモーダル
		{
			// Shortage is judged against the cached coinNum, and when the shortage modal closes
			// MetalCoinCount recomputes it, so a later buy uses the new balance. The voice plays
			// only in the lab scene.
			if( IsLabo ) AudioManager.PlayVoice( MLConstantEnum.SERIF.LABO_MT_SHORT );
			
			//購入に失敗したよモーダル
			myModalManager.Open<NotEnoughMetalTicketsModal>(notEnoughMetalTicketsModal).Args().Callback(MetalCoinCount);
		}
		else
		{
			selectData.lpMstId			= selectIconData.myParam.lp_recovery_id;
			selectData.upLp				= selectIconData.myParam.num;
			selectData.useRexovertyPoint= 0;
			selectData.useMt 			= selectIconData.myParam.price;
			myModalManager.Open<UiLpRexoveryConfirmModal>(uiLpRexoveryConfirmModal).Args(selectData).Callback(LpRexoveryCollBack);
		} 
	}

	private void MetalCoinCount( bool value = true )
	{
		if( value )
		{
			// The balance is the sum of the three metal amounts.
			coinNum = Global.param.user.user_param.mt_addition + Global.param.user.user_param.mt_charge + Global.param.user.user_param.mt_free;
			maneyNumLabel.text = coinNum.ToString();
		}
	}

	private void LpRexoveryCollBack(LpRexoveryData value)
	{
		// Cancel or Error from the confirm modal keeps this one open for another choice.
		if(value.returnCode.Equals(LpRexoveryData.LP_RECOVERY_CODE.NomalEnd))
		{
			selectData = value;
			//モーダルを閉じる
			myModal.Close();
		}
	}

	private void MakeLpRexoveryView()
	{
		if(selectData.IsTank)
		{
			TankModelData tankData = TankAssemblerAPI.TankDatas.tanks[selectData.myParam.id.ToString()];
			characterIcon.SetData_Tank(tankData);
             lostLp = 5 - selectData.myParam.lp;
        }
		else
		{
			AvatarModelData avtarData = AvatarAssemblerAPI.AvatarsDatas.avatars[selectData.myParam.id.ToString()];
			characterIcon.SetData_Avatar(avtarData);
             lostLp = 5 - selectData.myParam.lp;
        }

		//ポイント
		recoveryPt = Global.param.user.user_param.recovery_pt;
		recoveryPtLabel.text = recoveryPt.ToString();

		//メタルの数
		MetalCoinCount();

		//LP回復マスター
		var v = Global.param.master.mst_lp_recovery_list;
		// When the master list is absent it is fetched first and the icons are built in the
		// response callback; otherwise they are built at once.
		if( null == v )
		{
			//LP回復マスター未取得
			NReq_labo_get_lp_recovery neqGetLp = new NReq_labo_get_lp_recovery();
			neqGetLp.start( LpDataLoadEnd );
			return;
		}

		LpDataLoadEnd();
	}

	private void LpDataLoadEnd( NReq_labo_get_lp_recovery.ResponseData nReq = null )
	{
		if( nReq != null )
		{
			// The response header goes through the error check before the list is stored.
			ErrorCheck.ResponceErrorCheck( nReq.header );
			//最新のLP回復リスト取得
			Global.param.master.SetMstLpRecoveryList( nReq.mst_lp_recovery );
		}

		var ve = Global.param.master.mst_lp_recovery_list;
		// Icons are matched to rows by the dictionary's key order, so icon i gets the i-th key and
		// there must be at least as many rows as icons.
		System.Collections.Generic.List<string> restList = 
			new System.Collections.Generic.List<string>( ve.Keys );
		
		//タブボタン作成
		if(icons != null)
		{
			for( int i = 0, max = icons.Length; i < max; ++i )
			{
				icons[i].SetData( ve[restList[i]], IconClick );
				// A row is disabled when it restores more LP than was lost; with 2 lost, a 3-LP
				// row is disabled and a 2-LP row enabled.
				if(lostLp < ve[restList[i]].num)
				{
					icons[i].EnableItem(false);
				}
				else
				{
					icons[i].EnableItem(true);
				}
			}


			//ポイントがあったら
			if( 0 < recoveryPt )
			{
				// With any recovery points, the first icon is set again through the handler-only
				// SetData overload.
				icons[0].SetData( IconClick );
			}
		}
	}

	private void IconClick(LpRexoveryItemData iconData)
	{
		selectIconData = iconData;
		// The buy button shows the use sprite for the points option and the buy sprite for a metal
		// item.
		if(selectIconData.myParam == null)
		{
			buy_button.hoverSprite = "btnUse";
			buy_button.normalSprite = "btnUse";
			
		}
		else
		{
			buy_button.hoverSprite = "btnBuy";
			buy_button.normalSprite = "btnBuy";

		}
	}
}
