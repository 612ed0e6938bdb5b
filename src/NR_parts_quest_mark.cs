/*
 * Holds two ID lists for quest and hunt marks, each kept as one string rather than a parsed
 * collection. Both are stored as Base64 of UTF-8 and decoded on read. initialize fills them from a
 * keyed dictionary, dungeon list first, and returns false if either parse fails.
 */
using UnityEngine;
using System.Collections.Generic;

// クエスト・ハント マーク用パーツ
[System.Serializable]
public class NR_parts_quest_mark : NR_Base_parts {
	// クラスに依存しないメンバ変数定義は こちらで

	// クラスに依存するメンバ変数定義は こちらで
	// ダンジョンIDリスト
	private string m_dungeon_id_array {
		get {
			// No splitting happens here: callers get the whole string back, or null when nothing
			// has been stored.
			return this.m_enc_dungeon_id_array != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(this.m_enc_dungeon_id_array)) : null;
		}
		set {
			this.m_enc_dungeon_id_array = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	private string m_enc_dungeon_id_array;
	// ダンジョンIDリスト
	public string dungeon_id_array {
		get {return this.m_dungeon_id_array;}
	}

	// ハントIDリスト
	private string m_wanted_id_array {
		get {
			return this.m_enc_wanted_id_array != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(this.m_enc_wanted_id_array)) : null;
		}
		set {
			this.m_enc_wanted_id_array = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	private string m_enc_wanted_id_array;
	// ハントIDリスト
	public string wanted_id_array {
		get {return this.m_wanted_id_array;}
	}


	// パーツを再生成します
	public override bool initialize( Dictionary<object, object> i_Data) {
		do {
			if (i_Data == null) {return false;}
			// dungeon_id_array
			string ldungeon_id_array=this.m_dungeon_id_array;
			// The local starts as the current decoded value and is written back, re-encoded by the
			// setter, only when _parse succeeds.
			if (!this._parse(ref ldungeon_id_array, i_Data, "dungeon_id_array", true)) {return false;}
			this.m_dungeon_id_array = ldungeon_id_array;
			// wanted_id_array
			string lwanted_id_array=this.m_wanted_id_array;
			if (!this._parse(ref lwanted_id_array, i_Data, "wanted_id_array", true)) {return false;}
			// If this second parse fails, the dungeon list has already been replaced.
			this.m_wanted_id_array = lwanted_id_array;
		} while (false);
		return true;
	}
}
