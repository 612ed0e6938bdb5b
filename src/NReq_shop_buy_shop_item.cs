/*
 * Buys a shop item through the shop/buy_shop_item endpoint and parses the reply into the updated
 * user parameters, the user inventory arrays and an optional user detail record. start sends the
 * item id, quantity and three unit prices, and stores the optional callback. _parseResponse builds
 * a full ResponseData and throws on failure, _parseResponseHeader builds a header-only one and
 * reports through _error, and _isDoneFunction passes the last one built to the callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
// ショップアイテム購入リクエスト
public class NReq_shop_buy_shop_item : NRequestBase
{
	/// <summary>
	/// Marked serializable separately from the outer class, since the attribute does not carry over
	/// to nested types.
	/// </summary>
	[Serializable]
	public class ResponseData : NR_Base_response_parts,IItemPropertyUserResponse
	{
		// 更新した後のユーザーパラメータ
		public NR_parts_user_param user_param{ get{ return this.m_user_param; } }
		// ユーザー武器
		public NR_parts_user_character_weapon[] user_character_weapon{ get{ return this.m_user_character_weapon; } }
		// ユーザー防具
		public NR_parts_user_character_armor[] user_character_armor{ get{ return this.m_user_character_armor; } }
		// ユーザーツール
		public NR_parts_user_tool[] user_tool{ get{ return this.m_user_tool; } }
		// ユーザータンク構成
		public NR_parts_user_tank[] user_tank{ get{ return this.m_user_tank; } }
		// ユーザータンクベース
		public NR_parts_user_tank_base[] user_tank_base{ get{ return this.m_user_tank_base; } }
		// ユーザータンクパーツ
		public NR_parts_user_tank_parts[] user_tank_parts{ get{ return this.m_user_tank_parts; } }
		// ユーザータンクオプション
		public NR_parts_user_tank_other[] user_tank_other{ get{ return this.m_user_tank_other; } }
		// ユーザー砲弾
		public NR_parts_user_tank_shell[] user_tank_shell{ get{ return this.m_user_tank_shell; } }
		// ユーザーデカール
		public NR_parts_user_tank_decal[] user_tank_decal{ get{ return this.m_user_tank_decal; } }
		// ユーザー入手アイテム
		public NR_parts_user_get_item[] user_get_item{ get{ return this.m_user_get_item; } }
		// ユーザー詳細
		public NR_parts_user_detail user_detail{ get{ return this.m_user_detail; } }

		// 更新した後のユーザーパラメータ
		private NR_parts_user_param m_user_param;
		// ユーザー武器
		private NR_parts_user_character_weapon[] m_user_character_weapon;
		// ユーザー防具
		private NR_parts_user_character_armor[] m_user_character_armor;
		// ユーザーツール
		private NR_parts_user_tool[] m_user_tool;
		// ユーザータンク構成
		private NR_parts_user_tank[] m_user_tank;
		// ユーザータンクベース
		private NR_parts_user_tank_base[] m_user_tank_base;
		// ユーザータンクパーツ
		private NR_parts_user_tank_parts[] m_user_tank_parts;
		// ユーザータンクオプション
		private NR_parts_user_tank_other[] m_user_tank_other;
		// ユーザー砲弾
		private NR_parts_user_tank_shell[] m_user_tank_shell;
		// ユーザーデカール
		private NR_parts_user_tank_decal[] m_user_tank_decal;
		// ユーザー入手アイテム
		private NR_parts_user_get_item[] m_user_get_item;
		// ユーザー詳細
		private NR_parts_user_detail m_user_detail;

		/// <summary>
		/// Null input is the only false result; every other reply returns true.
		/// </summary>
		public override bool initialize(Dictionary<System.Object, System.Object> i_Data)
		{
			if (i_Data == null)
			{
				return false;
			}

			NRequestUtil<NR_parts_header>.createAndInitParts(out this.m_header, i_Data, "header", true);

			// user_param, like the header, passes true for the final flag; the inventory arrays
			// and user_detail pass false.
			NRequestUtil<NR_parts_user_param>.createAndInitParts(out this.m_user_param, i_Data, "user_param", true);
			NRequestUtil<NR_parts_user_character_weapon>.createAndInitPartsArray(out this.m_user_character_weapon, i_Data, "user_character_weapon", false);
			NRequestUtil<NR_parts_user_character_armor>.createAndInitPartsArray(out this.m_user_character_armor, i_Data, "user_character_armor", false);
			NRequestUtil<NR_parts_user_tool>.createAndInitPartsArray(out this.m_user_tool, i_Data, "user_tool", false);
			NRequestUtil<NR_parts_user_tank>.createAndInitPartsArray(out this.m_user_tank, i_Data, "user_tank", false);
			NRequestUtil<NR_parts_user_tank_base>.createAndInitPartsArray(out this.m_user_tank_base, i_Data, "user_tank_base", false);
			NRequestUtil<NR_parts_user_tank_parts>.createAndInitPartsArray(out this.m_user_tank_parts, i_Data, "user_tank_parts", false);
			NRequestUtil<NR_parts_user_tank_other>.createAndInitPartsArray(out this.m_user_tank_other, i_Data, "user_tank_other", false);
			NRequestUtil<NR_parts_user_tank_shell>.createAndInitPartsArray(out this.m_user_tank_shell, i_Data, "user_tank_shell", false);
			NRequestUtil<NR_parts_user_tank_decal>.createAndInitPartsArray(out this.m_user_tank_decal, i_Data, "user_tank_decal", false);
			NRequestUtil<NR_parts_user_get_item>.createAndInitPartsArray(out this.m_user_get_item, i_Data, "user_get_item", false);
			// user_detail is a single object read with createAndInitParts, not an array like the
			// inventory parts.
			NRequestUtil<NR_parts_user_detail>.createAndInitParts(out this.m_user_detail, i_Data, "user_detail", false);

			return true;
		}
	}
	public delegate void callbackIsDone(ResponseData i_responseData);

	private callbackIsDone m_CallBackIsDone;
	private ResponseData m_ResponseData;

	public NReq_shop_buy_shop_item()
	{
		// Retry flag off for this purchase request.
		this.m_bEnableRetryRequest = false;
	}

	/// <summary>
	/// Each parse replaces m_ResponseData with a new object; a null reply makes initialize return
	/// false and this throws with the runtime type name in the message.
	/// </summary>
	protected override void _parseResponse(System.UInt32 i_RequestID, Dictionary<System.Object, System.Object> i_Data)
	{
		this.m_ResponseData = new ResponseData();
		if (this.m_ResponseData.initialize(i_Data) == false)
		{
			throw new System.Exception(this.GetType().Name + " レスポンスデータ初期化失敗");
		}
	}

	protected override void _parseResponseHeader(System.UInt32 i_RequestID, Dictionary<System.Object, System.Object> i_Data)
	{
		// Header-only path: the purchase arrays and user_detail stay null, and failure goes to
		// _error rather than an exception.
		this.m_ResponseData = new ResponseData();
		if (this.m_ResponseData.initializeHeader(i_Data) == false)
		{
			_error(this.GetType().Name + " 共通レスポンスデータ初期化失敗");
		}
	}

	/// <summary>
	/// Null before any parse; after a header-only parse only the header is filled.
	/// </summary>
	public ResponseData getResponseData()
	{
		return this.m_ResponseData;
	}

	/// <summary>
	/// All three price arguments are always sent, whichever currency applies; this method does not
	/// pick one or check num.
	/// </summary>
	public void start(
		string shop_item_id, 	/// @param ショップアイテムテーブルID [type:string]
		int num, 	/// @param 購入個数 [type:int]
		int gold, 	/// @param 単価（ゴールドの場合） [type:int]
		int mt, 	/// @param 単価（MTの場合） [type:int]
		int helper_point, 	/// @param 単価（ヘルパーポイントの場合） [type:int]
		callbackIsDone i_callback = null)
	{
		Hashtable hash = new Hashtable();

		hash.Add("shop_item_id", shop_item_id);
		hash.Add("num", num);
		hash.Add("gold", gold);
		hash.Add("mt", mt);
		hash.Add("helper_point", helper_point);
		
		// Stored before the request goes out so _isDoneFunction can find it; a later start
		// overwrites it.
		m_CallBackIsDone = i_callback;
		this._request("shop/buy_shop_item", hash);
	}
	
	protected override void _isDoneFunction()
	{
		// With no callback the result is only available through getResponseData.
		if (m_CallBackIsDone != null) m_CallBackIsDone(this.m_ResponseData);
	}
}
