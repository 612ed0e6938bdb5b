/*
 * Represents one user-owned tank-other item that is filled from a key/value dictionary and reads
 * its catalog data from a master record fetched on first use. initialize fills five masked backing
 * fields through private accessors that encode on write and decode on read. getCombinationData
 * joins the decoded values into one record string. Every catalog property reads through
 * master_data, so tank_other_id should be set before any of them is used.
 */
using System;
using System.Collections.Generic;
using System.Text;

[Serializable]
public class NR_parts_user_tank_other : NR_Base_parts, global::IItemPropertyUser
{
	// Param
	private bool m_bUse = false;
	
	/// <summary>
	/// Check the usage flag.
	/// </summary>
	/// <returns>If this item has been used, returns true</returns>
	public bool CheckEnableUsed()
	{
		return this.m_bUse;
	}
	
	/// <summary>
	/// Set the usage flag.
	/// </summary>
	public void UseOther()
	{
		this.m_bUse = true;
	}
	
	private NR_parts_mst_tank_other m_master_data = null;
	public NR_parts_mst_tank_other master_data {
		get
		{
			// The lookup runs once per instance and its result is kept, so a later change to
			// tank_other_id does not refresh it. A null result is fetched again on the next
			// access.
			if(this.m_master_data == null)
			{
				this.m_master_data = Global.param.master.GetMstTankOtherData(this.tank_other_id, true);
			}
			return this.m_master_data;
		}
	}

	#region NR_parts_user_item_equip Property
	public string item_id { get { return this.master_data.item_id; } }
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
	#endregion

	// for IItem
	public IItemPropertyMaster property_master { get { return this.master_data; } }
	/// <summary>
	/// Each instance stands for a single item, so the count is fixed at one.
	/// </summary>
	public int num { get { return 1; } }
	public long user_item_id { get { return this.user_tank_other_id; } }

	private long __user_tank_other_id;
	/// <summary>
	/// The backing field holds the complemented value XORed with a constant, and the getter applies
	/// the same steps in reverse, so a read returns what was written.
	/// </summary>
	private long m_user_tank_other_id { get { return ~(-202841897L ^ this.__user_tank_other_id); } set { this.__user_tank_other_id = -202841897L ^ ~value; } }
	public long user_tank_other_id { get { return this.m_user_tank_other_id; } }

	private long __user_id;
	private long m_user_id { get { return 404448316L ^ this.__user_id; } set { this.__user_id = 404448316L ^ value; } }
	public long user_id { get { return this.m_user_id; } }

	private long? __user_tank_id = null;
	/// <summary>
	/// A null value passes through unmasked; only a present value is XORed.
	/// </summary>
	private long? m_user_tank_id { get { return this.__user_tank_id != null ? (long?)(677737850L ^ (long)this.__user_tank_id) : null; } set { this.__user_tank_id = value != null ? (long?)(677737850L ^ (long)value) : null; } }
	public long? user_tank_id { get { return this.m_user_tank_id; } }

	private int __is_protect = 586114734;
	private int m_is_protect { get { return ~(-586114735 ^ this.__is_protect); } set { this.__is_protect = -586114735 ^ ~value; } }
	public int is_protect { get { return this.m_is_protect; } }

	private string __tank_other_id;
	/// <summary>
	/// The text is kept as Base64 of its UTF-8 bytes and decoded on every read; null stays null.
	/// </summary>
	private string m_tank_other_id { get { return this.__tank_other_id == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(this.__tank_other_id)); } set { this.__tank_other_id = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); } }
	public string tank_other_id { get { return this.m_tank_other_id; } }

	public override bool initialize(Dictionary<object, object> i_Data)
	{
		if (i_Data == null)
		{
			return false;
		}
		{
			// Each block seeds tmp with the current decoded value, lets _parse update it, and
			// writes it back only when parsing succeeds. A failure returns false at once and
			// leaves the fields parsed before it already changed.
			long tmp = this.m_user_tank_other_id;
			if (!this._parse(ref tmp, i_Data, "user_tank_other_id")) { return false; }
			this.m_user_tank_other_id = tmp;
		}
		{
			long tmp = this.m_user_id;
			if (!this._parse(ref tmp, i_Data, "user_id")) { return false; }
			this.m_user_id = tmp;
		}
		{
			long? tmp = this.m_user_tank_id;
			if (!this._parse(ref tmp, i_Data, "user_tank_id")) { return false; }
			this.m_user_tank_id = tmp;
		}
		{
			int tmp = this.m_is_protect;
			if (!this._parse(ref tmp, i_Data, "is_protect")) { return false; }
			this.m_is_protect = tmp;
		}
		{
			string tmp = this.m_tank_other_id;
			if (!this._parse(ref tmp, i_Data, "tank_other_id", true)) { return false; }
			this.m_tank_other_id = tmp;
		}
		return true;
	}

	public string getCombinationData()
	{
		StringBuilder sq = new StringBuilder();
		// Fields are comma separated and the record ends with a semicolon. A null user_tank_id
		// appends nothing: ids 5 and 7, no tank, protect 0 and id abc give 5,7,,0,abc;.
		return sq.Append(this.m_user_tank_other_id)
			.Append(',').Append(this.m_user_id).Append(',').Append(this.m_user_tank_id)
			.Append(',').Append(this.m_is_protect)
			.Append(',').Append(this.m_tank_other_id)
			.Append(';').ToString();
	}
}
