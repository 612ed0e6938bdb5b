/*
 * Static helpers: a DateTime-to-seconds converter, a JSON reader and writer built on Hashtable,
 * ArrayList, strings, numbers, booleans and null, and logging that is compiled in only with
 * METAL_LOG. There are also converters that turn decoded Hashtable/ArrayList trees into generic
 * collections or indented text, a Rijndael CBC string cipher with Base64 output, and zlib byte
 * compression. RaJsonUtil.decode produces the trees that RaObjectUtil walks. The log methods share
 * static state: each one sets LogType just before _log reads it. Exceptions in the cipher and in
 * the zlib stream work are caught and reported as an empty string or null.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Diagnostics;
using ComponentAce.Compression.Libs.zlib;

public static class RaDateUtil
{
    public static long toUnixTime( DateTime dt )
    {
        // ToFileTimeUtc counts 100-nanosecond ticks, so dividing by 10,000,000 gives whole
        // seconds, with the sub-second part truncated. A fixed number of seconds is then
        // subtracted.
        return dt.ToFileTimeUtc() / 10000000 - 11644506000;
    }
}

/// <summary>
/// JSON ライブラリ
/// </summary>
public static class RaJsonUtil {
    #region private変数
    /// <summary>
    /// This is only the starting capacity of each StringBuilder. Longer strings or output let the
    /// builder grow.
    /// </summary>
    private const int BUILDER_CAPACITY = 2000;

    /// <summary>
    /// 何もないトークン
    /// </summary>
    public const int TOKEN_NONE = 0;

    /// <summary>
    /// {
    /// </summary>
    public const int TOKEN_CURLY_OPEN = 1;

    /// <summary>
    /// }
    /// </summary>
    public const int TOKEN_CURLY_CLOSE = 2;

    /// <summary>
    /// [
    /// </summary>
    public const int TOKEN_SQUARED_OPEN = 3;

    /// <summary>
    /// ]
    /// </summary>
    public const int TOKEN_SQUARED_CLOSE = 4;

    /// <summary>
    /// :
    /// </summary>
    public const int TOKEN_COLON = 5;

    /// <summary>
    /// ,
    /// </summary>
    public const int TOKEN_COMMA = 6;

    /// <summary>
    /// "
    /// </summary>
    public const int TOKEN_STRING = 7;

    /// <summary>
    /// 数字(0～9) or d e - +
    /// </summary>
    public const int TOKEN_NUMBER = 8;

    /// <summary>
    /// true
    /// </summary>
    public const int TOKEN_TRUE = 9;

    /// <summary>
    /// false
    /// </summary>
    public const int TOKEN_FALSE = 10;

    /// <summary>
    /// null
    /// </summary>
    public const int TOKEN_NULL = 11;
    #endregion

    #region メソッド
    /// <summary>
    /// 値を解析
    /// </summary>
    private static object _parseValue(char[] json, bool i_bUseFloat, ref int index, ref bool success)
    {
        // A peek that does not advance index. Strings, objects and arrays consume their own
        // opening character in their sub-parsers, numbers are read from the current position, and
        // true/false/null are consumed here by _nextToken.
        int key = _lookAhead(json, index);
        switch (key)
        {
            case TOKEN_STRING:
                return _parseString(json, ref index, ref success);
            case TOKEN_NUMBER:
                double number = _parseNumber(json, ref index, ref success);
                object ret = number;
                // With i_bUseFloat, every number, including whole numbers, comes back boxed as
                // float instead of double.
                if(i_bUseFloat)
                {
                    ret = (float)number;
                }
                return ret;
            case TOKEN_CURLY_OPEN:
                return _parseObject(json, i_bUseFloat, ref index, ref success);
            case TOKEN_SQUARED_OPEN:
                return _parseArray(json, i_bUseFloat, ref index, ref success);
            case TOKEN_TRUE:
                _nextToken(json, ref index);
                return true;
            case TOKEN_FALSE:
                _nextToken(json, ref index);
                return false;
            case TOKEN_NULL:
                _nextToken(json, ref index);
                return null;
            case TOKEN_NONE:
                break;
        }

        // Reached for TOKEN_NONE and for tokens that cannot start a value, such as }, ], : or a
        // comma.
        success = false;
        return null;
    }

    /// <summary>
    /// 文字列を解析
    /// </summary>
    private static string _parseString(char[] json, ref int index, ref bool success)
    {
        StringBuilder builder = new StringBuilder(BUILDER_CAPACITY);
        _eatWhitespace(json, ref index);

        // The first non-blank character is taken as the opening quote without checking it.
        // _parseValue calls this only after the lookahead has seen a quote.
        char c = json[index++];
        bool complete = false;
        while (!complete) {
            // If the input ends before a closing quote, complete stays false and the check below
            // reports failure.
            if (index == json.Length) {
                break;
            }

            c = json[index++];
            if (c == '"') {
                complete = true;
                break;
            } else if (c == '\\') {
                if (index == json.Length) {
                    break;
                }

                // Only the escapes listed below are translated. Any other letter after a backslash
                // appends nothing.
                c = json[index++];
                if (c == '"') {
                    builder.Append('"');
                } else if (c == '\\') {
                    builder.Append('\\');
                } else if (c == '/') {
                    builder.Append('/');
                } else if (c == 'b') {
                    builder.Append('\b');
                } else if (c == 'f') {
                    builder.Append('\f');
                } else if (c == 'n') {
                    builder.Append('\n');
                } else if (c == 'r') {
                    builder.Append('\r');
                } else if (c == 't') {
                    builder.Append('\t');
                } else if (c == 'u') {
                    int remainingLength = json.Length - index;
                    if (remainingLength >= 4) {
                        uint codePoint;

                        // success takes the TryParse result here. Bad hex digits end the string
                        // with an empty result and success false.
                        if (!(success = UInt32.TryParse( new string(json, index, 4), System.Globalization.NumberStyles.HexNumber,
                                        System.Globalization.CultureInfo.InvariantCulture,
                                        out codePoint))) {
                            return string.Empty;
                        }

                        builder.Append((char)codePoint);

                        index += 4;
                    } else {
                        break;
                    }
                }
            } else {
                builder.Append(c);
            }
        }

        if (complete == false) {
            success = false;
            return null;
        }

        return builder.ToString();
    }

    /// <summary>
    /// 数値を解析
    /// </summary>
    private static double _parseNumber(char[] json, ref int index, ref bool success)
    {
        _eatWhitespace(json, ref index);

        // For "-12.5e3," with index on '-', lastIndex lands on '3' and charLength is 7. Only the
        // text "-12.5e3" is handed to double.TryParse.
        int lastIndex = _getLastIndexOfNumber(json, index);
        int charLength = (lastIndex - index) + 1;
        double returnNumber;
        // InvariantCulture keeps '.' as the decimal separator whatever the device locale. A failed
        // parse sets success false and returns 0.
        success = double.TryParse(new string(json, index, charLength), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out returnNumber);

        // index moves past the scanned characters even when the parse failed.
        index = lastIndex + 1;
        return returnNumber;
    }

    /// <summary>
    /// 数値の最後のインデックスを取得(数値の末尾に空白を入れた場合)
    /// </summary>
    private static int _getLastIndexOfNumber(char[] json, int index)
    {
        int lastIndex;
        for (lastIndex = index; lastIndex < json.Length; lastIndex++) {
            if ("0123456789+-.eE".IndexOf(json[lastIndex]) == -1) {
                break;
            }
        }
        // This is the index of the last numeric character. If the first character is not numeric,
        // the result is index-1, which makes the length 0.
        return lastIndex - 1;
    }

    /// <summary>
    /// HashTableを解析
    /// </summary>
    private static Hashtable _parseObject(char[] json, bool i_bUseFloat, ref int index, ref bool success)
    {
        Hashtable table = new Hashtable();
        // Consumes the '{'.
        _nextToken(json, ref index);

        bool done = false;
        while (!done) {
            int tokenNum = _lookAhead(json, index);

            // Input that ends inside the object makes the whole parse fail.
            if (tokenNum == TOKEN_NONE) {
                success = false;
                return null;
            } else if (tokenNum == TOKEN_COMMA) {
                _nextToken(json, ref index);
                continue;
            } else if (tokenNum == TOKEN_CURLY_CLOSE) {
                _nextToken(json, ref index);
                return table;
            } else {
                string key = _parseString(json, ref index, ref success);
                if (success == false) {
                    success = false;
                    return null;
                }

                // :
                tokenNum = _nextToken(json, ref index);
                // Each key must be followed by a colon token.
                if (tokenNum != TOKEN_COLON) {
                    success = false;
                    return null;
                }

                object value = _parseValue(json, i_bUseFloat, ref index, ref success);
                if (success == false) {
                    success = false;
                    return null;
                }

                // The indexer overwrites, so with a duplicate key the later value wins.
                table[key] = value;
            }
        }

        return table;
    }

    /// <summary>
    /// 配列を解析
    /// </summary>
    private static ArrayList _parseArray(char[] json, bool i_bUseFloat, ref int index, ref bool success)
    {
        ArrayList array = new ArrayList();
        // Consumes the '['.
        _nextToken(json, ref index);

        bool done = false;
        while (!done) {
            int tokenNum = _lookAhead(json, index);

            if (tokenNum == TOKEN_NONE) {
                success = false;
                return null;
            } else if (tokenNum == TOKEN_COMMA) {
                _nextToken(json, ref index);
                continue;
            } else if (tokenNum == TOKEN_SQUARED_CLOSE) {
                _nextToken(json, ref index);
                break;
            } else {
                object value = _parseValue(json, i_bUseFloat, ref index, ref success);
                if (success == false) {
                    // success is already false from the nested parse, so the failure goes up to
                    // the caller.
                    return null;
                }

                array.Add(value);
            }
        }

        return array;
    }

    /// <summary>
    /// 次のトークンを取得
    /// </summary>
    private static int _nextToken(char[] json, ref int index)
    {
        // Whitespace is skipped first. At the end of the input, TOKEN_NONE is returned and index
        // does not move.
        _eatWhitespace(json, ref index);

        if (index == json.Length) {
            return TOKEN_NONE;
        }

        char c = json[index];
        // index is advanced for single-character tokens, including '"' and the first digit.
        // _lookAhead works on a copy, so that advance is discarded for strings and numbers.
        index++;
        switch (c) 
        {
            case '{': return TOKEN_CURLY_OPEN;
            case '}': return TOKEN_CURLY_CLOSE;
            case '[': return TOKEN_SQUARED_OPEN;
            case ']': return TOKEN_SQUARED_CLOSE;
            case ',': return TOKEN_COMMA;
            case '"': return TOKEN_STRING;
            case '0':
            case '1':
            case '2':
            case '3':
            case '4':
            case '5':
            case '6':
            case '7':
            case '8':
            case '9':
            case '-': return TOKEN_NUMBER;
            case ':': return TOKEN_COLON;
        }

        // For any character not handled above, the position goes back so the keyword checks below
        // start on it.
        index--;    // 戻す

        int remainingLength = json.Length - index;

        // 次の5文字がfalseなのかチェック
        if (remainingLength >= 5) {
            if (json[index] == 'f' && json[index + 1] == 'a' && json[index + 2] == 'l' &&
                    json[index + 3] == 's' && json[index + 4] == 'e') {
                index += 5;
                return TOKEN_FALSE;
            }
        }

        // 次の4文字がtrueなのかチェック
        if (remainingLength >= 4) {
            if (json[index] == 't' && json[index + 1] == 'r' && json[index + 2] == 'u' &&
                    json[index + 3] == 'e') {
                index += 4;
                return TOKEN_TRUE;
            }
        }

        // 次の4文字がnullなのかチェック
        if (remainingLength >= 4) {
            if (json[index] == 'n' && json[index + 1] == 'u' && json[index + 2] == 'l' &&
                    json[index + 3] == 'l') {
                index += 4;
                return TOKEN_NULL;
            }
        }

        // Anything else gives TOKEN_NONE, for example a leading '+' or '.', or an unknown letter,
        // and the parse then fails.
        return TOKEN_NONE;
    }

    /// <summary>
    /// 空白を飛ばす
    /// </summary>
    private static void _eatWhitespace(char[] json, ref int index)
    {
        while (index < json.Length) {
            // Only space, tab, LF and CR count as whitespace.
            if (" \t\n\r".IndexOf(json[index]) == -1) {
                break;
            }

            index++;
        }
    }

    /// <summary>
    /// 先読み
    /// </summary>
    private static int _lookAhead(char[] json, int index)
    {
        // A copy of index is used, so the caller's position stays where it was.
        int saveIndex = index;
        return _nextToken(json, ref saveIndex);
    }

    /// <summary>
    /// 値をシリアライズ
    /// </summary>
    private static bool _serializeValue(object value, StringBuilder builder)
    {
        bool success = true;

        // Strings and containers are tested before _isNumeric, because the string "42" would pass
        // its ToString check. Booleans format as "True" or "False", which TryParse rejects, so
        // they reach the boolean branches below.
        if (value is string) {
            success = _serializeString((string)value, builder);
        } else if (value is Hashtable) {
            success = _serializeObject((Hashtable)value, builder);
        } else if (value is ArrayList) {
            success = _serializeArray((ArrayList)value, builder);
        } else if (_isNumeric(value)) {
            // long and ulong are written as integers. A boxed ulong cannot be unboxed as long, so
            // it is formatted directly.
            if (value is long || value is ulong) {
                if (value is ulong) {
                    builder.Append(((ulong)value).ToString(System.Globalization.CultureInfo.InvariantCulture));
                } else {
                    success = _serializeNumber((long)value, builder);
                }
            } else {
                // Other numeric types, such as int, float or decimal, are widened to double before
                // they are written.
                success = _serializeNumber(Convert.ToDouble(value), builder);
            }
        } else if ((value is Boolean) && ((Boolean)value) == true) {
            builder.Append("true");
        } else if ((value is Boolean) && ((Boolean)value) == false) {
            builder.Append("false");
        } else if (value == null) {
            builder.Append("null");
        } else {
            // Any other type, such as a generic Dictionary or List, fails the value. That failure
            // makes encode return null.
            success = false;
        }

        return success;
    }

    private static bool _isNumeric(object o)
    {
        double result;
        // This uses the current culture. A null value is not numeric.
        return ((o != null) && double.TryParse(o.ToString(), out result));
    }

    /// <summary>
    /// 文字列をシリアライズ
    /// </summary>
    private static bool _serializeString(string aString, StringBuilder builder)
    {
        builder.Append('\"');

        char[] charArray = aString.ToCharArray();
        foreach (var c in charArray) {
            if (c == '"') {
                builder.Append("\\\"");
            } else if (c == '\\') {
                builder.Append("\\\\");
            } else if (c == '\b') {
                builder.Append("\\b");
            } else if (c == '\f') {
                builder.Append("\\f");
            } else if (c == '\n') {
                builder.Append("\\n");
            } else if (c == '\r') {
                builder.Append("\\r");
            } else if (c == '\t') {
                builder.Append("\\t");
            } else {
                int codepoint = Convert.ToInt32(c);
                if ((codepoint >= 32) && (codepoint <= 126)) {
                    builder.Append(c);
                } else {
                    builder.Append("\\u" + Convert.ToString(codepoint, 16).PadLeft(4, '0'));
                }
            }
        }

        builder.Append('\"');
        return true;
    }

    /// <summary>
    /// HashTableをシリアライズ
    /// </summary>
    private static bool _serializeObject(Hashtable anObject, StringBuilder builder)
    {
        builder.Append("{");

        // Members come out in the Hashtable's enumeration order, not in insertion order. Keys go
        // through ToString, so an int key 3 is written as "3".
        IDictionaryEnumerator e = anObject.GetEnumerator();
        bool first = true;
        while (e.MoveNext()) {
            string key = e.Key.ToString();
            object value = e.Value;

            if (!first) {
                builder.Append(", ");
            }

            _serializeString(key, builder);
            builder.Append(":");
            // The first failure stops the output at once. encode then discards the partial text.
            if (!_serializeValue(value, builder)) {
                return false;
            }

            first = false;
        }

        builder.Append("}");
        return true;
    }

    /// <summary>
    /// 配列をシリアライズ
    /// </summary>
    private static bool _serializeArray(ArrayList anArray, StringBuilder builder)
    {
        builder.Append("[");

        bool first = true;
        for (int i = 0; i < anArray.Count; i++) {
            object value = anArray[i];

            if (!first) {
                builder.Append(", ");
            }

            if (!_serializeValue(value, builder)) {
                return false;
            }

            first = false;
        }

        builder.Append("]");
        return true;
    }

    /// <summary>
    /// 数値をシリアライズ
    /// </summary>
    private static bool _serializeNumber(long number, StringBuilder builder)
    {
        // InvariantCulture gives digits with a leading '-' and no group separators, for example
        // -42.
        builder.Append(Convert.ToString(number, System.Globalization.CultureInfo.InvariantCulture));
        return true;
    }

    /// <summary>
    /// 数値をシリアライズ
    /// </summary>
    private static bool _serializeNumber(double number, StringBuilder builder)
    {
        // Very large or very small doubles can come out in exponent form such as "1E+20".
        // _parseNumber accepts 'E' and '+', so this text reads back.
        builder.Append(Convert.ToString(number, System.Globalization.CultureInfo.InvariantCulture));
        return true;
    }
    #endregion

    #region public メソッド
    /// <summary>
    /// JSONのデコード
    /// </summary>
    public static object decode(string i_JsonText, bool i_bUseFloat) {
        // A null input and the exact text "null" both return null.
        if (i_JsonText == null) {
            return null;
        }

        if (i_JsonText == "null") {
            return null;
        }

        object ret = null;

        bool success = true;
        if (i_JsonText != null)
        {
            char[] json = i_JsonText.ToCharArray();
            int index = 0;
            // Only the first value is parsed, and any text after it is not examined. success is
            // not returned, so callers see only the value, and a nested failure makes the
            // enclosing object or array null.
            ret = _parseValue(json, i_bUseFloat, ref index, ref success);
        }
        return ret;
    }
    
    /// <summary>
    /// JSONにエンコード
    /// </summary>
    public static string encode(Hashtable i_JsonObject) {
        StringBuilder builder = new StringBuilder(BUILDER_CAPACITY);
        // A null argument serializes as the text "null". A value of an unsupported type anywhere
        // in the tree makes the result null.
        bool success = _serializeValue(i_JsonObject, builder);
        return (success ? builder.ToString() : null);
    }
    #endregion
}

/// <summary>
/// ログユーティリティ
/// </summary>
public static class RaLogUtil
{
    #region 型定義
    /// <summary>
    /// 出力タイプ
    /// </summary>
    public enum TYPE{
        NORMAL,
        ERROR,
        WARNING,
    }

    /// <summary>
    /// ログデリゲート
    /// </summary>
    public delegate void LogDelegate( string s );
    #endregion

    #region private変数
    /// <summary>
    /// This is shared by all log calls. Each public method sets it immediately before calling _log,
    /// which reads it to choose the Android log level.
    /// </summary>
    private static TYPE LogType;
    private static string LogFileNamePrefixDefault = "editorDebug";
    private static string LogFileDir;
    private static string LogFilePath;
    private static string AddLogFilePath;
    private static bool bAddLog;
    #endregion
    
    #region public変数
    /// <summary>
    /// File output happens only when this is true. As a static bool it starts out false.
    /// </summary>
    public static bool isEnableFileLog;
    #endregion

    #region メソッド
    /// <summary>
    /// ログ出力
    /// </summary>
    private static void _log( string i_Msg )
    {
        // The file path is resolved on the first call. If the ERRORLOG environment variable is
        // set, its value becomes the path and is kept for later calls.
        if( LogFilePath == null ){
            if( !string.IsNullOrEmpty( Environment.GetEnvironmentVariable( "ERRORLOG" ) ) ){
                LogFilePath = Environment.GetEnvironmentVariable( "ERRORLOG" );
            }else{
                _setLogFilePath( LogFileNamePrefixDefault );
            }
        }

        // Android のログへ出力
        AndroidJavaClass logClass = new AndroidJavaClass( "android.util.Log" );
        // These are the android.util.Log static methods i, e and w, all called with the tag
        // "UnityApp RaLib".
        string method = "i";
        switch( LogType ){
        case TYPE.NORMAL:
            method = "i";
            break;
        case TYPE.ERROR:
            method = "e";
            break;
        case TYPE.WARNING:
            method = "w";
            break;
        }
        logClass.CallStatic<int>( method, "UnityApp RaLib", i_Msg );

        // ファイルへ出力
        if( isEnableFileLog && LogFilePath != null ){
            // The message goes to the main file. When bAddLog is set, it goes to the additional
            // file too.
            _writeLogFile( LogFilePath, i_Msg );
            if( bAddLog ){
                _writeLogFile( AddLogFilePath, i_Msg );
            }
        }

        // Every message is also passed to ExceptionHandler.Log, whether or not file output is on.
        ExceptionHandler.Log( i_Msg );
    }
    
    /// <summary>
    /// ログファイルの書き込み
    /// </summary>
    private static void _writeLogFile( string i_path, string i_Msg )
    {
        // The file is opened and closed once per message. Append creates it if it is missing, and
        // FileShare.ReadWrite lets other handles keep it open at the same time.
        using( FileStream fs = new FileStream( i_path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite ) ){
            // Each line starts with a local-time stamp in yyyyMMdd-HHmmss form. The text is
            // encoded as UTF-8 and ends with Environment.NewLine.
            string line = "[" + DateTime.Now.ToString( "yyyyMMdd-HHmmss" ) + "]:" + i_Msg;
            byte[] bytes = Encoding.UTF8.GetBytes( line + Environment.NewLine );
            fs.Write( bytes, 0, bytes.Length );
        }
    }

    /// <summary>
    /// ログファイル名の設定
    /// </summary>
    private static void _setLogFilePath( string i_fileNamePrefix )
    {
    }

	/// <summary>
	/// ログの保存先フォルダパスを取得
	/// </summary>
	public static string LogDir
	{
		get
        {
			// Nothing else sets the folder: it is made under persistentDataPath on first use.
			if( LogFileDir == null ){
				// CreateDirectory returns the folder even if it already exists, so this does not
				// fail on reuse. The absolute FullName is cached.
				LogFileDir = Directory.CreateDirectory( Application.persistentDataPath + "/log" ).FullName;
			}
			return LogFileDir;
		}
	}
	
	/// <summary>
	/// 追加ログファイル名の設定
	/// </summary>
    private static void _setAddLogFilePath(string i_fileNamePrefix)
    {
    }

    /// <summary>
    /// 追加ログファイル名のプレフィックスを変更
    /// </summary>
    /// <param name="i_FileNamePrefix">ファイル名のプレフィックス</param>
    public static void SetAddLogFilePrefix(string i_FileNamePrefix)
    {
    }

	/// <summary>
	/// 追加ログファイルを消す
	/// </summary>
    public static void EraseAddLogFilePrefix()
    {
    }

    /// <summary>
    /// Under Conditional("METAL_LOG"), calls are removed at compile time, arguments included,
    /// unless the calling code defines METAL_LOG. A null message is ignored.
    /// </summary>
    [Conditional("METAL_LOG")]
    public static void debugLog( System.Object i_Msg )
    {
        if( i_Msg == null ){
            return;
        }
        LogType = TYPE.NORMAL;
        _log( i_Msg.ToString() );
    }
    
    [Conditional("METAL_LOG")]
    public static void debugLogError( System.Object i_Msg )
    {
        if( i_Msg == null ){
            return;
        }
        LogType = TYPE.ERROR;
        _log( i_Msg.ToString() );
    }

    [Conditional("METAL_LOG")]
    public static void debugLogWarning( System.Object i_Msg )
    {
        if( i_Msg == null ){
            return;
        }
        LogType = TYPE.WARNING;
        _log( i_Msg.ToString() );
    }

    /// <summary>
    /// Same as debugLog: a NORMAL-level message.
    /// </summary>
    [Conditional("METAL_LOG")]
    public static void log( System.Object i_Msg )
    {
        if( i_Msg == null ){
            return;
        }
        LogType = TYPE.NORMAL;
        _log( i_Msg.ToString() );
    }

    #endregion
}

/// <summary>
/// Turns Hashtable/ArrayList trees, such as the output of RaJsonUtil.decode, into generic
/// collections or indented text.
/// </summary>
public static class RaObjectUtil
{
    /// <summary>
    /// Hashtableを定数値を含む場合に対応した辞書型に変換する
    /// </summary>
    /// <returns>The to dictionary.</returns>
    /// <param name="i_Src">I_ source.</param>
    public static Dictionary<object, object> hashtableToDictionary( Hashtable i_Src, bool i_bDoubleToLong )
    {
        Dictionary<object, object> ret = new Dictionary<object, object>();

        foreach (DictionaryEntry de in i_Src)
        {
            // Entries with a null value are left out of the dictionary. arraylistToList keeps
            // nulls instead.
            if (de.Value == null)
            {
                continue;
            }
            else if (typeof(Hashtable) == de.Value.GetType())
            {
                // The exact-type check means only Hashtable itself, not a subclass, is converted
                // recursively.
                ret.Add(de.Key, hashtableToDictionary((Hashtable)de.Value, i_bDoubleToLong));
            }
            else if (typeof(ArrayList) == de.Value.GetType())
            {
                ret.Add(de.Key, arraylistToList((ArrayList)de.Value, i_bDoubleToLong));
            }
            else
            {
                object val = de.Value;
                // The cast truncates toward zero, so 3.9 becomes 3 and -2.7 becomes -2. Float
                // values, as produced by decode with i_bUseFloat, are not converted.
                if( typeof(double) == val.GetType() && i_bDoubleToLong == true )
                {
                    val = (long)(double)val;
                }
                ret.Add( de.Key, val );
            }
        }

        return ret;
    }

    /// <summary>
    /// ArrayListを定数値を含む場合に対応したListに変換する
    /// </summary>
    /// <returns>The to list.</returns>
    /// <param name="i_Src">I_ source.</param>
    public static List<object> arraylistToList(ArrayList i_Src, bool i_bDoubleToLong)
    {
        List<object> ret = new List<object>();

        foreach (object obj in i_Src)
        {
            if (obj == null)
            {
                // Nulls are kept so each element stays at the same index as in the source.
                ret.Add(obj);
            }
            else if (typeof(Hashtable) == obj.GetType())
            {
                ret.Add(hashtableToDictionary((Hashtable)obj, i_bDoubleToLong));
            }
            else if (typeof(ArrayList) == obj.GetType())
            {
                ret.Add(arraylistToList((ArrayList)obj, i_bDoubleToLong));
            }
            else
            {
                object val = obj;
                if (typeof(double) == val.GetType() && i_bDoubleToLong == true)
                {
                    val = (long)(double)val;
                }
                ret.Add( val );
            }
        }

        return ret;
    }

    /// <summary>
    /// オブジェクトを内包物を含めて文字列化する
    /// </summary>
    /// <returns>The object.</returns>
    /// <param name="i_Obj">I_ object.</param>
    public static string parseObject( object i_Obj )
    {
        // An explicit stack is used instead of recursion. Each entry is a Hashtable that holds the
        // indent depth and the object to print.
        Stack<Hashtable> st = new Stack<Hashtable>();
        Hashtable pushObject = null;
        string ret = string.Empty;

        pushObject = new Hashtable();
        pushObject.Add("depth", 0);
        pushObject.Add("obj", i_Obj);
        st.Push(pushObject);

        while (0 < st.Count)
        {
            Hashtable popObject = st.Pop();
            int depth = (int)popObject["depth"];
            object type = popObject["obj"];
            string preStr = string.Empty;
            // Each depth level adds two spaces of indent.
            for (int i = 0; i < depth; i++)
            {
                preStr += "  ";
            }

            // A null object prints as "null" at its indent.
            if (type == null)
            {
                ret += preStr + "null\n";
                continue;
            }

            if (typeof(ArrayList) == type.GetType())
            {
                ArrayList obj = (ArrayList)type;

                ret += preStr + "ArrayList(" + obj.Count + ")\n";

                depth++;
                // Elements pop in reverse order. For ArrayList [1,2] at depth 0 the output is
                // "ArrayList(2)\n  2\n  1\n".
                foreach (object set in obj)
                {
                    pushObject = new Hashtable();
                    pushObject.Add("depth", depth);
                    pushObject.Add("obj", set);
                    st.Push(pushObject);
                }
                continue;
            }

            if (typeof(Hashtable) == type.GetType())
            {
                Hashtable obj = (Hashtable)type;

                ret += preStr + "HashTable(" + obj.Count + ")\n";

                depth++;
                foreach (DictionaryEntry de in obj)
                {
                    pushObject = new Hashtable();
                    // The value is pushed before its key, so the key pops and prints first, and
                    // the value is indented one level deeper. For a Hashtable holding "a"=1 at
                    // depth 0, the output is "HashTable(1)\n  a\n    1\n".
                    pushObject.Add("depth", depth + 1);
                    pushObject.Add("obj", de.Value);
                    st.Push(pushObject);

                    pushObject = new Hashtable();
                    pushObject.Add("depth", depth);
                    pushObject.Add("obj", de.Key);
                    st.Push(pushObject);
                }
                continue;
            }

            // Any other object prints through its own ToString.
            ret += preStr + type.ToString() + "\n";
        }

        return ret;
    }
}

/// <summary>
/// Rijndael 暗号化/復号化
/// </summary>
public static class RaRijndael
{
    /// <summary>
    /// RijndaelManaged 暗号化(CBC128 or 256 PKCS7)
    /// </summary>
    /// <param name="prm_key"></param>
    /// <param name="prm_iv"></param>
    /// <param name="prm_text_to_encrypt"></param>
    /// <returns></returns>
    private static string _encryptRJ256(string prm_key, string prm_iv, string prm_text_to_encrypt)
    {
        //暗号化する文字列
        string sourceString = prm_text_to_encrypt;

        //RijndaelManagedオブジェクトを作成
        RijndaelManaged rijndael = new RijndaelManaged();
        rijndael.Padding = PaddingMode.PKCS7;
        rijndael.Mode = CipherMode.CBC;
        rijndael.KeySize =  256;
        // The block size is 256 bits, wider than AES's fixed 128-bit block, with CBC chaining and
        // PKCS7 padding.
        rijndael.BlockSize = 256;

        byte[] strSource;
        byte[] encrypted;
      
        byte[] rgbKey = new byte[0];
        byte[] rgbIV = new byte[0];
        // Key and IV are the UTF-8 bytes of the strings, so multibyte characters count as several
        // bytes. The IV must come to 32 bytes to match the block, and the key to 16, 24 or 32
        // bytes. Other sizes throw when the encryptor is created.
        rgbKey = System.Text.Encoding.UTF8.GetBytes(prm_key);
        rgbIV = System.Text.Encoding.UTF8.GetBytes(prm_iv);

        //RijndaelManagedオブジェクトを作成
        //CreateEncryptor(キー,初期化ベクタ)
        ICryptoTransform encryptor = rijndael.CreateEncryptor(rgbKey, rgbIV);

        //暗号化されたデータの出力先となるストリーム
        MemoryStream msEncrypt = new MemoryStream();

        //ストリーム、暗号変換オブジェクト、ストリームの読み取りと書き込みのどちらか
        CryptoStream csEncrypt = new CryptoStream(
            msEncrypt, encryptor, CryptoStreamMode.Write);

        //書き込む
        strSource = System.Text.Encoding.UTF8.GetBytes(sourceString);
        // FlushFinalBlock adds the PKCS7 padding. For example, 5 plaintext bytes become one
        // 32-byte block, and exactly 32 bytes become 64 because a full padding block is added. 32
        // bytes then give 44 Base64 characters.
        csEncrypt.Write(strSource, 0, strSource.Length);

        //最終ブロックを書き込むことによって暗号化が完了する
        csEncrypt.FlushFinalBlock();

        //暗号化されたデータを取得して、バイト型配列に変換する
        encrypted = msEncrypt.ToArray();
		
        //バイト型配列を文字列型へ変換し、をBase64へ変換して出力する
        return System.Convert.ToBase64String(encrypted);
    }

    /// <summary>
    /// RijndaelManaged 復号化(CBC128 or 256 PKCS7)
    /// </summary>
    /// <param name="prm_key"></param>
    /// <param name="prm_iv"></param>
    /// <param name="prm_text_to_decrypt"></param>
    /// <returns></returns>
    private static string _decryptRJ256(string prm_key, string prm_iv, string prm_text_to_decrypt)
    {
        //暗号化文字列
        string encriptedString = prm_text_to_decrypt;
        //RijndaelManagedオブジェクトを作成
        RijndaelManaged rijndael = new RijndaelManaged();
        rijndael.Padding = PaddingMode.PKCS7;
        rijndael.Mode = CipherMode.CBC;
        rijndael.KeySize =  256;
        // Decryption needs the same key, IV, block size and mode as _encryptRJ256.
        rijndael.BlockSize = 256;

        byte[] rgbKey = new byte[0];
        byte[] rgbIV = new byte[0];
        rgbKey = System.Text.Encoding.UTF8.GetBytes(prm_key);
        rgbIV = System.Text.Encoding.UTF8.GetBytes(prm_iv);

		//RijndaelManagedオブジェクトを作成
        //CreateDecryptor(キー,初期化ベクタ)
        ICryptoTransform decryptor = rijndael.CreateDecryptor(rgbKey, rgbIV);
        //byte[]の配列にコピー
        byte[] encriptedByteArray = System.Convert.FromBase64String(encriptedString);
        //バイト型配列を復号化する
        byte[] plainData = new byte[encriptedByteArray.Length];

        //復号化されたデータを書き出すためのMemoryStream
        MemoryStream msDecrypt = new MemoryStream( encriptedByteArray);
        //CryptoStreamオブジェクトを作成
        CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor,
            CryptoStreamMode.Read);
        //復号化されたデータを取得する
        int readLen = csDecrypt.Read(plainData, 0, plainData.Length);

        // The buffer is sized to the ciphertext length, which is never shorter than the unpadded
        // plaintext. Only the readLen bytes actually read are decoded as UTF-8.
        return System.Text.Encoding.UTF8.GetString( plainData, 0, readLen );
    }

    /// <summary>
    /// 暗号化する
    /// </summary>
    /// <param name="prm_key"></param>
    /// <param name="prm_iv"></param>
    /// <param name="prm_text_to_encrypt"></param>
    /// <returns></returns>
    public static string Encrypt(string prm_key, string prm_iv, string prm_text_to_encrypt)
    {
        try
        {

            // Any exception, such as a wrong key or IV size, is turned into an empty string.
            return _encryptRJ256(prm_key, prm_iv, prm_text_to_encrypt);
        }
        catch
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// 復号化する
    /// </summary>
    /// <param name="prm_key"></param>
    /// <param name="prm_iv"></param>
    /// <param name="prm_text_to_decrypt"></param>
    /// <returns></returns>
    public static string Decrypt(string prm_key, string prm_iv, string prm_text_to_decrypt)
    {
        try
        {
            // Bad Base64, a wrong key or IV, or invalid padding all throw here and come back as an
            // empty string. An empty return can therefore mean a failure or an empty plaintext.
            return _decryptRJ256(prm_key, prm_iv, prm_text_to_decrypt);
        }
        catch
        {
            return string.Empty;
        }
    }



}

/// <summary>
/// zlib圧縮/解凍
/// </summary>
public static class RaZlib {
    #region private変数
    /// <summary>
    /// This is the chunk size used when reading decompressed data.
    /// </summary>
    private const int WORK_BUF_SIZE = 256;  // ワークエリアサイズ
    #endregion

    #region メソッド
    /// <summary>
    /// 圧縮
    /// </summary>
    public static byte[] compress(byte[] i_Bytes) {
        // ret stays null if anything inside the try throws, including a null input.
        byte[] ret = null;

        // メモリストリーム
        using (MemoryStream outStream = new MemoryStream()) {
            // 圧縮ストリーム
            using (ZOutputStream zOutStream = new ZOutputStream(outStream,  5)) {
                // The stream was opened with compression level 5 on zlib's 0–9 scale.
                try {
                    //  zlibライブラリのZOutputStreamがwriteメソッドのうちに
                    //  ストリームを閉じてしまうため、いったんbyte配列にして書き出す。
                    zOutStream.Write(i_Bytes, 0, i_Bytes.Length);
                    // finish writes the remaining compressed data and the zlib end of stream into
                    // outStream, so the bytes read back next are complete.
                    zOutStream.finish();

                    // メモリストリームをbyte配列にして返す
                    outStream.Position = 0;
                    ret = new byte[outStream.Length];
                    // The whole memory stream is read back from position 0 into an array of
                    // exactly its length.
                    outStream.Read(ret, 0, ret.Length);
                } catch (System.Exception) {
                }
            }
        }

        return ret;
    }

    /// <summary>
    /// 解凍
    /// </summary>
    public static byte[] decompress(byte[] i_Bytes) {
        byte[] ret = null;

        // The input is wrapped without copying its bytes. A null input throws here, outside the
        // try.
        using (MemoryStream inStream = new MemoryStream(i_Bytes)) {
            using (ZInputStream zInStream = new ZInputStream(inStream)) {
                try {
                    List<byte> bytes = new List<byte>();
                    byte[] buf = new byte[WORK_BUF_SIZE];

                    // 解凍（WORK_BUF_SIZE byteづつ読み込む）
                    while (true) {
                        // Reading stops when read returns 0 or a negative count. Each chunk is
                        // appended byte by byte.
                        int readLen = zInStream.read(buf, 0, WORK_BUF_SIZE);
                        if (0 >= readLen) {
                            break;
                        }

                        for (int i = 0; i < readLen; i++) {
                            bytes.Add(buf[i]);
                        }
                    }

                    ret = bytes.ToArray();
                } catch (System.Exception) {
                    // Corrupt or truncated input returns null instead of partial data.
                    ret = null;
                }
            }
        }

        return ret;
    }
    #endregion
}
