/*
 * Holds a received quest's user quest ID, status and progress, each an integer masked in its
 * backing field and unmasked by a private property. initialize reads them from a keyed dictionary
 * in that order via _parse and returns false at the first failure, after any earlier fields have
 * been written.
 */
using UnityEngine;
using System.Collections.Generic;

// 受注済みクエスト情報パーツ
[System.Serializable]
public class NR_parts_receive_quest : NR_Base_parts {
	// クラスに依存しないメンバ変数定義は こちらで

	// クラスに依存するメンバ変数定義は こちらで
	// 受注データ ユーザークエストID
	private int m_user_quest_id {
		get {
			// XOR only: the setter and getter use the same constant, so applying it twice returns
			// the stored ID.
			return -271766775 ^ this.m_enc_user_quest_id;
		}
		set {
			this.m_enc_user_quest_id = -271766775 ^ value;
		}
	}
	private int m_enc_user_quest_id;
	// 受注データ ユーザークエストID
	public int user_quest_id {
		get {return this.m_user_quest_id;}
	}

	// ステータス
	private int m_status {
		get {
			return -932112248 ^ this.m_enc_status;
		}
		set {
			this.m_enc_status = -932112248 ^ value;
		}
	}
	private int m_enc_status;
	// ステータス
	public int status {
		get {return this.m_status;}
	}

	// 進捗
	private int m_progress {
		get {
			// Undoes the setter's NOT-then-XOR. Progress uses both steps, while the other two
			// fields use XOR alone.
			return ~(1898495212 ^ this.m_enc_progress);
		}
		set {
			this.m_enc_progress = 1898495212 ^ ~value;
		}
	}
	private int m_enc_progress;
	// 進捗
	public int progress {
		get {return this.m_progress;}
	}


	// パーツを再生成します
	public override bool initialize( Dictionary<object, object> i_Data) {
		do {
			if (i_Data == null) {return false;}
			// user_quest_id
			int luser_quest_id=this.m_user_quest_id;
			if (!this._parse(ref luser_quest_id, i_Data, "user_quest_id")) {return false;}
			this.m_user_quest_id = luser_quest_id;
			// status
			int lstatus=this.m_status;
			if (!this._parse(ref lstatus, i_Data, "status")) {return false;}
			this.m_status = lstatus;
			// progress
			int lprogress=this.m_progress;
			if (!this._parse(ref lprogress, i_Data, "progress")) {return false;}
			this.m_progress = lprogress;
		} while (false);
		// Reaching this return means all three keys parsed and were written back.
		return true;
	}
}
