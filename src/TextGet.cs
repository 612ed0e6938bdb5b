/*
 * Loads a language string table once from Unity Resources, picking folder and file from
 * SysDef.LANG_SETTING, and splits it into lines indexed by StringTableKeys.KEY. Load must run
 * before GetText, which returns null until then. GetText turns the two-character sequence
 * backslash-n into real newlines.
 */
using UnityEngine;
using System;

/// <summary>
/// 言語テキスト取得
/// </summary>
public static class TextGet
{
    //------------------------------------------------------
    // 定義
    //------------------------------------------------------
    private const string TXT_FOLDER = "Txt/";
	private const string BYTES_FOLDER = "Bytes/";
	private const string TXT = ".txt";
	private const string BYTES = ".bytes";

	//------------------------------------------------------
	// 列挙
	//------------------------------------------------------
	enum RESOURCE_KIND
	{
		TXT,
		BYTES
	};

    //------------------------------------------------------
    // 定数
    //------------------------------------------------------
    private const string JP_FOLDER = "Language/Ja_jp/Text/";
	private const string EN_FOLDER = "Language/En_en/Text/";

	private const string JP_FILENAME = "MLText_Jp";
	private const string EN_FILENAME = "MLText_En";

	//------------------------------------------------------
	// 変数
	//------------------------------------------------------
	private static RESOURCE_KIND USE_RESOURCE = RESOURCE_KIND.TXT;
	private static string[] 	m_TextArray = null;
	
	private static bool			m_bLoaded = false;

	//------------------------------------------------------
	//------------------------------------------------------
	public static void Load()
	{
		// Later calls do nothing, so the language is fixed by the first Load.
		if( m_bLoaded ){
			return;
		}

		string sFindFolder = string.Empty;
		string sFile = string.Empty;
		
		// 言語フォルダを取得
		if( SysDef.LANG_SETTING == SysDef.LANG_KIND.JP ){
			sFindFolder = JP_FOLDER;
			sFile = JP_FILENAME ;
		}else if( SysDef.LANG_SETTING == SysDef.LANG_KIND.EN ){
			sFindFolder = EN_FOLDER;
			sFile = EN_FILENAME ;
		}

		// リソースの場所決め
		if( USE_RESOURCE == RESOURCE_KIND.BYTES ){
			// For example, English text gives "Language/En_en/Text/Txt/MLText_En"; Resources.Load
			// paths omit the file extension.
			sFindFolder += BYTES_FOLDER + sFile;
		}else{
			sFindFolder += TXT_FOLDER + sFile;
		}

		byte[] buffer = null;
		string byteStr = string.Empty;
		TextAsset text = null;
		if( USE_RESOURCE == RESOURCE_KIND.BYTES ){
			// The bytes asset holds zlib-compressed UTF-8 text, which is decompressed and decoded
			// below.
			text = (TextAsset)Resources.Load(sFindFolder, typeof(TextAsset));
			buffer	= text.bytes;
		}else{
			text = (TextAsset)Resources.Load(sFindFolder, typeof(TextAsset));
			byteStr = text.ToString();
		}

		if( buffer != null && null != text ){
			
			if( USE_RESOURCE == RESOURCE_KIND.BYTES ){
				byte[] dec = RaZlib.decompress(buffer);
				
				byteStr	= System.Text.Encoding.UTF8.GetString(dec);
			}

			// Splits on '\n' only, so line n holds key n; a '\r' before each newline would stay at
			// the end of the line.
			m_TextArray = byteStr.Split( '\n' );
		}else{
			m_TextArray = byteStr.Split( '\n' );
		}

		m_bLoaded	= true;
	}
	
	//------------------------------------------------------
	public static string GetText( StringTableKeys.KEY key )
	{
		// まだ読み込んでなければnull
		if( m_TextArray == null ){
			return null;
		}
	
		// 読み込み
		int i_key = (int)key;
		string text = null;
		// A key past the last line yields null rather than throwing.
		if( m_TextArray.Length > i_key ){
			text = m_TextArray[i_key];
		}

		// 改行を戻す
		if( text != null ){
			text = text.Replace("\\n","\n");
		}

		return text;
	}
}
