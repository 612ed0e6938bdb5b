/*
 * Lets the user enter text under a chosen Validation mode and hands the final string to the close
 * callback. Create adds this component on a new object under the parent, and Init opens Unity's
 * TouchScreenKeyboard. If the keyboard reports done right after opening, the component switches to
 * PC mode and OnGUI draws a text field and a button instead. On a device, _Update filters each
 * change and writes it back, then, once the keyboard is done, calls the callback and destroys the
 * object.
 */
using UnityEngine;
using System;
using System.Text;

public class ScreenKeyboard : MLMonoBehaviour{
	private const string OBJ_NAME = "ScreenKeyboard";
	private Validation m_validation;
	private TouchScreenKeyboard m_keyboard;
	/// <summary>
	/// A value of zero or less means no length limit.
	/// </summary>
	private int m_characerLimit;
	private string m_stringToEdit = string.Empty;
	private bool m_is_pc;
	private Action<string> m_closeCallback;
	public enum Validation : int{
		Default = 0,
		Number = 1,
		Integer = 2,
		Float = 3,
		Alphanumeric = 4,	// 英数
		Alphabet = 5,		// 英字
	};
	//--------------------------------------------------------------------------------------
	//"ScreenKeyboard"オブジェクトを生成
	//--------------------------------------------------------------------------------------
	public static ScreenKeyboard Create(GameObject parent, Action<string> closeCallback){
		GameObject obj = new GameObject(OBJ_NAME);
		ScreenKeyboard key = obj.AddComponent<ScreenKeyboard>();
		obj.transform.parent = parent.transform;
		key.m_closeCallback = closeCallback;
		return key;
	}
	private void destroy(){
		m_keyboard = null;
		// The object is found by its name, not through this component's own gameObject.
		Destroy(GameObject.Find(OBJ_NAME));
	}
	//--------------------------------------------------------------------------------------
	//初期化（設定処理）
	//--------------------------------------------------------------------------------------
	public void Init(Validation validation, string input_text, int characer_limit, bool multi_line = false){
		m_validation = validation;
		m_stringToEdit = input_text;
		m_characerLimit = characer_limit;
		//キーボードのタイプ設定
		TouchScreenKeyboardType tyep = getKeyboardType(m_validation);
		// The arguments are the starting text, the keyboard type, autocorrection off and the
		// multi-line flag.
		m_keyboard = TouchScreenKeyboard.Open(m_stringToEdit, tyep, false, multi_line);
		if(m_keyboard.done){
			//エディタでプレビューしている時
			m_is_pc = true;
		}
	}
	protected override void _Start(){
	}
	//--------------------------------------------------------------------------------------
	//更新処理
	//--------------------------------------------------------------------------------------
	protected override void _Update(float i_deltaTime){
		if(m_keyboard != null && m_is_pc == false){
			// The callback gets m_stringToEdit, the last filtered text, not the keyboard's raw
			// text.
			if(m_keyboard.done == true){
				if(m_closeCallback != null)
					m_closeCallback(m_stringToEdit);
				m_keyboard = null;
				destroy();
			}else if(m_stringToEdit != m_keyboard.text){
				//バリデーションチェック
				m_stringToEdit = validate(m_keyboard.text);
				// Writing the filtered text back makes the next frame's comparison equal, so
				// filtering runs only after the user changes the text.
				m_keyboard.text = m_stringToEdit;
			}
		}
	}
	//--------------------------------------------------------------------------------------
	//エディタでプレビュー用(pc用)
	//--------------------------------------------------------------------------------------
	private void OnGUI(){
		if(m_is_pc == true){
			// The box is placed one third of the way into the free space; on a 1280 by 720 screen,
			// integer division gives x = 326 and y = 206.
			Rect rect = new Rect((Screen.width-300)/3, (Screen.height-100)/3, 300, 100);
			string tmp = GUI.TextField(rect, m_stringToEdit, 100);
			if(tmp != m_stringToEdit){
				m_stringToEdit = validate(tmp);
			}
			// The button's right edge lines up with the field's right edge, 10 pixels below it.
			Rect back_button = new Rect(rect.x+200, rect.y+rect.height+10, 100, 50);
			if(GUI.Button(back_button, "終了")){
				if(m_closeCallback != null)
					m_closeCallback(m_stringToEdit);
				destroy();
			}
		}
	}
	
	private TouchScreenKeyboardType getKeyboardType(Validation i_validation){
		switch(i_validation){
			case Validation.Integer:
			case Validation.Float:
				// Integer and Float get a keyboard with punctuation, Number gets a number pad,
				// Alphanumeric gets the URL keyboard, and Alphabet and Default get the default
				// keyboard.
				return TouchScreenKeyboardType.NumbersAndPunctuation;
			case Validation.Number:
				return TouchScreenKeyboardType.NumberPad;
			case Validation.Alphanumeric:
				return TouchScreenKeyboardType.URL;
			default:
				return TouchScreenKeyboardType.Default;
		}
	}

	private string validate(string val){
		if( string.IsNullOrEmpty( val ) ){
			return string.Empty;
		}
		StringBuilder sb = new StringBuilder( val.Length );
		for( int i = 0 ; i < val.Length ; i++ ){
			char ch = val[ i ];
			// Each character is checked against the text kept so far, and a rejected character
			// comes back as '\0' and is dropped. In Float mode, "1.2.3" becomes "1.23".
			ch = validate( sb.ToString(), sb.Length, ch );
			if( ch != 0 ){
				sb.Append( ch );
			}
		}
		// The limit is applied after filtering, so it counts kept characters only; in Number mode
		// with a limit of 4, "1a2b345" filters to "12345" and is cut to "1234".
		if(m_characerLimit> 0 && sb.Length > m_characerLimit){
			return sb.ToString(0, m_characerLimit);
		}
		
		return sb.ToString();
	}
	
	//--------------------------------------------------------------------------------------
	//バリデーションチェック
	//--------------------------------------------------------------------------------------
	private char validate( string text, int pos, char ch ){
		// Returns the character to keep it, or '\0' to reject it; no range below includes '\0', so
		// a null input is rejected in every mode.
		if( m_validation == Validation.Number ){
			if( ( '0' <= ch ) && ( ch <= '9' ) ){
				return ch;
			}
		} else if( m_validation == Validation.Integer ){
			if( ( '0' <= ch ) && ( ch <= '9' ) ){
				return ch;
			}
			// A minus sign is kept only as the first kept character, so "5-3" becomes "53".
			if( ( ch == '-' ) && ( pos == 0 ) && ( text.Contains( "-" ) == false ) ){
				return ch;
			}
		} else if( m_validation == Validation.Float ){
			if( ( '0' <= ch ) && ( ch <= '9' ) ){
				return ch;
			}
			if( ( ch == '-' ) && ( pos == 0 ) && ( text.Contains( "-" ) == false ) ){
				return ch;
			}
			// Only the first decimal point is kept.
			if( ( ch == '.' ) && ( text.Contains( "." ) == false ) ){
				return ch;
			}
		} else if( m_validation == Validation.Alphanumeric ){
			if( ( 'A' <= ch ) && ( ch <= 'Z' ) ){
				return ch;
			}
			if( ( 'a' <= ch ) && ( ch <= 'z' ) ){
				return ch;
			}
			if( ( '0' <= ch ) && ( ch <= '9' ) ){
				return ch;
			}
		} else if( m_validation == Validation.Alphabet ){
			if( ( 'A' <= ch ) && ( ch <= 'Z' ) ){
				return ch;
			}
			if( ( 'a' <= ch ) && ( ch <= 'z' ) ){
				return ch;
			}
		} else{
			// 半角
			if( ( '\x0001' <= ch ) && ( ch <= '\x007F' ) ){
				return ch;
			}
			// 全角英数字記号			A１Ａ
			if( ( '\xFF01' <= ch ) && ( ch <= '\xFF9F' ) ){
				return ch;
			}
			// 全角ひらがなカタカナ	ぁアヶ
			if( ( '\x3000' <= ch ) && ( ch <= '\x30FF' ) ){
				return ch;
			}
			// 全角漢字				熙
			if( ( '\x4e00' <= ch ) && ( ch <= '\x9fFF' ) ){
				return ch;
			}
		}
		// In Default mode, characters outside the four ranges, such as the surrogate halves that
		// make up emoji, reach this line and are rejected.
		return '\0';
	}

}
