using UnityEngine;

/// <summary>
/// パネル管理
/// </summary>
public class MLPartyPanelManager : ML_PanelManager {

	/// <summary>
	/// パネル種類
	/// </summary>
	public enum Panel_Kind
	{
		/// <summary>
		/// Values are passed to PanelChangeByIndex and ShowPanel as ints, so the order here must
		/// match the order of panels held by the manager; inserting a member shifts every later
		/// index.
		/// </summary>
		CharacterListView = 0,
		TankSetUpTopUi,
		AvatarSetUpTopUi,
		AnimalSetUpTopUi,
		TankStatusViewUi,
		AvatarStatusViewUi,
		TankSkillUi,
		AvatarSkillUi,
		ModelViewUi,

		PartyMainMenu,
		PartyMakingUi,
		PartyChangeUi,
		CharacterDalete,
		CharacterMakeMain,
		
		AvatarMake,
		AnimalMake,

		TankEquipChangeUi,
		AvatarEquipChangeUi,
		AnimalEquipChangeUi,
		
		TankColorChangeUi,
		AvatarVoiceChangeUi,
		AnimalVoiceChangeUi,

		// Other names of the equipment and skill panels above.
		HumanEquipmentViewUi = AvatarSetUpTopUi,
		AnimaEquipmentViewUi = AnimalSetUpTopUi,
		SkilsViewUi = AvatarSkillUi,
	}

	public enum ViewMode
	{
		/// <summary>
		/// Stored by PartyPanalViewData only as a flag saying whether the view was opened from the
		/// dungeon.
		/// </summary>
		Dungeon,							// ダンジョンないで見る
		LandShip,							// 陸艦内で見る
	}
};
