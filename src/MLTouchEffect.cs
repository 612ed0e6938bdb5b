/*
 * Shows a tap effect wherever the screen is clicked or touched. Create loads a prefab,
 * instantiates it and keeps it across scene loads, and Unity then calls Start and Update on the
 * new instance. Start sets up a state machine: _start polls until the swf clip in m_mc has loaded,
 * then takes the effect child and switches to _main. _main reads mouse or first-touch input each
 * frame and passes the position to OnClick. The enable property controls whether _main handles
 * input.
 */
using UnityEngine;
using pumpkin.display;

//------------------------------------------------------------------------
//	インスタンス生成 MLTouchEffect.Create()を実行
//  ゲームオブジェクトを取得 MLTouchEffect.GetGameObject()を実行
//------------------------------------------------------------------------
public class MLTouchEffect : MonoBehaviour {
	
	/// <summary>
	/// Only Create assigns this. GetGameObject reads it without creating, so Create or the instance
	/// getter must run first.
	/// </summary>
	static MLTouchEffect _instance;

	public ML_NguiMovieClip	m_mc;				//エフェクトのスワフ
	MovieClip				m_effect;			//エフェクトのスワフ
	bool					m_enable;			//有効かどうか
	SimpleStateMachine 		m_sm;				//状態機械

	static MLTouchEffect instance
	{
		get
		{
			if( _instance == null )
			{
				// The first access creates the singleton.
				Create();
			}
			return _instance;
		}
	}

	//----------------------------------------
	// インスタンス生成
	//----------------------------------------
	public static void Create()
	{
	    var res = Resources.Load<GameObject>( "Prefabs/Common/NGUI/MLTouchEffect" );

        _instance = (Instantiate(res) as GameObject).GetComponent<MLTouchEffect>();
		DontDestroyOnLoad( _instance );
	}

	//----------------------------------------
	// ゲームオブジェクトを取得
	//----------------------------------------
	public static GameObject GetGameObject()
	{
		return _instance.gameObject;
	}

	//----------------------------------------
	// 初期化状態
	//----------------------------------------
	public void Start()
	{
		m_sm	 = new SimpleStateMachine();
		m_sm.Goto( _start );
		m_enable = false;
	}

	//----------------------------------------
	// 更新ループ
	//----------------------------------------
	public void Update()
	{
		m_sm.Update();
	}

	//----------------------------------------
	// 初期化状態
	//----------------------------------------
	void _start( bool i_bFirst )
	{
		if( m_mc.m_bLoading == false )
		{
			m_effect = m_mc.movieClip.getChildByPath<MovieClip>( "m_mc_touchFX" );
			// Jumping to the last frame leaves the effect idle until OnClick restarts it from
			// frame 1.
			m_effect.gotoAndStop( m_effect.totalFrames );

			m_enable = true;
			m_sm.Goto( _main );
		}
	}

	//----------------------------------------
	// メイン処理
	//----------------------------------------
	void _main( bool i_bFirst )
	{
		if( m_enable == false )
		{
			return;
		}

		//クリック判定
		//-----------------------------------------
		// エミュレーターならマウスで
		//-----------------------------------------
		if(Application.platform == RuntimePlatform.WindowsEditor ||
		   Application.platform == RuntimePlatform.WindowsPlayer)
		{
			// Only the left button's press frame counts, so holding the button does not replay the
			// effect.
			if( Input.GetMouseButtonDown(0) )
			{
				OnClick(Input.mousePosition);
			}
		}
		//-----------------------------------------
		// スマフォならタッチで
		//-----------------------------------------
		else if( Input.touchCount > 0 )
		{
			// This branch runs on every platform other than the Windows editor or player. Only the
			// first touch's Began phase counts, so a held or moving finger does not retrigger the
			// effect.
			var touch = Input.GetTouch( 0 );
			if( touch.phase == TouchPhase.Began )
			{
				OnClick( Input.GetTouch( 0 ).position );
			}
		}
	}

	//クリック位置でエフェクトを再生
	public void OnClick( Vector2 pos )
	{
		var v = MLTutorialGUI.ScreenToNguiLocalPoint(pos);
		// The whole m_mc object moves, not just the effect child, to the tap point converted into
		// NGUI local space.
		m_mc.gameObject.transform.localPosition = v;
		m_effect.gotoAndPlay( 1 );
	}

	//有効かどうか
	public bool enable
	{
		get{ return m_enable; }
		set{ m_enable = value; } 
	}
}
