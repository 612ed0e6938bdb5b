using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 戦車詳細（その他）効果全体のパラメータ
/// </summary>
[System.Serializable]
public class MetalTankOtherTotalParam
{
	/// <summary>
	/// パッシブ参照リスト
	/// </summary>
	List<MetalTankOtherEffectData>	m_passive_param		= new List<MetalTankOtherEffectData>();
	
	/// <summary>
	/// パッシブディクショナリー　effect_id → param
	/// </summary>
	Dictionary<string , MetalTankOtherEffectData>	m_dic_passive_param		= new Dictionary<string , MetalTankOtherEffectData>();
	
	/// <summary>
	/// Initializes a new instance of the <see cref="MetalTankOtherTotalParam"/> class.
	/// </summary>
    public MetalTankOtherTotalParam()
    {
    }

	/// <summary>
	/// パッシブ参照リスト
	/// </summary>
	public List<MetalTankOtherEffectData> passive_param
	{
		get
		{
			return m_passive_param;
		}
	}

	/// <summary>
	/// データをクリア
	/// </summary>
	public void Clear()
	{
		m_passive_param.Clear();
		m_dic_passive_param.Clear();
	}

	/// <summary>
	/// データを作成（マスターデータのIDより内部で参照するマスター取得）
	/// </summary>
	public void CalcTotalData(string i_mst_id)
	{
		// The master id must resolve to a row.
		NR_parts_mst_tank_other mst_data = Global.param.master.GetMstTankOtherData(i_mst_id);
		this.CalcTotalData(mst_data);
	}

	/// <summary>
	/// データを作成
	/// </summary>
	public void CalcTotalData(NR_parts_mst_tank_other mst_data)
	{
		// The first row for an effect id creates the entry. Later rows with the same id merge into
		// it through Update according to override_type.
		if (!m_dic_passive_param.ContainsKey(mst_data.tank_other_effect_id))
		{
			MetalTankOtherEffectData d = new MetalTankOtherEffectData();
			d.Init(mst_data);
			m_passive_param.Add(d);
			m_dic_passive_param.Add(mst_data.tank_other_effect_id , d);
		} else {
			MetalTankOtherEffectData d = m_dic_passive_param[mst_data.tank_other_effect_id];
			d.Update(mst_data);
		}
	}

	/// <summary>
	/// int型システム設定値を取得
	/// </summary>
	/// <returns>int型システム設定値</returns>
	/// <param name="i_effect_id">マスター側の効果ID</param>
	public List<int> GetValues(string i_effect_id)
	{
		// Returns null when no part supplied this effect.
		if(!m_dic_passive_param.ContainsKey(i_effect_id))
		{
			return null;
		}
		return m_dic_passive_param[i_effect_id].values;
	}

	/// <summary>
	/// int型システム設定値を取得（整数部）
	/// </summary>
	/// <returns>int型システム設定値</returns>
	/// <param name="i_effect_id">マスター側の効果ID</param>
	public int GetValue(string i_effect_id)
	{
		if(!m_dic_passive_param.ContainsKey(i_effect_id))
		{
			return 0;
		}
		if( m_dic_passive_param[i_effect_id].values.Count <= 0 )
		{
			return 0;
		}
		return m_dic_passive_param[i_effect_id].GetData();
	}

	/// <summary>
	/// float型システム設定値を取得（倍率）
	/// </summary>
	/// <returns>float型システム設定値</returns>
	/// <param name="i_effect_id">マスター側の効果ID</param>
	public float GetValueRate(string i_effect_id)
	{
		// Returns 1, a neutral multiplier, when the effect is absent or has no values.
		if(!m_dic_passive_param.ContainsKey(i_effect_id))
		{
			return 1;
		}
		if( m_dic_passive_param[i_effect_id].values.Count <= 0 )
		{
			return 1;
		}
		return m_dic_passive_param[i_effect_id].GetFloatData();
	}
}

/// <summary>
/// 戦車詳細（その他）効果一つあたりのデータ
/// </summary>
[System.Serializable]
public class MetalTankOtherEffectData
{
	/// <summary>
	/// Effect ID
	/// </summary>
	string	m_effect_id;	
	
	/// <summary>
	/// マスターで設定されている数値
	/// </summary>
	List<int>	m_values		= new List<int>();

	/// <summary>
	/// 値を倍率で計算して保持
	/// </summary>
	float	m_fvalue		= 1;
	
	/// <summary>
	/// Initializes a new instance of the <see cref="MetalTankOtherEffectData"/> class.
	/// </summary>
	public MetalTankOtherEffectData()
    {
	}
	
	/// <summary>
	/// マスターで設定されている数値配列
	/// </summary>
	/// <returns>マスターで設定されている数値配列</returns>
	public List<int> values
	{
		get
		{
			return m_values;
		}
	}

	/// <summary>
	/// イニシャライズ
	/// </summary>
	public void Init(NR_parts_mst_tank_other mst_data)
	{
		// Parses the values; value 0 also sets the multiplier (20 gives 1.2).
		m_effect_id = mst_data.tank_other_effect_id;
		if( !string.IsNullOrEmpty(mst_data.val) )
		{
			string[] vals = mst_data.val.Split(',');
			foreach(string val in vals)
			{
				int intVal = ParseUtil.ParseInt(val);
				m_values.Add(intVal);
			}
			if( m_values[0] != 0 ) {
				m_fvalue = 1 + m_values[0] / 100.0f;
			}
		}
	}
	
	/// <summary>
	/// 複数ある装甲の場合の割り増し計算などを行う
	/// </summary>
	public void Update(NR_parts_mst_tank_other mst_data)
	{
		// スキル値はここで作る
		if( !string.IsNullOrEmpty(mst_data.val) )
		{
			// Each index must already exist from Init, or the list indexer throws.
			string[] vals = mst_data.val.Split(',');
			for(int i=0 ; i<vals.Length ; i++)
			{
				int intVal = ParseUtil.ParseInt(vals[i]);
				if( mst_data.override_type == 1 )
				{
					// 加算
					m_values[i] += intVal;

					// 乗算（0番目のみ適用
					if( i == 0  &&  intVal != 0 ) {
						// Additive rows compound: 10 then 10 gives 1.1 × 1.1 = 1.21.
						m_fvalue = m_fvalue * (1 + intVal / 100.0f);
					}

                } else if(mst_data.override_type == 2)
                {
					// 大きいほう
					if( m_values[i] < intVal )
					{
						m_values[i] = intVal;

						// 乗算（0番目のみ適用
						if( i == 0  &&  intVal != 0 ) {
							// The multiplier is replaced only when value 0 strictly increases.
							m_fvalue = 1 + intVal / 100.0f;
						}
					}
                } else if(mst_data.override_type == 3)
                {
					// 上書き
					m_values[i] = intVal;
					// 乗算（0番目のみ適用
					if( i == 0  &&  intVal != 0 ) {
						// A zero overwrite leaves the multiplier as it was.
						m_fvalue = 1 + intVal / 100.0f;
					}
                }
			}
		}
	}

	/// <summary>
	/// int型の整数部データを取得
	/// </summary>
	public int GetData()
	{
		// For example, 1.21 gives 21; exactly 1 gives 0.
		if( FloatUtil.IsEqual(m_fvalue, 1) ) {
			return 0;
		}
		return MathUtil.Round(m_fvalue *100 -100);
	}
	
	/// <summary>
	/// float型で計算した数値を取得
	/// </summary>
	public float GetFloatData()
	{
		return m_fvalue;
	}
}
