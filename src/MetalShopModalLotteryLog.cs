/*
 * Shows gacha history as text in a scroll view. The history overload matches each entry to master
 * gacha data by gacha_id and skips unmatched entries. It then appends the name, the creation time
 * and either item lines with rarity and quantity or voice pack names. SetMessage shows the
 * placeholder label when the text is empty and resets the scroll.
 */
using System.Text;
using UniLinq;

public class MetalShopModalLotteryLog : UIModalPassingData
{
	public UIScrollView scroll;
	public UILabel mainLabel;
	public UILabel noMessageLabel;

	void Awake()
	{
		// Awake clears the text, so the placeholder shows until an Args call fills it.
		this.SetMessage();
	}

	public new MetalShopModalLotteryLog Args(string message = "")
	{
		this.SetMessage(message);

		return this;
	}

	public MetalShopModalLotteryLog Args(MasterGachaData master, NReq_gacha_get_gacha_history.ResponseData res)
	{
		var sb = new StringBuilder();
		foreach(var history in res.gacha_history)
		{
			var matchGachaData = master.dataList.FirstOrDefault(e => e.gacha.gacha_id == history.gacha_id);
			if(matchGachaData == null)
				continue;

			sb.AppendFormat("■「{0}」\n{1}\n", matchGachaData.gacha.name, history.created_at);
			// Any type other than ItemGachaM takes the voice branch.
			if(matchGachaData.gacha.type == (int)MasterGachaData.TypeValue.ItemGachaM)	// お宝くじ
			{
				history.item_json_struct.Do((e) => {
					var item = AppUtility.GetIItemPropertyMaster(e.id);
					sb.AppendFormat("「{0}：{1}」×{2}\n", item.GetRarityString(), item.name, e.num);
				});
				sb.AppendLine();
			}
			else	// ボイスくじ
			{
				history.item_json_struct.Select(e => Global.param.master.GetMstVoicePackData(e.id, true)).Do((e) => {
					sb.AppendFormat("「{0}」\n", e.GetNameForDisplay());
				});
				sb.AppendLine();
			}
		}
		this.SetMessage(sb.ToString());

		return this;
	}

	void SetMessage(string message = "")
	{
		this.mainLabel.text = message;
		// The check uses the label text after assignment, so an empty message shows the
		// placeholder.
		this.noMessageLabel.enabled = (this.mainLabel.text == string.Empty);
		this.scroll.ResetPosition();
	}
}
