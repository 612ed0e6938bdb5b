/*
 * Fills one entry of the battle target list with a character's portrait, name, level, class
 * sprite, HP text and bar, a no-LP marker, a dead marker and status icons. The two SetChara
 * overloads read from either a local character record or a battle parameter. They share the
 * private helpers for button state, portrait lookup, icon naming and click wiring. The source
 * object stays readable through m_metal_charaData or m_battle_param.
 */
using System;
using UnityEngine;
using UniLinq;


public class BattlePartsTargetChara : MLMonoBehaviour
{
	private const Int32 BAD_STATUS_NUM = 4;

	public UITexture m_tex;
	public UILabel m_tx_name;
	public UILabel m_tx_lv;
	public UILabel m_tx_hp;
	public UISlider m_sl_bar;
	public UISprite m_sp_job;
	public UISprite m_sp_dead;
	public UISprite[] m_sp_bad = new UISprite[BAD_STATUS_NUM];
	/// <summary>
	/// m_noLp may be left unassigned, and every read checks it for null; without it the dead marker
	/// never shows.
	/// </summary>
	[Header("Not Indispensable")]
	public UISprite m_noLp;

	[NonSerialized]
	public MLLocalCharaData.CHARADATA m_metal_charaData;
	[NonSerialized]
	public UIBattleCharacterParam m_battle_param;


	/// <summary>
	/// Does nothing when either user record for the id is missing, or when the entry is a helper
	/// while MLLocalCharaData.m_helper_flag is 0; otherwise it fills the widgets, activates the
	/// object and wires the action.
	/// </summary>
	public void SetChara(MLLocalCharaData.CHARADATA param, Boolean is_enabled, Action action)
	{
		try
		{
			var user_character = Global.param.user.GetUserCharacterData(param.user_character_id);
			var user_character_param = Global.param.user.GetUserCharacterParamData(param.user_character_id);
			if(user_character != null && user_character_param != null)
			{
				if(param.memberType == MEMBERTYPE.HELPER && MLLocalCharaData.m_helper_flag == 0)
					return;

				m_metal_charaData = param;
				
				setButtonEneble(is_enabled);
				setFaceTexture(param.user_character_id);
				m_tx_name.text = user_character.name;
				m_tx_lv.text = user_character_param.level.ToString();
				m_sp_job.spriteName = AppUtility.GetCharaClassImageName(param.character_class);
				m_tx_hp.text = param.hp + "/" + param.hp_max;
				// Example: hp 30 of 120 gives 0.25; the Single cast keeps integer operands from
				// truncating the result to 0.
				m_sl_bar.value = (Single)param.hp / param.hp_max;
				if(m_noLp != null)
					m_noLp.enabled = param.lp == 0;
				
				if(param.hp == 0)
				{
					// With hp 0 the dead marker also needs lp 0: hp 0 and lp 2 leaves it hidden.
					// All status icons are hidden either way.
					m_sp_dead.enabled = m_noLp != null && m_noLp.enabled;
					m_sp_bad.Do(e => e.enabled = false);
				}
				else
				{
					m_sp_dead.enabled = false;

					// Slot 0 is always hidden and icons pack upward from slot 1; iii is the next
					// free slot, and the closing loop hides the rest so icons from an earlier call
					// do not linger.
					int iii = 0;
					m_sp_bad[iii].enabled = false;
					iii ++;

					MLConstantEnum.STATUS_ABNORMAL status = param.chara_status_continuous;
					if(status != MLConstantEnum.STATUS_ABNORMAL.NONE)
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
		}
		catch(Exception)
		{
		}
	}
	/// <summary>
	/// Has no existence or helper checks and does not activate the object; death comes from
	/// IsDead(), and up to three statuses fill slots 1 to 3.
	/// </summary>
	public void SetChara(UIBattleCharacterParam param, Boolean is_enabled, Action action)
	{
		m_battle_param = param;

		setButtonEneble(is_enabled);
		
		setFaceTexture(param.m_user_character_id);
		m_tx_name.text = param.m_user_character.name;
		m_tx_lv.text = param.m_user_character_param.level.ToString();
		m_sp_job.spriteName = AppUtility.GetCharaClassImageName(param.m_user_character.character_class);
		m_tx_hp.text = param.m_hp + "/" + param.m_hp_max;
		m_sl_bar.value = (Single)param.m_hp / param.m_hp_max;
		if(m_noLp != null)
			m_noLp.enabled = param.m_lp == 0;
		
		if(param.IsDead())
		{
			m_sp_dead.enabled = m_noLp != null && m_noLp.enabled;
			m_sp_bad.Do(e => e.enabled = false);
		}
		else
		{
			m_sp_dead.enabled = false;
			
			UIBattleTankParam tank = param.m_tank_param;
			
			int iii = 0;
			m_sp_bad[iii].enabled = false;
			iii ++;
			
			MLConstantEnum.STATUS_ABNORMAL status = param.m_status_continuous;
			if(status != MLConstantEnum.STATUS_ABNORMAL.NONE)
			{
				m_sp_bad[iii].spriteName = getIconStatusName(status);
				m_sp_bad[iii].enabled = true;
				iii ++;
			}
			
			status = param.m_status_temporary;
			if(status != MLConstantEnum.STATUS_ABNORMAL.NONE)
			{
				m_sp_bad[iii].spriteName = getIconStatusName(status);
				m_sp_bad[iii].enabled = true;
				iii ++;
			}
			
			status = param.m_status_gas;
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
	/// POISON gives iBadState01 through D2 padding; any unlisted status, NONE included, gives
	/// iBadState00.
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
	/// Appends to the button's onClick without clearing it, so each non-null action adds one more
	/// entry.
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
	/// Missing key or null photo hides the texture rather than leaving a previous portrait visible.
	/// </summary>
	private void setFaceTexture(Int64 user_character_id)
	{
		AvatarModelData resData = null;
		
		if(AvatarAssemblerAPI.AvatarsDatas.avatars.ContainsKey(user_character_id.ToString()))
			resData = AvatarAssemblerAPI.AvatarsDatas.avatars[user_character_id.ToString()];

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
