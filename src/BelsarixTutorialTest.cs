/*
 * Test scene that draws a grid of IMGUI buttons, each bound to an action that exercises the
 * tutorial system: creating, finding, tweening and removing arrows, balloon text, screen-to-UI
 * position conversion and tutorial progress flags. _start fills m_Buttons once, and OnGUI lays the
 * entries out three per row every frame and runs the one that is clicked. Arrow ids returned by
 * MLTutorialManager.ShowArrow are kept in idList. The arrow picked by _getArrow or
 * _positionTestInit is kept in m_Arrow, and the visibility, reset and move buttons act on that
 * arrow; they do nothing until it is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UniLinq;

public class BelsarixTutorialTest : MLSceneBase
{
	#region field
	// テスト用のカメラ
	public Camera m_MainCamera;
	// テスト用のCube
	public GameObject m_Cube;
	// テスト用の矢印
	private GameObject m_Arrow;
	// テスト用のRoot
	public GameObject m_Root;

	// ボタン情報
	private Dictionary<string, System.Action> m_Buttons;
	// ボタンを出すかどうか
	private bool m_bBtnDisp = true;

	// 表示のテスト用
	public GameObject m_Allow;

	// ボタンのテスト用
	public UIButton m_UIButton;

	// StopAllowで使用
	private GameObject allow;
	
	// ArrowList管理用
	private List<int> idList = new List<int>();

	// フラグ
	private bool b = true;

	#endregion

	#region Message

	protected override void _awake()
	{

	}

	/// <summary>
	/// Builds the button table that OnGUI reads from m_Buttons.
	/// </summary>
	protected override void _start()
	{
		// ボタンを設定
		ButtonSetDefault();
	}
	
	protected override void _update( float i_DeltaTime )
	{

	}

	/// <summary>
	/// ボタン表示
	/// </summary>
	private void OnGUI()
	{
		// Set to false by the hide-buttons entry; nothing in this class sets it back, so the grid
		// stays hidden for the rest of the scene.
		if( !m_bBtnDisp ){ return; }

		// 中央にそろえる
		var marginX = 0f;	var marginY = 0f;
		var x = 0f;				var y = 0f;
		var interspaceX = 0f;		var interspaceY = 0f;
		var height = 0f;			var width = 0f;

		// Sizes scale with the screen: at 1000x800, marginX is 40, marginY 24 and interspaceX 15,
		// each button is 890/3 = 296.67 wide and (800-48-30)/16 = 45.125 high, so a row of three
		// spans x 40 to 960.
		marginX = Screen.width * 0.04f; 
		marginY = Screen.height * 0.03f; 
		
		x = marginX;
		y = marginY;
		interspaceX = Screen.width * 1.5f / 100;
		interspaceY = Screen.height * 1.5f / 100;
		height = (Screen.height - (y * 2) - (interspaceX * 2)) / 16;
		width = (Screen.width - (marginX * 2) - (interspaceX * 2)) / 3;
		
		// Visits each entry with its index i; the return after a click leaves only this lambda
		// call, not OnGUI, and skips the position advance for that entry.
		m_Buttons.ToArray().Do(( cell, i) =>
		{
			if( GUI.Button( new Rect( x,  y, width , height ), cell.Key ) )
			{
				cell.Value();
				return;
			}
			x += width + interspaceX;
			
			// After every third button (i = 2, 5, 8, ...) the cursor moves down one row and back
			// to the left margin.
			if( i % 3 == 2 ){
				y += height + interspaceY;
				x = marginX;
			}
		});

	}
	#endregion

	#region CreateTestButton

	/// <summary>
	/// ボタン設定
	/// </summary>
	private void ButtonSetDefault()
	{
		// Each key is a button label and each value its action; the collection initializer adds
		// entries one by one, so a duplicate label would throw while the table is built.
		m_Buttons = new Dictionary<string, System.Action>()
		{
			{"初期化",() => _loadStart() },
			{"_btnSttting",() => _btnSttting() },
			// allow
			{"Allow",() => _instantiateTest() },
			{"StopAllow",() => _deleteTest() },
			{"矢印を出す",() => _startAllow() },
			{"矢印を取得",() => _getArrow() },
			{"矢印Visible",() => _setVisible() },
			{"矢印reset",() => _resetTween() },
			{"矢印move",() => _moveArrow() },
			{"１つ消す",() => _stopArrowOnce() },
			{"全部消す",() => _stopArrow() },
			// Text
			{"テキストを出す",() => _textTest() },
			{"テキストを消す",() => _textTestRemove() },
			// Position
			{"位置テスト初期化",() => _positionTestInit() },
			{"位置テスト確認",() => _checkPosition() },
			{"Cubeを動かす",() => _ChangePosCube() },	
			{"Cubeに矢印を出す",() => _creataArrowOnCube() },	
			// フラグテスト
			{"進行度更新",() => _setTutorialProgress() },
			{"フラグを次へ",() => _compStatus() },	
			{"チュートリアル終了",() => _compTutorialProgress() },	
			{"フラグチェック",() => _progressChekcTest()},
			// etc
			{"トップへ戻る",() => MLSceneManager.ChangeScene("BelsarixTestTop") },
			{"ボタン非表示",() => m_bBtnDisp = false },
		};
	}


	#endregion


	private void _compStatus()
	{
		// Progress is dumped before CompleteStatus and again from its callback, so the two logs
		// can be compared.
		MLTutorialManager.DumpProgress();
		MLTutorialManager.CompleteStatus( () => {
			MLTutorialManager.DumpProgress();
		} );
	}

	private string _logOutPutPos( Vector3 i_pos ) 
	{
		return "X:" + i_pos.x + "  Y:" + i_pos.y + "  Z:" + i_pos.z + "\n";
	}

	private void _ChangePosCube()
	{
		// The float overload of Random.Range can return either bound; z is kept so the cube stays
		// at the same depth.
		float x = Random.Range( -3f, 3f );
		float y = Random.Range( -3f, 3f );

		m_Cube.transform.position = new Vector3( x, y, m_Cube.transform.position.z );
	}

	private void _creataArrowOnCube() 
	{
		// The world position goes to screen pixels through the main camera and then into the
		// tutorial GUI's local space, so the arrow appears over the cube.
		Vector3 pos = MLTutorialGUI.ScreenToNguiLocalPoint(m_MainCamera.WorldToScreenPoint( m_Cube.transform.position ));

		MLTutorialGUI.ShowArrow( Arrow.Up , pos );
	}
	private void _positionTestInit() 
	{
		// Shows an arrow at local (0,0) and keeps its GameObject, so _checkPosition has an arrow
		// to move.
		int id = MLTutorialGUI.ShowArrow( Arrow.Up , 0f , 0f );
		m_Arrow = MLTutorialGUI.GetArrowObject(id);
	}

	private void _checkPosition() 
	{
		// The cube's screen point is turned back into a world point by the static UI root camera
		// and then into the UIPanel's local space, and the arrow is placed at that x and 30 units
		// lower in y. m_Arrow is used without a null check, so _positionTestInit or _getArrow must
		// run first.
		Vector3 cubeScreenPos =	m_MainCamera.WorldToScreenPoint( m_Cube.transform.position );
		Vector3 arrowScreenPos = m_MainCamera.WorldToScreenPoint( m_Arrow.transform.position );

		Vector3 worldPos = UIStaticRoot.instance.m_StaticUIRootCam.ScreenToWorldPoint(cubeScreenPos);
		Vector3 LocalPos = StaticUIRoot.instance.GetComponent<UIPanel>().transform.InverseTransformPoint(worldPos);
		
		m_Arrow.GetComponent<ArrowController>().SetPosition( LocalPos.x  , LocalPos.y - 30f );
	}

	private void _loadStart() 
	{
		MLTutorialManager.Initialize( false , MLConstantEnum.Tutorial.TP_END );
	}
	
	private void _btnSttting() 
	{
		MLTutorialManager.SetActiveBtn( m_UIButton , () => { } , BtnClick.Continue );	
	}

	private void _instantiateTest()
	{
		// Only the latest instance is kept in allow, so StopAllow destroys that one and earlier
		// clones stay.
		GameObject obj = Instantiate( m_Allow ) as GameObject;

		Vector3 to = new Vector3( 0f , 0f , 0f );
		Vector3 from = new Vector3( 0f , -20f , 0f );

		obj.layer = 9;

		// from is set to the origin and to 20 units below it, so with PingPong the object moves
		// between those two points, taking 0.4 seconds each way.
		TweenPosition tween = obj.GetComponent<TweenPosition>();
		tween.from = to;
		tween.to = from;

		tween.style = UITweener.Style.PingPong;
		tween.duration = 0.4f;

		UIStaticRoot.ChangeParentUIRoot( obj );

		allow = obj;
	}
	
	private void _deleteTest()
	{
		Destroy( allow );
	}

	private void _startAllow()
	{
		// The position is random within a 600-unit square centred on the origin.
		float x =  Random.Range(-300f,300f);
		float y =  Random.Range(-300f,300f);

		// TweenできるようにKeyにしていた
		Arrow arrowType = Arrow.Up;

		// The int overload excludes the upper bound, so type is 0 to 3 and every case of the
		// switch can be reached.
		int type = Random.Range( 0,4);

		switch( type ) 
		{
			case 0:
				arrowType =	Arrow.Up;
				break;
			case 1:
				arrowType =	Arrow.Down;
				break;
			case 2:
				arrowType =	Arrow.Left;
				break;
			case 3:
				arrowType =	Arrow.Right;
				break;
		}

		// The returned id is stored so the single-remove and lookup buttons can use it later.
		idList.Add( MLTutorialManager.ShowArrow( arrowType , new Vector3(x,y,0) ) );
	}

	private void _stopArrow()
	{
		MLTutorialManager.HideArrowAll();
	}
	
	private void _stopArrowOnce()
	{
		if( null == idList ){ return; }
		if( 0 >= idList.Count ){ return; }

		// Picks one stored id at random (0 to Count-1), hides that arrow and removes the id from
		// idList so it is not hidden twice.
		int num = Random.Range(0 , idList.Count);

		MLTutorialManager.HideArrow( idList[num] );
		idList.RemoveAt(num);
	}

	private void _getArrow() 
	{
		if( idList.Count <= 0){ return;}

		int num = Random.Range(0 , idList.Count);

		m_Arrow = MLTutorialGUI.GetArrowObject( idList[num] );
		// Moves the chosen arrow's world position to the origin.
		m_Arrow.transform.position = new Vector3( 0f , 0f , 0f);
	}

	private void _setVisible() 
	{
		if( null == m_Arrow ){ return; }

		// b starts true, so the first press disables the arrow's tween, the next press enables it
		// again, and so on.
		if( b ){ 
			b = false;
			m_Arrow.GetComponent<ArrowController>().SetTweenEnable(false);
		}else{ 
			b = true;
			m_Arrow.GetComponent<ArrowController>().SetTweenEnable(true);
		}
	}

	private void _resetTween() 
	{
		if( null == m_Arrow ){ return; }

		m_Arrow.GetComponent<ArrowController>().ResetTween(); 
	}

	private void _moveArrow() 
	{
		if( null == m_Arrow ){ return; }

		// パターン1
		m_Arrow.GetComponent<ArrowController>().SetPosition( new Vector2( 100 , 50 ) ); 
	}
	
	IEnumerator _move() 
	{
		// Slides m_Arrow along x from -100 to 100 by one unit per frame and wraps back to -100
		// once x passes 100, so one sweep takes 201 frames and repeats until the coroutine is
		// stopped.
		float x = -100;
		// パターン2
		while(true){
			m_Arrow.GetComponent<ArrowController>().SetPosition( new Vector2( x , 0 ) ); 
			// 1フレームずつ足す
			x +=1;
			// 上限
			if( x > 100){ x = -100;}
			yield return null;
		}
	}
	
	private void _textTest()
	{
		// Plays the serif sequence and removes the balloon from its completion callback.
		MLTutorialGUI.PlayMultiSerif( MLTutorialSerifEnum.Serial.serif_01028 , () => {
			MLTutorialGUI.RemoveBallon(); 
		} );
	}
	
	private void _textTestRemove()
	{
		MLTutorialManager.RemoveBallon();
	}

	private void _setTutorialProgress()
	{
		MLTutorialManager.SetStatus( MLConstantEnum.Tutorial.TP_END ,  () => { } );
	}
	
	private void _compTutorialProgress()
	{
	}
	
	private void _progressChekcTest()
	{
		// Turns each number 0 to 24 into the tutorial enum through Enum.Parse on its digit string,
		// which accepts numeric text, and calls ShouldRunStatus for each value.
		for( int i = 0 ; i < 25 ; i++ ){
		
			MLConstantEnum.Tutorial x = (MLConstantEnum.Tutorial)( System.Enum.Parse(typeof(MLConstantEnum.Tutorial),i.ToString()) );

			bool b = MLTutorialManager.ShouldRunStatus( x );
		}
	}
	
	public void _test1()
	{
	}
	
	public void _test2()
	{
	}
	
	public void _test3()
	{
		
	}
	
	public void _test4()
	{

	}

	public void _test5()
	{
			
	}
}
