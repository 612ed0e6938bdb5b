/*
 * Fills eight status-ailment labels from the avatar's cparam abnr_* fields, or zeros when the
 * summary is null. The zero path uses the inherited null-tolerant _setParam.
 */
using UnityEngine;

public class MLUIConditionParam : MLUISetParamBase
{
	public UILabel m_TxPoison;
	public UILabel m_TxAcid;
	public UILabel m_TxParalysis;
	public UILabel m_TxSleep;
	public UILabel m_TxConfuse;
	public UILabel m_TxFlame;
	public UILabel m_TxFreeze;
	public UILabel m_TxExclude;

	// Use this for initialization
	void Start()
	{
	}
	
	/// <summary>
	/// With a real summary every label must be assigned, because each is written directly. The
	/// Confuse label is fed from abnr_chaos.
	/// </summary>
	public void Setting(SummaryStatusParam i_SummaryStatusParam)
	{
		if(i_SummaryStatusParam == null)
		{
			_settingDummyData();
			return;
		}

		m_TxPoison.text = i_SummaryStatusParam.AvatarAI.cparam.abnr_poison.ToString();
		m_TxAcid.text = i_SummaryStatusParam.AvatarAI.cparam.abnr_acid.ToString();
		m_TxParalysis.text = i_SummaryStatusParam.AvatarAI.cparam.abnr_paralysis.ToString();
		m_TxSleep.text = i_SummaryStatusParam.AvatarAI.cparam.abnr_sleep.ToString();
		m_TxConfuse.text = i_SummaryStatusParam.AvatarAI.cparam.abnr_chaos.ToString();
		m_TxFlame.text = i_SummaryStatusParam.AvatarAI.cparam.abnr_flame.ToString();
		m_TxFreeze.text = i_SummaryStatusParam.AvatarAI.cparam.abnr_freeze.ToString();
		m_TxExclude.text = i_SummaryStatusParam.AvatarAI.cparam.abnr_exclude.ToString();
	}

	/// <summary>
	/// Writes the literal 0 to each label; _setParam skips any label that is unassigned.
	/// </summary>
	void _settingDummyData()
	{
		_setParam( m_TxPoison, 0 );
		_setParam( m_TxAcid, 0 );
		_setParam( m_TxParalysis, 0);
		_setParam( m_TxSleep, 0 );
		_setParam( m_TxConfuse, 0);
		_setParam( m_TxFlame, 0 );
		_setParam( m_TxFreeze, 0 );
		_setParam( m_TxExclude, 0 );
	}
}
