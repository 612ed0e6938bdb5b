/*
 * A shop row that shows the fixed price with a G or P suffix chosen by type. Selection is drawn on
 * the check sprite or on the active background, depending on the selection mode and on whether a
 * check sprite is assigned.
 */
using UnityEngine;

// 購入画面でのアイテム一覧
public class CategoryItemElementOfShopBuyForSimple : CategoryItemElementOfShopBuy
{
	public enum ViewType
	{
		/// <summary>
		/// G is 0, so an unset serialized type shows a G price.
		/// </summary>
		G = 0,
		HelperPoint
	}

	/// <summary>
	/// 値段を表示している欄
	/// </summary>
	[SerializeField]
	private UILabel number;

	/// <summary>
	/// 色つきチェック欄(f_1_btn_check_1)│
	/// チェックとほかの欄では挙動が違いので何かの足しに
	/// </summary>
	[SerializeField]
	private UISprite check;

	/// <summary>
	/// 表示タイプ
	/// </summary>
	[SerializeField]
	protected ViewType type;

	/// <summary>
	/// チェックスプライト欄の透過
	/// </summary>
	private bool checkValue
	{
		// Write-only. When no check sprite is assigned, the background is faded instead.
		set
		{
			if (this.check == null)
			{
				this.backgroundValue = value;
			}
			else
			{
				TweenAlpha.Begin(this.check.gameObject, 0.15f, value ? 1.0f : 0.0f);
			}
		}
	}

	/// <summary>
	/// データが更新されたときの処理、いつも画面再描画開始の度に呼ばれる
	/// 大抵は居抜きでよく親オブジェクトのみ（CategoryItemListForShopBasic）で上げる
	/// </summary>
	public override void SetElementData(CategoryItemElementData data)
	{
		base.SetElementData(data);
		if (superData == null)
		{
			return;
		}

		switch (this.type)
		{
			case ViewType.G:
				// A char appended to a string, e.g. 1200 becomes "1200G".
				this.number.text = this.superData.mst_shop_item.fix_price.ToString() + 'G';
				break;
			case ViewType.HelperPoint:
				this.number.text = this.superData.mst_shop_item.fix_price.ToString() + 'P';
				break;
		}
	}

	/// <summary>
	/// 右端の「？」をクリックした時の処理
	/// </summary>
	public override void OnClickAbout()
	{
		// Buying is offered in the modal only when canBuyOne is true.
		this.OpenItemDetailModal(this.superData.canBuyOne);
	}


	/// <summary>
	/// 選択状態を反映
	/// </summary>
	/// <param name="select"></param>
	public override void RefleshSelect(bool select, bool singleSelectMode)
	{
		base.RefleshSelect(select, singleSelectMode);

		System.Action<UnityEngine.Component, bool> action = (component, flag) =>
		{
			TweenAlpha.Begin(component.gameObject, 0.15f, !flag ? 0.0f : 1.0f);
		};

		// 単一選択時
		if (singleSelectMode)
		{
			// Single mode: the background shows selection and the check stays hidden. Multi mode
			// with a check: the check shows and the background is cleared. Without a check: the
			// background is used.
			action(backgroundActiveSprite, select);
			if (this.check != null)
			{
				action(this.check, false);
			}
		}
		else if (this.check != null)
		{
			action(this.check, select);
			action(backgroundActiveSprite, false);
		}
        else
		{
			action(backgroundActiveSprite, select);
		}
	}
}
