/*
 * Test scene that shows a three-column IMGUI button grid, each button running an experiment on
 * NGUI movie clips, asset-bundle textures or labels. _start sets up UniSwf and builds m_Buttons;
 * OnGUI redraws the grid from it every pass. m_CharaMC and m_McNGUI are filled by the character
 * and enemy creation buttons and then driven by the animation buttons, so the creation button has
 * to be pressed first. The hide entry empties the grid and a coroutine rebuilds it once the 1 key
 * is pressed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;
using pumpkin.display;
using pumpkin.events;

/// <summary>
/// 検証用シーンです。
/// </summary>
public class BelsarixNguiTest : MLSceneBase
{
	public GameObject m_go;

	public UILabel m_UILabel;
	public UILabel m_UILabel2;
	public UILabel m_UILabel3;

	public UIScrollView m_ScrollView;
	public TypewriterEffect m_TypeEffect;
	public MovieClipBehaviour m_Mc;

	public pumpkin.display.ML_NguiMovieClip m_McNGUI;

	public UIRoot m_UIRoot;
	public UIPanel m_UIPanel;

	Dictionary<string, Action> m_Buttons;

	public UITexture		m_UITexture;		// ATestToolが持っているのでそちらで再生する。
	public AssetBundleTestTool m_ASTestTool;	// アセットバンドル観光だめしツール。
	public AssetBundleUITexture m_ASLT;			// 上だけだとめんどいのでクラス作った。	

	public UILabel					m_Label;

	/// <summary>
	/// Assigned only in ButtonMCTest3, so ButtonMCTest4 depends on that button having run.
	/// </summary>
	ML_NguiCharaMC				m_CharaMC;

	// ラベルのテスト
	float m_TextWidth;
    /// <summary>
    /// Local x units the scrolling label moves left on each 0.1-second step of _moveText, i.e. 5
    /// units per second.
    /// </summary>
    float m_SpeedX = 0.5f;
    float m_StartPosX;
    float m_EndPosX;

	protected override void _awake()
	{
		
	}


	protected override void _start()
	{
		// Playback rate and camera fit are set before the buttons appear, so every test runs under
		// them.
		UniSwf.instance.setFps( 60 );
		UniSwf.FitCamera(UniSwf.instance);

		ButtonSetDefault();
	}


	protected override void _update(float i_DeltaTime)
	{
	}

    void OnGUI()
    {
		var marginX = UnityEngine.Screen.width * 0.04f;
		var marginY = UnityEngine.Screen.height * 0.03f;

		var x = marginX;
		var y = marginY;

		var interspaceX = UnityEngine.Screen.width  * 0.015f;
		var interspaceY = UnityEngine.Screen.height * 0.015f;

		var height = (UnityEngine.Screen.height - y * 2 - interspaceX * 2) / 16;
		var width  = (UnityEngine.Screen.width  - marginX * 2 - interspaceX * 2) / 3;

		// The array copy lets an action clear or replace m_Buttons mid-loop without breaking
		// enumeration; after each button not clicked this pass x moves one column right, and after
		// indices 2, 5, 8… it returns to marginX one row lower.
		m_Buttons.ToArray()
			.Do((cell, i)=>
			{
				if (GUI.Button(new Rect(x, y, width, height), cell.Key))
				{
					cell.Value();
				}
				else
				{
					x += width + interspaceX;

					if (i % 3 == 2)
					{
						y += height + interspaceY;
						x = marginX;
					}
				}
			});

    }

	void ButtonSetDefault()
	{
		m_Buttons = new Dictionary<string, Action>
		{

			{ "[MC]MCB_PLAY"		, () => ButtonMCTest1()} ,
			{ "[MC]Create_Chara1"	, () => ButtonMCTest3()} ,
			{ "[MC]Anim_Blink2"		, () => ButtonMCTest4()} ,
			{ "[MC]CHARA2"			, () => ButtonMCTest5()} ,
			{ "[MC]LOAD_TEST1"		, () => ButtonMCTest6()} ,
			{ "[MC]TEST1_ANIM"		, () => ButtonMCTest7()} ,
			{ "[MC]DEPTH_CHANGE"	, () => ButtonMCTest8()} ,
			{ "Load_AssetBundle"	, () => LoadAssetBundle()} , 
			{ "Load_MC"				, () => LoadMC()} , 
			{ "Randam_Anim"			, () => ButtonMCTest9()} ,
			{ "トップへ戻る"	, () => MLSceneManager.ChangeScene("BelsarixTestTop")} ,
			{ "非表示", () => {
				// Emptying the dictionary removes every button from the next GUI pass; the current
				// pass keeps drawing from its array copy.
				m_Buttons.Clear();
				// Once Alpha1 is pressed, ButtonSetDefault creates a fresh dictionary and the grid
				// returns.
				this.StartCoroutine(this.WaitForKeyDown(KeyCode.Alpha1, ButtonSetDefault));
			} },
		};
	}


	void LoadAssetBundle()
	{
		m_ASTestTool.LoaedAssetBundle( "99_resouse" , "s_mc_char_008" );
	}

	void LoadMC()
	{
		// Instantiates the prefab under m_UIPanel and overwrites m_McNGUI, so later animation
		// buttons act on the newest clip; the clip is loaded from the path held by m_ASTestTool.
		var obj = Resources.Load("Prefabs/Common/Ngui_MCTest") as GameObject;
		var go = NGUITools.AddChild(m_UIPanel.gameObject, obj);
		m_McNGUI = go.GetComponent<ML_NguiMovieClip>();

		m_McNGUI.loadMovieClip( m_ASTestTool.m_path );
		m_McNGUI.gameObject.transform.localPosition = new Vector3( -320 , 480 , 0 );
	}


	// 背景を表示
	void ButtonMCTest1()
	{
		m_ASLT.LoadAssetBundle( "Data/NGUI/bg_test/" , "bg010" );
	}

	// ロードを別スレッドぽく。
	void ButtonMCTest2()
	{
		m_McNGUI.LoadSWFByAssetBundle( "99_resouse" , "s_mc_char_005" , null );
	}

	// キャラクター生成。
	void ButtonMCTest3()
	{
		var obj = Resources.Load("Prefabs/Common/Ngui_CharaMC") as GameObject;
		var go = NGUITools.AddChild(m_UIPanel.gameObject, obj);
		m_CharaMC = go.GetComponent<ML_NguiCharaMC>();

		// MANUAL mode is set before loading, and the callback makes the character visible once
		// loading completes.
		m_CharaMC.m_LoadMode = ML_NguiMovieClip.LoadMode.MANUAL;
		m_CharaMC.LoadSWFByAssetBundle( "99_resouse" , "s_mc_char_001" , ()=>{m_CharaMC.Show(true);});
	}

	// アニメーション。
	void ButtonMCTest4()
	{
		// Throws if ButtonMCTest3 has not created m_CharaMC yet.
		m_CharaMC.GotoAndPlayLabel( ML_NguiCharaMC.ANIM.Blink3 );
	}

	void ButtonMCTest5()
	{
		m_UITexture.mainTexture = m_ASLT.m_LoadTexture;
	}

	// 敵の生成。
	void ButtonMCTest6()
	{
		var obj = Resources.Load("Prefabs/Common/Ngui_MC") as GameObject;
		var go = NGUITools.AddChild(m_UIPanel.gameObject, obj);
		m_McNGUI = go.GetComponent<ML_NguiMovieClip>();

		// Same pattern as ButtonMCTest3: manual load mode, then shown from the completion
		// callback; it replaces m_McNGUI.
		m_McNGUI.m_LoadMode = ML_NguiMovieClip.LoadMode.MANUAL;
		m_McNGUI.LoadSWFByAssetBundle( "99_resouse" , "s_mc_char_008" , ()=>{m_McNGUI.Show(true);});
	}

	// アニメーションのトライ。
	void ButtonMCTest7()
	{
		// The child "m_mc_char" jumps to label "03", and its first child restarts from frame 0.
		m_McNGUI.movieClip.getChildByPath<MovieClip>( "m_mc_char" ).gotoAndPlay( "03" );
		m_McNGUI.movieClip.getChildByPath<MovieClip>( "m_mc_char" ).getChildAt<MovieClip>( 0 ).gotoAndPlay( 0 );
	}
	
	// アニメーションのトライ。
	void ButtonMCTest8()
	{
		m_McNGUI.movieClip.getChildByPath<MovieClip>( "m_mc_char" ).gotoAndStop( 3 );
		m_McNGUI.movieClip.getChildByPath<MovieClip>( "m_mc_char" ).getChildAt<MovieClip>( 1 ).gotoAndPlay( 1 );
		// Raising the widget depth draws the clip above widgets of lower depth in the same panel.
		m_McNGUI.widget.depth = 8;
	}

	void ButtonMCTest9()
	{
		// The integer Range excludes its upper bound, so rand is 0 to 4; each case stops m_mc_char
		// on frame rand+1 and replays its first child from frame 1, e.g. rand 2 stops on frame 3.
		var rand = UnityEngine.Random.Range( 0 , 5 );

		switch( rand )
		{
		case 0:
		{
			m_McNGUI.movieClip.getChildByPath<MovieClip>( "m_mc_char" ).gotoAndStop( 1 );
			m_McNGUI.movieClip.getChildByPath<MovieClip>( "m_mc_char" ).getChildAt<MovieClip>( 0 ).gotoAndPlay( 1 );
		}
			break;
			
		case 1:
		{
			m_McNGUI.movieClip.getChildByPath<MovieClip>( "m_mc_char" ).gotoAndStop( 2 );
			m_McNGUI.movieClip.getChildByPath<MovieClip>( "m_mc_char" ).getChildAt<MovieClip>( 0 ).gotoAndPlay( 1 );
		}
			break;
			
		case 2:
		{
			m_McNGUI.movieClip.getChildByPath<MovieClip>( "m_mc_char" ).gotoAndStop( 3 );
			m_McNGUI.movieClip.getChildByPath<MovieClip>( "m_mc_char" ).getChildAt<MovieClip>( 0 ).gotoAndPlay( 1 );
		}
			break;
			
		case 3:
		{
			m_McNGUI.movieClip.getChildByPath<MovieClip>( "m_mc_char" ).gotoAndStop( 4 );
			m_McNGUI.movieClip.getChildByPath<MovieClip>( "m_mc_char" ).getChildAt<MovieClip>( 0 ).gotoAndPlay( 1 );
		}
			break;
			
		case 4:
		{
			m_McNGUI.movieClip.getChildByPath<MovieClip>( "m_mc_char" ).gotoAndStop( 5 );
			m_McNGUI.movieClip.getChildByPath<MovieClip>( "m_mc_char" ).getChildAt<MovieClip>( 0 ).gotoAndPlay( 1 );
		}
			break;
		}

	}
	

	// ラベルのテスト（テキスト替え。)
	void ButtonLabelTest1()
	{
		m_UILabel.text = "ラベルのテストですよー";
	}

	
	// ラベルのテスト（色替え。)
	void ButtonLabelTest2()
	{
		m_UILabel.text = "色の[ff0000]テ[-]スト";
	}

	// ラベルのテスト(寄せ)	
	void ButtonLabelTest3()
	{
		// Each call toggles between Right and Automatic; from any other alignment the first call
		// sets Right.
		if( NGUIText.Alignment.Right == m_UILabel.alignment )
		{
			m_UILabel.alignment = NGUIText.Alignment.Automatic;
		}
		else
		{
			m_UILabel.alignment = NGUIText.Alignment.Right;
		}
	}

	// ラベルのテスト(軸)
	void ButtonLabelTest4()
	{
		// Each call toggles between BottomRight and Left; from any other pivot the first call sets
		// BottomRight.
		if( UIWidget.Pivot.BottomRight == m_UILabel.pivot )
		{
			m_UILabel.pivot = UIWidget.Pivot.Left;
		}
		else
		{
			m_UILabel.pivot = UIWidget.Pivot.BottomRight;
		}
	}

	// ラベルのテスト(サイズ替え)
	void ButtonLabelTest5()
	{
		m_UILabel.width = 50;
		m_UILabel.height = 100;
	}

	// ラベルのテスト(改行とタイプライター)
	void ButtonLabelTest6()
	{
		m_TypeEffect.ResetToWriter( "あか\nさたなはまやらわ" );
	}

	// ラベルのテスト(スクロールビューのテスト)
	void ButtonLabelTest7()
	{
		// The label starts at the right edge of the scroll panel's view and wraps once it passes
		// the left edge; both edges are the panel's centre x plus or minus half the view width.
		var viewSize = this.m_ScrollView.GetComponent<UIPanel>().GetViewSize();
		m_TextWidth = m_UILabel3.width;
		m_EndPosX = m_ScrollView.transform.position.x - viewSize.x / 2;
		m_StartPosX = m_ScrollView.transform.position.x + viewSize.x / 2;
		m_UILabel3.transform.localPosition = new Vector3(m_StartPosX, m_UILabel3.transform.localPosition.y, m_UILabel3.transform.localPosition.z);
		// Started by name, so it can be stopped with the same string.
		this.StartCoroutine("_moveText");
	}

	/// <summary>
	/// Runs until stopped, stepping once every 0.1 seconds.
	/// </summary>
	IEnumerator _moveText()
	{
		while (true)
		{
			var pos = m_UILabel3.transform.localPosition;
			var moveX = pos.x - m_SpeedX;
			m_UILabel3.transform.localPosition = new Vector3(moveX, m_UILabel3.transform.localPosition.y,m_UILabel3.transform.localPosition.z);
			// The wrap test uses the label's world x while the moves change its local x.
			if (m_EndPosX > m_UILabel3.transform.position.x)
			{
				m_UILabel3.transform.localPosition = new Vector3(m_StartPosX, m_UILabel3.transform.localPosition.y,
					m_UILabel3.transform.localPosition.z);
			}		
			yield return new WaitForSeconds(0.1f);
		}
 }

	/// <summary>
	/// Polls once per frame and runs the callback a single time on the first frame the key goes
	/// down; a null callback just ends the coroutine.
	/// </summary>
	IEnumerator WaitForKeyDown(KeyCode keyCode, Action callback)
	{
		while( false == Input.GetKeyDown( keyCode ) )
		{
			yield return null;
		}

		if( null != callback )
		{
			callback();
		}
	}
	
}
