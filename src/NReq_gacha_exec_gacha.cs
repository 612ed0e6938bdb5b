/*
 * Runs a gacha draw through the gacha/exec_gacha endpoint and parses the reply into the updated
 * user parameters, the drawn items and the user inventory arrays touched by the draw. start sends
 * gacha id, draw count, currency type and unit price, and stores the optional callback. The parse
 * overrides build a fresh ResponseData, and _isDoneFunction passes it to the callback. The gacha
 * master record is not read from the reply: callers attach it afterwards through SetMasterGacha.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ガチャ実行リクエスト
/// </summary>
public class NReq_gacha_exec_gacha : NRequestBase
{
	public delegate void callbackIsDone(ResponseData i_responseData);
	public class ResponseData : NR_Base_response_parts, IItemPropertyUserResponse
	{
		// 更新した後のユーザーパラメータ
		public NR_parts_user_param user_param{ get{ return this.m_user_param; } }
		/// <summary>
		/// True when draw_items holds more than one entry: 11 items gives true, and so does 2,
		/// while 1 item, an empty array or null gives false, so the name covers any multi-item
		/// draw, not exactly eleven.
		/// </summary>
		public bool is11Gacha
		{
			get
			{
				return draw_items != null && 1 < draw_items.Length;
			}
		}
		// ガチャマスターデータ
		public NR_parts_mst_gacha mst_gacha{ get; private set; }
		/// <summary>
		/// The only writer of mst_gacha, since the setter is private and initialize never touches
		/// it; the property stays null until a caller invokes this.
		/// </summary>
		public void SetMasterGacha(NR_parts_mst_gacha mst_gacha)
		{
			this.mst_gacha = mst_gacha;
		}
		/// <summary>
		/// Items drawn, read from the "draw_items" key.
		/// </summary>
		public NR_parts_drop_item[] draw_items{ get{ return this.m_draw_items; } }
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
		//ユーザーボイスパック
		public NR_parts_user_voice_pack[] user_voice_pack{ get{ return this.m_user_voice_pack; } }

		// 更新した後のユーザーパラメータ
		private NR_parts_user_param m_user_param;
		/// <summary>
		/// Filled from "draw_items"; is11Gacha reads its length.
		/// </summary>
		private NR_parts_drop_item[] m_draw_items;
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
		//ユーザーボイスパック
		private NR_parts_user_voice_pack[] m_user_voice_pack;

		/// <summary>
		/// Returns false only for a null dictionary and true otherwise, whatever keys the reply
		/// holds.
		/// </summary>
		public override bool initialize(Dictionary<System.Object, System.Object> i_Data)
		{
			if (i_Data == null)
			{
				return false;
			}

			NRequestUtil<NR_parts_header>.createAndInitParts(out this.m_header, i_Data, "header", true);

			// user_param and draw_items pass true for the final flag, like the header, while the
			// inventory arrays below pass false.
			NRequestUtil<NR_parts_user_param>.createAndInitParts(out this.m_user_param, i_Data, "user_param", true);
			NRequestUtil<NR_parts_drop_item>.createAndInitPartsArray(out this.m_draw_items, i_Data, "draw_items", true);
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
			NRequestUtil<NR_parts_user_voice_pack>.createAndInitPartsArray(out this.m_user_voice_pack, i_Data, "user_voice_pack", false);

			return true;
		}
	}

	private callbackIsDone m_CallBackIsDone;
	private ResponseData m_ResponseData;

	public NReq_gacha_exec_gacha()
	{
		// Retry flag off for this request type, as with the other requests here.
		this.m_bEnableRetryRequest = false;
	}

	/// <summary>
	/// A fresh ResponseData each time, so mst_gacha set on an earlier result is not carried over
	/// and must be set again.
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
		this.m_ResponseData = new ResponseData();
		// Header-only path: the draw and inventory arrays stay null and failure is routed to
		// _error instead of throwing.
		if (this.m_ResponseData.initializeHeader(i_Data) == false)
		{
			_error(this.GetType().Name + " 共通レスポンスデータ初期化失敗");
		}
	}

	public ResponseData getResponseData()
	{
		return this.m_ResponseData;
	}

	/// <summary>
	/// Sends all four values as given; nothing here checks draw_num against price or type.
	/// </summary>
	public void start(
		string gacha_id, 	/// @param ガチャID [type:string]
		int draw_num, 	/// @param 引く回数 [type:int]
		int type, 	/// @param タイプ:1=ゴールド, 2=MT, 3=ヘルパーポイント [type:int]
		int price, 	/// @param 単価 [type:int]
		callbackIsDone i_callback = null)
	{
		Hashtable hash = new Hashtable();

		hash.Add("gacha_id", gacha_id);
		hash.Add("draw_num", draw_num);
		hash.Add("type", type);
		hash.Add("price", price);
		
		// A later start replaces the stored callback.
		m_CallBackIsDone = i_callback;
		this._request("gacha/exec_gacha", hash);
	}
	
	protected override void _isDoneFunction()
	{
		// Passes m_ResponseData as built by the last parse; mst_gacha on it is null unless
		// SetMasterGacha was called first.
		if (m_CallBackIsDone != null) m_CallBackIsDone(this.m_ResponseData);
	}
}
