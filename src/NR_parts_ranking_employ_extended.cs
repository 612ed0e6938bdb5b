/*
 * Joins a ranking employ part and a user summary part, both optional, each built from its own
 * nested dictionary by initialize.
 */
using UnityEngine;
using System.Collections.Generic;

// ランキング登用データパーツ
[System.Serializable]
public class NR_parts_ranking_employ_extended : NR_Base_parts {
	// クラスに依存しないメンバ変数定義は こちらで

	// クラスに依存するメンバ変数定義は こちらで
	// ランキング登用情報
	private NR_parts_ranking_employ m_ranking_employ;
	// ランキング登用情報
	public NR_parts_ranking_employ ranking_employ {
		get {return this.m_ranking_employ;}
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
			// ranking_employ
			if (i_Data.ContainsKey("ranking_employ")) {if (typeof(Dictionary<object, object>) != i_Data["ranking_employ"].GetType()) {return false;}
				this.m_ranking_employ = new NR_parts_ranking_employ();
				if (!this.m_ranking_employ.initialize((Dictionary<object, object>)i_Data["ranking_employ"])) {return false;}
			}
			// user_summary
			if (i_Data.ContainsKey("user_summary")) {if (typeof(Dictionary<object, object>) != i_Data["user_summary"].GetType()) {return false;}
				this.m_user_summary = new NR_parts_user_summary();
				if (!this.m_user_summary.initialize((Dictionary<object, object>)i_Data["user_summary"])) {return false;}
			}
		} while (false);
		return true;
	}
}
