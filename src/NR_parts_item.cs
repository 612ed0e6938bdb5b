/*
 * Holds an item's ID string and held count, filled from a keyed dictionary by initialize.
 * initialize parses the ID first and then the count, and returns false at the first failure.
 */
using UnityEngine;
using System.Collections.Generic;

// アイテムパーツ
[System.Serializable]
public class NR_parts_item : NR_Base_parts {
	// クラスに依存しないメンバ変数定義は こちらで

	// クラスに依存するメンバ変数定義は こちらで
	// アイテムID
	private string m_item_id {
		get {
			return this.m_enc_item_id != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(this.m_enc_item_id)) : null;
		}
		set {
			this.m_enc_item_id = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	private string m_enc_item_id;
	// アイテムID
	public string item_id {
		get {return this.m_item_id;}
	}

	// 所持数
	private int m_item_num {
		get {
			// The setter stores the constant XOR ~value, so XORing with the same constant and then
			// applying NOT returns the original count.
			return ~(1432801876 ^ this.m_enc_item_num);
		}
		set {
			this.m_enc_item_num = 1432801876 ^ ~value;
		}
	}
	private int m_enc_item_num;
	// 所持数
	public int item_num {
		get {return this.m_item_num;}
	}


	// パーツを再生成します
	public override bool initialize( Dictionary<object, object> i_Data) {
		do {
			if (i_Data == null) {return false;}
			// item_id
			string litem_id=this.m_item_id;
			if (!this._parse(ref litem_id, i_Data, "item_id", true)) {return false;}
			this.m_item_id = litem_id;
			// item_num
			int litem_num=this.m_item_num;
			if (!this._parse(ref litem_num, i_Data, "item_num")) {return false;}
			// If the item_num parse fails, item_id has already been replaced, because each field
			// is written back right after its own parse.
			this.m_item_num = litem_num;
		} while (false);
		return true;
	}
}
