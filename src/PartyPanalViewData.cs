/*
 * Holds what a party view needs: character id, tank to ride and panel to return to; dunginNow is
 * true only for ViewMode.Dungeon, and rideId starts empty.
 */
using UnityEngine;

public class PartyPanalViewData
{
	public string id;							// ID
	public string rideId;						// 搭乗する戦車ID

	public GameObject endViewPanel;				// 終了時戻るパネル

	public bool dunginNow;						// ダンジョンないから


	public PartyPanalViewData(string in_id, GameObject in_endViewPanel, MLPartyPanelManager.ViewMode in_viewMode)
	{
		id = in_id;
		endViewPanel = in_endViewPanel;

		dunginNow = in_viewMode.Equals(MLPartyPanelManager.ViewMode.Dungeon);

		rideId = string.Empty;
	}
}
