/*
 * Fills one entry of the battle target list with a tank's portrait, name, SP text and bar, a no-LP
 * marker, a dead marker and status icons. The two SetTank overloads read either a local character
 * record or a battle tank parameter, and they share helpers for button state, portrait lookup,
 * icon naming and click wiring. A tank shows only some statuses as icons: acid from the continuous
 * slot, freeze or flame from the temporary slot, and any gas status.
 */
using System;
using UnityEngine;
using UniLinq;


public class BattlePartsTargetTank : MLMonoBehaviour
{
	private const Int32 BAD_STATUS_NUM = 4;

	public UITexture m_tex;
	public UILabel m_tx_name;
	public UILabel m_tx_sp;
	public UISlider m_sl_bar;
	public UISprite m_sp_ride;
	public UISprite m_sp_dead;
	public UISprite[] m_sp_bad = new UISprite[BAD_STATUS_NUM];
	[Header("Not Indispensable")]
	public UISprite m_noLp;

	[NonSerialized]
	public MLLocalCharaData.CHARADATA m_metal_tank;
	[NonSerialized]
	public UIBattleTankParam m_battle_param;

	/// <summary>
	/// Skips helpers while MLLocalCharaData.m_helper_flag is 0. If the data lookup below fails,
	/// m_metal_tank, the button state and the portrait are already set, but the object is neither
	/// filled nor activated.
	/// </summary>
	public void SetTank(MLLocalCharaData.CHARADATA param,Boolean is_enabled, Action action)
	{
		// 戦車が存在しなければ無視
		if(param.user_tank_id == 0)
			return;

		if(param.memberType == MEMBERTYPE.HELPER && MLLocalCharaData.m_helper_flag == 0)
			return;

		m_metal_tank = param;
		
		setButtonEneble(is_enabled);
		
		setFaceTexture(param.user_tank_id);

		// Keeps the last entry in MLLocalCharaData.m_data with this tank id; its sp_msx_cur is the
		// SP maximum shown.
		MLLocalCharaData.CHARADATA metalTank = null;
		foreach(MLLocalCharaData.CHARADATA d in MLLocalCharaData.m_data)
		{
			if(d.user_tank_id == param.user_tank_id)
				metalTank = d;
		}

		var user_tank = Global.param.user.GetUserTankData(param.user_tank_id);
		if (user_tank == null || metalTank == null)
		{
			Debug.LogError("選択した戦車のデータが存在しません user_tank_id " + param.user_tank_id);
			return;
		}

		m_tx_name.text = user_tank.name;
		m_tx_sp.text = param.sp + "/" + metalTank.sp_msx_cur;
		// Example: sp 45 of 180 gives 0.25; the Single cast keeps integer operands from truncating
		// the result to 0.
		m_sl_bar.value = (Single)param.sp / metalTank.sp_msx_cur;
		if(m_noLp != null)
			m_noLp.enabled = param.lp == 0;

		if(param.sp == 0)
		{
			// The dead marker needs sp 0 and also lp 0, through m_noLp.
			m_sp_dead.enabled = m_noLp != null && m_noLp.enabled;
			m_sp_bad.Do(e => e.enabled = false);
		}
		else
		{
			m_sp_dead.enabled = false;
			
			int iii = 0;
			m_sp_bad[iii].enabled = false;
			iii ++;
			
			MLConstantEnum.STATUS_ABNORMAL status = param.tank_status_continuous;
			// Only ACID from the continuous status becomes an icon here, so at most slot 1 is
			// used.
			if(status == MLConstantEnum.STATUS_ABNORMAL.ACID)
			{
				m_sp_bad[iii].spriteName = getIconStatusName(status);
				m_sp_bad[iii].enabled = true;
				iii ++;
			}
			
			for(; iii < BAD_STATUS_NUM; iii++)
				m_sp_bad[iii].enabled = false;
		}
		
		this.gameObject.SetActive(true);
		
		addEventDelegate(action);
	}
	/// <summary>
	/// Has no helper check and no activation; death comes from IsDead(), and up to three icons fill
	/// slots 1 to 3.
	/// </summary>
	public void SetTank(UIBattleTankParam param, Boolean is_enabled, Action action)
	{
		m_battle_param = param;

		setButtonEneble(is_enabled);
		
		setFaceTexture(param.m_user_tank_id);

		m_tx_name.text = m_battle_param.m_user_tank.name;

		m_tx_sp.text = m_battle_param.m_sp + "/" + m_battle_param.m_sp_max;
		m_sl_bar.value = (Single)m_battle_param.m_sp / m_battle_param.m_sp_max;
		if(m_noLp != null)
			m_noLp.enabled = param.m_lp == 0;
		
		if(m_battle_param.IsDead())
		{
			m_sp_dead.enabled = m_noLp != null && m_noLp.enabled;
			m_sp_bad.Do(e => e.enabled = false);
		}
		else
		{
			m_sp_dead.enabled = false;
			
			int iii = 0;
			m_sp_bad[iii].enabled = false;
			iii ++;
			
			MLConstantEnum.STATUS_ABNORMAL status = m_battle_param.m_status_continuous;
			if(status == MLConstantEnum.STATUS_ABNORMAL.ACID)
			{
				m_sp_bad[iii].spriteName = getIconStatusName(status);
				m_sp_bad[iii].enabled = true;
				iii ++;
			}
			
			status = m_battle_param.m_status_temporary;
			// Other temporary statuses, such as sleep, get no icon on a tank.
			if(status == MLConstantEnum.STATUS_ABNORMAL.FREEZE || status == MLConstantEnum.STATUS_ABNORMAL.FLAME)
			{
				m_sp_bad[iii].spriteName = getIconStatusName(status);
				m_sp_bad[iii].enabled = true;
				iii ++;
			}
			
			status = m_battle_param.m_status_gas;
			if(status != MLConstantEnum.STATUS_ABNORMAL.NONE)
			{
				m_sp_bad[iii].spriteName = getIconStatusName(status);
				m_sp_bad[iii].enabled = true;
				iii ++;
			}
			
			for(; iii < BAD_STATUS_NUM; iii++)
				m_sp_bad[iii].enabled = false;
		}
		
		addEventDelegate(action);
	}
	
	private void setButtonEneble(Boolean is_enabled)
	{
		var bt = this.gameObject.GetComponent<UIButton>();
		if(bt == null)
			return;
		
		bt.isEnabled = is_enabled;
	}

	/// <summary>
	/// ACID gives iBadState02 and FLAME gives iBadState07; any unlisted status gives iBadState00.
	/// </summary>
	private String getIconStatusName(MLConstantEnum.STATUS_ABNORMAL sa)
	{
		Int32 resource_id = 0;

		switch(sa)
		{
		case MLConstantEnum.STATUS_ABNORMAL.POISON:			resource_id = 1;	break;	// 毒
		case MLConstantEnum.STATUS_ABNORMAL.ACID:			resource_id = 2;	break;	// 怪しい薬	酸
		case MLConstantEnum.STATUS_ABNORMAL.PARALYSIS:		resource_id = 3;	break;	// 麻痺
		case MLConstantEnum.STATUS_ABNORMAL.SLEEP:			resource_id = 4;	break;	// 睡眠
		case MLConstantEnum.STATUS_ABNORMAL.CONFUSE:		resource_id = 5;	break;	// 混乱
		case MLConstantEnum.STATUS_ABNORMAL.FLAME:			resource_id = 7;	break;	// 炎上
		case MLConstantEnum.STATUS_ABNORMAL.FREEZE:			resource_id = 6;	break;	// 凍結
		case MLConstantEnum.STATUS_ABNORMAL.GAS_DEAD:		resource_id = 8;	break;	// 故障
		case MLConstantEnum.STATUS_ABNORMAL.GAS_SLEEP:		resource_id = 11;	break;	// ガス障害睡眠
		case MLConstantEnum.STATUS_ABNORMAL.GAS_PARALYSIS:	resource_id = 10;	break;	// ガス障害麻痺
		case MLConstantEnum.STATUS_ABNORMAL.GAS_POISON:		resource_id = 9;	break;	// ガス障害毒
		case MLConstantEnum.STATUS_ABNORMAL.GAS_CONFUSE:	resource_id = 12;	break;	// ガス障害混乱
		}
		
		return string.Format("iBadState{0:D2}", resource_id);
	}

	/// <summary>
	/// Each non-null action adds one more onClick entry; earlier ones are kept.
	/// </summary>
	private void addEventDelegate(Action action)
	{
		if(action != null)
		{
			NGUIEventDelegate ngevt = new NGUIEventDelegate(() => {action();});
			var bt = this.gameObject.GetComponent<UIButton>();
			if(bt != null)
				NGUIEventDelegate.Add(bt.onClick, ngevt);
		}
	}
	
	/// <summary>
	/// The lookup is keyed by the id's decimal string; a missing entry or a null photo hides the
	/// texture.
	/// </summary>
	private void setFaceTexture(Int64 user_tank_id)
	{
		TankModelData resData = null;
		
		if(TankAssemblerAPI.TankDatas.tanks.ContainsKey(user_tank_id.ToString()))
			resData = TankAssemblerAPI.TankDatas.tanks[user_tank_id.ToString()];

		if(resData != null && resData.photo != null)
		{
			m_tex.mainTexture = resData.photo;
			m_tex.enabled = true;
		}
		else
		{
			m_tex.enabled = false;
		}
	}
}
