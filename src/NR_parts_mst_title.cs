/*
 * Holds one title's ID, name, number and description, read from a keyed dictionary. Strings are
 * stored as Base64 of UTF-8 and the number as a NOT-and-XOR masked integer. The private properties
 * convert on each access, and the public ones only read. initialize parses title_id, name, no and
 * description in that order, writing each back after its own successful parse and returning false
 * at the first failure, so earlier fields may already be changed.
 */
using UnityEngine;
using System.Collections.Generic;

// 称号パーツ
[System.Serializable]
public class NR_parts_mst_title : NR_Base_parts {
	// クラスに依存しないメンバ変数定義は こちらで

	// クラスに依存するメンバ変数定義は こちらで
	// 称号ID
	private string m_title_id {
		get {
			return this.m_enc_title_id != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(this.m_enc_title_id)) : null;
		}
		set {
			this.m_enc_title_id = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	private string m_enc_title_id;
	// 称号ID
	public string title_id {
		get {return this.m_title_id;}
	}

	// 名前
	private string m_name {
		get {
			return this.m_enc_name != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(this.m_enc_name)) : null;
		}
		set {
			this.m_enc_name = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	private string m_enc_name;
	// 名前
	public string name {
		get {return this.m_name;}
	}

	// 称号 番号
	private int m_no {
		get {
			// Reverses the setter's NOT-then-XOR masking. For example, with the constant written
			// K, storing 3 keeps K ^ -4, and reading gives ~(K ^ K ^ -4) = ~(-4) = 3.
			return ~(224711142 ^ this.m_enc_no);
		}
		set {
			this.m_enc_no = 224711142 ^ ~value;
		}
	}
	private int m_enc_no;
	// 称号 番号
	public int no {
		get {return this.m_no;}
	}

	// 説明
	private string m_description {
		get {
			return this.m_enc_description != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(this.m_enc_description)) : null;
		}
		set {
			this.m_enc_description = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	private string m_enc_description;
	// 説明
	public string description {
		get {return this.m_description;}
	}


	// パーツを再生成します
	public override bool initialize( Dictionary<object, object> i_Data) {
		do {
			if (i_Data == null) {return false;}
			// title_id
			string ltitle_id=this.m_title_id;
			// All three strings in this part pass true as the last argument to _parse.
			if (!this._parse(ref ltitle_id, i_Data, "title_id", true)) {return false;}
			this.m_title_id = ltitle_id;
			// name
			string lname=this.m_name;
			if (!this._parse(ref lname, i_Data, "name", true)) {return false;}
			this.m_name = lname;
			// no
			int lno=this.m_no;
			// The int overload of _parse is called with no flag argument.
			if (!this._parse(ref lno, i_Data, "no")) {return false;}
			this.m_no = lno;
			// description
			string ldescription=this.m_description;
			if (!this._parse(ref ldescription, i_Data, "description", true)) {return false;}
			this.m_description = ldescription;
		} while (false);
		return true;
	}
}
