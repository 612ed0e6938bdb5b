/*
 * Shows the gacha lineup in a modal. Args picks the item or voice layout from the gacha type and
 * fills it from a lineup response. Each rarity bucket's ids are turned into display names through
 * master lookups. The resulting lists are stacked vertically, with a kind count and a rate shown
 * for each. The voice layout merges the UR and SR buckets into one list.
 */
using UniLinq;
using UnityEngine;

public class MetalShopModalLineUp : UIModalPassingData
{
	[Header("Item")]
	public GameObject itemContainer;
	public UILabel    URNumber;
	public UILabel    URRatio;
	public UILabel    SRNumber;
	public UILabel    SRRatio;
	public UILabel    RNumber;
	public UILabel    RRatio;
	public CanGetItemList URList;
	public CanGetItemList SRList;
	public CanGetItemList RList;

	[Header("Voice")]
	public GameObject voiceContainer;
	public UILabel    ATNumber;
	public UILabel    ATRatio;
	public UILabel    DFNumber;
	public UILabel    DFRatio;
	public CanGetItemList ATList;
	public CanGetItemList DFList;

	public MetalShopModalLineUp Args(NReq_gacha_get_gacha_lineup.ResponseData res, int gachaType)
	{
		// Any type other than ItemGachaM or VoiceGacha changes neither container and just returns
		// this.
		switch ((MasterGachaData.TypeValue)gachaType)
		{
		case MasterGachaData.TypeValue.ItemGachaM:
			this.SetItemContainer(res);
			break;

		case MasterGachaData.TypeValue.VoiceGacha:
			this.SetVoiceContainer(res);
			break;

		default:
			break;
		}
		return this;
	}

	void SetItemContainer(NReq_gacha_get_gacha_lineup.ResponseData res)
	{
		this.itemContainer.SetActive(true);
		this.voiceContainer.SetActive(false);

		// A null bucket becomes an empty array. NotNull drops ids the master lookup does not
		// resolve, so the counts below include only resolved names.
		var URItems = (res.rarity_ur == null) ? new string[]{}
		              : res.rarity_ur.Select(e => AppUtility.GetIItemPropertyMaster(e.item_id)).NotNull().Select(e => e.name).ToArray();
		var SRItems = (res.rarity_sr == null) ? new string[]{}
		              : res.rarity_sr.Select(e => AppUtility.GetIItemPropertyMaster(e.item_id)).NotNull().Select(e => e.name).ToArray();
		var RItems = (res.rarity_r == null) ? new string[]{}
		             : res.rarity_r.Select(e => AppUtility.GetIItemPropertyMaster(e.item_id)).NotNull().Select(e => e.name).ToArray();

		// This is the vertical offset to the next list: 0 for an empty list, otherwise the text
		// height plus a 55-unit gap. For example, a height of 120 puts the next list 175 units
		// lower.
		System.Func<CanGetItemList, int> incrementHeight = (itemList) => itemList.empty ? 0 : itemList.itemsText.height + 55;
		this.URList.Init(URItems, (int)MLConstantEnum.RARITY.ITEM_RARITY_UR);
		// SR is positioned after URList.Init, so the height read here reflects UR's filled text.
		// Swapping these lines would measure the list before it is populated.
		this.SRList.transform.localPosition = this.URList.transform.localPosition - new Vector3(0, incrementHeight(this.URList));
		this.SRList.Init(SRItems, (int)MLConstantEnum.RARITY.ITEM_RARITY_SR);
		this.RList.transform.localPosition = this.SRList.transform.localPosition - new Vector3(0, incrementHeight(this.SRList));
		this.RList.Init(RItems, (int)MLConstantEnum.RARITY.ITEM_RARITY_R);

		// The count is the number of resolved names, followed by the counter suffix.
		this.URNumber.text = URItems.Length.ToString() + "種";
		this.SRNumber.text = SRItems.Length.ToString() + "種";
		this.RNumber.text = RItems.Length.ToString() + "種";

		// "f1" keeps one decimal place, so 2.5 shows as "2.5%".
		this.URRatio.text = res.gacha_detail.rarity_ur.ToString("f1") + "%";
		this.SRRatio.text = res.gacha_detail.rarity_sr.ToString("f1") + "%";
		this.RRatio.text = res.gacha_detail.rarity_r.ToString("f1") + "%";

		// Only the UR labels are greyed, and only when the UR rate is zero or below, or when no UR
		// item resolved.
		if(res.gacha_detail.rarity_ur <= 0 || URItems.Length == 0)
		{
			URNumber.color = Color.gray;
			URRatio.color = Color.gray;
		}
	}

	void SetVoiceContainer(NReq_gacha_get_gacha_lineup.ResponseData res)
	{
		this.itemContainer.SetActive(false);
		this.voiceContainer.SetActive(true);

		var ATItems = (res.rarity_ur == null) ? new string[]{}
		              : res.rarity_ur.Select(e => Global.param.master.GetMstVoicePackData(e.item_id, true)).NotNull().Select(e => e.GetNameForDisplay()).ToArray();
		var ATsItems = (res.rarity_sr == null) ? new string[]{}
		              : res.rarity_sr.Select(e => Global.param.master.GetMstVoicePackData(e.item_id, true)).NotNull().Select(e => e.GetNameForDisplay()).ToArray();
		var DFItems = (res.rarity_r == null) ? new string[]{}
		             : res.rarity_r.Select(e => Global.param.master.GetMstVoicePackData(e.item_id, true)).NotNull().Select(e => e.GetNameForDisplay()).ToArray();
		// The AT list joins the UR and SR buckets in that order. Its count and rate below are
		// sums, for example 3 + 7 shows as "10.0%".
		var ATAndATsItems = ATItems.Concat(ATsItems).ToArray();

		System.Func<CanGetItemList, int> incrementHeight = (itemList) => itemList.empty ? 0 : itemList.itemsText.height + 55;
		this.ATList.Init(ATAndATsItems, int.MinValue);
		this.DFList.transform.localPosition = this.ATList.transform.localPosition - new Vector3(0, incrementHeight(this.ATList));
		this.DFList.Init(DFItems, int.MinValue);

		this.ATNumber.text = ATAndATsItems.Length.ToString() + "種";
		this.DFNumber.text = DFItems.Length.ToString() + "種";

		this.ATRatio.text = (res.gacha_detail.rarity_ur + res.gacha_detail.rarity_sr).ToString("f1") + "%";
		this.DFRatio.text = res.gacha_detail.rarity_r.ToString("f1") + "%";
	}
}
