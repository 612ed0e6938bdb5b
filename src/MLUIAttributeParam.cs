/*
 * Fills eight attribute labels from the avatar's cparam attr_* values, or with zeros when no
 * summary is given. The zero path goes through the inherited null-tolerant _setParam, while the
 * real path writes each label directly.
 */
using UnityEngine;

public class MLUIAttributeParam : MLUISetParamBase
{
	public UILabel m_TxPhysics;
	public UILabel m_TxFire;
	public UILabel m_TxCold;
	public UILabel m_TxElectric;
	public UILabel m_TxSonic;
	public UILabel m_TxLazer;
	public UILabel m_TxWater;
	public UILabel m_TxAir;

	// Use this for initialization
	void Start()
	{
	}
	
	/// <summary>
	/// Passing null, the default, shows all zeros. Otherwise every one of the eight labels must be
	/// assigned, since each is written without a null check.
	/// </summary>
	public void 	Setting(SummaryStatusParam i_SummaryStatusParam = null)
	{
		if(i_SummaryStatusParam == null)
		{
			_settingDummyData();
			return;
		}
	
		m_TxPhysics.text = i_SummaryStatusParam.AvatarAI.cparam.attr_normal.ToString();//物攻
		m_TxFire.text = i_SummaryStatusParam.AvatarAI.cparam.attr_fire.ToString();//炎
		m_TxCold.text = i_SummaryStatusParam.AvatarAI.cparam.attr_cold.ToString();//冷
		m_TxElectric.text = i_SummaryStatusParam.AvatarAI.cparam.attr_electric.ToString();//電
		m_TxSonic.text = i_SummaryStatusParam.AvatarAI.cparam.attr_sonic.ToString();//音
		m_TxLazer.text = i_SummaryStatusParam.AvatarAI.cparam.attr_lazer.ToString();//光
		m_TxWater.text = i_SummaryStatusParam.AvatarAI.cparam.attr_water.ToString();//水
		m_TxAir.text = i_SummaryStatusParam.AvatarAI.cparam.attr_air.ToString();//風
	}
	
	void _settingDummyData()
	{
		_setParam( m_TxPhysics, 0 );
		_setParam( m_TxFire, 0 );
		_setParam( m_TxCold, 0 );
		_setParam( m_TxElectric, 0 );
		_setParam( m_TxSonic, 0 );
		_setParam( m_TxLazer, 0 );
		_setParam( m_TxWater, 0 );
		_setParam( m_TxAir, 0 );
	}
}
