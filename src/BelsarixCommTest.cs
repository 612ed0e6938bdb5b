/*
 * Test scene that lays out IMGUI buttons from m_Buttons and, when pressed, sends friend-related
 * requests through three request components assigned from outside. _start fills m_Buttons and
 * OnGUI redraws the grid from it on every GUI pass. Each test method returns quietly if its
 * component is unassigned, and its empty callback ignores the response.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;
using pumpkin.display;

/// <summary>
/// 検証用シーンです。
/// </summary>
public class BelsarixCommTest : MLSceneBase
{
	public MLReqCompSendFriend		m_ReqSendFriend		= null;
	public MLReqCompDeleteFriend	m_ReqDeleteFriend	= null;
	public MLReqCompGetFriend		m_ReqGetFriend		= null;

	Dictionary<string, Action> m_Buttons;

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
		var marginX = UnityEngine.Screen.width * 0.04f;
		var marginY = UnityEngine.Screen.height * 0.03f;

		var x = marginX;
		var y = marginY;

		var interspaceX = UnityEngine.Screen.width  * 0.015f;
		var interspaceY = UnityEngine.Screen.height * 0.015f;

		// Rows are a sixteenth of the height left after margins and columns a third of the width;
		// on a 1000-pixel-wide screen marginX is 40, interspaceX 15, so width is (1000-80-30)/3 ≈
		// 296.7.
		var height = (UnityEngine.Screen.height - y * 2 - interspaceX * 2) / 16;
		var width  = (UnityEngine.Screen.width  - marginX * 2 - interspaceX * 2) / 3;

		// Buttons are read from an array copy, so an action that rebuilds m_Buttons does not alter
		// the sequence being drawn.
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
			{ "戦友申請"	, () => _test_SendFriendRequest()},
			{ "戦友解除"	, () => _test_DeleteFriend()},
			{ "戦友取得"	, () => _test_GetFriend()},

			{ "トップへ戻る", () => MLSceneManager.ChangeScene("BelsarixTestTop")} ,
		};
	}

	void _test_SendFriendRequest()
	{
		if( null == m_ReqSendFriend )
		{
			return;
		}

		// Sends the fixed arguments 1 and 2.
		m_ReqSendFriend.Request(
			1 , 2 , ( resComp ) =>
			{
			} );
	}

	void _test_DeleteFriend()
	{
		if( null == m_ReqDeleteFriend )
		{
			return;
		}
		
		m_ReqDeleteFriend.Request(
			1 , ( resComp ) =>
			{
			} );
	}

	void _test_GetFriend()
	{
		if( null == m_ReqGetFriend )
		{
			return;
		}
		
		m_ReqGetFriend.Request(
			( resComp ) =>
			{
			} );
	}
}
