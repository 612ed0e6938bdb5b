/*
 * Opening story panel that fades five story lines in and out over an animated background, then
 * completes the tutorial step and switches to panel index 2. StartPanel sends the state machine to
 * _beforeShowPanel, which builds a one-shot text timer and loads the dust clip. AfterStartPanel
 * shows the first line. Each fade completion reaches OnTextAnimFinish: after a fade-in it starts
 * the timer, after a fade-out it shows the next line, and each timeout fades the line out or ends
 * the story. Skip stops the timer and ends the story at once; it is ignored after the story has
 * ended by timeout.
 */
using UnityEngine;

/// <summary>
/// 
/// 遷移方法が1通りしかないので、汎用UISceneManagerは作成せず、個別対応とする。
/// </summary>
//-----------------------------------------------.
/// <summary>
/// パネルクラス.
/// </summary>
//----------------------------------------------.
public class Panel_Opening : ML_UIPanelBase
{
	//-----------------------------------------------.
	//	メンバ
	//-----------------------------------------------.
	private SimpleStateMachine m_StateMachine;

	//-----------------------------------------------.
	//	インスタンスメンバ.
	//-----------------------------------------------.
	public UIModalManager m_ModalManager;	//!<	UIモーダル.
	public ML_PanelManager m_PanelManager = null;	//!<	パネルマネージャー

	public UIButton m_BtnSkip;	//!<	スキップボタン

	public UITexture m_BgTexture;	//!<	背景
	public UILabel	m_TxLabel;			//!<	ストーリーテキスト表示
	public UIMovieClipBehaviour m_McDust;	//!< ダスト

	private bool m_bDisplay;	//!<ストーリー表示中
	private bool m_bEndStory;	//!<ストーリーの終了判定

	private readonly int STORY_TEXT_NUM = 5;	//!<表示するテキストの数
	private readonly int TEXT_DISPLAY_WAIT = 3000;	//!<テキストの表示時間
	private readonly string STRING_KEY_PREFIX = "opening_story_demo_";	//!< テキストリソースのキーの先頭部分
	private MLTimer m_Timer = new MLTimer();
	/// <summary>
	/// The number of the next line to show: it starts at 1 and increases after each display, so 6
	/// means all five have been shown.
	/// </summary>
	private int m_DisplayCount = 1; //!< テキストを現在で何回目?


//--------------------------------------------------------.
	private void Awake()
	{
		m_StateMachine = new SimpleStateMachine();
		m_StateMachine.Goto(_wait);
	}

	//--------------------------------------------------------.
	private void Start()
	{
	}

	//--------------------------------------------------------.
	private void Update()
	{
		if (m_StateMachine != null)
		{
			m_StateMachine.Update();
		}

		if (m_Timer != null ) m_Timer.Update( Time.deltaTime );
	}

	//--------------------------------------------------------.
	private void OnDestroy()
	{

	}

	//--------------------------------------------------------.
	//パネルが開く前にやること
	protected void _beforeShowPanel(bool i_bFirst)
	{
		if (null == m_PanelManager)
		{
			m_PanelManager = FindObjectOfType<ML_PanelManager>();
		}
		
		m_bEndStory = false;

		m_Timer = new MLTimer();
		m_Timer.Interval = TEXT_DISPLAY_WAIT;
		// With AutoReset off the timer fires once per Start, so OnTextAnimFinish restarts it after
		// each fade-in.
		m_Timer.AutoReset = false;
		m_Timer.TimerAction = _onTextDisplayTimer;
		
		// Readiness, the background tween and hiding the text all wait for the clip to load, so
		// the first fade-in starts from alpha 0.
		m_McDust.LoadFromAssetBundle( "01_title" , "s_mc_dust" , () =>
		{
			_endRady();
			m_McDust.Play();
			m_BgTexture.GetComponent< TweenPosition >().PlayForward();
			m_TxLabel.alpha = 0.0f;
			
		});

		// The machine goes idle at once; the rest of setup runs in the load callback.
		m_StateMachine.Goto(_wait);
	}

	//--------------------------------------------------------.
	//パネルが閉じる前やること
	protected void _beforeShutPanel(bool i_bFirst)
	{
		_endRady();
		m_StateMachine.Goto(_wait);
	}

	//--------------------------------------------------------.
	[HideInInspector]
	public void AfterHide()
	{
	}

	//--------------------------------------------------------.
	[HideInInspector]
	public override void StartPanel()
	{
		m_StateMachine.Goto(_beforeShowPanel);
		
		base.StartPanel();
	}
	
	//--------------------------------------------------------.
	[HideInInspector]
	public override void ShutPanel()
	{
		AudioManager.StopMusic(string.Empty);
		
		m_StateMachine.Goto(_beforeShutPanel);
		
		base.ShutPanel();
	}

	//--------------------------------------------------------.
	//パネルが開ききった後パネルを閉じた後にやること
	public void AfterStartPanel()
	{
		MLTutorialManager.SetActiveBtn( m_BtnSkip , null, BtnClick.Once);
		_openStoryText();
	}

	// ストーリーテキスト表示.
	private void _openStoryText()
	{
		// Format "00" pads to two digits, so count 3 gives key opening_story_demo_03; a name
		// missing from the enum makes Enum.Parse throw.
		string strKey = STRING_KEY_PREFIX + m_DisplayCount.ToString("00");
		m_TxLabel.text = TextGet.GetText( (StringTableKeys.KEY)System.Enum.Parse( typeof(StringTableKeys.KEY) , strKey ) );
		
		m_TxLabel.GetComponent< TweenAlpha>().PlayForward();
		m_DisplayCount ++;
		m_bDisplay = true;
	}

	// ストーリーテキスト隠し.
	private void _closeStoryText()
	{
		m_TxLabel.GetComponent< TweenAlpha>().PlayReverse();
		m_bDisplay = false;
	}

	// タイムアウト.
	public void _onTextDisplayTimer( object i_Obj )
	{
		// After the fifth line has faded in and its wait ends, m_DisplayCount is 6, so the story
		// ends with that line still visible instead of fading it out.
		if( _isStoryEnd() )
		{
			// ストーリー終わり.
			m_bEndStory = true;
			_endOpeningStory();
		}
		else
		{
			_closeStoryText();
		}
	}
	
	// ストーリーが終わったかどうかの確認.
	private bool _isStoryEnd()
	{
		// True once m_DisplayCount exceeds STORY_TEXT_NUM, for example 6 with five lines.
		return ((m_DisplayCount <= STORY_TEXT_NUM ) ? false : true );
	}

	// ストーリーが終わったときの処理.
	private void _endOpeningStory()
	{
		// The panel change waits for the tutorial completion callback.
		MLTutorialManager.CompleteStatus( () =>
		{
			//	チュートリアル終わったら.
			m_PanelManager.PanelChangeByIndex (2, false);
		});
	}

	// スキップボタンイベント.
	public void OnSkipClick()
	{
		if( m_bEndStory ) return;
		// Stopping the timer keeps a pending timeout from running the end sequence a second time.
		m_Timer.Stop();
		m_Timer.Destroy();
		_endOpeningStory();
	}
	
	public void OnTextAnimFinish( )
	{
		// m_bDisplay tells which fade finished: true after a fade-in starts the wait, and false
		// after a fade-out shows the next line.
		if( m_bDisplay )
		{
			m_Timer.Start( false );
		}
		else
		{
			_openStoryText();
		}
	}

}
