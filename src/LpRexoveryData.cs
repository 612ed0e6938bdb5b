/*
 * Carries one LP recovery request between the recovery modals: the unit's parameters, whether it
 * is a tank, the chosen master id, the costs, the LP gain and the outcome code.
 */
using UnityEngine;

public class LpRexoveryData
{
	public enum LP_RECOVERY_CODE
	{
		NomalEnd,
		Cancel,
		Error
	}

	public Battle2AI.AIFightEngine.CHARADATA_AI myParam;
	public LpRexoveryData.LP_RECOVERY_CODE returnCode;
	public string lpMstId;
	
	public int useRexovertyPoint;
	public int useMt;
	public int upLp;

	private bool _isTank;

	public LpRexoveryData(Battle2AI.AIFightEngine.CHARADATA_AI param, bool isTank)
	{
		myParam = param;
		_isTank = isTank;
	}

	public bool IsTank
	{
		get
		{
			return _isTank;
		}
	}
}
