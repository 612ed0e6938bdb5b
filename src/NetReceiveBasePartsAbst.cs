/**
 *	@file	Network受信データベースパーツ.
 */

using System;
using System.Collections.Generic;

[System.Serializable]
public abstract class	NR_Base_parts:NR_Base
{
	/// <summary>
	/// Implementations fill their fields from one decoded dictionary and report success.
	/// </summary>
	public abstract bool initialize(Dictionary<object, object> i_Data);

	// デバック用メンバ情報.
	public virtual string	get_member_info(){ return string.Empty; }
}

[System.Serializable]
public abstract class	NR_Base_response_parts:NR_Base_parts
{
	//=========================================================
	// 変数.
	//=========================================================
	protected	NR_parts_header	m_header;
	
	//=========================================================
	// 関数.
	//=========================================================
	//---------------------------------------------------------
	/*! コンストラクタ.*/
	protected NR_Base_response_parts()
	{
	}
		
	//---------------------------------------------------------
	/*! ヘッダー取得.*/
	public NR_parts_header header { get { return this.m_header; } set { this.m_header = value; } }
	/*! 共通:ヘッダー初期化処理.*/
	public bool	initializeHeader( Dictionary<object, object> i_Data )
	{
		// Only a null i_Data returns false; with any other dictionary the result is true.
		if( i_Data == null )
		{
			return false;
		}
		// The header dictionary under the header key is built into m_header through NRequestUtil.
		NRequestUtil<NR_parts_header>.createAndInitParts( out this.m_header, i_Data, "header", true );
		return true;
	}
}
