/*
 * Debug menu scene driven by a label-to-action dictionary. OnGUI lays its entries out as a
 * three-column button grid, and each action either changes scene or replaces the dictionary and
 * title with another menu. Start hides the AllocMem display and builds the default menu. The
 * delete entry empties the menu, and a coroutine restores it when the 1 key is pressed.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using UniLinq;

public class RalvidexTestScene : MLSceneBase
{
	// シーン遷移ボタンなどを追加格納する場所.
	Dictionary<string, Action> buttons;

	// デバッグメニューのタイトル.
	string debugTitle = string.Empty;

	// 初期化.
	protected override void _awake()
	{
	}

	// 開始.
	protected override void _start()
	{
		AllocMem.instance.show = false;

		// デフォルトのボタン設定.
		ButtonSetDefault();
	}

	// 更新.
	protected override void _update(float i_DeltaTime)
	{

	}

	private void OnGUI()
	{
		if (!string.IsNullOrEmpty(debugTitle)) GUILayout.Label(debugTitle);

		var marginX = Screen.width * 0.04f;
		var marginY = Screen.height * 0.03f;
		var x = marginX;
		var y = marginY;
		var interspaceX = Screen.width * 0.015f;
		var interspaceY = Screen.height * 0.015f;
		var height = (Screen.height - y * 2f - interspaceX * 2f) / 16f;
		var width = (Screen.width - marginX * 2f - interspaceX * 2f) / 3f;

		// ToArray iterates a copy, so an action that clears or replaces buttons during the loop
		// does not disturb the enumeration.
		buttons.ToArray().Do((cell, i) =>
		{
			if (GUI.Button(new Rect(x, y, width, height), cell.Key))
			{
				cell.Value();
			}
			else
			{
				x += width + interspaceX;
				// Every third button wraps to a new row: indices 0 to 2 fill the first row, and
				// index 3 starts the next row at marginX.
				if (i % 3 == 2)
				{
					y += height + interspaceY;
					x = marginX;
				}
			}
		});
	}

	// デフォルトのボタン設定.
	void ButtonSetDefault()
	{
		debugTitle = "メインメニュー";

		buttons = new Dictionary<string,Action>() 
		{
			{
				"back", () =>
				{ 
					MLSceneManager.ChangeScene("DebugMenuScene");
				}
			},
			{
				"[menu] scene", () =>
				{
					ButtonSetScene();
				}
			},
			{
				"delete buttons", () =>
				{
					buttons.Clear();
					debugTitle = string.Empty;
					StartCoroutine(WaitForKeyDown(KeyCode.Alpha1, ButtonSetDefault));
				}
			},
		};
	}

	// シーン関連のボタン設定.
	void ButtonSetScene()
	{
		// Appends to the current title, giving "メインメニュー > シーン関連" when reached from the default
		// menu, which resets the title.
		debugTitle += " > シーン関連";

		buttons = new Dictionary<string, Action>()
		{
			{
				"[menu] default", () =>
				{ 
					ButtonSetDefault();
				}
			},
			{
				"TestSceneForUniSwf", () =>
				{ 
					MLSceneManager.ChangeScene("RalvidexTestSceneForUniSwf");
				}
			},
			{
				"TestSceneForNGUI", () =>
				{ 
					MLSceneManager.ChangeScene("RalvidexTestSceneForNGUI");
				}
			},
			{
				"ShopScene", () =>
				{ 
					MLSceneManager.ChangeScene("ShopScene");
				}
			},
			{
				"MetalShopScene", () =>
				{ 
					MLSceneManager.ChangeScene("MetalShopScene");
				}
			},
		};
	}

	// キー入力待機.
	IEnumerator WaitForKeyDown(KeyCode keyCode, Action action = null)
	{
		while (!Input.GetKeyDown(keyCode)) yield return null;
		// Polls once per frame until the key goes down, then runs the action if one was given.
		if (action != null) action();
	}

	// 趣味全開コルーチン.
	IEnumerator WaitForBool(Func<bool> isComplete, Action action = null)
	{
		while (!isComplete()) yield return null;
		if (action != null) action();
	}
}
