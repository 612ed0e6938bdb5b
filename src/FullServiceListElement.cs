/*
 * Shows one tank part's bullet count as a selectable list row and reports clicks to whoever owns
 * the row. SetParam copies the part's current and maximum bullets into the labels, and the row
 * stays enabled only while the part is below its maximum. The public overload also shows how many
 * bullets would be added. Awake hooks the background button's click to Selected, which passes this
 * row to the callback stored by SetCallback.
 */
using System;
using UnityEngine;
using UniLinq;

/// <summary>
/// 弾薬補填リストエレメント
/// </summary>
public class FullServiceListElement : MonoBehaviour
{
	[SerializeField]
	public UIToggle background;
	[SerializeField]
	public UILabel add;
	[SerializeField]
	public UILabel have;
	[SerializeField]
	public UILabel name;
	[SerializeField]
	public UISprite icon;
	[SerializeField]
	public UISprite rarity;
	[SerializeField]
	public UISprite black;

	public NR_parts_user_tank_parts parts { get; private set; }
	private int max;
	private int cur;

	/// <summary>
	/// True only while cur is below max: 3/5 needs service, while 5/5 or 6/5 does not.
	/// </summary>
	public bool needService { get { return cur < max && !(cur == max); } }
	public int backgroundGroup { get { return background.group; } }

	/// <summary>
	/// When the setter disables the row, it first switches the toggle off, so a disabled row cannot
	/// stay selected.
	/// </summary>
	public bool isEnable { get { return background.GetComponent<UIButton>().isEnabled; } set {
		if( background != null ) {
			var button = background.GetComponent<UIButton>();
			if( button.isEnabled ) {
				button.GetComponent<UIToggle>().value = false;
			}
			button.isEnabled = value;
		}
	}}

	private System.Action<FullServiceListElement> selectedCallback;

	// Use this for initialization
	void Awake()
	{
		if( background != null ) {
			var button = background.GetComponent<UIButton>();
			if( button != null ) {
				button.onClick.Add( new NGUIEventDelegate.Callback( Selected ) );
			}
		}
	}

	/// <summary>
	/// リストエレメントパラメータ設定
	/// </summary>
	private void SetParam( NR_parts_user_tank_parts parts )
	{
		this.parts = parts;
		cur = parts.bullet_num;
		max = parts.bullet_num_max;
		add.text = string.Empty;
		have.text = cur + "/" + max;
		name.text = parts.GetNameForDisplay();
		icon.spriteName = parts.icon;
		rarity.spriteName = parts.GetRaritySpriteName();
		// The row is enabled only when the part is short of bullets, so full parts appear greyed
		// out.
		isEnable = needService;
	}

	/// <summary>
	/// リストエレメントパラメータ設定
	/// </summary>
	public void SetParam( NR_parts_user_tank_parts parts, int num ) {
		SetParam( parts );
		// Runs after the private SetParam has cleared the label. A positive num shows "+num",
		// while zero or a negative value shows "--".
		add.text = num > 0 ? "+" + num : "--";
	}

	public void SetCallback( Action<FullServiceListElement> selectedCallback ) {
		this.selectedCallback = selectedCallback;
	}

	public void Selected() {
		if( selectedCallback != null ) {
			selectedCallback( this );
		}
	}
}
