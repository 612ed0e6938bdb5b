/*
 * Target scene for the scene-change test, showing a button grid with a placeholder button and one
 * that returns to the test top scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UniLinq;

public class BelsarixSceneChangeTest02 : MLSceneBase
{
	private	Dictionary<string, System.Action>	m_Buttons;

	protected override void _awake()
	{
	}

	protected override void _start()
	{
		ButtonSetDefault();
	}

	protected override void _update(float i_DeltaTime)
	{
	}

	void OnGUI()
	{
		float	marginX			= 0;
		float	marginY			= 0;
		float	x				= 0;
		float	y				= 0;
		float	interspaceX		= 0;
		float	interspaceY		= 0;
		float	height			= 0;
		float	width			= 0;

		marginX		= ((float)Screen.width * 0.04f);
		marginY		= ((float)Screen.height * 0.03f);

		x	= marginX;
		y	= marginY;

		interspaceX		= (float)Screen.width * (1.5f/100);
		interspaceY		= (float)Screen.height * (1.5f/100);

		// Uses the same three-column layout as the other test scenes, with rows a sixteenth of the
		// usable height.
		height		= (float)(((float)Screen.height - (marginY * 2) - (interspaceX * (2))) / (float)16);
		width		= (float)(((float)Screen.width  - (marginX * 2) - (interspaceX * (2))) / (float)3);

		m_Buttons.ToArray().Do((KeyValuePair<string, System.Action> cell, int i) =>
		{
			if (GUI.Button(new Rect(x, y, width, height), cell.Key))
			{
				cell.Value();
				return;
			}

			x += width + interspaceX;

			// The row wraps after every third button.
			if (i % 3 == 2 )
			{
				y += height + interspaceY;
				x = marginX;
			}
		});
	}

	void ButtonSetDefault()
	{
		// OnGUI dereferences m_Buttons, which stays null until _start builds it here.
		m_Buttons = new Dictionary<string, System.Action>()
		{
			{"パス", ()=>{_test_path();}},
	        {"トップへ戻る", ()=>{MLSceneManager.ChangeScene("BelsarixTestTop");}},
		};
	}

	private void _test_path()
	{
	}
}
