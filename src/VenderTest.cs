/*
 * Test scene with an IMGUI button grid for opening the vending machine modal. _start sets the
 * UniSwf frame rate and camera fit, then builds m_Buttons. OnGUI lays the entries out three per
 * row and runs the one that is clicked. The hide entry empties the table and starts a coroutine
 * that rebuilds it when the 1 key is pressed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 自動販売機のテスト.
/// </summary>
public class VenderTest : MLSceneBase
{
	#region 参照を持つフィールド.

	public UIPassingDataForVender m_Vender;//	: 自動販売機はOpenで開くとき指定する.
	public UIModalManager m_ModalManager;//	: ここで自動販売機を自動で開くの使用する

	#endregion

	#region private

	private Dictionary<string, Action> m_Buttons;	//	: アクションを指定する.
	private bool flag = true;//					: 一度だけBootの初期化前をやるよう更新処理で毎回チェックをいれる.

	#endregion

	#region Message

	protected override void _awake()
	{

	}

	protected override void _start()
	{
		UniSwf.instance.setFps(60f);
		UniSwf.FitCamera(UniSwf.instance);
		ButtonSetDefault();
	}
	
	protected override void _update( float i_DeltaTime )
	{
		//デバッグ2で最初の画面に戻ることを防ぐ.
		if( Boot.mst_bParamInitialize )
		{
			// flag is cleared on the first frame that Boot.mst_bParamInitialize is true; nothing
			// else in this class reads it.
			if( flag ){
				flag = false;
			}
		}
	}
	
	/// <summary>
	/// ボタン表示
	/// </summary>
	private void OnGUI()
	{
		// 中央にそろえる
		var marginX = 0f;	var marginY  = 0f;
		var x = 0f;				var y = 0f;
		var interspaceX = 0f;		var interspaceY = 0f;
		var height = 0f;			var width = 0f;

		marginX = Screen.width  * 0.04f;	//	: Margunの変更.
		marginY = Screen.height * 0.03f;	//	: MurginYの変更.
		
		//	:中身を変更する場合は，横に計算するなら，X値も変更する.

		x = marginX;
		y = marginY;
		interspaceX = Screen.width  * 1.5f / 100;	//	: Margunの変更.
		interspaceY = Screen.height * 1.5f / 100; //	: MurginYの変更.
		height		= (Screen.height	- (y	* 2) - (interspaceX * 2)) / 16;	//	: Botton変更.
		width		= (Screen.width		- (marginX * 2) - (interspaceX * 2)) / 3;//	: Botton変更.
		
		int i = 0;
		foreach( var cell in m_Buttons )
		{
			if( GUI.Button( new Rect( x,  y, width , height ), cell.Key ) )
			{
				cell.Value();
				// Leaving OnGUI right after the action matters, because the hide action clears
				// m_Buttons and continuing the foreach over a changed dictionary would throw
				// InvalidOperationException.
				return;
			}

			x += width + interspaceX;	//	: ここで足して，.
			
			// i counts the buttons drawn so far; after every third one the cursor moves to the
			// next row at the left margin.
			if( i % 3 == 2 )//				: ここで変更したら値も帰る.
			{
				y += height + interspaceY;
				x = marginX;
				//	: 帰るときの値.
			}
			i++;
		}
	}

	#endregion
	
	#region PrivateMessage
	
	/// <summary>
	/// ボタン設定
	/// </summary>
	private void ButtonSetDefault()
	{
		m_Buttons = new Dictionary<string, Action>()
		{
			{
				"自動販売機",() =>
				{
					// Opens the vending machine modal with the m_Vender data, a fixed argument
					// string and an empty callback.
					m_ModalManager.Open<UIPassingDataForVender>( m_Vender ).Args("vm_00000").Callback( () => {} );
				}
			},
			{"非表示"		,() =>
				{
					m_Buttons.Clear();
					StartCoroutine( WaitForKeyDown( KeyCode.Alpha1,ButtonSetDefault ) );
				}
			},
		};
	}

	/// <summary>
	/// Yields one frame at a time until keyCode is pressed, then runs callback if it is not null.
	/// </summary>
	private IEnumerator WaitForKeyDown(KeyCode keyCode , Action callback)
	{
		while (!Input.GetKeyDown(keyCode)) yield return null;

		if(callback != null){ callback(); }
	}
	#endregion
}
