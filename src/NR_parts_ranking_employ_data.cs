/*
 * Holds one ranking employ entry: its ID string, user ID, term ID, rank, employ count and an
 * optional nested user summary part. Each scalar is kept in a masked backing field, Base64 for the
 * string and XOR and/or NOT for the integers, and is unmasked by its private property. initialize
 * parses the scalars in order through the base class's _parse, then builds the summary from a
 * nested dictionary if one is present. Any failure returns false at once, leaving fields already
 * parsed changed.
 */
using UnityEngine;
using System.Collections.Generic;

// ランキング登用データパーツ
[System.Serializable]
public class NR_parts_ranking_employ_data : NR_Base_parts {
	// クラスに依存しないメンバ変数定義は こちらで

	// クラスに依存するメンバ変数定義は こちらで
	// 登用ID
	private string m_ranking_employ_id {
		get {
			return this.m_enc_ranking_employ_id != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(this.m_enc_ranking_employ_id)) : null;
		}
		set {
			this.m_enc_ranking_employ_id = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	private string m_enc_ranking_employ_id;
	// 登用ID
	public string ranking_employ_id {
		get {return this.m_ranking_employ_id;}
	}

	// ユーザ ID
	private int m_user_id {
		get {
			return ~(-292688683 ^ this.m_enc_user_id);
		}
		set {
			this.m_enc_user_id = -292688683 ^ ~value;
		}
	}
	private int m_enc_user_id;
	// ユーザ ID
	public int user_id {
		get {return this.m_user_id;}
	}

	// 登用ランキング期間情報ID
	private int m_employ_ranking_term_id {
		get {
			// NOT only, with no XOR constant: 0 is stored as -1, and 7 as -8.
			return ~this.m_enc_employ_ranking_term_id;
		}
		set {
			this.m_enc_employ_ranking_term_id = ~value;
		}
	}
	private int m_enc_employ_ranking_term_id;
	// 登用ランキング期間情報ID
	public int employ_ranking_term_id {
		get {return this.m_employ_ranking_term_id;}
	}

	// 順位
	private int m_rank {
		get {
			// XOR only, without NOT. The same constant in the setter makes the two cancel.
			return -1463823108 ^ this.m_enc_rank;
		}
		set {
			this.m_enc_rank = -1463823108 ^ value;
		}
	}
	private int m_enc_rank;
	// 順位
	public int rank {
		get {return this.m_rank;}
	}

	// 登用回数
	private int m_employ_count {
		get {
			return ~(1547610004 ^ this.m_enc_employ_count);
		}
		set {
			this.m_enc_employ_count = 1547610004 ^ ~value;
		}
	}
	private int m_enc_employ_count;
	// 登用回数
	public int employ_count {
		get {return this.m_employ_count;}
	}

	// ユーザ情報
	private NR_parts_user_summary m_user_summary;
	// ユーザ情報
	public NR_parts_user_summary user_summary {
		get {return this.m_user_summary;}
	}


	// パーツを再生成します
	public override bool initialize( Dictionary<object, object> i_Data) {
		do {
			if (i_Data == null) {return false;}
			// ranking_employ_id
			string lranking_employ_id=this.m_ranking_employ_id;
			if (!this._parse(ref lranking_employ_id, i_Data, "ranking_employ_id", true)) {return false;}
			this.m_ranking_employ_id = lranking_employ_id;
			// user_id
			int luser_id=this.m_user_id;
			if (!this._parse(ref luser_id, i_Data, "user_id")) {return false;}
			this.m_user_id = luser_id;
			// employ_ranking_term_id
			int lemploy_ranking_term_id=this.m_employ_ranking_term_id;
			if (!this._parse(ref lemploy_ranking_term_id, i_Data, "employ_ranking_term_id")) {return false;}
			this.m_employ_ranking_term_id = lemploy_ranking_term_id;
			// rank
			int lrank=this.m_rank;
			if (!this._parse(ref lrank, i_Data, "rank")) {return false;}
			this.m_rank = lrank;
			// employ_count
			int lemploy_count=this.m_employ_count;
			if (!this._parse(ref lemploy_count, i_Data, "employ_count")) {return false;}
			this.m_employ_count = lemploy_count;
			// user_summary
			if (i_Data.ContainsKey("user_summary")) {if (typeof(Dictionary<object, object>) != i_Data["user_summary"].GetType()) {return false;}
				// A fresh part is built each time and assigned before it is initialized, so if its
				// initialize fails, this field still points at the partly filled new part.
				this.m_user_summary = new NR_parts_user_summary();
				if (!this.m_user_summary.initialize((Dictionary<object, object>)i_Data["user_summary"])) {return false;}
			}
		} while (false);
		return true;
	}
}
