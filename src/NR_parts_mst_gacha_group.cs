/*
 * Holds a gacha group record with a single string ID, which is kept as Base64 of its UTF-8 bytes
 * and decoded on each read.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class NR_parts_mst_gacha_group : NR_Base_parts
{

	//. @brief ガチャグループID 
	private string m_enc_gacha_group_id;
	public NR_parts_mst_gacha_group () {
		this.m_enc_gacha_group_id = null;
	}
	private string dec_gacha_group_id {
		get {
			return this.m_enc_gacha_group_id != null ? System.Text.Encoding.UTF8.GetString (System.Convert.FromBase64String (this.m_enc_gacha_group_id)) : null;
		}
		set {
			string tmp;
			tmp = value;
			this.m_enc_gacha_group_id = tmp != null ? System.Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (tmp)) : null;
		}
	}
	private string m_gacha_group_id {
		get {
			{
				return this.dec_gacha_group_id;
			}
		}
		set {
			this.dec_gacha_group_id = value;
		}
	}

	public string gacha_group_id {
		get { return this.m_gacha_group_id; }
	}

	//. データを初期化する 
	public override bool initialize (Dictionary<object,object> i_Data)
	{
		// A null row, or a gacha_group_id that _parse rejects, returns false; otherwise the parsed
		// value is re-encoded into the field.
		if (i_Data == null) {
			return false;
		}
		string _tmp_strValue;
		_tmp_strValue = dec_gacha_group_id;
		if (!this._parse (ref _tmp_strValue, i_Data, "gacha_group_id", true)) {
			return false;
		}
		dec_gacha_group_id = _tmp_strValue;
		return true;
	}

        public string getCombinationData()
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder ();
			// A null ID yields just ";", and the ID "G1" yields "G1;".
			return builder.Append (dec_gacha_group_id + ";").ToString ();
		}
 
}
