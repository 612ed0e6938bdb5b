/*
 * Groups gacha list responses into one Data entry per gacha, each holding the price options of
 * that gacha's group with any matching discount attached. Init builds the whole list from several
 * responses. UpdatePrice later rebuilds the price options of gachas already in that list from one
 * new response. Pair exposes the effective price and remaining discounted draws, and Data picks
 * out specific price options by type and draw count.
 */
using System.Collections.Generic;
using UniLinq;

public class MasterGachaData
{
	/// <summary>Gacha types as gacha/get_gacha_list takes them.</summary>
	public enum TypeValue
	{
		ItemGachaM = 1,	// お宝くじ
		VoiceGacha = 2,
	}

	public class Data
	{
		public class Pair
		{
			public NR_parts_mst_gacha_price masterPrice { get; set; }
			public NR_parts_gacha_discount_info discountInfo { get; set; }

			public int price
			{
				get
				{
					if (this.discountInfo != null)
					{
						return this.discountInfo.gacha_discount.price;
					}

					return this.prePrice;
				}
			}

			public int prePrice
			{
				get
				{
					return this.masterPrice.price;
				}
			}

			/// <summary>
			/// Remaining discounted draws: a total limit takes precedence over a daily one, e.g.
			/// total_num 3 with total_count 1 gives 2. -1 means no discount or no positive limit.
			/// </summary>
			public int discountCount
			{
				get
				{
					if (this.discountInfo == null)
					{
						return -1;
					}
					if (this.discountInfo.gacha_discount.total_num > 0)
					{
						return this.discountInfo.gacha_discount.total_num - this.discountInfo.total_count;
					}
					if (this.discountInfo.gacha_discount.daily_num > 0)
					{
						return this.discountInfo.gacha_discount.daily_num - this.discountInfo.daily_count;
					}
					return -1;
				}
			}
		}
		public NR_parts_mst_gacha gacha { get; set; }

		public List<Data.Pair> list = new List<Data.Pair>();

		/// <summary>
		/// First price option with type 1 and draw_num 1, or null when the gacha has none; gacha11
		/// does the same for 11 draws.
		/// </summary>
		public Data.Pair gacha01
		{
			get
			{
				return this.list.FirstOrDefault((Data.Pair e) => e.masterPrice.type == 1 && e.masterPrice.draw_num == 1);
			}
		}

		public Data.Pair gacha11
		{
			get
			{
				return this.list.FirstOrDefault((Data.Pair e) => e.masterPrice.type == 1 && e.masterPrice.draw_num == 11);
			}
		}

		public Data.Pair gachaVoice
		{
			get
			{
				return this.list.FirstOrDefault((Data.Pair e) => e.masterPrice.type == 2);
			}
		}

	}

	public List<MasterGachaData.Data> dataList { get; private set; }

	public void Init(IEnumerable<NReq_gacha_get_gacha_list.ResponseData> resList)
	{
		// Null responses and null arrays are skipped, and the arrays from all responses are merged
		// into one list each.
		List<NR_parts_mst_gacha> gachaList = resList.NotNull<NReq_gacha_get_gacha_list.ResponseData>().Select((NReq_gacha_get_gacha_list.ResponseData e) => e.gacha).NotNull<NR_parts_mst_gacha[]>().SelectMany((NR_parts_mst_gacha[] e) => e).ToList<NR_parts_mst_gacha>();
		List<NR_parts_mst_gacha_price> gachaPriceList = resList.NotNull<NReq_gacha_get_gacha_list.ResponseData>().Select((NReq_gacha_get_gacha_list.ResponseData e) => e.gacha_price).NotNull<NR_parts_mst_gacha_price[]>().SelectMany((NR_parts_mst_gacha_price[] e) => e).ToList<NR_parts_mst_gacha_price>();
		List<NR_parts_gacha_discount_info> discountInfoList = resList.NotNull<NReq_gacha_get_gacha_list.ResponseData>().Select((NReq_gacha_get_gacha_list.ResponseData e) => e.gacha_discount_info).NotNull<NR_parts_gacha_discount_info[]>().SelectMany((NR_parts_gacha_discount_info[] e) => e).ToList<NR_parts_gacha_discount_info>();
		this.dataList = new List<MasterGachaData.Data>();
		using (List<NR_parts_mst_gacha>.Enumerator enumerator = gachaList.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				NR_parts_mst_gacha g = enumerator.Current;
				MasterGachaData.Data data = new MasterGachaData.Data();
				data.gacha = g;
				foreach (NR_parts_mst_gacha_price item in from e in gachaPriceList
				where e.gacha_group_id == g.gacha_group_id
				select e)
				{
					NR_parts_mst_gacha_price price = item;
					Data.Pair pair = new MasterGachaData.Data.Pair();
					pair.masterPrice = price;
					// Only the first discount whose price id matches is kept; a price without one
					// gets null, so Pair falls back to the master price.
					pair.discountInfo = discountInfoList.FirstOrDefault((NR_parts_gacha_discount_info e) => e.gacha_discount.gacha_price_id == price.gacha_price_id);
					data.list.Add(pair);
				}
				this.dataList.Add(data);
			}
		}
	}

	public void UpdatePrice(NReq_gacha_get_gacha_list.ResponseData res)
	{
		foreach (NR_parts_mst_gacha item in res.gacha)
		{
			NR_parts_mst_gacha g = item;
			using (List<MasterGachaData.Data>.Enumerator enumerator2 = this.dataList.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					MasterGachaData.Data data = enumerator2.Current;
					// Gachas in the response that match no existing entry are ignored. A matched
					// entry loses all its old price options, even if the response has none for its
					// group.
					if (data.gacha.gacha_id == g.gacha_id)
					{
						data.list.Clear();
						foreach (NR_parts_mst_gacha_price item2 in from e in res.gacha_price
						where e.gacha_group_id == g.gacha_group_id
						select e)
						{
							NR_parts_mst_gacha_price price = item2;
							Data.Pair pair = new MasterGachaData.Data.Pair();
							pair.masterPrice = price;
							// Unlike Init, discounts are looked up only in this response, and a
							// missing discount array leaves every pair undiscounted.
							pair.discountInfo = ((res.gacha_discount_info == null) ? null : res.gacha_discount_info.FirstOrDefault((NR_parts_gacha_discount_info e) => e.gacha_discount.gacha_price_id == price.gacha_price_id));
							data.list.Add(pair);
						}
					}
				}
			}
		}
	}
}
