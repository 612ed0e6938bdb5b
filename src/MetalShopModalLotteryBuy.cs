/*
 * Confirms a lottery draw. An Args overload picks the title sprite from the flags and shows the
 * needed and owned counts for either metal tickets or exchange tickets. It also toggles the OK,
 * draw and go-to-buy buttons and stores affordability as the modal's bool return value. The first
 * overload compares the owned count to a flat need. The second counts possible draws with
 * calcLotCount, which includes discounted draws.
 */
using System;
using UnityEngine;

public class MetalShopModalLotteryBuy : UIModalPassingData<bool>
{
	/// <summary>
	/// Flags combine with bitwise OR. ExchangeTicket affects only which counters and buttons show,
	/// not the title.
	/// </summary>
	[System.Flags]
	public enum TitleFlags
	{
		None = 0,
		ElevenTimes = 1 << 0,
		Limited = 1 << 1,
		ExchangeTicket = 1 << 2,
		Voice = 1 << 3,
	}

	[Header("Title")]
	public UISprite titleForOnce;
	public UISprite titleForElevenTimes;
	public UISprite titleForLimitedOnce;
	public UISprite titleForLimitedElevenTimes;
	public UISprite titleForVoice;
	[Header("Label")]
	public UILabel about;
	public UILabel message;
	public SpriteInLabel needMT;
	public SpriteInLabel haveMT;
	public SpriteInLabel needET;
	public SpriteInLabel haveET;
	[Header("Button")]
	public UIButton ok;
	public UIButton lottery;
	public UIButton gotoBuyMT;
	[Header("Prefab")]
	public MetalShopModalBuyMTTop buyTicketPrefab;

	/// <summary>
	/// "くじ"の下に表示させる説明文を設定する
	/// </summary>
	/// <param name="flags">くじのタイトル(ガチャ種別)</param>
	/// <param name="need">必要数</param>
	/// <param name="i_Description">くじの説明文</param>
	/// <param name="have">所持数</param>
	public MetalShopModalLotteryBuy Args(TitleFlags flags, int need, string i_Description, int have)
	{
		// Match is true when any bit of its argument is set in flags.
		Func<TitleFlags, bool> Match = (a) => (flags & a) != 0;
		// "タイトル"切り替え
		this.titleForOnce.enabled = false;
		this.titleForElevenTimes.enabled = false;
		this.titleForLimitedOnce.enabled = false;
		this.titleForLimitedElevenTimes.enabled = false;
		this.titleForVoice.enabled = false;
		// "必要数"と"所持数"に関わるUI
		this.needMT.visible = this.haveMT.visible = this.needET.visible = this.haveET.visible = false;
		// くじの説明文
		this.about.text = i_Description;
		// Voice takes precedence. Otherwise the four ElevenTimes/Limited combinations each enable
		// one title, so exactly one title ends up enabled.
		if(Match(TitleFlags.Voice))
			this.titleForVoice.enabled = true;
		else if(!Match(TitleFlags.ElevenTimes) && !Match(TitleFlags.Limited))
			this.titleForOnce.enabled = true;
		else if(Match(TitleFlags.ElevenTimes) && !Match(TitleFlags.Limited))
			this.titleForElevenTimes.enabled = true;
		else if(!Match(TitleFlags.ElevenTimes) && Match(TitleFlags.Limited))
			this.titleForLimitedOnce.enabled = true;
		else if(Match(TitleFlags.ElevenTimes) && Match(TitleFlags.Limited))
			this.titleForLimitedElevenTimes.enabled = true;
		// ----
		var isET = Match(TitleFlags.ExchangeTicket);
		var need_ = isET ? this.needET : this.needMT;
		var have_ = isET ? this.haveET : this.haveMT;
		need_.visible = have_.visible = true;
		// Affordable when have is at least need, for example have 5 and need 5 gives true.
		var enough = (have - need) >= 0;
		// A metal ticket shortage offers the go-to-buy button. An exchange ticket shortage offers
		// only OK.
		if(!isET)
		{
			this.ok.gameObject.SetActive(false);
			this.lottery.gameObject.SetActive(enough);
			this.gotoBuyMT.gameObject.SetActive(!enough);
		}
		else
		{
			this.ok.gameObject.SetActive(!enough);
			this.lottery.gameObject.SetActive(enough);
			this.gotoBuyMT.gameObject.SetActive(false);
		}
		// This value is what OK returns. OnClickCancel replaces it with false.
		this.returnValue = enough;
		need_.label.text = need.ToString();
		have_.label.text = have.ToString();
		if(enough)
		{
			// A zero need is replaced so the division on the next line cannot divide by zero.
			if(need == 0)
				need = int.MaxValue;
			// The number of draws is whole divisions, for example have 25 and need 10 gives 2.
			int rest = have / need;
			message.text = string.Format("あと{0}回くじが引けます！", rest);
			message.color = about.color;
		}
		else
			message.text = string.Format("{0}が不足しているため\nくじを引くことができません。", (isET ? "引換券" : "メタルチケット"));

		return this;
	}

	public MetalShopModalLotteryBuy Args(TitleFlags flags, MasterGachaData.Data.Pair pair, string i_Description, int have)
	{
		// The displayed need is the pair's price, but affordability comes from calcLotCount rather
		// than from this value.
		var need = pair.price;
		Func<TitleFlags, bool> Match = (a) => (flags & a) != 0;
		// "タイトル"切り替え
		this.titleForOnce.enabled = false;
		this.titleForElevenTimes.enabled = false;
		this.titleForLimitedOnce.enabled = false;
		this.titleForLimitedElevenTimes.enabled = false;
		this.titleForVoice.enabled = false;
		// "必要数"と"所持数"に関わるUI
		this.needMT.visible = this.haveMT.visible = this.needET.visible = this.haveET.visible = false;
		// くじの説明文
		this.about.text = i_Description;
		if(Match(TitleFlags.Voice))
			this.titleForVoice.enabled = true;
		else if(!Match(TitleFlags.ElevenTimes) && !Match(TitleFlags.Limited))
			this.titleForOnce.enabled = true;
		else if(Match(TitleFlags.ElevenTimes) && !Match(TitleFlags.Limited))
			this.titleForElevenTimes.enabled = true;
		else if(!Match(TitleFlags.ElevenTimes) && Match(TitleFlags.Limited))
			this.titleForLimitedOnce.enabled = true;
		else if(Match(TitleFlags.ElevenTimes) && Match(TitleFlags.Limited))
			this.titleForLimitedElevenTimes.enabled = true;

		// ----
		var isET = Match(TitleFlags.ExchangeTicket);
		var need_ = isET ? this.needET : this.needMT;
		var have_ = isET ? this.haveET : this.haveMT;
		need_.visible = have_.visible = true;

		// 回数を計算
		var canLotCount = this.calcLotCount(pair, have);

		// Affordable when at least one draw fits the owned count.
		var enough = (canLotCount > 0);
		if(!isET)
		{
			this.ok.gameObject.SetActive(false);
			this.lottery.gameObject.SetActive(enough);
			this.gotoBuyMT.gameObject.SetActive(!enough);
		}
		else
		{
			this.ok.gameObject.SetActive(!enough);
			this.lottery.gameObject.SetActive(enough);
			this.gotoBuyMT.gameObject.SetActive(false);
		}
		this.returnValue = enough;
		need_.label.text = need.ToString();
		have_.label.text = have.ToString();
		if(enough)
		{
			message.text = string.Format("あと{0}回くじが引けます！", canLotCount);
			message.color = this.about.color;
		}
		else
		{
			message.text = string.Format("{0}が不足しているため\nくじを引くことができません。", (isET ? "引換券" : "メタルチケット"));
		}

		return this;
	}

	public void OnClickOK()
	{
		// Closes the modal, keeping the return value set by Args.
		this.modal.Close();
	}

	public void OnClickCancel()
	{
		this.returnValue = false;

		this.modal.Close();
	}

	public void OnClickGotoBuy()
	{
		var manager = this.modal.manager;
		// Opens the ticket purchase modal on the same manager. If a purchase happened, this modal
		// closes returning false.
		manager.Open(this.buyTicketPrefab).Args(manager).Callback((isBuy) => { if(isBuy){ OnClickCancel(); } });
	}

	// 所持数で引ける回数を返す
	private int calcLotCount(MasterGachaData.Data.Pair pair, int have_all)
	{
		// Counts how many draws the owned amount covers, spending it draw by draw at the
		// applicable price.
		int res = 0;
		int tempHave = have_all;
		// The discount is read only when discountInfo exists.
		var gacha_discount = (((pair.discountInfo != null) ? (pair.discountInfo.gacha_discount) : (null)));
		if(gacha_discount != null)
		{
			// Discounted draws are taken up to discountCount times while affordable, and the
			// remainder goes at prePrice. For example, have 25, discount price 5, count 2 and
			// prePrice 10 gives 2 discounted draws with 15 left, then 1 more, for 3.
			if(pair.discountCount > 0)
			{
				// 割引可能な回数
				for(int i = 0; i < pair.discountCount; i++)
				{
					if(tempHave - gacha_discount.price >= 0)
					{
						tempHave -= gacha_discount.price;
						res++;
					}
					else
					{
						break;
					}
				}

				// 残りを計算
				var tempCnt = tempHave / pair.prePrice;
				res += tempCnt;
			}
			else
			{
				// With a discount but a zero or negative count, every draw is priced at the
				// discount price.
				var tempCnt = tempHave / gacha_discount.price;
				res += tempCnt;
			}
		}
		else
		{
			// Without a discount, the count is have / prePrice, for example 25 / 10 gives 2.
			var tempCnt = tempHave / pair.prePrice;
			res += tempCnt;
		}

		return res;
	}
}
