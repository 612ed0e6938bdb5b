/*
 * Uses the same eight-attribute layout as the avatar attribute panel, but reads the attr_* values
 * straight from a MetalCharacterParamData rather than through a summary. Null input shows zeros
 * through the inherited null-tolerant _setParam.
 */
using UnityEngine;

public class MLUIDamegeAttributeParam : MLUISetParamBase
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
	/// Non-null input writes all eight labels directly, so each must be assigned in the inspector.
	/// </summary>
	public void Setting(MetalCharacterParamData i_CharaParam)
	{
		if(i_CharaParam == null)
		{
			_settingDummyData();
			return;
		}
		
		m_TxPhysics.text = i_CharaParam.attr_normal.ToString();//物攻
		m_TxFire.text = i_CharaParam.attr_fire.ToString();//炎
		m_TxCold.text = i_CharaParam.attr_cold.ToString();//冷
		m_TxElectric.text = i_CharaParam.attr_electric.ToString();//電
		m_TxSonic.text = i_CharaParam.attr_sonic.ToString();//音
		m_TxLazer.text = i_CharaParam.attr_lazer.ToString();//光
		m_TxWater.text = i_CharaParam.attr_water.ToString();//水
		m_TxAir.text = i_CharaParam.attr_air.ToString();//風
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
