/*
 * Holds maintenance info: a numeric kind, an end time string and a message string, each kept in a
 * masked or Base64-encoded backing field and exposed read-only. initialize reads them from a keyed
 * dictionary in that order through the base class's _parse. It writes each field back right after
 * that field parses and returns false at the first failure.
 */
using UnityEngine;
using System.Collections.Generic;

// メンテナンスパーツ
[System.Serializable]
public class NR_parts_maintenance : NR_Base_parts {
	// クラスに依存しないメンバ変数定義は こちらで

	// クラスに依存するメンバ変数定義は こちらで
	// メンテナンス種類
	private int m_maintenance_type {
		get {
			// Plain XOR with one constant on both sides: applying it twice gives back the value,
			// so the getter undoes the setter.
			return -1928995896 ^ this.m_enc_maintenance_type;
		}
		set {
			this.m_enc_maintenance_type = -1928995896 ^ value;
		}
	}
	private int m_enc_maintenance_type;
	// メンテナンス種類
	public int maintenance_type {
		get {return this.m_maintenance_type;}
	}

	// メンテナンス終了日時
	private string m_end_date {
		get {
			// Decoded from Base64 UTF-8 on each read, and null stays null.
			return this.m_enc_end_date != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(this.m_enc_end_date)) : null;
		}
		set {
			this.m_enc_end_date = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	private string m_enc_end_date;
	// メンテナンス終了日時
	public string end_date {
		get {return this.m_end_date;}
	}

	// メンテナンスメッセージ
	private string m_message {
		get {
			return this.m_enc_message != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(this.m_enc_message)) : null;
		}
		set {
			this.m_enc_message = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	private string m_enc_message;
	// メンテナンスメッセージ
	public string message {
		get {return this.m_message;}
	}


	// パーツを再生成します
	public override bool initialize( Dictionary<object, object> i_Data) {
		do {
			if (i_Data == null) {return false;}
			// maintenance_type
			int lmaintenance_type=this.m_maintenance_type;
			if (!this._parse(ref lmaintenance_type, i_Data, "maintenance_type")) {return false;}
			this.m_maintenance_type = lmaintenance_type;
			// end_date
			string lend_date=this.m_end_date;
			// Both strings in this part pass false as the last argument to _parse, whereas the ID
			// strings in the item, title and quest mark parts pass true.
			if (!this._parse(ref lend_date, i_Data, "end_date", false)) {return false;}
			this.m_end_date = lend_date;
			// message
			string lmessage=this.m_message;
			if (!this._parse(ref lmessage, i_Data, "message", false)) {return false;}
			this.m_message = lmessage;
		} while (false);
		return true;
	}
}
