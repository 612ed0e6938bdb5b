using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// ユーザーBAR一覧データ定数テーブル
/// </summary>
[System.Serializable]
public class NR_parts_user_bar : NR_Base_parts {
	/// <summary> ユーザーBAR一覧データID </summary>
	private	long	m_user_bar_id = 0;
	/// <summary> ユーザーID </summary>
	private	long	m_user_id = 0;
	/// <summary> メニュー発生日時 </summary>
	private	string	m_menu_date = null;
	/// <summary> BAR用メニュー図鑑IDリスト </summary>
	private	string	m_bar_menu_id_list = null;

	/// <summary> ユーザーBAR一覧データID のPublicアクセス </summary>
	public		long	user_bar_id {
		get {
			return this.m_user_bar_id;
		}
	}
	/// <summary> ユーザーID のPublicアクセス </summary>
	public		long	user_id {
		get {
			return this.m_user_id;
		}
	}
	/// <summary> メニュー発生日時 のPublicアクセス </summary>
	public		string	menu_date {
		get {
			return this.m_menu_date;
		}
	}
	/// <summary> BAR用メニュー図鑑IDリスト のPublicアクセス </summary>
	public		string	bar_menu_id_list {
		get {
			return this.m_bar_menu_id_list;
		}
	}

	/// <summary>
	/// データの初期化を行います.
	/// </summary>
	/// <param name="i_Data">レスポンスのパース済みデータ</param>
	public override bool initialize( Dictionary<object, object> i_Data ) {
		// A null response returns false before any field is written.
		if( i_Data == null ) {
			return false;
		}

		// Parsing stops at the first failure, so a false result can leave the ids updated and the
		// later fields unchanged.
		if( !this._parse( ref this.m_user_bar_id, i_Data, "user_bar_id") ) { return false; }
		if( !this._parse( ref this.m_user_id, i_Data, "user_id") ) { return false; }
		if( !this._parse( ref this.m_menu_date, i_Data, "menu_date", true) ) { return false; }
		if( !this._parse( ref this.m_bar_menu_id_list, i_Data, "bar_menu_id_list", true) ) { return false; }

		return true;
	}

	/// <summary>
	/// 全パラメータを結合して文字列にして返す.
	/// キャッシュデータ等から該当者かどうかをチェックするデータとして使用.
	/// </summary>
	public string getCombinationData() {
		// The result has the form user_bar_id,user_id,menu_date,bar_menu_id_list; with a closing
		// semicolon. Because bar_menu_id_list is written as is, any commas inside it cannot be
		// told apart from the field separators.
		StringBuilder builder = new StringBuilder ();
		return builder
			.Append( this.m_user_bar_id ).Append(",")
			.Append( this.m_user_id ).Append(",")
			.Append( this.m_menu_date ).Append(",")
			.Append( this.m_bar_menu_id_list )
			.Append( ";" )
			.ToString()
		;
	}
}
