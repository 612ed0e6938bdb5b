/*
 * Holds one NG-word row: an integer ID masked by XOR and the word stored as Base64 of UTF-8. Both
 * are filled by initialize from a dictionary and read decoded through getters, and
 * getCombinationData emits them as one id,word; record.
 */
using System.Collections.Generic;

//------------------------------------------------------------------------
// mst_ng_word NGワード
//------------------------------------------------------------------------
[System.Serializable]
public class NR_parts_mst_ng_word : NR_Base_parts
{
	public NR_parts_mst_ng_word() {}

	private static string encodeString(string i_Value)
	{
		return i_Value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(i_Value)) : null;
	}

	private static string decodeString(string i_Value)
	{
		return i_Value != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(i_Value)) : null;
	}

	private int m_ng_word_id_value;
	/// <summary>
	/// The stored field starts at 0, so ng_word_id reads as the key until initialize writes it;
	/// afterwards v ^ K ^ K gives back v.
	/// </summary>
	private int m_ng_word_id { get { return -1274404280 ^ m_ng_word_id_value; } set { m_ng_word_id_value = -1274404280 ^ value; } }
	public int ng_word_id { get { return m_ng_word_id; } }

	///////////////////////////////////////////////////////////////////////////
	// NGワード
	private string m_ng_word_value;
	private string m_ng_word { get { return decodeString(m_ng_word_value); } set { m_ng_word_value = encodeString(value); } }
	public string ng_word { get { return m_ng_word; } }

	///////////////////////////////////////////////////////////////////////////
	// 初期化
	public override bool initialize(Dictionary<object, object> i_Data)
	{
		if (i_Data == null)
		{
			return false;
		}

		// ng_word_id
		int l_ng_word_id = m_ng_word_id;
		// Returns false if either column fails; a failure on ng_word leaves the new ID already
		// stored.
		if (!_parse(ref l_ng_word_id, i_Data, "ng_word_id")) { return false; }
		m_ng_word_id = l_ng_word_id;
		// ng_word
		string l_ng_word = m_ng_word;
		if (!_parse(ref l_ng_word, i_Data, "ng_word")) { return false; }
		m_ng_word = l_ng_word;
		
		return true;
	}

	public string getCombinationData() {
		var Builder = new System.Text.StringBuilder();

		// A null word gives just the ID, a comma and a semicolon.
		return Builder.Append(
			m_ng_word_id + "," +
			m_ng_word +
			";"
		).ToString();
    }
}
