/*
 * Holds one present kind and the count of that kind left in the mailbox, both read from a keyed
 * dictionary by initialize.
 */
using UnityEngine;
using System.Collections.Generic;

// プレゼントBOX -> 受け取り確認 ー> プレゼント(種類別)パーツ
[System.Serializable]
public class NR_parts_presents_by_type : NR_Base_parts {
	// クラスに依存しないメンバ変数定義は こちらで

	// クラスに依存するメンバ変数定義は こちらで
	// 種類
	private int m_type {
		get {
			// Stored as the bitwise NOT alone, so a type of 0 is kept as -1 and a type of 5 as -6.
			// Applying NOT again restores it.
			return ~this.m_enc_type;
		}
		set {
			this.m_enc_type = ~value;
		}
	}
	private int m_enc_type;
	// 種類
	public int type {
		get {return this.m_type;}
	}

	// 郵便BOXに残っている個数
	private int m_number {
		get {
			return ~(1013807592 ^ this.m_enc_number);
		}
		set {
			this.m_enc_number = 1013807592 ^ ~value;
		}
	}
	private int m_enc_number;
	// 郵便BOXに残っている個数
	public int number {
		get {return this.m_number;}
	}



	// パーツを再生成します
	public override bool initialize( Dictionary<object, object> i_Data) {
		do {
			if (i_Data == null) {return false;}
			// type
			int ltype=this.m_type;
			if (!this._parse(ref ltype, i_Data, "type")) {return false;}
			this.m_type = ltype;
			// number
			int lnumber=this.m_number;
			if (!this._parse(ref lnumber, i_Data, "number")) {return false;}
			// Reached only if type parsed. A failure here returns false with type already updated.
			this.m_number = lnumber;
		} while (false);
		return true;
	}
}
