/*
 * Splits a message into a list of CharObject tokens. Each plain character becomes a word token
 * holding that character, and each <...> tag becomes a return, color, bold or size token.
 * m_bTwoLine is set when a newline tag is not at the very end, or when there are more tokens than
 * m_LineNumber.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// テキスト追加チェッカー
/// </summary>
public class TextStringChecker
{
	//------------------------------------------------------
	// 定義
	//------------------------------------------------------
	public const string TYPE_WORD		= "word";
	public const string TYPE_RETURN		= "return";
	public const string TYPE_COLOR		= "color";
	public const string TYPE_BOLD		= "bold";
	public const string TYPE_SIZE		= "size";

	//------------------------------------------------------
	// 構造体
	//------------------------------------------------------
	public struct CharObject
	{
		public CharObject(string i_type,object i_val)
		{
			type = i_type;
			val = i_val;
		}

		public string	type;
		public object	val;
	}

	//------------------------------------------------------
	// 変数
	//------------------------------------------------------
	private int m_LineNumber = 20;			// 改行するまで文字数
	/// <summary>
	/// Public field and IsTwoLine both expose this flag.
	/// </summary>
	public bool m_bTwoLine = false;			// 2行にまたがる
	public bool IsTwoLine(){
		return m_bTwoLine;
	}

	private List<CharObject>	m_list;
	public int Length { get { return m_list.Count; }}

	//------------------------------------------------------
	// プロトタイプ
	//------------------------------------------------------
	public TextStringChecker(string msg,int i_LineNumber=20)
	{
		// Zero or a negative value keeps the default of 20.
		if( 0 < i_LineNumber ){
			this.m_LineNumber = i_LineNumber;
		}

		m_list = new List<CharObject>();
		
		string buf;
		// For example, "<color=red>" splits into "color" and "red", and "<size=24>" into "size"
		// and "24".
		char[] trimChars = {'<','=',',','>','\n','\t'};

		while( msg.Length > 0 ){
	
			string type				= TYPE_WORD;
			object val				= null;
			CharObject obj			= new CharObject(type,val);

			// 文字ブロックをチェック
			int length	= _checkCommand(out buf,msg);
			if( length == 0 ){
				obj.type = TYPE_WORD;
				obj.val = msg[0].ToString();
				length = 1;
			}else{
				var args = buf.Split(trimChars,StringSplitOptions.RemoveEmptyEntries);
				// A tag whose name matches no case stays a word token with a null val, and its
				// whole text is consumed.
				switch(args[0]){
				case "n":		// 改行
					// Here msg still includes the tag itself, so the flag is set only if something
					// follows "<n>".
					if( 1 < msg.Length ){
						this.m_bTwoLine = true;
					}
					obj.type = TYPE_RETURN;
					break;

				case TYPE_COLOR:
					obj.type = TYPE_COLOR;
					obj.val = args[1];
					break;

				case TYPE_BOLD:
					obj.type = TYPE_BOLD;
					// Only the exact text "true" turns bold on; anything else turns it off.
					obj.val = ((args[1]=="true")?true:false);
					break;

				case TYPE_SIZE:
					obj.type = TYPE_SIZE;
					// Int32.Parse throws on a non-numeric size.
					obj.val	= Int32.Parse(args[1]);
					break;
				}
			}


			m_list.Add(obj);

			msg = msg.Substring(length);
		}

		// Tag tokens count toward this limit as well as characters.
		if( this.m_LineNumber < m_list.Count ){
			this.m_bTwoLine = true;
		}
	}

	public void Destroy(){
		
		if( m_list != null ){
			m_list.Clear();
			m_list = null;
		}
	}

	//------------------------------------------------------
	public CharObject GetObject( int idx )
	{
		return m_list[idx];
	}
	
	//------------------------------------------------------
	private int _checkCommand(out string buf,string i_msg)
	{
		int idx = 0;

		buf = string.Empty;

		// Returns 0 for a plain character; for a tag it returns its length including '>', or the
		// rest of the message if no '>' follows.
		if( i_msg[idx] == '<' ){
			for( ;idx<i_msg.Length;idx++ ){
				buf = buf + i_msg[idx] ;	// すべて結合
				if( i_msg[idx] == '>' ){	// 終わった
					idx++;					// '>'分足す
					break;
				}
			}
		}

		return idx;
	}
}
