/*
 * Serializable save record holding a usage-policy flag and the main team.
 */
using System;


[Serializable]
public class MetalSaveData	// 編成品.
{
	public bool bCheckedUsePolicy;            // 「使用する」チェック済.
	public MetalTeamParamData main_team;
}
