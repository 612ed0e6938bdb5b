/*
 * Shows one item of a lottery list (name, new mark, rarity frame and icon) and, on a detail click,
 * opens the item detail modal for that item in OK mode.
 */
using UnityEngine;


public class LotteryListElement : MonoBehaviour
{
	public UILabel name;
	public UISprite rarity;
	public UISprite icon;
	public UISprite newIcon;

	public UILabel enhance;

	public UIButton detailButton;

	private UIModalItemDetailPack detailModalManager;

	private IItemPropertyMaster itemProperty;

	public void SetParam( IItemPropertyMaster itemProperty, UIModalItemDetailPack detailModalManager )
	{
		this.itemProperty = itemProperty;
		this.detailModalManager = detailModalManager;

		name.text = itemProperty.GetNameForDisplay();
		newIcon.enabled = itemProperty.IsNewGetItem();
		rarity.spriteName = itemProperty.GetRaritySpriteName();
		icon.spriteName = itemProperty.icon;
		// The enhancement label is always hidden in this list.
		enhance.enabled = false;
	}

	/// <summary>
	/// Plays the element's tweens from their start, so it pops into view.
	/// </summary>
	public void StartPopUp()
	{
		foreach ( var tween in GetComponentsInChildren<UITweener>() )
		{
			tween.ResetToBeginning();
			tween.PlayForward();
		}
	}

	public void OnClickDetail()
	{
		if ( itemProperty != null && detailModalManager != null )
		{
			// m_kind is switched to OK only around SetItemId and then restored, so the shared
			// modal manager keeps its own kind afterwards.
			var bak = detailModalManager.m_kind;
			detailModalManager.m_kind = ModalItemDetailBase.KIND.OK;
			detailModalManager.SetItemId( itemProperty.item_id, false, _ => { } );
			detailModalManager.m_kind = bak;
		}
	}
}
