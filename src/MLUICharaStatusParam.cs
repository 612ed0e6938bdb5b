/*
 * Fills nine combat stat labels from the avatar's cparam, or zero placeholders when the summary is
 * null. Label names differ from the source fields in places: Drive shows operation, Attack shows
 * offense and Luck shows lucky.
 */
using UnityEngine;

public class MLUICharaStatusParam : MLUISetParamBase
{
	public UILabel m_TxAttack;
	public UILabel m_TxDefence;
	public UILabel m_TxPerception;
	public UILabel m_TxDrive;
	public UILabel m_TxSpeed;
	public UILabel m_TxHit;
	public UILabel m_TxCombat;
	public UILabel m_TxLuck;
	public UILabel m_TxAvoidance;

	// Use this for initialization
	void Start()
	{
	}

	/// <summary>
	/// A non-null summary requires all nine labels to be assigned, as they are written without null
	/// checks. Null routes to the zero-filling helper instead.
	/// </summary>
	public void Setting(SummaryStatusParam i_SummaryStatusParam)
	{
		if(i_SummaryStatusParam == null)
		{
			_settingDummyData();
			return;
		}

		m_TxAttack.text = i_SummaryStatusParam.AvatarAI.cparam.offense.ToString();
		m_TxDefence.text = i_SummaryStatusParam.AvatarAI.cparam.defense.ToString();
		m_TxPerception.text = i_SummaryStatusParam.AvatarAI.cparam.perception.ToString();
		m_TxDrive.text = i_SummaryStatusParam.AvatarAI.cparam.operation.ToString();
		m_TxSpeed.text = i_SummaryStatusParam.AvatarAI.cparam.speed.ToString();
		m_TxHit.text = i_SummaryStatusParam.AvatarAI.cparam.hit.ToString();
		m_TxCombat.text = i_SummaryStatusParam.AvatarAI.cparam.combat.ToString();
		m_TxLuck.text = i_SummaryStatusParam.AvatarAI.cparam.lucky.ToString();
		m_TxAvoidance.text = i_SummaryStatusParam.AvatarAI.cparam.avoidance.ToString();
	}

	void _settingDummyData()
	{
		_setParam( m_TxDefence, 0 );
		_setParam( m_TxPerception, 0 );
		_setParam( m_TxDrive, 0 );
		_setParam( m_TxSpeed, 0 );
		_setParam( m_TxHit, 0 );
		_setParam( m_TxCombat, 0 );
		_setParam( m_TxLuck, 0 );
		_setParam( m_TxAvoidance, 0 );
	}
}
