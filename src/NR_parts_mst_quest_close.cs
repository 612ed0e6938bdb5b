/*
 * Holds one quest-choice master row: initialize copies an ID string and an integer type out of a
 * key/value dictionary, and getCombinationData joins them into one record string. Both values are
 * kept in encoded backing fields and decoded by private accessors on each read, so the public
 * getters only ever return plain values.
 */
using System;
using System.Text;

/// <summary>
/// 任務選択肢マスタパーツ
/// </summary>
[Serializable]
public class NR_parts_mst_quest_close : NR_Base_parts
{
	private string quest_close_id_;
	private int type_;

	/// <summary>Field : 任務選択肢ID.</summary>
	private string m_quest_close_id
	{
		get
		{
			return this.quest_close_id_ != null ? Encoding.UTF8.GetString(Convert.FromBase64String(this.quest_close_id_)) : null;
		}

		set
		{
			this.quest_close_id_ = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	/// <summary>Property : 任務選択肢ID.</summary>
	public string quest_close_id { get { return this.m_quest_close_id; } }

	/// <summary>Field : 選択肢の種類.</summary>
	private int m_type
	{
		get
		{
			// XOR with -1 flips every bit, the same as ~, so a type of 3 is stored as -4 and read
			// back as 3.
			return this.type_ ^ -1;
		}

		set
		{
			this.type_ = value ^ -1;
		}
	}

	/// <summary>Property : 選択肢の種類.</summary>
	public int type { get { return this.m_type; } }
	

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
		int vwork_int;
		vwork_str = this.m_quest_close_id;
		if( !this._parse( ref vwork_str, i_Data, "quest_close_id", true ) )
		{
			return false;
		}
		this.m_quest_close_id = vwork_str;
		vwork_int = this.m_type;
		if( !this._parse( ref vwork_int, i_Data, "type" ) )
		{
			return false;
		}
		this.m_type = vwork_int;
		
		return true;
	}
	/// <summary>
	/// 各値を結合して１つの文字列にする
	/// </summary>
	public string getCombinationData()
	{
		StringBuilder sb = new StringBuilder();
		return sb.Append(this.m_quest_close_id + "," + this.m_type + ";").ToString();
	}
}
