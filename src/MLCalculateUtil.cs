/*
 * Static helpers for stat arithmetic. GetEnhanceParam compounds a value by 10% for each
 * enhancement step, and GetBuffValue applies a percentage rate. CalcSkillTotalData folds skill
 * details into a list and a dictionary, both keyed by skill effect id. The doping region reads the
 * current user's doping record from Global.param.user each time it is called. A missing record
 * yields 1.0 for the rate getters and 0 for the attribute and abnormal-status values.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class MLCalculateUtil
{
	/// <summary>
	/// エンハンス計算
	/// Globalにもろにダメージ計算用みたいなものが書いてあるので一応残しておきます
	/// </summary>
	public static int GetEnhanceParam(int i_val, int i_enhance_num)
	{
		// Zero returns at once; it would stay zero through the loop anyway. A zero or negative
		// i_enhance_num skips the loop and returns i_val unchanged.
		if(i_val==0)
		{
			return i_val;
		}
		int res = i_val;
		for(int i = i_enhance_num; i > 0; i--)
		{
			// (double)1.1f is slightly above 1.1, so each product carries a tiny excess. Rounding
			// to two decimals strips that excess before Ceiling. Example: 100 gives 110.0000024,
			// which rounds to 110.00 and stays 110. Without the rounding, Ceiling would give 111.
			double tmp = res * (double)1.1f;
			// Each step compounds on the previous ceiled result. Example: 100 becomes 110, then
			// 121, then 133.1, which ceils to 134, over three steps. For negative values, Ceiling
			// moves toward zero.
			res = (int)(Math.Ceiling(Math.Round(tmp, 2)));
		}
		return res;
	}

	/// <summary>
	/// スキル計算
	/// </summary>
	public static int GetBuffValue(int i_org, int i_buff_rate)
	{
		// The multiplication is done in int before dividing by 100.0f, so i_org * i_buff_rate must
		// stay within int range. Example: 250 at rate 110 gives 27500 / 100.0 = 275.0, which
		// MathUtil.Round turns into 275.
		return MathUtil.Round(i_org * i_buff_rate / 100.0f);
	}

	/// <summary>
	/// MetalSkillTotalData計算用
	/// </summary>
	public static void CalcSkillTotalData(List<MetalSkillTotalData> i_list, Dictionary<string, MetalSkillTotalData> i_dic, string i_skill_id, int i_skill_lv)
	{
		// Resolves the master skill and the detail for the given level, then delegates to the
		// overload that takes master records.
		NR_parts_mst_skill mst_skill = Global.param.master.GetMstSkillData(i_skill_id, true);
		NR_parts_mst_skill_detail mst_skill_detail = Global.param.master.GetMstSkillDetailDataByLevel(i_skill_id, i_skill_lv, true);

		CalcSkillTotalData(i_list, i_dic, mst_skill, mst_skill_detail);
	}

	public static void CalcSkillTotalData(List<MetalSkillTotalData> i_list, Dictionary<string, MetalSkillTotalData> i_dic, NR_parts_mst_skill mst_skill, NR_parts_mst_skill_detail mst_skill_detail)
	{
		// The list and the dictionary must be kept in step by the caller. The first detail with a
		// given skill_effect_id creates one MetalSkillTotalData and adds it to both. The list
		// keeps first-seen order, and the dictionary gives lookup.
		if(i_dic.ContainsKey(mst_skill_detail.skill_effect_id)==false)
		{
			MetalSkillTotalData data = new MetalSkillTotalData();
			data.Init(mst_skill,mst_skill_detail);
			i_list.Add(data);
			i_dic.Add(mst_skill_detail.skill_effect_id, data);
		}
		else
		{
			// A later detail with the same effect id updates the existing entry instead of adding
			// a second one. This is why duplicate effects never appear twice in i_list.
			MetalSkillTotalData data = i_dic[mst_skill_detail.skill_effect_id];
			data.Update(mst_skill,mst_skill_detail);
		}
		return;
	}



	#region 強化薬による補正値
	/// <summary>
	/// (強化薬) 命中補正率取得
	/// </summary>
	public static float GetHitRateByDoping()
	{
		// The doping record is fetched fresh on every call, not cached, so each getter reflects
		// the record as it is now.
		NR_parts_user_doping data = Global.param.user.GetUserDoping();
		
		// No active doping gives the rate 1.0, which leaves a stat unchanged when used as a
		// multiplier.
		if(data == null)
		{
			return 1.0f;
		}
		
		return data.hit_rate;
	}
	
	/// <summary>
	/// (強化薬) 攻撃補正率取得
	/// </summary>
	public static float GetOffenseRateByDoping()
	{
		NR_parts_user_doping data = Global.param.user.GetUserDoping();
		
		if(data == null)
		{
			return 1.0f;
		}
		
		return data.offense_rate;
	}
	
	/// <summary>
	/// (強化薬) 回避補正率取得
	/// </summary>
	public static float GetAvoidanceRateByDoping()
	{
		NR_parts_user_doping data = Global.param.user.GetUserDoping();
		
		if(data == null)
		{
			return 1.0f;
		}
		
		return data.avoidance_rate;
	}
	
	/// <summary>
	/// (強化薬) 防御補正率取得
	/// </summary>
	public static float GetDefenseRateByDoping()
	{
		NR_parts_user_doping data = Global.param.user.GetUserDoping();
		
		if(data == null)
		{
			return 1.0f;
		}
		
		return data.defense_rate;
	}
	
	/// <summary>
	/// (強化薬) 行動補正率取得
	/// </summary>
	public static float GetSpeedRateByDoping()
	{
		NR_parts_user_doping data = Global.param.user.GetUserDoping();
		
		if(data == null)
		{
			return 1.0f;
		}
		
		return data.speed_rate;
	}
	
	/// <summary>
	/// (強化薬) 個人耐性取得
	/// </summary>
	public static int GetAttrNormalValueByDoping()
	{
		// The int-valued getters from here on return 0 when there is no doping record, instead of
		// a rate of 1.0.
		NR_parts_user_doping data = Global.param.user.GetUserDoping();
		
		if(data == null)
		{
			return 0;
		}
		
		return data.attr_normal_val;
	}
	
	/// <summary>
	/// (強化薬) 個人弱点取得
	/// </summary>
	public static int GetAttrFireValueByDoping()
	{
		NR_parts_user_doping data = Global.param.user.GetUserDoping();
		
		if(data == null)
		{
			return 0;
		}
		
		return data.attr_fire_val;
	}
	
	/// <summary>
	/// (強化薬) 個人弱点取得
	/// </summary>
	public static int GetAttrColdValueByDoping()
	{
		NR_parts_user_doping data = Global.param.user.GetUserDoping();
		
		if(data == null)
		{
			return 0;
		}
		
		return data.attr_cold_val;
	}
	
	/// <summary>
	/// (強化薬) 個人弱点取得
	/// </summary>
	public static int GetAttrElectricValueByDoping()
	{
		NR_parts_user_doping data = Global.param.user.GetUserDoping();
		
		if(data == null)
		{
			return 0;
		}
		
		return data.attr_electric_val;
	}
	
	/// <summary>
	/// (強化薬) 個人弱点取得
	/// </summary>
	public static int GetAttrLazerValueByDoping()
	{
		NR_parts_user_doping data = Global.param.user.GetUserDoping();
		
		if(data == null)
		{
			return 0;
		}
		
		return data.attr_lazer_val;
	}
	
	/// <summary>
	/// (強化薬) 個人弱点取得
	/// </summary>
	public static int GetAttrSonicValueByDoping()
	{
		NR_parts_user_doping data = Global.param.user.GetUserDoping();
		
		if(data == null)
		{
			return 0;
		}
		
		return data.attr_sonic_val;
	}
	
	/// <summary>
	/// (強化薬) 個人耐性取得
	/// </summary>
	public static int GetAttrAirValueByDoping()
	{
		NR_parts_user_doping data = Global.param.user.GetUserDoping();
		
		if(data == null)
		{
			return 0;
		}
		
		return data.attr_air_val;
	}
	
	/// <summary>
	/// (強化薬) 個人弱点取得
	/// </summary>
	public static int GetAttrWaterValueByDoping()
	{
		NR_parts_user_doping data = Global.param.user.GetUserDoping();
		
		if(data == null)
		{
			return 0;
		}
		
		return data.attr_water_val;
	}
	
	/// <summary>
	/// (強化薬) 個人弱点取得
	/// </summary>
	public static int GetAbnrPoisonValueByDoping()
	{
		// The getters from here to the end read the abnr_* abnormal-status values. Each follows
		// the same null-to-zero rule.
		NR_parts_user_doping data = Global.param.user.GetUserDoping();
		
		if(data == null)
		{
			return 0;
		}
		
		return data.abnr_poison_val;
	}
	
	/// <summary>
	/// (強化薬) 個人弱点取得
	/// </summary>
	public static int GetAbnrAcidValueByDoping()
	{
		NR_parts_user_doping data = Global.param.user.GetUserDoping();
		
		if(data == null)
		{
			return 0;
		}
		
		return data.abnr_acid_val;
	}
	
	/// <summary>
	/// (強化薬) 個人弱点取得
	/// </summary>
	public static int GetAbnrParalysisValueByDoping()
	{
		NR_parts_user_doping data = Global.param.user.GetUserDoping();
		
		if(data == null)
		{
			return 0;
		}
		
		return data.abnr_paralysis_val;
	}
	
	/// <summary>
	/// (強化薬) 個人弱点取得
	/// </summary>
	public static int GetAbnrSleepValueByDoping()
	{
		NR_parts_user_doping data = Global.param.user.GetUserDoping();
		
		if(data == null)
		{
			return 0;
		}
		
		return data.abnr_sleep_val;
	}
	
	/// <summary>
	/// (強化薬) 個人弱点取得
	/// </summary>
	public static int GetAttrChaosValueByDoping()
	{
		NR_parts_user_doping data = Global.param.user.GetUserDoping();
		
		if(data == null)
		{
			return 0;
		}
		
		return data.abnr_chaos_val;
	}
	
	/// <summary>
	/// (強化薬) 個人弱点取得
	/// </summary>
	public static int GetAbnrFlameValueByDoping()
	{
		NR_parts_user_doping data = Global.param.user.GetUserDoping();
		
		if(data == null)
		{
			return 0;
		}
		
		return data.abnr_flame_val;
	}
	
	/// <summary>
	/// (強化薬) 個人弱点取得
	/// </summary>
	public static int GetAbnrFreezeValueByDoping()
	{
		NR_parts_user_doping data = Global.param.user.GetUserDoping();
		
		if(data == null)
		{
			return 0;
		}
		
		return data.abnr_freeze_val;
	}
	
	/// <summary>
	/// (強化薬) 個人弱点取得
	/// </summary>
	public static int GetAbnrExcludeValueByDoping()
	{
		NR_parts_user_doping data = Global.param.user.GetUserDoping();
		
		if(data == null)
		{
			return 0;
		}
		
		return data.abnr_exclude_val;
	}
	
	/// <summary>
	/// (強化薬) 個人弱点取得
	/// </summary>
	public static int GetAbnrGasValueByDoping()
	{
		NR_parts_user_doping data = Global.param.user.GetUserDoping();
		
		if(data == null)
		{
			return 0;
		}
		
		return data.abnr_gas_val;
	}
	#endregion
}
