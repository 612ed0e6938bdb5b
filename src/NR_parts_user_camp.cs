using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// ユーザーCAMP訪問履歴データ定数テーブル
/// </summary>
[System.Serializable]
public class NR_parts_user_camp : NR_Base_parts {
	/// <summary> ユーザーCAMP訪問データID </summary>
	private	long	m_user_camp_id = 0;
	/// <summary> ユーザーID </summary>
	private	long	m_user_id = 0;
	/// <summary> マップ種類ID </summary>
	private	string	m_map_id = null;
	/// <summary> キャンプID </summary>
	private	string	m_camp_id = null;
	/// <summary> 入室回数 </summary>
	private	int		m_enter_count = 0;

	/// <summary> ユーザーCAMP訪問データID のPublicアクセス </summary>
	public		long	user_camp_id {
		get {
			return this.m_user_camp_id;
		}
	}
	/// <summary> ユーザーID のPublicアクセス </summary>
	public		long	user_id {
		get {
			return this.m_user_id;
		}
	}
	/// <summary> マップ種類ID のPublicアクセス </summary>
	public		string	map_id {
		get {
			return this.m_map_id;
		}
	}
	/// <summary> キャンプID のPublicアクセス </summary>
	public		string	camp_id {
		get {
			return this.m_camp_id;
		}
	}
	/// <summary> 入室回数 のPublicアクセス </summary>
	public		int		enter_count {
		get {
			return this.m_enter_count;
		}
	}

	/// <summary>
	/// データの初期化を行います.
	/// </summary>
	/// <param name="i_Data">レスポンスのパース済みデータ</param>
	public override bool initialize( Dictionary<object, object> i_Data ) {
		// A null response returns false and leaves every field unchanged.
		if( i_Data == null ) {
			return false;
		}

		// Each _parse result is checked in turn, and the method returns on the first failure.
		// Fields before the failing one are then updated while later ones, such as enter_count,
		// keep their old values.
		if( !this._parse( ref this.m_user_camp_id, i_Data, "user_camp_id") ) { return false; }
		if( !this._parse( ref this.m_user_id, i_Data, "user_id") ) { return false; }
		if( !this._parse( ref this.m_map_id, i_Data, "map_id", true) ) { return false; }
		if( !this._parse( ref this.m_camp_id, i_Data, "camp_id", true) ) { return false; }
		if( !this._parse( ref this.m_enter_count, i_Data, "enter_count") ) { return false; }

		return true;
	}

	/// <summary>
	/// 全パラメータを結合して文字列にして返す.
	/// キャッシュデータ等から該当者かどうかをチェックするデータとして使用.
	/// </summary>
	public string getCombinationData() {
		// The output looks like user_camp_id,user_id,map_id,camp_id,enter_count; in declaration
		// order. A null map_id or camp_id appends nothing, which leaves an empty slot between
		// commas, so cached text compared against it must use the same field order.
		StringBuilder builder = new StringBuilder ();
		return builder
			.Append( this.m_user_camp_id ).Append(",")
			.Append( this.m_user_id ).Append(",")
			.Append( this.m_map_id ).Append(",")
			.Append( this.m_camp_id ).Append(",")
			.Append( this.m_enter_count )
			.Append( ";" )
			.ToString()
		;
	}
}
