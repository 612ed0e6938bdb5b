/*
 * Shows five tank stats on labels, taken either from raw tank parameter data or from a summary's
 * TankAI parameters, through the base class's _setParam. A null argument to either overload shows
 * zeros.
 */
using UnityEngine;

public class MLUITankStatusParam : MLUISetParamBase {

	public UILabel m_TxAttack;
	public UILabel m_TxDefence;
	public UILabel m_TxHit;
	public UILabel m_TxAction;
	public UILabel m_TxDodge;

	private void Start () {
	}

	public void Setting (MetalTankParamData i_MetalTankGeneralParamData = null) {
		if (null == i_MetalTankGeneralParamData) {
			_testSetting ();
			return;
		}
		// The label names differ from the data names: offense feeds Attack, speed feeds Action and
		// avoidance feeds Dodge.
		_setParam (m_TxAttack, i_MetalTankGeneralParamData.offense);
		_setParam (m_TxDefence, i_MetalTankGeneralParamData.defense);
		_setParam (m_TxHit, i_MetalTankGeneralParamData.hit);
		_setParam (m_TxAction, i_MetalTankGeneralParamData.speed);
		_setParam (m_TxDodge, i_MetalTankGeneralParamData.avoidance);
	}

	/// <summary>
	/// Uses the same label mapping as the overload above, read from TankAI.param.
	/// </summary>
	public void Setting (SummaryStatusParam i_SummaryStatusParam = null) {
		if (null == i_SummaryStatusParam) {
			_testSetting ();
			return;
		}
		_setParam (m_TxAttack, i_SummaryStatusParam.TankAI.param.offense);
		_setParam (m_TxDefence, i_SummaryStatusParam.TankAI.param.defense);
		_setParam (m_TxHit, i_SummaryStatusParam.TankAI.param.hit);
		_setParam (m_TxAction, i_SummaryStatusParam.TankAI.param.speed);
		_setParam (m_TxDodge, i_SummaryStatusParam.TankAI.param.avoidance);
	}

	private void _testSetting () {
		_setParam (m_TxAttack, 0);
		_setParam (m_TxDefence, 0);
		_setParam (m_TxHit, 0);
		_setParam (m_TxAction, 0);
		_setParam (m_TxDodge, 0);
	}
}
