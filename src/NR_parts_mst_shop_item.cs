/*
 * Holds one shop listing read from a key-value dictionary and answers price, affordability and
 * novelty questions about it. initialize fills every field through _parse in a fixed order and
 * stops at the first failure; after that the fields are read-only from outside. Item traits such
 * as kind, rarity and icon are not stored here but read through a lazily cached
 * IItemPropertyMaster looked up by item_id, which also supplies the gold or MT base price when the
 * listing has no price of its own. fix_price is the single price the other members build on:
 * canBuyOne and GetMaxBuyNum compare it with the user's amount in the currency that matches
 * shop_type. getCombinationData writes all stored fields back out as one delimited record.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using UniLinq;

/// <summary>
/// Implements IItemPropertyMaster by passing each item trait through to the master found by
/// item_id, while the listing-specific fields further down belong to the shop entry itself.
/// </summary>
[System.Serializable]
public class NR_parts_mst_shop_item : NR_Base_parts, IItemPropertyMaster{
	/// <summary>
	/// Cache for the item master, filled on the first read of item_property.
	/// </summary>
	private IItemPropertyMaster _item_property;

	public NR_parts_mst_shop_item()
	{
	}
	
	public IItemPropertyMaster item_property
	{
		get{
			// Only a non-null result is cached, so while the lookup returns null every access
			// calls AppUtility again.
			if(_item_property != null)
				return _item_property;
			
			_item_property = AppUtility.GetIItemPropertyMaster(item_id);
			return _item_property;
		}
	}
	
	/// <summary>
	/// These pass-throughs each go through item_property, so each relies on item_id having been set
	/// by initialize before the first access.
	/// </summary>
	public int kind
	{
		get{
			return item_property.kind;
		}
	}
	
	public int rarity
	{
		get{
			return item_property.rarity;
		}
	}
	
	public int is_disposable
	{
		get{
			return item_property.is_disposable;
		}
	}
	
	public int sale_price
	{
		get{
			return item_property.sale_price;
		}
	}
	
	public string icon
	{
		get{
			return item_property.icon;
		}
	}
	
	public int table_type
	{
		get{
			return item_property.table_type;
		}
	}
	
	public MLConstantEnum.SHOP_TYPE shop_type
	{
		get{
			// A type number with no matching enum member still casts, and pre_fix_price then keeps
			// its starting int.MaxValue.
			return (MLConstantEnum.SHOP_TYPE)type;
		}
	}
	
	/// <summary>
	/// gold_price and mt_price both return fix_price whatever the shop type, so on a listing of one
	/// currency the other name reports the same number.
	/// </summary>
	public int gold_price
	{
		get{
			return fix_price;
		}
	}
	
	public int mt_price
	{
		get{
			return fix_price;
		}
	}
	
	/// <summary>
	/// A listing price, when present, overrides the master price: price 50 on a G listing gives 50
	/// even if the master's gold_price is 80.
	/// </summary>
	public int fix_price
	{
		get{
			if(this.price != null)
				return (int)(this.price);
			
			return pre_fix_price;
		}
	}
	
	public int pre_fix_price
	{
		get{
			// int.MaxValue is the result for HELPER_POINT and for any shop type the switch does
			// not name, which keeps canBuyOne false unless the held amount reaches int.MaxValue.
			int price = int.MaxValue;
			
			switch(this.shop_type)
			{
				case MLConstantEnum.SHOP_TYPE.G:
					price = this.item_property.gold_price;
					break;
				case MLConstantEnum.SHOP_TYPE.MT:
					price = this.item_property.mt_price;
					break;
				case MLConstantEnum.SHOP_TYPE.HELPER_POINT:
					price = int.MaxValue;
					break;
			}
			return price;
		}
	}
	
	/// <summary>
	/// アイテムを1つ購入できるかどうか(在庫ではない、購入できるかどうか)
	/// </summary>
	public bool canBuyOne
	{
		get{
			// Compares the amount held in the currency matching shop_type; with a fix_price of 0
			// this is true whenever the held amount is not negative.
			return Global.param.user.user_param.GetHavePrice(this.shop_type) >= fix_price;
		}
	}

	public bool isSpecialPrice
	{
		// True exactly when the listing's own price overrides the master price, matching the first
		// branch of fix_price.
		get { return this.price != null; }
	}

	/// <summary>
	/// 最大で購入可能な個数を返す
	/// </summary>
	public int GetMaxBuyNum()
	{
		// A zero price would divide by zero on the next line, so a free item returns the cap of 99
		// at once.
		if(fix_price == 0)
			return 99;
		// Integer division rounds down: holding 1000 at price 30 gives 33, and holding 5000 at
		// price 10 gives 500, which the next line caps at 99. With fix_price at int.MaxValue the
		// quotient is 0 unless the held amount equals int.MaxValue.
		var buyNum = Global.param.user.user_param.GetHavePrice(this.shop_type) / fix_price;
		return buyNum > 99 ? 99 : buyNum;
	}

	public string GetMoneyUnit()
	{
		return AppUtility.GetMoneyUnit(this.shop_type);
	}

	/// <summary>
	/// NEWかどうか
	/// </summary>
	public bool isNew(NR_parts_user_shop_item[] user_shop_item)
	{
		// A null list means not new, while an empty list skips the checked test and goes on to the
		// date checks.
		if(user_shop_item == null)
			return false;
		
		//購入済みチェック
		var shopItem = user_shop_item.NotNull().FirstOrDefault(e=>e.item_id == this.item_id);
		if(shopItem != null && shopItem.is_check == 1)
			return false;
		
		// Both strings go through DateTime.Parse, so an unparsable created_at or regist_date
		// throws a FormatException here instead of returning false.
		var userRegistDate = DateTime.Parse(Global.param.user.user_param.created_at);
		var targetShopUserRegistDate = DateTime.Parse(this.regist_date);
		
		// A listing whose regist_date is earlier than the user's registration is never new,
		// whatever its created_at says.
		if(targetShopUserRegistDate < userRegistDate)
			return false;
		
		if(this.created_at == null)
			return false;
		// Reaching here means regist_date is on or after the user's registration; the item is new
		// only if created_at is too, and equal times count as new.
		var created_at = DateTime.Parse(this.created_at);
		if(created_at >= userRegistDate)
			return true;
		
		return false;
	}

	/// <summary>
	/// String fields are held in memory only as Base64 of their UTF-8 bytes, and the getter decodes
	/// on each read; null stays null in both directions.
	/// </summary>
	private string _shop_item_id_masked;
	private string _shop_item_id {
		get{ return _shop_item_id_masked != null ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(_shop_item_id_masked)) : null; }
		set{ _shop_item_id_masked = value != null ? Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	/// <summary>
	/// The m_ members give initialize read-write access while the public property exposes only the
	/// getter; the same layering repeats for every field below.
	/// </summary>
	private string m_shop_item_id { get { return _shop_item_id; } set { _shop_item_id = value; } }
	public string shop_item_id { get { return _shop_item_id; } }

	private string _relation_shop_item_id_masked;
	private string _relation_shop_item_id {
		get{ return _relation_shop_item_id_masked != null ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(_relation_shop_item_id_masked)) : null; }
		set{ _relation_shop_item_id_masked = value != null ? Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_relation_shop_item_id { get { return _relation_shop_item_id; } set { _relation_shop_item_id = value; } }
	public string relation_shop_item_id { get { return _relation_shop_item_id; } }

	/// <summary>
	/// Stored as the bitwise complement, so the zero default of _type_masked reads back as -1 until
	/// initialize writes a value.
	/// </summary>
	private int _type_masked;
	private int _type {
		get{ return ~_type_masked; }
		set{ _type_masked = ~value; }
	}
	private int m_type { get { return _type; } set { _type = value; } }
	public int type { get { return _type; } }

	private string _camp_id_masked;
	private string _camp_id {
		get{ return _camp_id_masked != null ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(_camp_id_masked)) : null; }
		set{ _camp_id_masked = value != null ? Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_camp_id { get { return _camp_id; } set { _camp_id = value; } }
	public string camp_id { get { return _camp_id; } }

	private int _item_type_masked;
	private int _item_type {
		// The setter applies complement then XOR and the getter undoes both, since ~(k ^ (k ^ ~v))
		// equals v; the zero default therefore reads back as ~k, not 0.
		get{ return ~(-136070924 ^ _item_type_masked); }
		set{ _item_type_masked = -136070924 ^ ~value; }
	}
	private int m_item_type { get { return _item_type; } set { _item_type = value; } }
	public int item_type { get { return _item_type; } }

	private string _item_id_masked;
	private string _item_id {
		get{ return _item_id_masked != null ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(_item_id_masked)) : null; }
		set{ _item_id_masked = value != null ? Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_item_id { get { return _item_id; } set { _item_id = value; } }
	public string item_id { get { return _item_id; } }

	/// <summary>
	/// The initializer and the XOR key differ only in the lowest bit, so num reads back as 1 before
	/// initialize.
	/// </summary>
	private int _num_masked = -1515170073;
	private int _num {
		get{ return -1515170074 ^ _num_masked; }
		set{ _num_masked = -1515170074 ^ value; }
	}
	private int m_num { get { return _num; } set { _num = value; } }
	public int num { get { return _num; } }

	/// <summary>
	/// Null is kept as null rather than encoded, so price.HasValue tells whether the listing
	/// overrides the master price.
	/// </summary>
	private int? _price_masked;
	private int? _price {
		get{
			if(_price_masked.HasValue)
				return 581770798 ^ _price_masked.Value;
			return null;
		}
		set{
			if(value.HasValue)
				_price_masked = 581770798 ^ value.Value;
			else
				_price_masked = null;
		}
	}
	private int? m_price { get { return _price; } set { _price = value; } }
	public int? price { get { return _price; } }

	/// <summary>
	/// The zero default XORs to the key itself, so no reads -1429602971 until initialize sets it.
	/// </summary>
	private int _no_masked;
	private int _no {
		get{ return -1429602971 ^ _no_masked; }
		set{ _no_masked = -1429602971 ^ value; }
	}
	private int m_no { get { return _no; } set { _no = value; } }
	public int no { get { return _no; } }

	private string _name_masked;
	private string _name {
		get{ return _name_masked != null ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(_name_masked)) : null; }
		set{ _name_masked = value != null ? Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_name { get { return _name; } set { _name = value; } }
	public string name { get { return _name; } }

	private string _description_masked;
	private string _description {
		get{ return _description_masked != null ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(_description_masked)) : null; }
		set{ _description_masked = value != null ? Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_description { get { return _description; } set { _description = value; } }
	public string description { get { return _description; } }

	/// <summary>
	/// Same complement scheme as type, so is_valid reads -1 before initialize.
	/// </summary>
	private int _is_valid_masked;
	private int _is_valid {
		get{ return ~_is_valid_masked; }
		set{ _is_valid_masked = ~value; }
	}
	private int m_is_valid { get { return _is_valid; } set { _is_valid = value; } }
	public int is_valid { get { return _is_valid; } }

	/// <summary>
	/// -1 is the complement of 0, so is_lock reads 0 before initialize.
	/// </summary>
	private int _is_lock_masked = -1;
	private int _is_lock {
		get{ return ~_is_lock_masked; }
		set{ _is_lock_masked = ~value; }
	}
	private int m_is_lock { get { return _is_lock; } set { _is_lock = value; } }
	public int is_lock { get { return _is_lock; } }

	/// <summary>
	/// The initializer equals the XOR key, so unlock_hr reads 0 before initialize.
	/// </summary>
	private int _unlock_hr_masked = 2099818684;
	private int _unlock_hr {
		get{ return 2099818684 ^ _unlock_hr_masked; }
		set{ _unlock_hr_masked = 2099818684 ^ value; }
	}
	private int m_unlock_hr { get { return _unlock_hr; } set { _unlock_hr = value; } }
	public int unlock_hr { get { return _unlock_hr; } }

	private string _unlock_quest_id_masked;
	private string _unlock_quest_id {
		get{ return _unlock_quest_id_masked != null ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(_unlock_quest_id_masked)) : null; }
		set{ _unlock_quest_id_masked = value != null ? Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_unlock_quest_id { get { return _unlock_quest_id; } set { _unlock_quest_id = value; } }
	public string unlock_quest_id { get { return _unlock_quest_id; } }

	private string _unlock_wanted_id_masked;
	private string _unlock_wanted_id {
		get{ return _unlock_wanted_id_masked != null ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(_unlock_wanted_id_masked)) : null; }
		set{ _unlock_wanted_id_masked = value != null ? Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_unlock_wanted_id { get { return _unlock_wanted_id; } set { _unlock_wanted_id = value; } }
	public string unlock_wanted_id { get { return _unlock_wanted_id; } }

	private string _unlock_talk_id_masked;
	private string _unlock_talk_id {
		get{ return _unlock_talk_id_masked != null ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(_unlock_talk_id_masked)) : null; }
		set{ _unlock_talk_id_masked = value != null ? Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_unlock_talk_id { get { return _unlock_talk_id; } set { _unlock_talk_id = value; } }
	public string unlock_talk_id { get { return _unlock_talk_id; } }

	private string _icon_file_masked;
	private string _icon_file {
		get{ return _icon_file_masked != null ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(_icon_file_masked)) : null; }
		set{ _icon_file_masked = value != null ? Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_icon_file { get { return _icon_file; } set { _icon_file = value; } }
	public string icon_file { get { return _icon_file; } }

	/// <summary>
	/// The default is encoded in the initializer so the getter returns it unchanged until
	/// initialize replaces it; end_date and regist_date follow the same pattern.
	/// </summary>
	private string _start_date_masked =
		Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("1000-1-1"));
	private string _start_date {
		get{ return _start_date_masked != null ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(_start_date_masked)) : null; }
		set{ _start_date_masked = value != null ? Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_start_date { get { return _start_date; } set { _start_date = value; } }
	public string start_date { get { return _start_date; } }

	private string _end_date_masked =
		Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("9999-12-31"));
	private string _end_date {
		get{ return _end_date_masked != null ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(_end_date_masked)) : null; }
		set{ _end_date_masked = value != null ? Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_end_date { get { return _end_date; } set { _end_date = value; } }
	public string end_date { get { return _end_date; } }

	private string _regist_date_masked =
		Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("1000-1-1"));
	private string _regist_date {
		get{ return _regist_date_masked != null ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(_regist_date_masked)) : null; }
		set{ _regist_date_masked = value != null ? Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_regist_date { get { return _regist_date; } set { _regist_date = value; } }
	public string regist_date { get { return _regist_date; } }

	private string _created_at_masked;
	private string _created_at {
		get{ return _created_at_masked != null ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(_created_at_masked)) : null; }
		set{ _created_at_masked = value != null ? Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_created_at { get { return _created_at; } set { _created_at = value; } }
	public string created_at { get { return _created_at; } }


	/// <summary>
	/// Returns false on a null dictionary or on the first key _parse rejects, and true only once
	/// all 22 fields have been written.
	/// </summary>
	public override bool initialize(Dictionary<object, object> i_Data)
	{
		if(i_Data == null) return false;

		// Each field is copied into a local, passed by ref to _parse and written back only when
		// _parse returns true; an early return leaves earlier fields already updated and later
		// ones at their prior values.
		string shopItemId = m_shop_item_id;
		if(!_parse(ref shopItemId, i_Data, "shop_item_id")) {
			return false;
		}
		m_shop_item_id = shopItemId;
		string relationShopItemId = m_relation_shop_item_id;
		// Several keys, this one included, pass false as a fourth argument to _parse; the other
		// calls leave that argument at its default.
		if(!_parse(ref relationShopItemId, i_Data, "relation_shop_item_id" , false)) {
			return false;
		}
		m_relation_shop_item_id = relationShopItemId;
		int typeValue = m_type;
		if(!_parse(ref typeValue, i_Data, "type")) {
			return false;
		}
		m_type = typeValue;
		string campId = m_camp_id;
		if(!_parse(ref campId, i_Data, "camp_id" , false)) {
			return false;
		}
		m_camp_id = campId;
		int itemType = m_item_type;
		if(!_parse(ref itemType, i_Data, "item_type")) {
			return false;
		}
		m_item_type = itemType;
		string itemId = m_item_id;
		if(!_parse(ref itemId, i_Data, "item_id")) {
			return false;
		}
		m_item_id = itemId;
		int numValue = m_num;
		if(!_parse(ref numValue, i_Data, "num")) {
			return false;
		}
		m_num = numValue;
		// The nullable overload is used so that price can stay null and fix_price can fall back to
		// the master price.
		int? priceValue = m_price;
		if(!_parse(ref priceValue, i_Data, "price")) {
			return false;
		}
		m_price = priceValue;
		int noValue = m_no;
		if (!_parse(ref noValue, i_Data, "no"))
		{
			return false;
		}
		m_no = noValue;
		string nameValue = m_name;
		if(!_parse(ref nameValue, i_Data, "name" , false)) {
			return false;
		}
		m_name = nameValue;
		string descriptionValue = m_description;
		if(!_parse(ref descriptionValue, i_Data, "description")) {
			return false;
		}
		m_description = descriptionValue;
		int isValid = m_is_valid;
		if(!_parse(ref isValid, i_Data, "is_valid")) {
			return false;
		}
		m_is_valid = isValid;
		int isLock = m_is_lock;
		if(!_parse(ref isLock, i_Data, "is_lock")) {
			return false;
		}
		m_is_lock = isLock;
		int unlockHr = m_unlock_hr;
		if(!_parse(ref unlockHr, i_Data, "unlock_hr")) {
			return false;
		}
		m_unlock_hr = unlockHr;
		string unlockQuestId = m_unlock_quest_id;
		if(!_parse(ref unlockQuestId, i_Data, "unlock_quest_id" , false)) {
			return false;
		}
		m_unlock_quest_id = unlockQuestId;
		string unlockWantedId = m_unlock_wanted_id;
		if(!_parse(ref unlockWantedId, i_Data, "unlock_wanted_id" , false)) {
			return false;
		}
		m_unlock_wanted_id = unlockWantedId;
		string unlockTalkId = m_unlock_talk_id;
		if(!_parse(ref unlockTalkId, i_Data, "unlock_talk_id" , false)) {
			return false;
		}
		m_unlock_talk_id = unlockTalkId;
		string iconFile = m_icon_file;
		if(!_parse(ref iconFile, i_Data, "icon_file" , false)) {
			return false;
		}
		m_icon_file = iconFile;
		string startDate = m_start_date;
		if(!_parse(ref startDate, i_Data, "start_date")) {
			return false;
		}
		m_start_date = startDate;
		string endDate = m_end_date;
		if(!_parse(ref endDate, i_Data, "end_date")) {
			return false;
		}
		m_end_date = endDate;
		string registDate = m_regist_date;
		if(!_parse(ref registDate, i_Data, "regist_date")) {
			return false;
		}
		m_regist_date = registDate;
		string createdAt = m_created_at;
		if(!_parse(ref createdAt, i_Data, "created_at" , false)) {
			return false;
		}
		m_created_at = createdAt;

		return true;
	}

	public string getCombinationData()
	{
		// Writes the 22 decoded fields in declaration order, each followed by a comma except
		// created_at, which ends the record with a semicolon; null strings and a null price add
		// nothing between their separators.
		StringBuilder builder = new StringBuilder();
		builder.Append(_shop_item_id).Append(",");
		builder.Append(_relation_shop_item_id).Append(",");
		builder.Append(_type).Append(",");
		builder.Append(_camp_id).Append(",");
		builder.Append(_item_type).Append(",");

		builder.Append(_item_id).Append(",");
		builder.Append(_num).Append(",");
		builder.Append(_price).Append(",");
		builder.Append(_no).Append(",");
		builder.Append(_name).Append(",");

		builder.Append(_description).Append(",");
		builder.Append(_is_valid).Append(",");
		builder.Append(_is_lock).Append(",");
		builder.Append(_unlock_hr).Append(",");
		builder.Append(_unlock_quest_id).Append(",");
		builder.Append(_unlock_wanted_id).Append(",");

		builder.Append(_unlock_talk_id).Append(",");
		builder.Append(_icon_file).Append(",");
		builder.Append(_start_date).Append(",");
		builder.Append(_end_date).Append(",");

		builder.Append(_regist_date).Append(",");
		builder.Append(_created_at).Append(";");

		return builder.ToString();
	}
}
