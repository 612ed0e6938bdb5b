/*
 * Drives one cell of the shop-sell item list. It fills labels and sprites from the element data,
 * flips that data's selection on a background click, and fades the highlight sprites when
 * RefleshSelect is called. SetParam must run before OnClickAbout, which reaches the parent's
 * detail and sell modals. Without a check sprite, the background highlight stands in for it.
 */
using UnityEngine;

public class CategoryItemElementOfShopSell : MonoBehaviour, ICategoryItemElement
{
	// references.
	[SerializeField]
	private UIButton background;
	[SerializeField]
	private UISprite backgroundActiveSprite;
	[SerializeField]
	private UIButton aboutButton;
	[SerializeField]
	private UILabel number;
	[SerializeField]
	private UILabel name;
	[SerializeField]
	private UILabel enhance;
	[SerializeField]
	private UISprite icon;
	[SerializeField]
	private UISprite check;
	[SerializeField]
	private UISprite newMark;
	[SerializeField]
	private UISprite rarity;

	// references.
	private CategoryItemListOfShopSell parent;

	// properties.
	public CategoryItemElementData elementData{ get; set; }

	private bool backgroundValue{
		set{
			TweenAlpha.Begin( backgroundActiveSprite.gameObject, 0.15f, value ? 1f : 0f );
		}
	}

	private bool checkValue{
		set{
			if( check == null ){
				backgroundValue = value;
				return;
			}
			TweenAlpha.Begin( check.gameObject, 0.15f, value ? 1f : 0f );
		}
	}

	// set parameter once.
	public void SetParam( CategoryItemListOfShopSell parent ){
		this.parent = parent;
	}

	// set category item element list.
	public void SetElementData( CategoryItemElementData data){
		elementData = data;
		if( elementData == null )
			return;
		

		// This assumes shop cell data, which supplies the user item and its stack count.
		var elemData = data as CategoryItemElementDataForShopCellItem;
		var mst_item_prop = elemData.itemProperty;
		var enhance_num = elemData.itemUserProperty.GetEnhanceNumber();
		name.text = elemData.itemUserProperty.GetNameForDisplay();
		rarity.spriteName = mst_item_prop.GetRaritySpriteName();
		icon.spriteName = mst_item_prop.icon;
		// An enhancement of 3 shows as "+3". Zero or a negative value leaves the label empty.
		this.enhance.text = enhance_num <= 0 ? string.Empty : "+"+enhance_num;
		// Single-stock categories hide the count label. Other categories show the wrapper's num.
		if( mst_item_prop.IsSingleStockCategory() ){
			number.enabled = false;
		}
		else{
			number.enabled = true;
			number.text = elemData.itemUserPropertyWrap.num.ToString();
		}
	}

	// set empty category item element list.
	public void SetEmptyElementData(){
		elementData = null;
		backgroundActiveSprite.alpha = 0f;
		if( check != null )
			check.alpha = 0f;
	}

	// cell button action.
	public void OnClickBackground(){
		// Empty cells ignore clicks. Otherwise the data's select flag is flipped.
		if( elementData == null )
			return;
		elementData.select = !elementData.select;
	}
		
	// about button action.
	public void OnClickAbout(){
		var elemData = elementData as CategoryItemElementDataForShopCellItem;
		// Only when the detail modal's callback reports 4 does the sell modal open, with just this
		// item and true.
		parent.modalManagerForItemDetail.SetUserItem( elemData.itemUserProperty, e => {
			switch( e ){
			case 4:
				parent.OpenSellModal( new[]{ elemData.itemUserPropertyWrap }, true );
				break;
			default:
				break;
			}
		});
	}

	public void RefleshSelect( bool select, bool singleSelectMode ){
		System.Action<UnityEngine.Component, bool> set_value = delegate(UnityEngine.Component comp, bool f) {
			TweenAlpha.Begin( comp.gameObject, 0.15f, f ? 1f : 0f );
		};
		// Single-select mode highlights the background and hides the check. Multi-select mode
		// shows the check and clears the background, or uses the background when there is no
		// check.
		if( singleSelectMode ){
			set_value( backgroundActiveSprite, select );
			if( check != null )
				set_value( check, false );
		} else {
			if( check != null ){
				set_value( check, select );
				set_value( backgroundActiveSprite, false );
			}
			else{
				set_value( backgroundActiveSprite, select );
			}
		}
	}

	GameObject ICategoryItemElement.gameObject
	{
		get { return this.gameObject; }
	}
}
