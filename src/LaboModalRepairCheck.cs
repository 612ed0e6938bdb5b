/*
 * A confirmation modal for repairing one tank. Args fills the labels and computes the gold price.
 * CloseOk sends the repair request with that id and price and blocks input until the reply. It
 * then closes with true on success or false on error. Args must run before CloseOk, because it
 * sets user_tank_id and gold.
 */
using UnityEngine;

public class LaboModalRepairCheck : UIModalPassingData<bool>
{
	public UILabel m_tx_name;
	public UILabel m_tx_sp;
	public UISlider m_sli_sp;
	public UISprite m_sp_ride;
	public UITexture m_tex_icon;
	public UILabel m_tx_confirm;		// 「ほんとに修理していい？」
	public UILabel m_tx_gold;			// 戦車修理に必要ゴールド
	
	private long user_tank_id;
	private int gold;
	
	public LaboModalRepairCheck Args(NR_parts_user_tank tank)
	{
		m_tx_confirm.text = TextGet.GetText(StringTableKeys.KEY.drub_repair_modal_confirm);
		Battle2AI.AIFightEngine.CHARADATA_AI work = TankDataUtil.Instance.GetWorkStatus(tank.user_tank_id);
		int sp_max = MLMaxHpSp._createTankData(tank.user_tank_id).current_max_sp;
		
		m_tx_name.text = tank.name;
		// SP is shown as 0 out of max, with the slider empty.
		m_tx_sp.text = "0"+"/"+sp_max;
		m_sli_sp.value = 0;
		long ride_user_chara_id = AppUtility.GetRideCharaIdByTankId(tank.user_tank_id);
		// The ride marker shows only when AppUtility returns a nonzero character id for this tank.
		m_sp_ride.enabled = (ride_user_chara_id != 0);
		user_tank_id = tank.user_tank_id;
		// The price is 3 gold per point of max SP; for example, 50 max SP shows "150G".
		gold = sp_max * 3;
		m_tx_gold.text = gold.ToString() + "G";
		
		// アバターの顔画像設定
		TankModelData model_data = null;
		// The photo is looked up by the tank id as a string. A missing entry or photo hides the
		// icon.
		if(TankAssemblerAPI.TankDatas.tanks.ContainsKey(tank.user_tank_id.ToString()))
		{
			model_data = TankAssemblerAPI.TankDatas.tanks[tank.user_tank_id.ToString()];
		}
		
		if( model_data != null && model_data.photo != null )
		{
			m_tex_icon.mainTexture = model_data.photo;
			m_tex_icon.enabled = true;
		}else{
			m_tex_icon.enabled = false;
		}
		return this;
	}

	//OKボタン
	public void CloseOk()
	{
		NReq_labo_repair_tank req = new NReq_labo_repair_tank();
		req.start(user_tank_id, gold, (res) => {
			// The callback ends the input blocker before checking the result, so input is released
			// on both the success and the error path.
			InteractionBlocker.End();
			if(!ErrorCheck.ResponceErrorCheck(res.header, true))
			{
				// Local user and tank data are replaced from the response only when the error
				// check passes.
				Global.param.user.SetUserParam(res.user_param);
				Global.param.user.SetUserTank(res.user_tank);
				returnValue = true;
			}else {
				returnValue = false;
			}
			modal.Close(); 
		});
		InteractionBlocker.Start();
	}
	
	//Cancelボタン
	public void CloseCancel()
	{
		// Cancel sends no request and closes with false.
		returnValue = false;
		modal.Close();
	}
}
