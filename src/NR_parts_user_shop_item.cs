/*
 * Holds one user shop item row with five columns: two XOR-masked long ids, two Base64-stored
 * string ids and an XOR-masked check flag. initialize fills them from a dictionary in order and
 * stops at the first failing _parse. The IItemPropertyUser members expose the row, with is_protect
 * fixed at 0 and the remaining item attributes forwarded to master_data. getCombinationData writes
 * the five decoded values as one semicolon-terminated record.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

/// <summary>
/// ショップ装備品(ユーザー)パーツ
/// </summary>
[System.Serializable]
public class NR_parts_user_shop_item : NR_Base_parts
	, IItemPropertyUser
{
	/// <summary>
	/// ショップ装備品(ユーザー)ID(t_user_shop_item.user_shop_item_id)
	/// </summary>
	long m_user_shop_item_id{ get{ return secure_user_shop_item_id; } set{ secure_user_shop_item_id = value; } } long secure_user_shop_item_id { get { return 1146477877L ^ enc_user_shop_item_id; } set { enc_user_shop_item_id = 1146477877L ^ value; } } long enc_user_shop_item_id;
	/// <summary>
	/// Plain read of the decoded id; the stored form is the id XORed with 1146477877L.
	/// </summary>
	public long user_shop_item_id{ get { return m_user_shop_item_id; } }
	/// <summary>
	/// The generic item id read through the interface; it is the same value as user_shop_item_id.
	/// </summary>
	public long user_item_id { get { return user_shop_item_id; } }

	/// <summary>
	/// ユーザーID(t_user_shop_item.user_id)
	/// </summary>
	long m_user_id{ get{ return secure_user_id; } set{ secure_user_id = value; } } long secure_user_id { get { return 2087750338L ^ enc_user_id; } set { enc_user_id = 2087750338L ^ value; } } long enc_user_id;
	/// <summary>
	/// XOR only, with no complement, so set and get are the same operation.
	/// </summary>
	public long user_id{ get { return m_user_id; } }

	/// <summary>
	/// ショップ装備品ID(t_user_shop_item.shop_item_id)
	/// </summary>
	string m_shop_item_id{ get{ return secure_shop_item_id; } set{ secure_shop_item_id = value; } } string secure_shop_item_id { get { return enc_shop_item_id != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(enc_shop_item_id)) : null; } set { enc_shop_item_id = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; } } string enc_shop_item_id;
	/// <summary>
	/// Stored as Base64 of UTF-8, with null kept as null.
	/// </summary>
	public string shop_item_id{ get { return m_shop_item_id; } }

	/// <summary>
	/// アイテムID(t_user_shop_item.item_id)
	/// </summary>
	string m_item_id{ get{ return secure_item_id; } set{ secure_item_id = value; } } string secure_item_id { get { return enc_item_id != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(enc_item_id)) : null; } set { enc_item_id = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; } } string enc_item_id;
	/// <summary>
	/// Encoded the same way as shop_item_id.
	/// </summary>
	public string item_id{ get { return m_item_id; } }

	/// <summary>
	/// 確認フラグ(t_user_shop_item.is_check)
	/// </summary>
	int m_is_check{ get{ return secure_is_check; } set{ secure_is_check = value; } } int secure_is_check { get { return 1553204574 ^ enc_is_check; } set { enc_is_check = 1553204574 ^ value; } } int enc_is_check = 1553204574;
	/// <summary>
	/// -1:未確認
	/// </summary>
	public int is_check{ get { return m_is_check; } }

	/// <summary>
	/// データセット
	/// </summary>
	/// <param name="i_data"></param>
	/// <returns></returns>
	public override bool initialize(Dictionary<object, object> i_Data)
	{
		// A null dictionary returns false and leaves every field unchanged.
		if(i_Data == null)
		{
			return false;
		}

		// ショップ装備品(ユーザー)ID
		long user_shop_item_id_tmp = secure_user_shop_item_id;
		// Each column starts from its current decoded value, is parsed by ref, then re-encoded. A
		// false result leaves the earlier columns updated and the later ones as they were.
		if(!_parse(ref user_shop_item_id_tmp, i_Data, "user_shop_item_id"))
		{
			return false;
		}
		secure_user_shop_item_id = user_shop_item_id_tmp;
		// ユーザーID
		long user_id_tmp = secure_user_id;
		if(!_parse(ref user_id_tmp, i_Data, "user_id"))
		{
			return false;
		}
		secure_user_id = user_id_tmp;
		// ショップ装備品ID
		string shop_item_id_tmp = secure_shop_item_id;
		// shop_item_id is the only column here parsed with the extra false argument.
		if(!_parse(ref shop_item_id_tmp, i_Data, "shop_item_id", false))
		{
			return false;
		}
		secure_shop_item_id = shop_item_id_tmp;
		// アイテムID
		string item_id_tmp = secure_item_id;
		if(!_parse(ref item_id_tmp, i_Data, "item_id"))
		{
			return false;
		}
		secure_item_id = item_id_tmp;
		// 確認フラグ
		int is_check_tmp = secure_is_check;
		if(!_parse(ref is_check_tmp, i_Data, "is_check"))
		{
			return false;
		}
		secure_is_check = is_check_tmp;
		// Reached only after all five columns succeed.
		return true;
	}

	// マスタ
	public NR_parts_mst_shop_item master_data { get { return m_master_data; } }
	private NR_parts_mst_shop_item m_master_data = null;

	/// <summary>
	/// Returns master_data's item_property, not master_data itself.
	/// </summary>
	public IItemPropertyMaster property_master { get { return this.master_data.item_property; } }

	// IItemのimplements
	public int num { get { return this.master_data.num; } }
	/// <summary>
	/// These members read master_data on every call and keep no copy of their own.
	/// </summary>
	public string name { get { return this.master_data.name; } }
	public int type { get { return this.master_data.type; } }
	public int kind { get { return this.master_data.kind; } }
	public int rarity { get { return this.master_data.rarity; } }
	public int is_disposable { get { return this.master_data.is_disposable; } }
	public int gold_price { get { return this.master_data.gold_price; } }
	public int mt_price { get { return this.master_data.mt_price; } }
	public int sale_price { get { return this.master_data.sale_price; } }
	public int table_type { get { return this.master_data.table_type; } }
	public string icon { get { return this.master_data.icon; } }
	/// <summary>
	/// Reported as 0 whatever the row holds; this class has no protect column.
	/// </summary>
	public int is_protect { get { return 0; } }

	/// <summary>
	/// 結合データ取得
	/// </summary>
	public string getCombinationData()
	{
		StringBuilder sb = new StringBuilder();
		// With ids 3 and 9, shop_item_id s1, item_id i1 and is_check -1, the result is
		// "3,9,s1,i1,-1;". A null string prints as empty.
		return sb.Append(string.Concat(new object[]{secure_user_shop_item_id,",",secure_user_id,",",secure_shop_item_id,",",secure_item_id,",",secure_is_check,";"})).ToString();
	}
}
