/*
 * Shows one lottery purchase button for a price pair. It hides itself when the pair is null;
 * otherwise it fills the price labels and picks a balloon message from either the discount data or
 * the base price data. Showing and hiding go through isVisible, which also turns the collider on
 * or off to match.
 */
using UnityEngine;

public class LotteryBuyButton : MonoBehaviour
{
	public UILabel priceLabel;
	public UILabel prePriceLabel;

	// 安価な場合は出現時線が引かれるエフェクトが表示される
	public GameObject prePriceContainer;

	[Header( "Balloon" )]
	// 吹き出し
	public UISprite balloonSprite;

	public UILabel balloonLabel;

	public MasterGachaData.Data.Pair pair { get; private set; }

	private bool _isVisible = true;

	public bool isVisible
	{
		get
		{
			return _isVisible;
		}
		set
		{
			_isVisible = value;

			var visiblePlayable = GetComponent<TweenAlphaChildren>();
			if ( visiblePlayable != null )
			{
				( !_isVisible ? (System.Action)visiblePlayable.PlayForward : visiblePlayable.PlayReverse ).Invoke();
			}
			else
			{
				gameObject.SetActive( _isVisible );
			}

			var boxCollider = collider;
			if ( boxCollider != null )
			{
				boxCollider.enabled = _isVisible;
			}
		}
	}

	/// <summary>
	/// この値が無い場合(回数制限に到達した場合) ボタン非表示にする
	/// </summary>
	public void SetParam( MasterGachaData.Data.Pair i_pair )
	{
		isVisible = i_pair != null;

		// When hidden, pair keeps its previous value and the labels are left unchanged.
		if ( !isVisible ) return;

		pair = i_pair;

		priceLabel.text = pair.price.ToString();
		prePriceLabel.text = pair.prePrice.ToString();

		// The previous-price group (the parent of its label) is shown only when the price changed.
		// For example, price 250 with prePrice 300 shows it, while 300 with 300 hides it.
		prePriceLabel.transform.parent.gameObject.SetActive( pair.price != pair.prePrice );

		// 吹き出し表示
		string i_msg;
		if ( balloonSprite && balloonLabel )
		{
			if ( ( pair.discountInfo != null )
				&& !string.IsNullOrEmpty( pair.discountInfo.gacha_discount.balloon_message ) )
			{
				// 割引情報から吹き出し情報を
				i_msg = pair.discountInfo.gacha_discount.balloon_message.Replace( "[n]", pair.discountCount.ToString() );

				setBallon( pair.discountInfo.gacha_discount.balloon_color, i_msg );
			}
			else if ( !string.IsNullOrEmpty( pair.masterPrice.balloon_message ) )
			{
				// 通常ガチャ情報から吹き出し情報を.
				setBallon( pair.masterPrice.balloon_color, pair.masterPrice.balloon_message );
			}
			else
			{
				// 吹き出しを非表示
				balloonSprite.enabled = false;
				balloonLabel.text = string.Empty;
			}
		}
	}

	/// <summary>
	/// 吹き出し設定.
	/// </summary>
	/// <param name="color"></param>
	/// <param name="msg"></param>
	private void setBallon( int color, string msg )
	{
		// 吹き出し情報を色染め
		System.Func<string> getBalloonPicName = () =>
		{
			// Color 2 maps to pBalloon03 and 3 maps to pBalloon02; 1 and any other value fall back
			// to pBalloon01.
			switch ( color )
			{
				case 1: return "pBalloon01";
				case 2: return "pBalloon03";
				case 3: return "pBalloon02";
			}

			return "pBalloon01";
		};

		balloonSprite.enabled = true;
		balloonSprite.spriteName = getBalloonPicName();
		balloonLabel.text = msg;
	}
}
