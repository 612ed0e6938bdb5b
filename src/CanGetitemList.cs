using UnityEngine;

/// <summary>
/// ガチャ ガチャ概要アイテムリスト表示コンポーネント
/// </summary>
public class CanGetItemList : MonoBehaviour
{
	/// <summary>
	/// Shows one rarity band of items a gacha can give; the band grows with the number of lines.
	/// </summary>
	public const int Padding = 55;
	const int RarityTiledHeight = 26;

	/// <summary>
	/// タイトル
	/// </summary>
	public UISprite title;

	/// <summary>
	/// レアリティ帯
	/// </summary>
	public UISprite rarityTiled;

	/// <summary>
	/// アイテムリスト文言
	/// </summary>
	public UILabel itemsText;

	/// <summary>
	/// 対象のアイテムがなかったらtrue
	/// </summary>
	public bool empty { get { return !title.enabled; } }

	/// <summary>
	/// 作成済みのパラメータをもとに初期化をする
	/// </summary>
	/// <param name="itemsString">アイテムリスト</param>
	/// <param name="rarity">アイテムのレアリティ</param>
	public void Init( string[] itemsString, MLConstantEnum.RARITY rarity )
	{
		Init( itemsString, (int)rarity );
	}

	/// <summary>
	/// 作成済みのパラメータをもとに初期化をする
	/// </summary>
	/// <param name="itemsString">アイテムリスト</param>
	/// <param name="rarity">アイテムのレアリティ</param>
	public void Init( string[] itemsString, int rarity = int.MinValue )
	{
		itemsText.text = string.Join( "\n", itemsString );

		if ( title != null ) title.MakePixelPerfect();

		if ( rarityTiled != null )
		{
			// int.MinValue marks a call made without a rarity, and hides the band.
			if ( rarity == int.MinValue )
			{
				rarityTiled.enabled = false;
			}
			else
			{
				// Sprite names count from zero, so rarity 3 gives "rarity02"; the band is 26 per
				// line, e.g. 4 lines give a height of 104.
				rarityTiled.spriteName = string.Format( "rarity{0:D2}", rarity - 1 );
				rarityTiled.height = RarityTiledHeight * itemsString.Length;
			}
		}

		// With no items, the title is turned off as well, which is what the empty property
		// reports.
		if ( itemsString.Length <= 0 )
		{
			itemsText.enabled = false;
			if ( title != null ) title.enabled = false;
			if ( rarityTiled != null ) rarityTiled.enabled = false;
		}
	}
}
