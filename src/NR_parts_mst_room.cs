/*
 * Holds one room master row, an ID and a name, each stored as Base64 of its UTF-8 bytes and
 * decoded on every read. initialize fills both from a dictionary in order, ID first, and returns
 * false at the first failure; getCombinationData returns them as "id,name;".
 */
using System;
using System.Text;

/// <summary>
/// 部屋テーブルマスタパーツ
/// </summary>
[Serializable]
public class NR_parts_mst_room : NR_Base_parts
{
	private string room_id_;
	private string name_;

	/// <summary>Field : 部屋ID.</summary>
	private string m_room_id
	{
		get
		{
			// A null backing field reads as null rather than being decoded; any non-null value
			// must be valid Base64, which is what the setter produces.
			return this.room_id_ != null ? Encoding.UTF8.GetString(Convert.FromBase64String(this.room_id_)) : null;
		}

		set
		{
			this.room_id_ = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	/// <summary>Property : 部屋ID.</summary>
	public string room_id { get { return this.m_room_id; } }

	/// <summary>Field : 部屋名.</summary>
	private string m_name
	{
		get
		{
			return this.name_ != null ? Encoding.UTF8.GetString(Convert.FromBase64String(this.name_)) : null;
		}

		set
		{
			this.name_ = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	/// <summary>Property : 部屋名.</summary>
	public string name { get { return this.m_name; } }
	

	/// <summary>
	/// データから復元.
	/// </summary>
	/// <returns>成否 (true:成功).</returns>
	/// <param name="i_Data">データ.</param>
	public override bool initialize( System.Collections.Generic.Dictionary<object, object> i_Data )
	{
		if( i_Data == null )
		{
			return false;
		}
		string vwork_str;
		vwork_str = this.m_room_id;
		if( !this._parse( ref vwork_str, i_Data, "room_id", true ) )
		{
			return false;
		}
		this.m_room_id = vwork_str;
		vwork_str = this.m_name;
		if( !this._parse( ref vwork_str, i_Data, "name", true ) )
		{
			return false;
		}
		this.m_name = vwork_str;
		
		return true;
	}
	/// <summary>
	/// 各値を結合して１つの文字列にする
	/// </summary>
	public string getCombinationData()
	{
		StringBuilder sb = new StringBuilder();
		// For room_id "r1" and name "Hall" this yields "r1,Hall;".
		return sb.Append(this.m_room_id + "," + this.m_name + ";").ToString();
	}
}
