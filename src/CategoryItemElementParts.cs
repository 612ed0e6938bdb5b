/*
 * Fills a simple item row (name, icon, rarity and a caller-given sub text) from either a master or
 * a user item property. The overloads differ in the name source, GetNameForDisplay for user items,
 * and in the enhance label.
 */
using UnityEngine;
using UniLinq;

public class CategoryItemElementParts : MonoBehaviour
{
	/// <summary>
	/// いつものUILabel(調達力/売却値用)
	/// </summary>
	[SerializeField]
	private UILabel info;

	/// <summary>
	/// いつものUILabel(名前用)
	/// </summary>
	[SerializeField]
	private UILabel name;

	/// <summary>
	/// いつものUILabel(強化数)
	/// </summary>
	[SerializeField]
	private UILabel enhance;

	/// <summary>
	/// アイコン画像
	/// </summary>
	[SerializeField]
	private UISprite icon;

	/// <summary>
	/// レアリティ画像
	/// </summary>
	[SerializeField]
	private UISprite rarity;

	/// <summary>
	/// ソートリストに引っ掛かるようにしたメソッド
	/// </summary>
	/// <param name="master"></param>
	[HideInInspector]
	public void SetParam(IItemPropertyMaster itemProperty, string subText)
	{
		// The master overload uses the raw name.
		this.name.text = itemProperty.name;
		this.icon.spriteName = itemProperty.icon;
		this.rarity.spriteName = itemProperty.GetRaritySpriteName();

		this.info.text = subText;

		// 強化数は存在しない場合もあるため、nullチェックを行って
		// 存在しない場合は空文字設定
		if (this.enhance != null)
		{
			// Master items never show an enhance count.
			this.enhance.text = string.Empty;
		}
	}


	/// <summary>
	/// ソートリストに引っ掛かるようにしたメソッド
	/// </summary>
	/// <param name="master"></param>
	[HideInInspector]
	public void SetParam(IItemPropertyUser itemProperty, string subText)
	{
		this.name.text = itemProperty.GetNameForDisplay();
		this.icon.spriteName = itemProperty.icon;
		this.rarity.spriteName = itemProperty.GetRaritySpriteName();

		this.info.text = subText;

		// 強化数は存在しない場合もあるため、nullチェックを行って
		// 存在しない場合は空文字設定
		if (this.enhance != null)
		{
			// A positive count shows as "+3", for example; zero or negative leaves the label
			// empty.
			this.enhance.text = new System.Func<int, string>(c => c > 0 ? "+" + c : string.Empty)(itemProperty.GetEnhanceNumber());
		}
	}
}
