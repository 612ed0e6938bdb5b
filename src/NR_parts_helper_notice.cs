/*
 * Holds three nullable counters read from a keyed dictionary: friends helped, hunts helped and
 * points received. Each value lives only in a masked backing field. The private property unmasks
 * it on read and masks it on write, and the public property only reads. initialize copies the
 * current value into a local, lets the base class's _parse update it from the dictionary, then
 * writes it back through the masking setter, returning false at the first key that fails.
 */
using UnityEngine;
using System.Collections.Generic;

// ヘルパー関連お知らせ用パーツ
[System.Serializable]
public class NR_parts_helper_notice : NR_Base_parts {
	// クラスに依存しないメンバ変数定義は こちらで

	// クラスに依存するメンバ変数定義は こちらで
	// フレンド助けた人数
	private int? m_enc_friend_help_num;
	// フレンド助けた人数
	private int? m_friend_help_num {
		get {
			int? lBuffer =this.m_enc_friend_help_num;
			// XOR with the same constant undoes the setter's XOR, and a null backing field stays
			// null instead of becoming a number.
			return ((int?)((lBuffer == null) ? ((int?)null) : ((int?)((int)(lBuffer ^ 887523391)))));
		}
		set {
			this.m_enc_friend_help_num = ((int?)((value == null) ? ((int?)null) : ((int?)((int)(value ^ 887523391)))));
		}
	}
	// フレンド助けた人数
	public int? friend_help_num {
		get {return this.m_friend_help_num;}
	}

	// ハント助けた人数
	private int? m_enc_hunter_help_num;
	// ハント助けた人数
	private int? m_hunter_help_num {
		get {
			int? lBuffer =this.m_enc_hunter_help_num;
			// The setter stores ~value ^ K and this returns ~(stored ^ K). Since ~a ^ K equals ~(a
			// ^ K), the two NOTs cancel and the original count comes back.
			return ((int?)((lBuffer == null) ? ((int?)null) : ((int?)((int)(~(lBuffer ^ 934303416))))));
		}
		set {
			this.m_enc_hunter_help_num = ((int?)((value == null) ? ((int?)null) : ((int?)((int)(~value ^ 934303416)))));
		}
	}
	// ハント助けた人数
	public int? hunter_help_num {
		get {return this.m_hunter_help_num;}
	}

	// 受け取りポイント
	private int? m_enc_get_helper_point;
	// 受け取りポイント
	private int? m_get_helper_point {
		get {
			int? lBuffer =this.m_enc_get_helper_point;
			return ((int?)((lBuffer == null) ? ((int?)null) : ((int?)((int)(~(lBuffer ^ -1530418529))))));
		}
		set {
			this.m_enc_get_helper_point = ((int?)((value == null) ? ((int?)null) : ((int?)((int)(~value ^ -1530418529)))));
		}
	}
	// 受け取りポイント
	public int? get_helper_point {
		get {return this.m_get_helper_point;}
	}



	// パーツを再生成します
	public override bool initialize( Dictionary<object, object> i_Data) {
		do {
			if (i_Data == null) {return false;}
			// friend_help_num
			int? lfriend_help_num=this.m_friend_help_num;
			// The current value is passed by ref, so _parse updates it in place. It is written
			// back only when _parse returns true.
			if (!this._parse(ref lfriend_help_num, i_Data, "friend_help_num")) {return false;}
			this.m_friend_help_num = lfriend_help_num;
			// hunter_help_num
			int? lhunter_help_num=this.m_hunter_help_num;
			if (!this._parse(ref lhunter_help_num, i_Data, "hunter_help_num")) {return false;}
			this.m_hunter_help_num = lhunter_help_num;
			// get_helper_point
			int? lget_helper_point=this.m_get_helper_point;
			if (!this._parse(ref lget_helper_point, i_Data, "get_helper_point")) {return false;}
			this.m_get_helper_point = lget_helper_point;
		} while (false);
		return true;
	}
}
