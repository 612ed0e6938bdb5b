/*
 * Runs the final step of the operator-selection tutorial as a per-frame state machine. ShowPanel
 * plays the teaching lines and then idles. CompleteOperatorSelect blocks input and plays the
 * completion lines, reports the tutorial as finished, tracks an analytics event and plays the
 * opening movie. It then requests the my-page top data and opens the panel it selects. The nested
 * input block is lifted while the movie plays, taken again when the movie ends, and released for
 * good before the my-page request.
 */
using UnityEngine;
using com.adjust.sdk;

/// <summary>
/// オペレータ選択のチュートリアル
/// </summary>
public class Tutorial_OperSelect : MonoBehaviour {

    public MLPanelManagerWithHF m_PanelManager;
    public GameObject m_BackPanel;

	public Transform m_MoviePlayerTransform = null;
	public UIPanel	 m_MovieBackBlocker = null;


	private readonly string m_compTutorialAdjustKey = "ADJUST_EVENT_TOKEN";


	#region Private

	private SimpleStateMachine m_StateMachine;
	private bool m_bAfterOpenPanel = false;

	#endregion Private

	#region Public

	public bool bAfterOpenPanel {
		set { this.m_bAfterOpenPanel = value; }
	}

	#endregion Public

	/// <summary>
	/// The idle state; the machine enters it on Awake and after each step that waits for outside
	/// input.
	/// </summary>
	private void _wait( bool i_bFirst ) {
		// 特に何もしない
	}

	#region MonoBehaviour functions
	// Use this for initialization

	void Awake () {
		// ステートマシン初期化
		m_StateMachine = new SimpleStateMachine();

		// 最初は止める
		m_StateMachine.Goto( _wait );
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Every state runs once per frame, with i_bFirst true only on the first frame after a
		// Goto.
		m_StateMachine.Update();
	}

	void OnDestroy() {
	}
	#endregion


	public void Initialzie( GameObject i_BackPanel ) {
		m_BackPanel = i_BackPanel;
	}

	/// <summary>
	/// Nothing plays until this is called, because Awake leaves the machine in _wait.
	/// </summary>
	public void ShowPanel() {
		// 状態を進める
		m_StateMachine.Goto( _selectTeach );
	}

	/// <summary>
	/// オペレーター選択が終った
	/// </summary>
	public void CompleteOperatorSelect() {

		// This block stays in force through the completion lines and the status report, until
		// _playOpningMovie lifts it for the movie.
		InteractionBlocker.StartForNested( InteractionBlocker.Type.Default );
		// 状態を進める
		m_StateMachine.Goto( _talkTutorialComp );

	}

	#region State
	/// <summary>
	/// 教えてもらえる
	/// </summary>
	/// <param name="i_bFirst"></param>
	void _selectTeach( bool i_bFirst ) {

		// Each state acts only on its first tick, so the lines are not restarted on every frame.
		if( !i_bFirst )
			return;

		// コメント送り
		MLTutorialGUI.PlayMultiSerif( MLTutorialSerifEnum.Serial.oprtk_01324, delegate {

			MLTutorialGUI.RemoveBallon();
			MLTutorialGUI.BTN_EnableControl( false );

			// 状態を進める
			m_StateMachine.Goto( _wait );

		}, 1 );
	}

	/// <summary>
	/// チュートリアルクリア
	/// </summary>
	void _talkTutorialComp( bool i_bFirst ) {

		if( !i_bFirst )
			return;

		// コメント送り
		MLTutorialGUI.PlayMultiSerif( MLTutorialSerifEnum.Serial.oprtk_01326, delegate {

			// 状態を進める
			m_StateMachine.Goto( _tutorialComplete );

		}, 0 );
	}

	void _tutorialComplete( bool i_bFirst ) {

		if( !i_bFirst )
			return;

		// チュートリアルをクリアしたことを通知
		MLTutorialManager.SetStatus( MLConstantEnum.Tutorial.TP_END, delegate {

			// The balloon is removed only after the server has accepted the tutorial end status.
			MLTutorialGUI.RemoveBallon();

			// チュートリアルが終わった時通信でとってくるやつ
			MLTutorialManager.MainTutorialComplete( () => {

				// 冒頭ムービー開始
				AdjustEvent adjustEvent = new AdjustEvent(m_compTutorialAdjustKey);
				// The event is tracked after MainTutorialComplete finishes and before the movie
				// state starts.
				Adjust.trackEvent(adjustEvent);

				m_StateMachine.Goto(_playOpningMovie);
			});
		});
	}

	void _playOpningMovie ( bool i_bFirst )
	{
		if ( !i_bFirst )
			return;

		// UIブロックにしてからムービー開始
		m_MovieBackBlocker.alpha = 1.0f;

		// 一時的に操作をＯＫにしてムービー再生
		InteractionBlocker.EndForNested( InteractionBlocker.Type.Default );

		AudioManager.StopMusic( string.Empty );
		// The first callback runs when playback ends, whether it ran to the end or was skipped;
		// the second runs on a skip request.
		MoviePlayerController.Play( m_MoviePlayerTransform.transform, () =>	// done play
		{
			// 再び操作を禁止にする
			InteractionBlocker.StartForNested( InteractionBlocker.Type.Default );

			// ブロック解除
			m_MovieBackBlocker.alpha = 0.0f;

			AudioManager.PlayMusic( "bgm_005", string.Empty );
			// 状態を進める
			m_StateMachine.Goto( _goMypageTop );

		}, () =>	// skip request
		{
			// A paused player means the confirm dialog is already open, so a repeated skip request
			// does not open a second one.
			if ( MoviePlayerController.IsPause() )
			{ 
				// ダイアログ表示済み
				return;
			}
			MoviePlayerController.Pause( true );		

			// ゲーム内のモーダルウィンドウ表示
			UIModalGeneralPurpose gpm = UIStaticRoot.instance.m_ObjectPool.m_ModalManager.GetComponent<UIModalGeneralPurpose>();
			// Yes ends the movie, which leads to the done callback; No resumes playback.
			gpm.Confirm( "ムービーをスキップしますか？", ( bool res ) =>
			{
				if ( res )
				{
					MoviePlayerController.Finish();
				}
				else
				{
					MoviePlayerController.Pause( false );
				}
			}, UIModalGeneralPurposeFlags.Default, true ).gameObject.layer = 9;
		}, MoviePlayerController.MovieType.Opning, true );
	
	}

	/// <summary>
	/// マイページに行く
	/// </summary>
	/// <param name="i_bFirst"></param>
	void _goMypageTop( bool i_bFirst ) {

		if( !i_bFirst )
			return;

		InteractionBlocker.EndForNested( InteractionBlocker.Type.Default );

		MypageTopUtility.ExecMyPageTop(( NReq_mypage_top.ResponseData res, int next ) =>
		{
			if ( next != -1 )
			{
				var nextPanel = m_PanelManager.GetPanel(next);
				nextPanel.m_ExData = res;

				// Login bonus panels 5 and 6 open without the header and footer; any other index
				// opens with them.
				if( next == 5 || 
					next == 6 ){
					m_PanelManager.PanelChangeByIndex( next, null, null, false );
				}
				else
				{
					m_PanelManager.PanelChangeByIndex(next, m_PanelManager.GetHeaderFooterList(), null, false);
				}
			}
			else
			{
				// この状態は過渡的には起これるが最終的にはありえないState
				m_StateMachine.Goto(_wait);
			}
		});

	}

	#endregion State
}
