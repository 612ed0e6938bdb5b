/*
 * A MonoBehaviour row in a shop buy list that implements ICategoryItemElement. SetElementData
 * fills the name, rarity, icon, new mark and special-price mark from the bound shop master row. It
 * disables both buttons when the HaveToDisable hook returns true, and deselects a disabled item.
 * Clicking the background toggles selection through the data's select setter. OnClickAbout is a
 * hook that subclasses point at OpenItemDetailModal, whose callback opens the buy modal or
 * fitting. SetParam must come first, because SetElementData and the modal read from parent.
 */
using UnityEngine;
using UniLinq;

public abstract class CategoryItemElementOfShopBuy : MonoBehaviour, ICategoryItemElement
{
	/// <summary>
	/// Used both to fetch the comparison panel and to switch to it, so the data and the switch land
	/// on the same panel.
	/// </summary>
	private const int COMPARISON_PANEL_INDEX = 10;

	/// <summary>
	/// ゲームオブジェクト
	/// </summary>
	GameObject ICategoryItemElement.gameObject { get { return base.gameObject; } }

	/// <summary>
	/// 背景（透過部分）
	/// </summary>
	[SerializeField]
	protected UIButton background;

	/// <summary>
	/// 選択された際に光る部分のスプライト
	/// </summary>
	[SerializeField]
	protected UISprite backgroundActiveSprite;

	/// <summary>
	/// OnClick時に他画面へ移動するボタン
	/// </summary>
	[SerializeField]
	protected UIButton aboutButton;

	/// <summary>
	/// いつものUILabel(名前用)
	/// </summary>
	[SerializeField]
	protected UILabel name;

	/// <summary>
	/// いつものUILabel(強化数)
	/// </summary>
	[SerializeField]
	protected UILabel enhance;

	/// <summary>
	/// アイコン画像
	/// </summary>
	[SerializeField]
	protected UISprite icon;

	/// <summary>
	/// レアリティ画像
	/// </summary>
	[SerializeField]
	protected UISprite rarity;

	/// <summary>
	/// 「新着」マークnew
	/// </summary>
	[SerializeField]
	protected UISprite newMark;

	/// <summary>
	/// 「特売品」マークspecialPrice
	/// </summary>
	[SerializeField]
	protected UISprite specialPriceMark;

	/// <summary>
	/// 灰色にする画像
	/// </summary>
	[SerializeField]
	protected UISprite grayOut;

	/// <summary>
	/// 親オブジェクト
	/// </summary>
	protected CategoryItemListOfShopBuy parent; 

	/// <summary>
	/// 紐付けられるオブジェクト
	/// </summary>
	public CategoryItemElementData elementData { get; set; }

	/// <summary>
	/// 紐付けられるオブジェクトを保存
	/// </summary>
	public CategoryItemElementDataForShopBuyItem superData { get { return elementData as CategoryItemElementDataForShopBuyItem; } }

	/// <summary>
	/// 調達画面でのイラストオブジェクト（終了コルーチンでないと読み込めないので無理矢理つかまされた
	/// </summary>
	/// <value>The buy top panel.</value>
	public GameObject buyTopPanel { get; set; }

	/// <summary>
	/// ボタン
	/// </summary>
	public ML_PanelManager panelManger { get; set; }


	/// <summary>
	/// 背景の表示
	/// </summary>
	protected bool backgroundValue
	{
		// Write-only: fades the active sprite to alpha 1 or 0 over 0.15 seconds.
		set
		{
			TweenAlpha.Begin(backgroundActiveSprite.gameObject, 0.15f, !value ? 0.0f : 1.0f);
		}
	}

	/// <summary>
	/// パラメータセット
	/// </summary>
	/// <param name="parent"></param>
	/// <param name="mst_shop_item"></param>
	public void SetParam(CategoryItemListOfShopBuy parent)
	{
		// Must be called before SetElementData and OpenItemDetailModal, which both read parent.
		this.parent = parent;
	}

	/// <summary>
	/// データが更新されたときの処理、いつも画面再描画開始の度に呼ばれる
	/// </summary>
	public virtual void SetElementData(CategoryItemElementData data)
	{
		// The data is stored even when it is null. A null return leaves the previous labels and
		// sprites on screen.
		this.elementData = data;
		if (this.elementData == null)
		{
			return;
		}

		// superData is the bound data cast to CategoryItemElementDataForShopBuyItem, so this line
		// requires that type.
		var shop_item = this.superData.mst_shop_item;

		name.text = AppUtility.GetIItemPropertyMaster(shop_item.item_id).GetNameForDisplay();
		rarity.spriteName = shop_item.GetRaritySpriteName();
		// 一応、acv_idに入っているパス、もしくはshop_item.iconのどっちでもいいように。いつか消すかも
		if (shop_item.icon_file != null && shop_item.icon_file != string.Empty && shop_item.icon_file != "iconBlank")
		{
			// Reached only when icon_file is non-null, non-empty and not "iconBlank"; otherwise
			// shop_item.icon is used.
			icon.spriteName = shop_item.icon_file;
		}
		else
		{
			icon.spriteName = shop_item.icon;
		}

		// The enhance label is hidden by alpha, not cleared, and it is optional.
		if (enhance != null)
			enhance.alpha = 0.0f;



		// 新着オブジェクト
		if (newMark != null)
		{
			// Visibility comes from isNew checked against the parent's user_shop_item.
			this.newMark.gameObject.SetActive(shop_item.isNew(parent.user_shop_item));
		}

		// 特価オブジェクト
		if (specialPriceMark != null)
		{
			// Shown only while the item is not new.
			this.specialPriceMark.gameObject.SetActive(this.superData.mst_shop_item.price.HasValue && shop_item.isNew(parent.user_shop_item) == false);
		}

		// ロックしているアイテムに限り
		// 実装時にデューティやオフィサーがもっていればグレーアウトしておく。
		bool haveToDisable = this.HaveToDisable(shop_item);

		// Disabling both buttons blocks both selection and the detail modal for this row.
		background.isEnabled = !haveToDisable;
		aboutButton.isEnabled = !haveToDisable;

		// 画像がちゃんとセットされていない画面も。。。
		if (grayOut != null)
		{
			grayOut.gameObject.SetActive(haveToDisable);
		}

		// 状況により連動して色々解除
		if (elementData.select && haveToDisable == true)
		{
			// This goes through the select setter. For CategoryItemElementDataForShopBuyItem that
			// calls parent.data.Selected, which flips the flag off and then refreshes the parent's
			// buttons.
			elementData.select = false;
		}
	}

	/// <summary>
	/// 選択ができないかどうか
	/// </summary>
	/// <param name="mst_shop_item"></param>
	/// <returns></returns>
	protected virtual bool HaveToDisable(NR_parts_mst_shop_item mst_shop_item)
	{
		// Base rule: nothing is disabled.
		return false;
	}

	/// <summary>
	/// 背景をクリックした時
	/// </summary>
	public void OnClickBackground()
	{
		if (elementData != null)
		{
			// The select setter only notifies the owner. The flag changes only if the owner's
			// Selected toggles trueselect, and in multi-select mode it can refuse.
			elementData.select = !elementData.select;
		}
	}

	/// <summary>
	/// 右端の「？」をクリックした時の処理
	/// </summary>
	public virtual void OnClickAbout()
	{
	}

	/// <summary>
	/// アイテム情報のモーダルを表示させる
	/// </summary>
	protected void OpenItemDetailModal(bool enableBuy)
	{
		// YES and YES_GROW both open the buy modal for this row. FITTING opens fitting with
		// buyTopPanel. Any other result does nothing.
		this.parent.modalManagerForItemDetail.SetItemId(this.elementData.itemProperty.item_id, enableBuy, (dialogResult) =>
		{
			switch (dialogResult)
			{
				// 購入
				case (int)ML_UIModalItemDetailPack.BUTTON.YES:
					parent.OpenBuyModal(this.elementData as CategoryItemElementDataForShopBuyItem);
					break;
				// 着裳
				case (int)ML_UIModalItemDetailPack.BUTTON.FITTING:
					this._onClickFitting(this.buyTopPanel);
					break;
				case (int)ML_UIModalItemDetailPack.BUTTON.YES_GROW:
					parent.OpenBuyModal(this.elementData as CategoryItemElementDataForShopBuyItem);
					break;
			}
		});
	}

	/// <summary>
	/// 着裳
	/// </summary>
	/// <param name="obj"></param>
	private void _onClickFitting(GameObject obj)
	{
		var buyItemData = this.elementData as CategoryItemElementDataForShopBuyItem;
		FittingData fittingData = new FittingData(buyItemData, obj);

		// Without an assigned panelManger, falls back to the ShopScene singleton's comparison
		// panel. m_ExData is set before each switch so the panel has its data when it opens.
		if (null == this.panelManger)
		{
			ML_UIPanelBase panelComparison = ShopScene.instance.panelManager.GetComparePanel();
			panelComparison.m_ExData = fittingData;
			ShopScene.instance.panelManager.Fitting();
		}
		else
		{
			ML_UIPanelBase panelComparison = this.panelManger.GetPanel(COMPARISON_PANEL_INDEX);
			panelComparison.m_ExData = fittingData;
			this.panelManger.PanelChangeByIndex(COMPARISON_PANEL_INDEX, false);
		}
	}

	/// <summary>
	/// Base does nothing; subclasses draw the selection.
	/// </summary>
	public virtual void RefleshSelect(bool select, bool singleSelectMode)
	{
	}
}
