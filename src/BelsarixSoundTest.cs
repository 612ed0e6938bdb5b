/*
 * Tests audio and character display from a button grid. Its buttons play music and a voice, load
 * voices by line id and timing, send a line, create an operator character, and toggle the
 * character's tint and tween position. bColor and bPositon record which state each toggle last
 * set, so each press flips to the other.
 */
using UnityEngine;
using System.Collections.Generic;
using UniLinq;

public class BelsarixSoundTest : MLSceneBase
{
	public	GameObject	m_Root;
	public	GameObject	m_Tips;
	private	Dictionary<string, System.Action>	m_Buttons;

	public	UIRect				m_Mat;
	public	UIRect				m_Tx;
	public	UIBgManager			m_BgManager;
	public	UICharaMovieClipBehaviour m_Chara;
	public	MLAdvManager		m_AdvManager;

	private	bool				bColor		= false;
	private	bool				bPositon	= false;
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

		height		= (float)(((float)Screen.height - (marginY * 2) - (interspaceX * (2))) / (float)16);
		width		= (float)(((float)Screen.width  - (marginX * 2) - (interspaceX * (2))) / (float)3);

		// Buttons fill three columns in dictionary order.
		m_Buttons.ToArray().Do((KeyValuePair<string, System.Action> cell, int i) =>
		{
			if (GUI.Button(new Rect(x, y, width, height), cell.Key))
			{
				cell.Value();
				return;
			}

			x += width + interspaceX;

			if (i % 3 == 2 )
			{
				y += height + interspaceY;
				x = marginX;
			}
		});
	}

	void ButtonSetDefault()
	{
		m_Buttons = new Dictionary<string, System.Action>()
		{
			{"PlaySE", ()=>{_playSE();}},
			{"PlayBGM", ()=>{_playBGM();}},
			{"_playVoiceLoad", ()=>{_playVoiceLoad();}},
			{"PlayVoice", ()=>{_playVoice();}},
			{"_testOpe", ()=>{_testOpe();}},
			{"_colorChara", ()=>{_colorChara();}},
			{"_positionChara", ()=>{_positionChara();}},
	        {"トップへ戻る", ()=>{MLSceneManager.ChangeScene("BelsarixTestTop");}},
		};
	}

	private void _playSE()
	{
		// Despite the button label, this saves a value with LocalFileManager rather than playing a
		// sound.
		LocalFileManager.SaveBF("test0001", 10);
	}

	private void _playBGM()
	{
		AudioManager.PlayMusic("bgm_012");
	}

	private void _playVoiceLoad()
	{
		// The three calls run back to back and their callbacks are empty, so nothing here reacts
		// when they complete.
		AppUtility.LoadVoiceBySerifId("serif0001", ()=>
		{
		});
		AppUtility.LoadVoiceBySerifTiming(MLConstantEnum.SERIF.MYPAGE_TOP, "TC_0000", ()=>
		{
		});

		m_AdvManager.SendLines(MLConstantEnum.SERIF.BAR_DECIDE_ORDER, string.Empty, ()=>
		{
		}, true, false, false, true);
	}

	private void _playVoice()
	{
		AudioManager.PlayVoice("10001_0001", false);
	}

	private void _testOpe()
	{
		m_AdvManager.CreateChara("s_mc_char_008A", MLAdvManager.CharaKind.Operator, ()=>
	    {
	    });
	}

	private void _colorChara()
	{
		if(bColor == false)
		{
			bColor = true;
			// A three-argument Color has alpha 1, so this only darkens the character to 30% grey;
			// the else branch restores white.
			m_Chara.color = new Color(0.3f, 0.3f, 0.3f);
		}
		else
		{
			bColor = false;
			m_Chara.color = new Color(1f, 1f, 1f);
		}
	}

	private void _positionChara()
	{
		if(bPositon == false)
		{
			bPositon = true;
			// Requires a TweenPosition on the character's object; forward and reverse alternate
			// with each press.
			m_Chara.GetComponent<TweenPosition>().PlayForward();
		}
		else
		{
			bPositon = false;
			m_Chara.GetComponent<TweenPosition>().PlayReverse();
		}
	}
}
