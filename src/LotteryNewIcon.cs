/*
 * Fills a result icon from either an item or a voice pack: new badge, icon sprite, rarity frame
 * and name, with the enhance label hidden in both cases. Awake moves the object onto the ITEM
 * layer.
 */
using UnityEngine;

public class LotteryNewIcon : ML_UIPanelBase
{
	[Space(5f)]
	public UISprite m_sp_new;

	public UISprite m_sp_icon;

	public UISprite m_sp_rarity;

	public UILabel m_tx_name;

	public UILabel m_tx_enhance;

	public void SetItemParam(IItemPropertyMaster itemProperty)
	{
		this.m_sp_new.enabled = itemProperty.IsNewGetItem();
		this.m_sp_icon.spriteName = itemProperty.icon;
		// MakePixelPerfect resizes the sprite to the native size of the newly assigned sprite.
		this.m_sp_icon.MakePixelPerfect();
		this.m_sp_rarity.spriteName = itemProperty.GetRaritySpriteName();
		this.m_tx_name.text = itemProperty.GetNameForDisplay();
		this.m_tx_enhance.enabled = false;
	}

	public void SetVoiceParam(NR_parts_mst_voice_pack voiceProperty)
	{
		this.m_sp_new.enabled = AppUtility.IsNewGetVoicePack(voiceProperty.voice_pack_id);
		// Gender 1 picks the M sprite; any other value picks the F sprite.
		this.m_sp_icon.spriteName = ((voiceProperty.gender != 1) ? "iEquipVoiceF" : "iEquipVoiceM");
		this.m_sp_icon.MakePixelPerfect();
		this.m_sp_rarity.spriteName = "rarityBg99";
		this.m_tx_name.text = voiceProperty.GetNameForDisplay();
		this.m_tx_enhance.enabled = false;
	}

	private void Awake()
	{
		base.gameObject.layer = LayerMask.NameToLayer("ITEM");
	}
}
