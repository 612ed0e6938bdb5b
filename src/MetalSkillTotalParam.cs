/*
 * Accumulates passive skill effects per effect id, in two separate sets: one for when a tank is
 * ridden and one for when it is not. CalcSkillTotalData looks up a skill and its level row in
 * master data and, depending on the row's use-condition bits, adds it to one or both sets through
 * MLCalculateUtil. Each entry is a MetalSkillTotalData that parses the row's comma-separated
 * values and keeps a multiplier built from value 0. When the same effect arrives again, the entry
 * merges it by the skill's override type. Readers pick a set with bRideTank and get the raw
 * values, an integer percentage, a rate or a random success check.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MetalSkillTotalParam
{
	/// <summary>
	/// Each set is a list for ordered access plus a dictionary keyed by effect id for lookup; the
	/// two are always passed together so they stay in step.
	/// </summary>
	List<MetalSkillTotalData>	m_passive_skill_param		= new List<MetalSkillTotalData>();
    public List<MetalSkillTotalData>	m_passive_skill_ridetank_param		= new List<MetalSkillTotalData>();
	// effect_id -> param
	Dictionary<string , MetalSkillTotalData>	m_dic_passive_skill_param		= new Dictionary<string , MetalSkillTotalData>();
	Dictionary<string , MetalSkillTotalData>	m_dic_passive_skill_ridetank_param		= new Dictionary<string , MetalSkillTotalData>();
    
    public MetalSkillTotalParam()
    {
    }

	public List<MetalSkillTotalData> passive_skill_param
	{
		get
		{
			return m_passive_skill_param;
		}
	}
	public List<MetalSkillTotalData> passive_skill_ridetank_param
	{
		get
		{
			return m_passive_skill_ridetank_param;
		}
	}

	/// <summary>
	/// Clears all four collections, so a later CalcSkillTotalData starts from nothing.
	/// </summary>
	public void Clear()
	{
		m_passive_skill_param.Clear();
		m_dic_passive_skill_param.Clear();
		m_passive_skill_ridetank_param.Clear();
		m_dic_passive_skill_ridetank_param.Clear();
	}

	public void CalcSkillTotalData(string i_skill_id , int i_skill_lv)
	{
		NR_parts_mst_skill mst_skill = Global.param.master.GetMstSkillData(i_skill_id);
		NR_parts_mst_skill_detail mst_skill_detail = Global.param.master.GetMstSkillDetailDataByLevel(i_skill_id, i_skill_lv);
		this.CalcSkillTotalData(mst_skill , mst_skill_detail);
	}
	
	public void CalcSkillTotalData(NR_parts_mst_skill mst_skill , NR_parts_mst_skill_detail mst_skill_detail)
	{
		// RIDE and NORIDE are tested as independent bits, so a row with both lands in both sets
		// and a row with neither is ignored.
		if((mst_skill_detail.use_condition & (int)MLConstantEnum.SKILL_USE_CONDITION.RIDE) != 0)
		{
			MLCalculateUtil.CalcSkillTotalData(m_passive_skill_ridetank_param , m_dic_passive_skill_ridetank_param , mst_skill.skill_id , mst_skill_detail.level);
		}
		if((mst_skill_detail.use_condition & (int)MLConstantEnum.SKILL_USE_CONDITION.NORIDE) != 0)
		{
			MLCalculateUtil.CalcSkillTotalData(m_passive_skill_param , m_dic_passive_skill_param , mst_skill.skill_id , mst_skill_detail.level);
		}
	}

	// scriptでInteの配列を作れない
	public List<int> GetValues(string i_effect_id , bool bRideTank)
	{
		// Returns null, not an empty list, for an unknown effect id.
		if( bRideTank )
		{
			if(!m_dic_passive_skill_ridetank_param.ContainsKey(i_effect_id))
			{
				return null;
			}
			return m_dic_passive_skill_ridetank_param[i_effect_id].values;
		} else {
			if(!m_dic_passive_skill_param.ContainsKey(i_effect_id))
			{
				return null;
			}
			return m_dic_passive_skill_param[i_effect_id].values;
		}
	}
	/// <summary>
	/// 0 for an unknown id or an empty value list; otherwise the entry's multiplier as a signed
	/// percentage.
	/// </summary>
	public int GetValue(string i_effect_id , bool bRideTank)
	{
		if( bRideTank )
		{
			if(!m_dic_passive_skill_ridetank_param.ContainsKey(i_effect_id))
			{
				return 0;
			}
			if( m_dic_passive_skill_ridetank_param[i_effect_id].values.Count <= 0 )
			{
				return 0;
			}
			return m_dic_passive_skill_ridetank_param[i_effect_id].GetData();
		} else {
			if(!m_dic_passive_skill_param.ContainsKey(i_effect_id))
			{
				return 0;
			}
			if( m_dic_passive_skill_param[i_effect_id].values.Count <= 0 )
			{
				return 0;
			}
			return m_dic_passive_skill_param[i_effect_id].GetData();
		}
	}
	/// <summary>
	/// Defaults to 1, so callers can multiply by the result whether or not the effect exists.
	/// </summary>
	public float GetValueRate(string i_effect_id , bool bRideTank)
	{
		if( bRideTank )
		{
			if(!m_dic_passive_skill_ridetank_param.ContainsKey(i_effect_id))
			{
				return 1;
			}
			if( m_dic_passive_skill_ridetank_param[i_effect_id].values.Count <= 0 )
			{
				return 1;
			}
			return m_dic_passive_skill_ridetank_param[i_effect_id].GetFloatData();
		} else {
			if(!m_dic_passive_skill_param.ContainsKey(i_effect_id))
			{
				return 1;
			}
			if( m_dic_passive_skill_param[i_effect_id].values.Count <= 0 )
			{
				return 1;
			}
			return m_dic_passive_skill_param[i_effect_id].GetFloatData();
		}
	}

	public bool CheckSuccess(string i_effect_id , bool bRideTank)
	{
		// Treats the effect's percentage as a success chance and succeeds only when it is strictly
		// greater than MathUtil.RandomRange(1, 100); e.g. 30 succeeds on rolls below 30, and 0
		// never succeeds.
		int val = GetValue(i_effect_id , bRideTank);
		if( val == 0 ) {
			return false;
		}
		int rand = MathUtil.RandomRange(1 , 100);
		return  (val > rand) ? true : false;
	}
	
	/// <summary>
	/// Checks key presence only; an entry with no values still counts as existing.
	/// </summary>
	public bool IsExist(string i_effect_id , bool bRideTank)
	{
		if( bRideTank )
		{
			if(!m_dic_passive_skill_ridetank_param.ContainsKey(i_effect_id))
			{
				return false;
			}
		} else {
			if(!m_dic_passive_skill_param.ContainsKey(i_effect_id))
			{
				return false;
			}
		}
		return true;
	}
}

[System.Serializable]
public class MetalSkillTotalData
{
	MLConstantEnum.SKILL_USE_CONDITION			m_use_condition;

	string	m_effect_id;	
	
	List<int>	m_values		= new List<int>();

	/// <summary>
	/// Multiplier for value 0. It starts at 1; Init sets it from the first row and Update merges later rows.
	/// </summary>
	float	m_fvalue		= 1;
	
	public MetalSkillTotalData()
    {
	}
	public 
	List<int>		values
	{
		get
		{
			return m_values;
		}
	}

	public void Init(string i_skill_id , int i_skill_lv)
	{
		NR_parts_mst_skill mst_skill = Global.param.master.GetMstSkillData(i_skill_id);
		NR_parts_mst_skill_detail mst_skill_detail = Global.param.master.GetMstSkillDetailDataByLevel(i_skill_id, i_skill_lv);
		this.Init(mst_skill , mst_skill_detail);
	}
	/// <summary>
	/// Parses the comma-separated values; value 0 also sets the multiplier (20 gives 1.2).
	/// </summary>
	public void Init(NR_parts_mst_skill mst_skill , NR_parts_mst_skill_detail mst_skill_detail)
	{
		m_effect_id = mst_skill_detail.skill_effect_id;
		m_use_condition = (MLConstantEnum.SKILL_USE_CONDITION)mst_skill_detail.use_condition;
		if( !string.IsNullOrEmpty(mst_skill_detail.val) )
		{
			string[] vals = mst_skill_detail.val.Split(',');
			foreach(string val in vals)
			{
				int intVal = ParseUtil.ParseInt(val);
				m_values.Add(intVal);
			}
			// 乗算（0番目のみ適用
			if( m_values[0] != 0 ) {
				// A zero first value leaves the multiplier at 1.
				m_fvalue = 1 + m_values[0] / 100.0f;
			}
		}
	}
	
	/// <summary>
	/// Merges a later row for the same effect by the skill's override type. MULTIPLE adds each
	/// value and compounds the multiplier: 20 then 10 gives values[0] 30 but a multiplier of 1.2 ×
	/// 1.1 = 1.32. UPDATE_MAX keeps the larger value per index and resets the multiplier only when
	/// index 0 grows. UPDATE_LATEST overwrites. Other override types change nothing.
	/// </summary>
	public void Update(NR_parts_mst_skill mst_skill , NR_parts_mst_skill_detail mst_skill_detail)
	{
		// スキル値はここで作る
		if( !string.IsNullOrEmpty(mst_skill_detail.val) )
		{
			string[] vals = mst_skill_detail.val.Split(',');
			for(int i=0 ; i<vals.Length ; i++)
			{
				// Index i goes into the values parsed by Init, so a later row is expected to have
				// no more entries than the first.
				int intVal = ParseUtil.ParseInt(vals[i]);
				if( mst_skill.override_type == (int)MLConstantEnum.SKILL_OVERRIDE_TYPE.MULTIPLE )
				{
					// 加算
					m_values[i] += intVal;

					// 乗算（0番目のみ適用
					if( i == 0  &&  intVal != 0 ) {
						m_fvalue = m_fvalue * (1 + intVal / 100.0f);
					}

                } else if(mst_skill.override_type == (int)MLConstantEnum.SKILL_OVERRIDE_TYPE.UPDATE_MAX)
                {
					// 大きいほう
					if( m_values[i] < intVal )
					{
						m_values[i] = intVal;

						// 乗算（0番目のみ適用
						if( i == 0  &&  intVal != 0 ) {
							m_fvalue = 1 + intVal / 100.0f;
						}
					}
                } else if(mst_skill.override_type == (int)MLConstantEnum.SKILL_OVERRIDE_TYPE.UPDATE_LATEST)
                {
					// 上書き
					m_values[i] = intVal;
					// 乗算（0番目のみ適用
					if( i == 0  &&  intVal != 0 ) {
						m_fvalue = 1 + intVal / 100.0f;
					}
                }
			}
		}
	}

	public List<int> GetDataAll()
	{
		return m_values;
	}
	public int GetData()
	{
		// An unchanged multiplier reports 0 directly; otherwise 1.32 gives 32 and 0.8 gives -20.
		if( FloatUtil.IsEqual(m_fvalue, 1) ) {
			return 0;
		}
		return MathUtil.Round(m_fvalue *100 -100);
	}
	
	public float GetFloatData()
	{
		return m_fvalue;
	}
}
