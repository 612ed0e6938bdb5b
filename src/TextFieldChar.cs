/*
 * Types a tagged message into a TextField one glyph at a time, adding a separate child field per
 * character. SetText tokenizes the message with TextStringChecker and enters the processing state.
 * The parent's ENTER_FRAME handler then calls nextText every WAIT_CT frames, or all at once when
 * immediate is set. When the tokens run out the state becomes WAIT and the optional cursor is
 * shown. Color, bold and size tags change the style of later glyphs until changed again, and
 * Destroy must be called to detach the frame listener.
 */
using UnityEngine;
using pumpkin.events;
using pumpkin.display;
using pumpkin.text;
using pumpkin.swf;

/// <summary>
/// TextField制御用
/// </summary>
public class TextFieldChar
{
	//------------------------------------------------------
	// 列挙
	//------------------------------------------------------
	enum STATE
	{
		/// <summary>
		/// NONE is idle, PROC is still adding glyphs, and WAIT means every glyph is shown.
		/// </summary>
		NONE ,	// なにもしてない	
		PROC ,	// 表示処理中
		WAIT ,	// 終了し終わり待ち
	}

	//------------------------------------------------------
	// 変数
	//------------------------------------------------------
	private const int	WAIT_CT = 2;	// 文字が増えるタイマー

	private TextField m_parent			= null;	// 親フィールド
	private TextFormat m_format			= null;	// 親のフォーマット
	private MovieClip m_cursor			= null;	// カーソル

	private STATE	m_state				= STATE.NONE;
	/// <summary>
	/// Index of the next token in m_list to process.
	/// </summary>
	private int m_messager_ct			= 0;
	private TextStringChecker m_list	= null;
	private bool m_immediate			= false;
	/// <summary>
	/// Counts down each frame while in PROC; at zero or below, the next glyph is added.
	/// </summary>
	private int m_wait_ct				= 0;

	// 初期化用
	private int			m_size;
	/// <summary>
	/// Current glyph style, reset from the parent format by SetText and changed by tags.
	/// </summary>
	private Color		m_color;
	private bool		m_bold;
	/// <summary>
	/// Where the next glyph is placed, relative to the parent field.
	/// </summary>
	private Vector2		m_word_pos;

	//------------------------------------------------------
	// プロトタイプ
	//------------------------------------------------------
	public TextFieldChar(TextField parent,MovieClip cursor=null,string font="")
	{
		m_parent	= parent;
		m_format	= parent.textFormat;
		m_cursor	= cursor;

		if( font != string.Empty ){
			m_format.font = font;
		}

		// An empty, null or listed font name is replaced with a fixed default font.
		if( m_format.font == string.Empty ||
			m_format.font == null ||
			m_format.font == "Kozuka Gothic Pro L" ||
			m_format.font == "_等幅" ){
			m_format.font = "FOT-Seurat Pro";
		}

		// 中身を消しておく
		m_parent.text	= string.Empty;

		// ループ用
		m_parent.addEventListener(CEvent.ENTER_FRAME , onFrame );

		// Called last because it needs m_parent and also hides the cursor.
		ClearText();
	}

	private void onFrame( CEvent e ){
		_update();
	}

	//------------------------------------------------------
	private void _update(){

		if( m_state == STATE.PROC ){
			if( m_immediate ){
				// Immediate mode adds every remaining glyph within a single frame.
				while( m_messager_ct < m_list.Length ){
					nextText();

					if( m_cursor != null ){
						m_cursor.resetPlaying();
						m_cursor.visible = 	true;
					}
					m_state	= STATE.WAIT;
				}
				return;
			}

			// Because m_wait_ct starts at 0, the first glyph appears on the first PROC frame and
			// later glyphs appear every WAIT_CT frames.
			if( m_messager_ct >= m_list.Length ){
				if( m_cursor != null ){
					m_cursor.resetPlaying();
					m_cursor.visible = 	true;
				}
				m_state	= STATE.WAIT;
			}else{
				m_wait_ct --;
				if( m_wait_ct <= 0 ){
					nextText();
				}
			}
		}
	}

	//------------------------------------------------------
	public void Destroy(){

		ClearText();

		if( m_parent != null ){
			m_parent.removeEventListener(CEvent.ENTER_FRAME,onFrame);
			m_parent = null;
		}
	}

	//------------------------------------------------------
	// 表示が終わるまで待ちか
	//------------------------------------------------------
	public bool	IsWait(){
		return (m_state==STATE.WAIT);
	}

	//------------------------------------------------------
	// 文字をセット
	//------------------------------------------------------
	public void	SetText(string msg,bool immediate)
	{

		// Clearing first discards the previous tokens and glyph fields, so calling this during
		// display restarts cleanly.
		ClearText();

		// An empty message only clears; a message still being displayed is stopped.
		if( msg != string.Empty ){
			m_immediate	= immediate;
			m_size		= (int)m_format.size;
			m_color		= m_format.color;
			m_bold		= m_format.bold;
			m_word_pos	= Vector2.zero;
			m_list		= new TextStringChecker(msg);
			
			m_messager_ct	= 0;

			if( m_cursor != null ){
				m_cursor.visible = 	false;
			}
			m_state	= STATE.PROC;
		}else if( m_state == STATE.PROC ){
			m_state	= STATE.NONE;
		}
	}

	//------------------------------------------------------
	// 文字を全部消す
	//------------------------------------------------------
	public void ClearText()
	{
		// Removes every child of the parent field, which here means the glyph fields added by
		// nextText.
		while( m_parent.numChildren > 0 ){
			var clip = m_parent.getChildAt(m_parent.numChildren-1);
			m_parent.removeChild(clip);
			clip = null;
		}

		if( m_list != null ){
			m_list.Destroy();
			m_list = null;
		}

		if( m_cursor != null ){
			m_cursor.visible = 	false;
		}
	}

	//------------------------------------------------------
	// 文字をフィールドに追加
	//------------------------------------------------------
	private void nextText()
	{
		var leading				= (int)m_format.leading;
		var letter_spacing		= (int)m_format.letterSpacing;
		float base_size			= (int)m_format.size;
		TextField target		= null;
		TextFormat tf			= null;
		int i;

		// Tags before a glyph only update the style state; the loop stops right after the first
		// word token, so each call adds at most one glyph.
		for( i=m_messager_ct; i<m_list.Length; i++ ){

			var obj = m_list.GetObject(i);

			switch( obj.type ){
			case TextStringChecker.TYPE_WORD:

				tf		= _createFormat(m_format,m_size,m_color,m_bold);

				target	= _createField((string)obj.val,tf);
				m_parent.addChild(target);

				target.x = m_word_pos.x;
				// Aligns glyphs at a shared baseline: a size-30 glyph with a base size of 20 is
				// raised by 10.
				target.y = m_word_pos.y + base_size - m_size;
				// The advance uses the font size rather than the glyph's real width, which gives a
				// fixed pitch per size.
				m_word_pos.x += m_size + letter_spacing;
				break;

			case TextStringChecker.TYPE_RETURN:
				m_word_pos.x = 0;
				m_word_pos.y += base_size + leading;
				break;

			case TextStringChecker.TYPE_COLOR:
				
				var color_type = (string)obj.val;
				switch(color_type){
				case "white":		m_color	= Color.white;		break;
				case "black":		m_color	= Color.black;		break;
				case "red":			m_color	= Color.red;		break;
				case "green":		m_color	= Color.green;		break;
				case "blue":		m_color	= Color.blue;		break;
				case "yellow":		m_color	= Color.yellow;		break;
				case "cyan":		m_color	= Color.cyan;		break;
				case "magenta":		m_color	= Color.magenta;	break;
				case "grey":
				case "gray":		m_color	= Color.gray;		break;
				case "default":		m_color	= m_format.color;	break;
				}

				break;

			case TextStringChecker.TYPE_BOLD:
				m_bold	= (bool)obj.val;
				break;


			case TextStringChecker.TYPE_SIZE:
				
				m_size	= (int)obj.val;
				// A size of 0 restores the parent's original size.
				if( m_size == 0 ){
					m_size = (int)m_format.size;
				}

				break;
			}

			if( i >= m_messager_ct ){
				if( obj.type == TextStringChecker.TYPE_WORD){
					break;
				}
			}
		}

		// Resumes after the glyph just added; if the loop ran off the end, the count goes past
		// Length, which still ends processing.
		m_messager_ct	= ++i;
		m_wait_ct		= WAIT_CT;
	}

	private TextFormat _createFormat(TextFormat base_tf,float size,Color color,bool bold=false)
	{
		var tf	=	base_tf.clone();

		tf.color	= color;
		tf.size		= size;
		tf.bold		= bold;

		return tf;
	}

	//------------------------------------------------------
	private TextField _createField(string msg,TextFormat tf)
	{
		var txt = new UnityTTFBitmapTextField();

		var	f = tf.clone();
		f.fitSize			= true;
		txt.textFormat		= f;
		txt.type			= TextFieldType.DYNAMIC;
		// The extra 10 gives each single-character field some slack so the glyph is not clipped.
		txt.width			= f.size + f.letterSpacing + 10;
		txt.height			= f.size + f.leading;

		txt.text			= msg;

		return txt;
	}
}
