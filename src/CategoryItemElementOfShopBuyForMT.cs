/*
 * A shop row that shows the fixed price in the default container and always hides the
 * special-price container. Selection is shown by fading the active background. Tool items whose
 * effect would push one of the user's capacities past its cap are disabled.
 */
using UnityEngine;

// メインストーリーでの買い物＆出し入れ手帳でのアイテム購入
public class CategoryItemElementOfShopBuyForMT : CategoryItemElementOfShopBuy
{
	/// <summary>
	/// 特価でない場合、つまり通常時のコンテナ
	/// </summary>
	[SerializeField]
	protected GameObject defaultPriceContainer;

	/// <summary>
	/// 特価の場合に表示させるコンテナ
	/// </summary>
	[SerializeField]
	protected GameObject specialPriceContainer;

	/// <summary>
	/// 通常時の値段
	/// </summary>
	[SerializeField]
	protected UILabel defaultPrice;

	/// <summary>
	/// 特価時の値段
	/// </summary>
	[SerializeField]
	protected UILabel specialPrice;

	/// <summary>
	/// データが更新されたときの処理、いつも画面再描画開始の度に呼ばれる
	/// 大抵は居抜きでよく親オブジェクトのみ（CategoryItemListForShopBasic）で上げる
	/// </summary>
	public override void SetElementData(CategoryItemElementData data)
	{
		base.SetElementData(data);
		// superData is null when the data is null or not the shop type, and the base has already
		// returned early in that case.
		if (superData == null)
		{
			return;
		}
		defaultPrice.text = superData.mst_shop_item.fix_price.ToString();

		specialPriceContainer.SetActive(false);
	}

	/// <summary>
	/// 選択状態を反映
	/// </summary>
	public override void RefleshSelect(bool select, bool singleSelectMode)
	{
		base.RefleshSelect(select, singleSelectMode);

		System.Action<Component, bool> action = (component, flag) =>
		{
			TweenAlpha.Begin(component.gameObject, 0.15f, !flag ? 0.0f : 1.0f);
		};

		// Only the background shows selection; singleSelectMode is ignored here.
		action(backgroundActiveSprite, select);
	}

	/// <summary>
	/// 右端の「？」をクリックした時の処理
	/// </summary>
	public override void OnClickAbout()
	{
		// The detail modal here always offers buying.
		this.OpenItemDetailModal(true);
	}

	/// <summary>
	/// 選択ができないかどうか
	/// </summary>
	/// <param name="mst_shop_item"></param>
	/// <returns></returns>
	protected override bool HaveToDisable(NR_parts_mst_shop_item mst_shop_item)
	{
		// 使用する予定の施設が解放済みだった場合は買わせない
		if (mst_shop_item.item_property.table_type == (int)MLConstantEnum.TABLE_TYPE.TOOL)
		{
			var item = mst_shop_item.item_property as NR_parts_mst_tool;
			var effectId = item.tool_effect_id;
			// Each effect compares current max plus val with its cap. For example,
			// extend_warehouse with store_max 480 and val "30" gives 510 > 500, so the row is
			// disabled. Unlisted effect ids and non-tool items stay enabled. int.Parse throws
			// FormatException if val is not an integer.
			switch (effectId)
			{
				case "extend_warehouse":
					if (Global.param.user.user_detail.store_max + int.Parse(item.val) > 500)
					{
						return true;
					}
					return false;
				case "extend_personnel":
					if (Global.param.user.user_detail.character_max + int.Parse(item.val) > 30)
					{ 
						return true;
					}
					return false;
				case "unlock_develop_line":
					if (Global.param.user.user_detail.develop_max + int.Parse(item.val) > 10)
					{
						return true;
					}
					return false;
				case "unlock_decompose_line":
					if (Global.param.user.user_detail.dismantle_max + int.Parse(item.val) > 10)
					{
						return true;
					}
					return false;
			}
		}

		return false;
    }
}
