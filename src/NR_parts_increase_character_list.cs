/*
 * Holds one display string for a collection effect, filled from a keyed dictionary by initialize.
 */
using UnityEngine;
using System.Collections.Generic;

// 図鑑演出用パーツ
[System.Serializable]
public class NR_parts_increase_character_list : NR_Base_parts {
	// クラスに依存しないメンバ変数定義は こちらで

	// クラスに依存するメンバ変数定義は こちらで
	// 演出表示用
	private string m_increase_gloss {
		get {
			// The string is kept as Base64 of its UTF-8 bytes and decoded on every read. A null
			// backing field reads as null, and an empty string round-trips as empty.
			return this.m_enc_increase_gloss != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(this.m_enc_increase_gloss)) : null;
		}
		set {
			this.m_enc_increase_gloss = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	private string m_enc_increase_gloss;
	// 演出表示用
	public string increase_gloss {
		get {return this.m_increase_gloss;}
	}



	// パーツを再生成します
	public override bool initialize( Dictionary<object, object> i_Data) {
		do {
			if (i_Data == null) {return false;}
			// increase_gloss
			string lincrease_gloss=this.m_increase_gloss;
			// A false result from _parse makes initialize return false and leaves the stored
			// string unchanged.
			if (!this._parse(ref lincrease_gloss, i_Data, "increase_gloss", true)) {return false;}
			this.m_increase_gloss = lincrease_gloss;
		} while (false);
		return true;
	}
}
