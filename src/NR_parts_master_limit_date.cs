/*
 * Pairs a master data kind name with its update date, both held as Base64 of UTF-8 and read from a
 * keyed dictionary by initialize, name first, then date.
 */
using UnityEngine;
using System.Collections.Generic;

// マスタデータ更新日パーツ
[System.Serializable]
public class NR_parts_master_limit_date : NR_Base_parts {
	// クラスに依存しないメンバ変数定義は こちらで

	// クラスに依存するメンバ変数定義は こちらで
	// マスタデータ種類
	private string m_name {
		get {
			// Each read decodes a fresh string from the stored Base64, and a null field reads as
			// null.
			return this.m_enc_name != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(this.m_enc_name)) : null;
		}
		set {
			this.m_enc_name = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	private string m_enc_name;
	// マスタデータ種類
	public string name {
		get {return this.m_name;}
	}

	// マスタデータ更新日
	private string m_limit_date {
		get {
			return this.m_enc_limit_date != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(this.m_enc_limit_date)) : null;
		}
		set {
			this.m_enc_limit_date = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	private string m_enc_limit_date;
	// マスタデータ更新日
	public string limit_date {
		get {return this.m_limit_date;}
	}


	// パーツを再生成します
	public override bool initialize( Dictionary<object, object> i_Data) {
		do {
			if (i_Data == null) {return false;}
			// name
			string lname=this.m_name;
			// Uses false as the last _parse argument, as the maintenance part does for its
			// strings.
			if (!this._parse(ref lname, i_Data, "name", false)) {return false;}
			this.m_name = lname;
			// limit_date
			string llimit_date=this.m_limit_date;
			// A failure here returns false after name has already been replaced.
			if (!this._parse(ref llimit_date, i_Data, "limit_date", false)) {return false;}
			this.m_limit_date = llimit_date;
		} while (false);
		return true;
	}
}
