/*
 * Runs a dialogue window that types lines through a TypewriterEffect, advances them on taps on its
 * collider, switches character faces as the text reaches marked offsets, and drives a voice replay
 * toggle. SetTalk with AdvLinesData resets state and starts the first line at once. Update then
 * steps a SimpleStateMachine through _monitoringLines (typing and faces) and _waitNextCheck (page
 * wait), which moves to _sendMessage on a tap until every line is shown and then calls the finish
 * callback. The simpler SetMessage and SetTalk overloads instead fill m_TextArray, whose entries
 * OnClick shows one per tap. Initialize must run before any of these, and Awake calls it with no
 * manager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UniLinq;

public class AdvWindowController : MonoBehaviour
{
	/// <summary>
	/// Messages of the simple path, shown one per tap by _updateTalk and replaced whole by
	/// _setTextArray.
	/// </summary>
	private string[] m_TextArray;
	/// <summary>
	/// Index of the next m_TextArray entry to show; _incrementIndex caps it at the array length,
	/// which _isTalkEnd reads as no message left.
	/// </summary>
	private int m_Index;

	// public
	public enum USE_CASE
	{
		AdvWindow,
		TutorialMessage,
		NoCharaFace,		// キャラIDは持っているが画像はない
	};

	/// <summary>
	/// 利用ケース.
	/// </summary>
	public USE_CASE			m_UseCase;
	
	/// <summary>
	/// タイプライター用
	/// </summary>
	public TypewriterEffect		m_writer;

	/// <summary>
	/// テキスト.
	/// </summary>
	public UILabel			m_tx_message;

	/// <summary>
	/// 名前.
	/// </summary>
	public UILabel			m_tx_name;

	/// <summary>
	/// 吹き出し下スプライト.
	/// </summary>
	public UISprite			m_sp_icon;

	/// <summary>
	/// 背景.
	/// </summary>
	public UISprite			m_sp_bg;

	/// <summary>
	/// 音声ボタン.
	/// </summary>
	[SerializeField]
	public UIButton			m_btn_voice;

	/// <summary>
	/// Initialize sets this to 3 before handing it to the voice animation's frame rate.
	/// </summary>
	public int 				m_AnimFrameRate = 5;

	[SerializeField]
	public UISpriteAnimation	m_anim_voice;
	
	/// <summary>
	/// ON OFF ボタン用List.
	/// </summary>
	[SerializeField]
	public List<NGUIEventDelegate>	m_OnVoiceClickList;
	
	/// <summary>
	/// Set by SetTalk with AdvLinesData and called by _waitNextCheck after the last line has been
	/// shown.
	/// </summary>
	private	System.Action			m_onFinishForManager		= null;	//!< 会話終了時に呼び出される関数.
	/// <summary>
	/// Cleared whenever _updateMessage starts a new text, so one tap advances at most one line.
	/// </summary>
	private	bool					m_is_click_window			= false;// タッチでメッセージを進めるために利用する.
	private	bool					m_bMoveWritter				= false;// 文字を書いている間true.

	/// <summary>待機中.</summary>
	private	bool					m_PageWait	= false;

	// 複数人の状態遷移を行う場合は、メンバをステート単位で設定してください.
	private bool m_show = true;
	private SimpleStateMachine m_StateMachine = new SimpleStateMachine();
	
	private	MLAdvManager				m_AdvManager				= null;
	private	AdvLinesData				m_AdvLinesData				= null;
	private	UIToggle					m_VoiceToggle				= null;
	/// <summary>
	/// Position in the current line's OpeActionDict of the next face change to apply; reset to 0
	/// for every line.
	/// </summary>
	private	int						m_CommandIndex				= 0;
	/// <summary>
	/// Line of m_AdvLinesData.LinesParserList being shown; once it passes the last index,
	/// _waitNextCheck ends the talk.
	/// </summary>
	private	int						m_SerifIndex				= 0;
	private	bool						m_bPlayVoice				= false;
	/// <summary>
	/// When true, each line is finished one frame after it starts, so its whole text appears
	/// without typing.
	/// </summary>
	private	bool						m_bForceEnd					= false;
	/// <summary>
	/// Set by ClickForceEnd so that after the last line _waitNextCheck ends the talk without
	/// waiting for the voice to stop; cleared there.
	/// </summary>
	private	bool						m_bClickEnd					= false;
	
	public	bool	is_click_window
	{
		get	{ return m_is_click_window;	}
		set	{ m_is_click_window = value;}
	}
	
	public bool MoveWritter
	{
		// False when there is no writer, otherwise true while it is still typing.
		get	{ return (null != m_writer && m_writer.isActive); }
	}
	
	public	bool	PageWait
	{
		get	{ return m_PageWait; }
	}
	
	/// <summary>
	/// Idle state: does nothing until SetTalk moves the machine on.
	/// </summary>
	void _wait( bool i_bFirst )
	{
	}
	
	void _waitNextCheck( bool i_bFirst )
	{
		// Example: with 3 lines, m_SerifIndex 3 means all are shown (Count - 1 = 2 < 3). Until the
		// voice stops or m_bClickEnd is set, this branch just returns and is checked again next
		// frame.
		if( m_AdvLinesData.LinesParserList.Count -1 < m_SerifIndex )
		{
			// 全てのセリフが終了後.
			if( false == AudioManager.IsPlayVoice() || m_bClickEnd == true )
			{
				_setSpIconEnable( false );
				m_bClickEnd = false;
				
				// 次の会話が設定されていたら会話ボタンを活性化する.
				if( null != m_AdvLinesData.VoiceFileName && string.Empty != m_AdvLinesData.VoiceFileName )
				{
					// Leaves the voice toggle off but enabled, so the talk's voice can be replayed
					// after it ends.
					_changeToggle( false );
					_setEnableVoiceToggle( true );
				}
				
				// Moves to _wait before the callback, so a callback that starts a new talk with
				// SetTalk sets a state that is not overwritten afterwards.
				m_StateMachine.Goto( _wait );
				if( null != m_onFinishForManager )
				{
					m_onFinishForManager();
				}
			}
			
			return;
		}
		
		// On entering the page wait the icon is shown, which also sets m_PageWait.
		if( i_bFirst == true )
		{
			_setSpIconEnable(true);
		}
		
		// Set by OnClick once typing has stopped.
		if( true == m_is_click_window )
		{
			_setSpIconEnable(false);
			m_StateMachine.Goto( _sendMessage );
			return;
		}
	}
	
	void _sendMessage( bool i_bFirst )
	{
		_startSendMassage();
	}
	
	/// <summary>
	/// Starts line m_SerifIndex: passes its text and pause offsets to SetTalk, resets the face
	/// command position and switches to _monitoringLines. The caller must keep m_SerifIndex within
	/// LinesParserList.
	/// </summary>
	void _startSendMassage()
	{
		AdvLinesParser ALP = m_AdvLinesData.LinesParserList[m_SerifIndex];
		SetTalk( m_AdvLinesData.CharaName, ALP.OutPutStr, ALP.HalfWaitData, ALP.FullWaitData );
		m_CommandIndex = 0;
		
		m_StateMachine.Goto( _monitoringLines );
		
		// The line's own face is applied only for USE_CASE.AdvWindow; later face commands in
		// _monitoringLines apply in any use case that has a manager.
		if( m_UseCase == USE_CASE.AdvWindow && null != m_AdvManager && null != m_AdvLinesData && null != m_AdvLinesData.LinesSelecter.MstSerif )
		{
			m_AdvManager.DirectChangeFace( m_AdvLinesData.LinesSelecter.MstSerif.face );
		}
		
		//	ボイス.
		if( null != m_AdvLinesData.LinesSelecter.MstSerif && null != m_AdvLinesData.LinesSelecter.MstSerif.voice_file && string.Empty != m_AdvLinesData.LinesSelecter.MstSerif.voice_file )
		{
			// ボイス.
			if( true == m_bPlayVoice )
			{
				// Voice plays only when the master line names a voice file and SetTalk allowed
				// voice; the toggle is then shown on and locked.
				AudioManager.PlayVoice( m_AdvLinesData.VoiceFileName, true );

				//	会話ボタン.
				if( null != m_AdvLinesData.VoiceFileName && string.Empty != m_AdvLinesData.VoiceFileName )
				{
					_changeToggle( true );
					_setEnableVoiceToggle( false );
				}
			}
		}
		
		//	強制的にテキスト終了とする場合は1Frame後に強制の文字送りを行う.
		if( true == m_bForceEnd )
		{
			MLDelayFunc.RunAfterFrame( ()=>{ m_writer.Finish(); }, 1 );
		}
	}
	
	// 顔の切り替え処理.
	void _monitoringLines( bool i_bFirst )
	{
		AdvLinesParser ALP = m_AdvLinesData.LinesParserList[m_SerifIndex];
		// Reached either by typing or by Finish after a tap; the next line index is taken and the
		// page wait begins.
		if( ALP.OutPutStr.Length <= m_writer.currentOffset )
		{
			// テキスト完了時.
			m_SerifIndex++;

			m_StateMachine.Goto( _waitNextCheck );
			return;
		}
		
		
		// Key -1 means no command is left at m_CommandIndex, so the test below fails and no face
		// changes.
		KeyValuePair<int, string> Ans = new KeyValuePair<int, string>(-1, string.Empty);
		// Picks the m_CommandIndex-th entry of OpeActionDict by position. The Key is a character
		// offset and the Value is a face name, or several at one offset joined by "][", of which the
		// last is shown.
		ALP.OpeActionDict.Do((pair, index) => {
				
				if( index == m_CommandIndex ) Ans = pair;
			});
		
		
		// Example: entries (4, "smile") then (10, "a][b"); at offset 4 "smile" is shown and
		// m_CommandIndex becomes 1, then at offset 10 "b" is shown. At most one command is applied
		// per frame.
		if( 0 <= Ans.Key && Ans.Key <= m_writer.currentOffset )
		{
			if( null != this.m_AdvManager )
			{
				// With no '[' in the value, LastIndexOf gives -1, so the whole value is used.
				m_AdvManager.DirectChangeFace( Ans.Value.Substring( Ans.Value.LastIndexOf( '[' ) + 1 ) );
				
			}
			// The index moves on even without a manager, so commands are still consumed in order.
			m_CommandIndex++;
		}
	}
	
	void Awake()
	{
		Initialize();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		
		m_StateMachine.Update();
	}
	
	public void Initialize( MLAdvManager i_AdvManager = null )
	{
		// Replaced on every call, so calling with null, as Awake does, turns off every face
		// change.
		m_AdvManager = i_AdvManager;
		
		//	開始.
		m_StateMachine.Goto( _wait );

		//	タイプライター.
		if( null == m_writer )
		{
			m_writer = NGUITools.AddMissingComponent<TypewriterEffect>( m_tx_message.gameObject );
		}
		m_writer.bDelayInTyping		= true;
		m_writer.delayOnPeriod		= 1.0f;
		m_writer.delayOnPeriodHalf	= 0.5f;
		m_AnimFrameRate = 3;

		// 終了.
		NGUIEventDelegate.Add( m_writer.onFinished, new NGUIEventDelegate.Callback( onFinish ) );
		
		//	吹き出し.
		_setSpIconEnable( false );

		//	コライダ設定.
		BoxCollider2D Box2D			= NGUITools.AddMissingComponent<BoxCollider2D>( this.gameObject );
		// The tap collider matches the background sprite's size and position; RestoreCollider
		// resets it to the same values.
		Box2D.size				= this.m_sp_bg.localSize;
		Box2D.center			= m_sp_bg.transform.localPosition;

		//	音声ボタン設定.
		if( null != m_btn_voice )
		{
			if( null != m_anim_voice )
			{
				// The voice button becomes a toggle whose active look is the speaker animation
				// widget.
				UIToggle Toggle = NGUITools.AddMissingComponent<UIToggle>( m_btn_voice.gameObject );
				Toggle.activeSprite = m_anim_voice.GetComponent<UIWidget>();
				
				MonoBehaviour CallBack = this;
				NGUIEventDelegate NGUI_Event = new NGUIEventDelegate( CallBack, "_onToggleChange" );
				NGUIEventDelegate.Add( Toggle.onChange, new NGUIEventDelegate.Callback( _onToggleChange ) );
				
				m_anim_voice.framesPerSecond = m_AnimFrameRate;
				m_anim_voice.enabled = true;

				m_VoiceToggle = Toggle;
			}
			
			//　ボタンが押された時の処理
			m_OnVoiceClickList = new List<NGUIEventDelegate>();
			m_OnVoiceClickList.Add( new NGUIEventDelegate.Callback( _onVoiceClick ) );
			// Replaces the button's whole click list, so _onVoiceClick is its only handler.
			m_btn_voice.GetComponent<UIButton>().onClick = m_OnVoiceClickList;

		}
		_setSpAnimEnable( true );


		// Leaves one blank message shown with m_Index at 1, so _isTalkEnd holds once typing stops.
		ClearMessage();
	}
	
	/// <summary>
	/// テキストリセット.
	/// </summary>
	public void ResetMessageText()
	{
		// 初期化.
		m_tx_message.text = string.Empty;
		// Also clears m_PageWait.
		_setSpIconEnable( false );
	}
	
	/// <summary>
	/// 操作用コライダを拡張.
	/// </summary>
	public void	ExpansionCollider()
	{
		BoxCollider2D Box2D = base.GetComponent<BoxCollider2D> ();
		if( null != Box2D )
		{
			// Fixed enlarged area of 650 by 600, centred 100 units below; RestoreCollider undoes
			// it.
			Box2D.size				= new Vector2( 650.0f, 600.0f );
			Box2D.center			= new Vector2( 0.0f, -100.0f );
		}
	}
	
	/// <summary>
	/// 操作用コライダを元の大きさに戻す
	/// </summary>
	public void	RestoreCollider()
	{
		BoxCollider2D Box2D = base.GetComponent<BoxCollider2D> ();
		if( null != Box2D )
		{
			Box2D.size				= this.m_sp_bg.localSize;
			Box2D.center			= m_sp_bg.transform.localPosition;
		}
	}
	
	void onFinish()
	{
	}
	
	void OnClick()
	{
		// A tap first finishes typing; after that it shows the next m_TextArray entry or, with
		// none left, sets m_is_click_window for _waitNextCheck. Ignored during the tutorial.
		if( MLTutorialManager.bTutorial == true ) return;
		if( m_writer.isActive == true )
		{
			// 残りのメッセージを改行付きで設定.
			m_writer.Finish();
		}
		else
		if( true == _isTalkEnd() )
		{
			m_is_click_window = true;
		}
		else
		{
			_updateTalk();
		}
	}
	
	void OnDestroy()
	{
	}
	
	//!< 会話の表示.
	public	void	Show( bool f )
	{
		// Deactivating the GameObject also stops Update, so the state machine halts while hidden.
		this.gameObject.SetActive( f );
	}
	
	public	bool	IsMove()
	{
		return false;
	}
	
	public	bool	IsWait()
	{
		return m_PageWait;
	}
	
	//!< NGUIのLabelの表示を削除.
	public	void	ClearMessage()
	{
		// A single space is shown; _updateTalk also hides the icon and clears the tap flag.
		_updateName		= string.Empty;
		_setTextArray( " " );
		_updateTalk();
	}
	
	//! 名前の設定.
	public	void	SetName( string i_Name ) { _updateName = i_Name; }
	
	//! メッセージ送り.
	public	void	SetMessage( string msg, List<int> i_Half = null, List<int> i_Full = null )
	{
		SetDelayData( i_Half, i_Full );
		// The GameObject's own name is used as the speaker name.
		_startText( this.name, msg );
	}
	public	void	SetMessage( string[] msgs, List<int> i_Half = null, List<int> i_Full = null )
	{
		SetDelayData( i_Half, i_Full );
		_startText( this.name, msgs );
	}
	
	//! 会話の送り.
	public	void	SetTalk( string name, string msg, List<int> i_Half = null, List<int> i_Full = null )
	{
		SetDelayData( i_Half, i_Full );
		_startText( name, msg );
	}
	public	void	SetTalk( string name, string[] msgs, List<int> i_Half = null, List<int> i_Full = null )
	{
		SetDelayData( i_Half, i_Full );
		_startText( name, msgs );
	}
	
	//!< 会話送り.
	public	void	SetTalk( AdvLinesData i_AdvLinesData, System.Action i_Action, bool i_bPlayVoice = true, bool i_bForceEnd = false )
	{
		m_writer.ForceRset();
		m_bPlayVoice	= i_bPlayVoice;
		m_bForceEnd		= i_bForceEnd;
		
		//	関数ポインタ.
		m_onFinishForManager		= i_Action;
		
		//	台詞データ.
		m_AdvLinesData	= i_AdvLinesData;
		
		//!< 会話の最初から.
		m_SerifIndex		= 0;
		m_CommandIndex		= 0;

		ClearMessage();
		// Runs _startSendMassage directly, so the first line starts without a tap. Later lines
		// wait for _waitNextCheck, which also ends a talk with no line.
		if( 0 == m_AdvLinesData.LinesParserList.Count )
			m_StateMachine.Goto( _waitNextCheck );
		else
			_startSendMassage();

		// 音声ボタン.
		if( null != m_VoiceToggle )
		{
			// The voice button is disabled for talks started without voice.
			if( false == m_bPlayVoice )
			{
				m_VoiceToggle.GetComponent<UIButton>().isEnabled = false;
			}
			else
			{
				m_VoiceToggle.GetComponent<UIButton>().isEnabled = true;
			}
		}
		
		// ボイスファイル名がない場合は機能しない.
		if( null == m_AdvLinesData.VoiceFileName || string.Empty == m_AdvLinesData.VoiceFileName )
		{
			// Runs after the first line has started, so with a voice file the toggle ends up
			// enabled even if _startSendMassage just locked it; _onVoiceClick then ignores clicks
			// while the toggle is on or a voice plays.
			_changeToggle( false );
			_setEnableVoiceToggle( false );
		}
		else
		{
			_setEnableVoiceToggle( true );
		}
	}
	
	//!< 表示を強制的に終了させる.
	public	void	ClickForceEnd()
	{
		// メッセージ送りのとき.
		if( false == m_StateMachine.GetNowFuncName().Equals( "_monitoringLines" ) &&
			false == m_StateMachine.GetNowFuncName().Equals( "_waitNextCheck" ) )
		{
			// Acts only while a line is typing or in page wait; the states are matched by method
			// name, so renaming them changes this check.
			return;
		}
		
		m_bClickEnd = true;
		MLDelayFunc.RunAfterFrame( ()=>{ m_writer.Finish(); }, 1 );
	}
	
	private	void	_startText( string i_Name, string i_Msg )
	{
		_updateName = i_Name;
		_setTextArray( i_Msg );
		_updateTalk();
		Show( true );
	}
	
	private void _startText( string i_Name, string[] i_Msgs )
	{
		//	ボイス用のボタンは非表示に.
		_setEnableVoiceToggle( false );

		//	アドベンチャー.
		_updateName = i_Name;

		_setTextArray( i_Msgs );
		_updateTalk();
		Show( true );
	}
	
	//!< 表示の深度.
	public	void	Depth( int depth )
	{
		var widget = m_writer.gameObject.GetComponent<UILabel>();
		// Text, name and icon sit one above the background so they draw over it.
		widget.depth = depth + 1;

		m_tx_name.depth = depth + 1;
	
		if( null != m_sp_icon )
		{
			m_sp_icon.depth = depth + 1;
		}

		m_sp_bg.depth = depth;
	}
	
	// !< 現在の表示している文字の添え字.
	public	int	GetOffset()
	{
		return m_writer.currentOffset;
	}
	
	// !< delayの再表示.
	public	void	SetDelayData( List<int> i_Half = null, List<int> i_Full = null )
	{
		m_writer.halfDelayOffsetList = i_Half;
		m_writer.fullDelayOffSetList = i_Full;
	}
	
	/// <summary>
	/// Writes the label only when the text differs.
	/// </summary>
	string	_updateName { set { if( value != m_tx_name.text ) { m_tx_name.text = value; } } }
	
	string	_updateMessage
	{
		set
		{
			// A new message clears the tap flag and the page-wait icon before the typewriter
			// restarts with it.
			m_is_click_window = false;
			_setSpIconEnable(false);

			m_writer.ResetToWriter( value );
		}
	}
	
	void _incrementIndex()
	{
		// Capping at the length lets _isTalkEnd detect the end, and extra taps do not move past
		// it.
		if( m_Index < m_TextArray.Length )
		{
			m_Index++;
		}
	}

	bool _isTalkEnd()
	{
		if( !m_writer.isActive && m_Index >= m_TextArray.Length )
		{
			return true;
		}
		return false;
	}
	
	void _updateTalk()
	{
		// OnClick calls this only while m_Index is below the length, and _setTextArray resets
		// m_Index to 0, so the array needs at least one entry.
		_updateMessage = m_TextArray[ m_Index ];
		
		_incrementIndex();
	}

	private void _setTextArray( string i_Msg )
	{
		_setTextArray( new string[] {i_Msg} );
	}

	private	void	_setTextArray( string[] i_Msgs )
	{
		m_Index = 0;
		m_TextArray = i_Msgs;
	}
	
	private	void _setSpIconEnable( bool i_bEnable )
	{
		if( null != m_sp_icon )
		{
			m_sp_icon.enabled = i_bEnable;
		}
		// PageWait follows the icon state even when there is no icon sprite.
		m_PageWait = i_bEnable;
	}
	
	private	void _setSpAnimEnable( bool i_bEnable )
	{
		if( null != m_anim_voice )
		{
			m_anim_voice.enabled = i_bEnable;
		}
	}
	
	void	_onToggleChange()
	{
		// 毎回アニメが停止するので、アニメ状況が停止したらonにする.
		m_anim_voice.enabled = true;
	}
	
	void	_changeToggle( bool i_bValue )
	{
		if( null == m_VoiceToggle ) { return; }
		AppUtility.SetToggleValue( m_VoiceToggle, i_bValue );
	}
	
	void	_setEnableVoiceToggle( bool i_bEnable )
	{
		if( null == m_VoiceToggle ) { return; }
		m_VoiceToggle.enabled = i_bEnable;
	}
	
	/// <summary>
	/// Replays the talk's voice only when voice is allowed, the toggle is off and no voice plays;
	/// the toggle is then held on and locked until _checkPlayVoice sees playback end.
	/// </summary>
	void	_onVoiceClick()
	{
		if( null == m_AdvLinesData )
		{
			return;
		}
		
		//	会話情報無.
		if( string.Empty == m_AdvLinesData.VoiceFileName )
		{
			_changeToggle( false );
			return;
		}

		//	ボイスが指定されていない場合は切り替えない.
		if( false == m_bPlayVoice ) { return; }
		
		//	切り替えるな.
		if( null == m_VoiceToggle || true == m_VoiceToggle.value ) { return; }
		
		//	再生中も切り替えるな.
		if( AudioManager.IsPlayVoice() ) { return; }
		
		if( null != m_AdvLinesData.VoiceFileName && string.Empty != m_AdvLinesData.VoiceFileName )
		{
			//	ボイス.
			AudioManager.PlayVoice( m_AdvLinesData.VoiceFileName, true );
			
			//	ボタンのオン.
			_changeToggle( true );
			
			//	再生しているのでボイスボタンを非表示に.
			_setEnableVoiceToggle( false );
			
			StartCoroutine( _checkPlayVoice() );
		}
	}

	private IEnumerator	_checkPlayVoice()
	{
		// The first check comes a frame after PlayVoice; it then polls every frame until no voice
		// is playing.
		yield return null;
		
		while( true == AudioManager.IsPlayVoice() )
		{
			yield return null;
		}
		
		//	ボタンをオフに.
		_changeToggle( false );
		
		//	ボイスボタンを再表示.
		_setEnableVoiceToggle( true );
	}
}
