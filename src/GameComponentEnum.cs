/// <summary>
/// Party screen components by panel index (MLPartyPanelManager.Panel_Kind).
/// </summary>
public static class GameComponentEnum
{
	public enum COMP_ID
	{
		AVATAR_ARMOR = (int)MLPartyPanelManager.Panel_Kind.AvatarEquipChangeUi,
		WEAPON = (int)MLPartyPanelManager.Panel_Kind.AnimalEquipChangeUi,
		PARTY_AVATAR_INFO = (int)MLPartyPanelManager.Panel_Kind.AvatarStatusViewUi,
		PARTY_AVATAR_SKILL = (int)MLPartyPanelManager.Panel_Kind.AvatarSkillUi,
	}
}
