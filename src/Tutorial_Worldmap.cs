/*
 * Drives the world map part of the tutorial. Initialzie stores the area list and tutorial button,
 * disables scrolling and starts the state machine. That machine reads the server tutorial status
 * and selects the lines for that stage. Each stage's state calls _goMap every frame, and _goMap
 * steps through m_ProgressCount. It waits for the panel-open flag, plays the lines, highlights the
 * area button, and on a click moves to the map.
 */
using UnityEngine;

/// <summary>
/// ワールドマップのチュートリアル
/// </summary>
public class Tutorial_Worldmap : MonoBehaviour {

	public UIScrollView m_ScrollView;

	#region Private
	private UIButton m_BtnArea;
	private AreaBtnList m_AreaList;

	private SimpleStateMachine	m_StateMachine;
	private MLAdvManager		m_AdvManger;
	/// <summary>
	/// Values used: 0 waiting for the panel, 1 lines playing, 10 lines done, 11 waiting for the
	/// button click.
	/// </summary>
	private int					m_ProgressCount;	// シーン進行度
	private bool				m_bAfterOpenPanel = false;
	/// <summary>
	/// Passed to SendSerifOfSerialNumber; the first stage uses 2 and the later stages 0.
	/// </summary>
	private int					m_ContinueCount = 0;

	private MLTutorialSerifEnum.Serial m_PlaySerial = MLTutorialSerifEnum.Serial.oprtk_01157;



	#endregion Private

	#region Public

	public bool bAfterOpenPanel {
		set { this.m_bAfterOpenPanel = value; }
	}

	#endregion Public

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
		m_StateMachine.Update();
	}
	void OnDestroy() {
	}

	#endregion

	public void Initialzie( AreaBtnList i_AreaList ) {

		m_AreaList = i_AreaList;

		m_BtnArea = i_AreaList.GetBtnForTutorial();

		// スクロール禁止
		m_ScrollView.enabled = false;

		// The button and area list must be set here before the machine leaves _wait, because
		// _goMap and _moveToMap use them.
		m_StateMachine.Goto( _tutprialStateCheck );
	}

	/// <summary>
	/// 次にすべき動きを取得
	/// </summary>
	/// <param name="i_bFirst"></param>
	void _tutprialStateCheck( bool i_bFirst ) {

		// This state has no first-tick guard, so a status that matches no case is checked again on
		// every frame until it does.
		MLConstantEnum.Tutorial status = MLTutorialManager.GetTutorialStatus();

		switch( status ){

		// 早い戦闘
		case MLConstantEnum.Tutorial.TP_TQ1_GO_MAP:
				m_PlaySerial = MLTutorialSerifEnum.Serial.oprtk_01223;

				m_ContinueCount = 2;
				m_StateMachine.Goto( _tq1GoMap );
				break;

		case MLConstantEnum.Tutorial.TP_TQ2_MYPAGE:
				m_PlaySerial = MLTutorialSerifEnum.Serial.oprtk_01260;

				m_ContinueCount = 0;
				m_StateMachine.Goto( _tq2GoMap );
				break;

		case MLConstantEnum.Tutorial.TP_TQ3_GO_MAP:
				m_PlaySerial = MLTutorialSerifEnum.Serial.oprtk_01286;

				m_ContinueCount = 0;
				m_StateMachine.Goto( _tq3GoMap );
				break;
		}
	}


	/// <summary>
	/// マップに行く
	/// </summary>
	/// <param name="i_bFirst"></param>
	void _tq1GoMap( bool i_bFirst ) {
		_goMap();
	}

	/// <summary>
	/// マップに行く
	/// </summary>
	/// <param name="i_bFirst"></param>
	void _tq2GoMap( bool i_bFirst ) {
		_goMap();
	}
	/// <summary>
	/// マップに行く
	/// </summary>
	/// <param name="i_bFirst"></param>
	void _tq3GoMap( bool i_bFirst ) {
		_goMap();
	}

	/// <summary>
	/// マップに行く処理
	/// </summary>
	void _goMap() {

		// The states ignore i_bFirst and call this every frame, so each case either waits or moves
		// the counter on, to keep any step from running twice.
		switch( m_ProgressCount ){

		// 流れ開始
		case 0:
			// Stays at 0 until bAfterOpenPanel has been set to true.
			if( m_bAfterOpenPanel ){

				// マルチセリフ
				MLTutorialManager.SendSerifOfSerialNumber( m_PlaySerial, () => { m_ProgressCount = 10; }, -220.0f, m_ContinueCount );

				// チュートリアルマネージャーに次の処理を進めさせる
				m_ProgressCount = 1;
			}
			break;

		case 1:
			break;

		// ボタンを光らせる
		case 10:
				// The serif callback set the counter to 10; this case arms the button once and
				// then moves to 11 at once.
				MLTutorialGUI.ShowArrow( Arrow.Down, m_BtnArea );
				MLTutorialManager.SetActiveBtn( m_BtnArea, delegate
				{
					// 操作禁止
					InteractionBlocker.StartForNested(InteractionBlocker.Type.Default);

					// 矢印を消す
					MLTutorialManager.HideArrowAll();
					MLTutorialManager.RemoveBallon();

					// 最後の戦闘だったら
					if (MLTutorialManager.GetTutorialStatus() == MLConstantEnum.Tutorial.TP_TQ3_GO_MAP)
					{
						// マップに飛ぶ
						_moveToMap();
					}
					else
						MLTutorialManager.CompleteStatus(delegate{_moveToMap();});

                }, BtnClick.Once );
				m_ProgressCount = 11;
				break;

		// 入力まち
		case 11:
			break;
		}
	}

	/// <summary>
	/// マップに行く
	/// </summary>
	void _moveToMap() {
		// Releases the nested block started in the click handler, before the area button push is
		// simulated.
		InteractionBlocker.EndForNested(InteractionBlocker.Type.Default);

        // 次に進む
        m_AreaList.TutorialAreaBtnPush();
    }
}
