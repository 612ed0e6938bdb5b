/*
 * Debug scene that draws a three-column grid of OnGUI buttons from a name-to-action table and runs
 * the action of the clicked one. _start sets the frame rate and camera fit, then fills the table
 * through ButtonSetDefault. OnGUI reads that table on every GUI pass, so replacing or clearing it
 * changes the buttons on the next pass. Most actions change scene by name or forward to the
 * serialized scroll, panel, modal, request or background components. The hide action empties the
 * table, and a coroutine refills it when the 1 key is pressed.
 */
using UnityEngine;
using UniLinq;
using System.Collections;
using System.Collections.Generic;

public class BelsarixTestScene : MLSceneBase
{
	public UIOperDrumScroll m_Scroll;

	public UIOperDrumScrollManager m_ScrollManager;

	public ML_PanelManager m_PanelManager;

	public UIModalPassingDataForSelectOper m_SelectModal;

	public UIPassingDataForHitLottery m_HitModal;

	public UIPassingDataForVender m_Vender;

	public UIModalManager m_ModalManager;

	public MLReqCompGetFriend m_ReqGetFriend;

	public UIBgManager m_BgManager;


	/// <summary>
	/// ボタンのディクショナリ。
	/// </summary>
	private Dictionary<string, System.Action> m_Buttons;



	/// <summary>
	/// 最初にするやつ。
	/// </summary>
	protected override void _awake()
	{
		return;
	}


	/// <summary>
	/// UpdateのBeforeにしたいやつを書いてくだされ。
	/// </summary>
	protected override void _start()
	{
		UniSwf.instance.setFps( 60 );
		UniSwf.FitCamera( UniSwf.instance );

		this.ButtonSetDefault();

		return;
	}

	/// <summary>
	/// Set to false on the first frame where Boot.mst_bParamInitialize is true, so the branch in
	/// _update runs only once.
	/// </summary>
	private bool flag = true;

	/// <summary>
	/// 毎フレーム呼ばれるやつ。
	/// </summary>
	/// <param name="i_DeltaTime"></param>
	protected override void _update( float i_DeltaTime )
	{
		// 初期化が終わったらー。
		if( Boot.mst_bParamInitialize && flag ) {
			flag = false;
		}
	}


	private void OnGUI()
	{
		var marginX = 0f;
		var marginY = 0f;
		var x = 0f;
		var y = 0f;
		var interspaceX = 0f;
		var interspaceY = 0f;
		var height = 0f;
		var width = 0f;

		marginX = Screen.width * 0.04f;
		marginY = Screen.height * 0.03f;
		x = marginX;
		y = marginY;
		interspaceX = Screen.width * 0.015f;
		interspaceY = Screen.height * 0.015f;
		// Row height splits what is left of the screen height into 16 rows; at 1000x800 that is
		// (800 - 24*2 - 15*2) / 16 = 45.125.
		height = ( Screen.height - y * 2 - interspaceX * 2 ) / 16f;
		// Column width splits the remaining width into three; at 1000 wide that is (1000 - 40*2 -
		// 15*2) / 3, about 296.7.
		width = ( Screen.width - marginX * 2 - interspaceX * 2 ) / 3f;

		// The table is copied to an array first because an action, such as the hide button, can
		// clear m_Buttons while this loop is still running.
		m_Buttons.ToArray().Do( ( cell, i ) => {
			if( GUI.Button( new Rect( x, y, width, height ), cell.Key ) ) {
				cell.Value();
				return;
			}
			x += width + interspaceX;
			// After the third cell of a row (index 2, 5, 8, ...) the cursor moves down one row and
			// back to the left margin.
			if( i % 3 == 2 ) {
				y += height + interspaceY;
				x = marginX;
			}
		} );
	}



	

	/// <summary>
	/// デフォルトのボタンを登録する。
	/// </summary>
	private void ButtonSetDefault()
	{
		this.m_Buttons = new Dictionary<string, System.Action> {
			{"テストのテスト",		() => { this.ButtonTest(); }},
			{"マイページへ",	() => { MLSceneManager.ChangeScene("MyPageScene", null);	}},
			{"酒場へ",		() => { MLSceneManager.ChangeScene("BarScene", null);		}},
			{"サロンへ",		() => { MLSceneManager.ChangeScene("SalonScene", null);	}},
			{"戦友へ",		() => { MLSceneManager.ChangeScene( "ComradeScene", null );}},
			{"ショップへ",		() => { MLSceneManager.ChangeScene("ShopScene", null);	}},
			{"UniSwfテスト",	() => MLSceneManager.ChangeScene("BelsarixUniSwf", null)},
			{"Nguiのテスト",	() => MLSceneManager.ChangeScene("BelsarixNguiTest", null)},
			{"タイトルテスト",	() => MLSceneManager.ChangeScene("TitleScene", null)},
			{"アニメテスト",	() => MLSceneManager.ChangeScene("AnimTest", null)},
			{"通信テスト",		() => MLSceneManager.ChangeScene("BelsarixCommTest", null)},

			{"背景１",		() => m_BgManager.DisplayBg(UIBgManager.BgKind.bg00_common01 , (()=>{ }) ) },
			{"背景２",		() => m_BgManager.DisplayBg(UIBgManager.BgKind.bg00_common01 , (()=>{ }) ) },

			{"フレンド取得",	() => this._getFriend()},
			{"オペレーター選択",	() => this._operSelect()},
			{"次へ",		() => this._next()},
			{"前へ",		() => this._Prev()},
			{"ドラム初期化",	() => this._drumTest()},
			{"デバッグへ戻る",	() => MLSceneManager.ChangeScene("DebugMenuScene", null)},
			{"てすとてすと",	() => this.m_ModalManager.Open<UIPassingDataForVender>(this.m_Vender).Args("vm_00000").Callback(()=>{})},
			{"非表示",		() => {
				this.m_Buttons.Clear();
				// The buttons stay hidden until the 1 key is pressed, and then the coroutine
				// rebuilds the default table.
				this.StartCoroutine( WaitForKeyDown( KeyCode.Alpha1, this.ButtonSetDefault ) );
			}},
		};
	}


	private void _drumTest()
	{
		
	}


	private void _Prev()
	{
		m_Scroll.Prev();
	}


	private void _next()
	{
		m_Scroll.Next();
	}

	private void _operSelect()
	{
		m_PanelManager.ShowQuickPanel( 0, false );
	}

	private void _getFriend()
	{
		if( null == m_ReqGetFriend ) {
			return;
		}

		m_ReqGetFriend.Request( null, null );
	}


	private void ButtonTest()
	{

	}

	

	/// <summary>
	/// なんかキーが押されたら処理するやつ。
	/// </summary>
	/// <param name="keyCode"></param>
	/// <param name="callback"></param>
	private IEnumerator WaitForKeyDown( KeyCode keyCode, System.Action callback )
	{
		// GetKeyDown is true only on the frame the key goes down, so the loop yields one frame at
		// a time until that frame comes.
		while( !Input.GetKeyDown( keyCode ) ) {
			yield return null;
		}

		if( callback != null ) {
			callback();
		}
	}
}
