using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// システムデータ定数テーブル
/// </summary>
[System.Serializable]
public class NR_parts_sys_system_configuration : NR_Base_parts {
	/// <summary> システムデータ定数ID </summary>
	private	long	m_system_configuration_id = 0;
	/// <summary> カテゴリ区分 </summary>
	private	int		m_category = 0;
	/// <summary> カテゴリ別表示順 </summary>
	private	int		m_order = 0;
	/// <summary> コメント </summary>
	private	string	m_comment = null;
	/// <summary> キー </summary>
	private	string	m_key = null;
	/// <summary> 定数値 </summary>
	private	string	m_value = null;
	/// <summary> 定数値（変更前） </summary>
	private	string	m_value_before = "0";
	/// <summary> 定数値（最小） </summary>
	private	string	m_value_min = "0";
	/// <summary> 定数値（最大） </summary>
	private	string	m_value_max = "0";
	/// <summary> 定数値（増加単位） </summary>
	private	string	m_value_step = "0";
	/// <summary> 値のデータ型 </summary>
	private	int		m_type = 13;
	/// <summary> 変更の反映 </summary>
	private	int		m_is_enable = 0;
	/// <summary> アプリ側での編集フラグ </summary>
	private	int		m_edit_enable = 0;
	/// <summary> サーバからのレスポンス反映フラグ </summary>
	private	int		m_response_enable = 0;
	/// <summary> 作成日時 </summary>
	private	string	m_created = null;
	/// <summary> 更新日時 </summary>
	private	string	m_modified = null;

	/// <summary> システムデータ定数ID のPublicアクセス </summary>
	public		long	system_configuration_id {
		get {
			return this.m_system_configuration_id;
		}
	}
	/// <summary> カテゴリ区分 のPublicアクセス </summary>
	public		int		category {
		get {
			return this.m_category;
		}
	}
	/// <summary> カテゴリ別表示順 のPublicアクセス </summary>
	public		int		order {
		get {
			return this.m_order;
		}
	}
	/// <summary> コメント のPublicアクセス </summary>
	public		string	comment {
		get {
			return this.m_comment;
		}
	}
	/// <summary> キー のPublicアクセス </summary>
	public		string	key {
		get {
			return this.m_key;
		}
	}
	/// <summary> 定数値 のPublicアクセス </summary>
	public		string	value {
		get {
			return this.m_value;
		}
	}
	/// <summary> 定数値（変更前） のPublicアクセス </summary>
	public		string	value_before {
		get {
			return this.m_value_before;
		}
	}
	/// <summary> 定数値（最小） のPublicアクセス </summary>
	public		string	value_min {
		get {
			return this.m_value_min;
		}
	}
	/// <summary> 定数値（最大） のPublicアクセス </summary>
	public		string	value_max {
		get {
			return this.m_value_max;
		}
	}
	/// <summary> 定数値（増加単位） のPublicアクセス </summary>
	public		string	value_step {
		get {
			return this.m_value_step;
		}
	}
	/// <summary> 値のデータ型 のPublicアクセス </summary>
	public		int		type {
		get {
			return this.m_type;
		}
	}
	/// <summary> 変更の反映 のPublicアクセス </summary>
	public		int		is_enable {
		get {
			return this.m_is_enable;
		}
	}
	/// <summary> アプリ側での編集フラグ のPublicアクセス </summary>
	public		int		edit_enable {
		get {
			return this.m_edit_enable;
		}
	}
	/// <summary> サーバからのレスポンス反映フラグ のPublicアクセス </summary>
	public		int		response_enable {
		get {
			return this.m_response_enable;
		}
	}
	/// <summary> 作成日時 のPublicアクセス </summary>
	public		string	created {
		get {
			return this.m_created;
		}
	}
	/// <summary> 更新日時 のPublicアクセス </summary>
	public		string	modified {
		get {
			return this.m_modified;
		}
	}

	/// <summary>
	/// データの初期化を行います.
	/// </summary>
	/// <param name="i_Data">レスポンスのパース済みデータ</param>
	public override bool initialize( Dictionary<object, object> i_Data ) {
		// A null response is rejected before any field is touched, so every field keeps its
		// current value.
		if( i_Data == null ) {
			return false;
		}

		// Any field that fails to parse makes initialize return false at once, so fields after it
		// keep their earlier values and fields before it hold the new ones. Callers should treat a
		// false result as a partly filled record.
		if( !this._parse( ref this.m_system_configuration_id, i_Data, "system_configuration_id") ) { return false; }
		if( !this._parse( ref this.m_category, i_Data, "category") ) { return false; }
		if( !this._parse( ref this.m_order, i_Data, "order") ) { return false; }
		// String fields pass true as the last argument to _parse, while the numeric fields omit
		// it. The shown code does not say what the flag does, so keep it as is when adding fields.
		if( !this._parse( ref this.m_comment, i_Data, "comment", true) ) { return false; }
		if( !this._parse( ref this.m_key, i_Data, "key", true) ) { return false; }
		if( !this._parse( ref this.m_value, i_Data, "value", true) ) { return false; }
		// Fields such as value_before, value_min, value_max, value_step and type start with preset
		// defaults rather than null or zero. Those defaults stay in place only until _parse writes
		// over them.
		if( !this._parse( ref this.m_value_before, i_Data, "value_before", true) ) { return false; }
		if( !this._parse( ref this.m_value_min, i_Data, "value_min", true) ) { return false; }
		if( !this._parse( ref this.m_value_max, i_Data, "value_max", true) ) { return false; }
		if( !this._parse( ref this.m_value_step, i_Data, "value_step", true) ) { return false; }
		if( !this._parse( ref this.m_type, i_Data, "type") ) { return false; }
		if( !this._parse( ref this.m_is_enable, i_Data, "is_enable") ) { return false; }
		if( !this._parse( ref this.m_edit_enable, i_Data, "edit_enable") ) { return false; }
		if( !this._parse( ref this.m_response_enable, i_Data, "response_enable") ) { return false; }
		if( !this._parse( ref this.m_created, i_Data, "created", true) ) { return false; }
		if( !this._parse( ref this.m_modified, i_Data, "modified", true) ) { return false; }


		return true;
	}

	/// <summary>
	/// 全パラメータを結合して文字列にして返す.
	/// キャッシュデータ等から該当者かどうかをチェックするデータとして使用.
	/// </summary>
	public string getCombinationData() {
		// The text joins all sixteen fields with commas and ends in a semicolon, in declaration
		// order. Cached text compared against this must use the same order, so adding, removing or
		// moving a field changes every result. A null string appends nothing, so null and empty
		// read the same. A comma inside comment or value can make two different records produce
		// equal text.
		StringBuilder builder = new StringBuilder ();
		return builder
			.Append( this.m_system_configuration_id ).Append(",")
			.Append( this.m_category ).Append(",")
			.Append( this.m_order ).Append(",")
			.Append( this.m_comment ).Append(",")
			.Append( this.m_key ).Append(",")
			.Append( this.m_value ).Append(",")
			.Append( this.m_value_before ).Append(",")
			.Append( this.m_value_min ).Append(",")
			.Append( this.m_value_max ).Append(",")
			.Append( this.m_value_step ).Append(",")
			.Append( this.m_type ).Append(",")
			.Append( this.m_is_enable ).Append(",")
			.Append( this.m_edit_enable ).Append(",")
			.Append( this.m_response_enable ).Append(",")
			.Append( this.m_created ).Append(",")
			.Append( this.m_modified )
			.Append( ";" )
			.ToString()
		;
	}
}
