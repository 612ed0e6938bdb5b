/*
 * Shows a tank's four abnormal-state values (acid, freeze, flame, exclude) from its TankAI
 * parameters through the base class's _setParam, or zeros when no data is passed.
 */
using UnityEngine;

public class MLUITankConditionParam : MLUISetParamBase {

	public UILabel m_TxAcid;
	public UILabel m_TxFreeze;
	public UILabel m_TxFlame;
	public UILabel m_TxExclude;

	// Use this for initialization
	private void Start () {
	}

	public void Setting (SummaryStatusParam i_SummaryStatusParam = null) {
		if (null == i_SummaryStatusParam) {
			_testSetting ();
			return;
		}
		// Each label gets the matching abnr_ value from TankAI.param.
		_setParam (m_TxAcid, i_SummaryStatusParam.TankAI.param.abnr_acid);
		_setParam (m_TxFreeze, i_SummaryStatusParam.TankAI.param.abnr_freeze);
		_setParam (m_TxFlame, i_SummaryStatusParam.TankAI.param.abnr_flame);
		_setParam (m_TxExclude, i_SummaryStatusParam.TankAI.param.abnr_exclude);
	}

	private void _testSetting () {
		_setParam (m_TxAcid, 0);
		_setParam (m_TxFreeze, 0);
		_setParam (m_TxFlame, 0);
		_setParam (m_TxExclude, 0);
	}
}
