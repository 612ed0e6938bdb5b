/*
 * Drives an ADV character from an on-screen button grid. Its buttons switch faces, initialise the
 * manager, send voice lines and run a tagged talk test. For that test, _test_string strips [tag]
 * entries and the '*' and '~' markers out of message. It records each tag's face name against its
 * offset in the shown text, and each marker's offset in half or full. _test_OpeTalk hands the
 * plain text and marker offsets to the ADV window and sets m_bLoop. After that, _update polls the
 * window's offset each frame and plays each tag's face once the text reaches it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UniLinq;

public class BelsarixCharaMaTest : MLSceneBase
{
	private	string						message				= "*[shy]大丈夫よ。~[anger]少しバグってるぐらいなら、**~~**全然動くんだから。~[happy]タップでアプリが落ちるわよ。[normal]*";
	private	string						outPutMessage		= string.Empty;
	/// <summary>
	/// Face tag names keyed by the offset in outPutMessage where they take effect; each
	/// _test_string call rebuilds it.
	/// </summary>
	private	Dictionary<int, string>		opeActionDict		= new Dictionary<int, string>();
	/// <summary>
	/// Id returned by _timingVoice; _idVoice sends with it, so _timingVoice has to run first.
	/// </summary>
	private	string						serifId				= string.Empty;

	public	UICharaMovieClipBehaviour	m_CharaMC;
	public	NguiAdvWindowAttach			m_AdvWindow;
	private	NguiAdvChara				m_AdvChara;
	public	GameObject					go;
	private	Dictionary<string, System.Action>	m_Buttons;
	public	MLAdvManager				m_AdvManager;
	protected override void _awake()
	{
	}

	protected override void _start()
	{
		ButtonSetDefault();
	}

	protected override void _update(float i_DeltaTime)
	{
		// Idle until _test_OpeTalk starts a talk, and again once the whole text has been shown.
		if (m_bLoop == false)
		{
			return;
		}

		if (outPutMessage.Length <= m_AdvWindow.GetOffset())
		{
			m_bLoop = false;
			return;
		}

		// Picks the entry at enumeration position current. Past the last entry, ans keeps Key -1
		// and the range check below skips it, so at most one face change fires per frame.
		var ans = new KeyValuePair<int, string>(-1, string.Empty);
		opeActionDict.Do((pair, index) =>
		{
			if(index == current)
			{
				ans = pair;
			}
		});

		if (0 <= ans.Key && ans.Key <= m_AdvWindow.GetOffset())
		{
			switch (ans.Value)
			{
				case "normal":
					_test_charaNormal();
				break;
				case "happy":
					_test_faceHappy();
				break;
				case "shy":
					_test_charaShy();
				break;
				case "anger":
					_test_charaAnger();
				break;
				case "sorrow":
					_test_charaSorrow();
				break;
				default:
				break;
			}

			current++;
		}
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

		// Layout uses 4% and 3% margins, 1.5% gaps and three columns. On 1920x1080, width = (1920
		// - 153.6 - 57.6) / 3 = 569.6 and height = (1080 - 64.8 - 57.6) / 16 = 59.85.
		marginX		= ((float)Screen.width * 0.04f);
		marginY		= ((float)Screen.height * 0.03f);

		x	= marginX;
		y	= marginY;

		interspaceX		= (float)Screen.width * (1.5f/100);
		interspaceY		= (float)Screen.height * (1.5f/100);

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

			if (i % 3 == 2 )
			{
				y += height + interspaceY;
				x = marginX;
			}
		});
	}

	void ButtonSetDefault()
	{
		// OnGUI draws these in the dictionary's enumeration order, three per row; m_Buttons stays
		// null until _start calls this.
		m_Buttons = new Dictionary<string, System.Action>()
		{
			{"パス", ()=>{_test_path();}},
			{"初期化", ()=>{_test_charaInit();}},
			{"_timingVoice", ()=>{_timingVoice();}},
			{"_idVoice", ()=>{_idVoice();}},
			{"happy", ()=>{_test_faceHappy();}},
			{"anger", ()=>{_test_charaAnger();}},
			{"Shy", ()=>{_test_charaShy();}},
			{"Sorrow", ()=>{_test_charaSorrow();}},
			{"Normal", ()=>{_test_charaNormal();}},
			{"stringTest", ()=>{_test_string();}},
			{"_test_OpeTalk", ()=>{_test_OpeTalk();}},
	        {"トップへ戻る", ()=>{MLSceneManager.ChangeScene("BelsarixTestTop");}},
		};
	}

	private void _test_path()
	{
		m_AdvManager.CreateChara(MLConstantEnum.SERIF.TCAMP_INTO_TOP, "TC_0000", () =>
	    {
	    });
	}

	// キャラクター
	private void _test_charaInit()
	{
		m_AdvManager.Initialize();
	}

	private void _timingVoice()
	{
		serifId = m_AdvManager.SendLines(MLConstantEnum.SERIF.TCAMP_INTO_TOP, "TC_0000", () =>
		{
		}, true, false, false, true);
	}

	private void _idVoice()
	{
		m_AdvManager.SendLines(serifId, "oprid_00000", () =>
		{
		}, true, true, false, true);
	}

	void _test_Eye1()
	{
		m_CharaMC.GotoAndPlayEyeLabel(UICharaMovieClipBehaviour.ANIM.BlindEye);
	}
	void _test_Eye2()
	{
		m_CharaMC.GotoAndPlayEyeLabel(UICharaMovieClipBehaviour.ANIM.Blink);
	}
	void _test_Eye3()
	{
		m_CharaMC.GotoAndPlayEyeLabel(UICharaMovieClipBehaviour.ANIM.Blink2);
	}
	void _test_Eye4()
	{
		m_CharaMC.GotoAndPlayEyeLabel(UICharaMovieClipBehaviour.ANIM.Blink3);
	}
	void _test_Eye5()
	{
		m_CharaMC.GotoAndPlayEyeLabel(UICharaMovieClipBehaviour.ANIM.Normal);
	}
	void _test_faceHappy()
	{
		m_CharaMC.GotoAndPlayFaceLabel(UICharaMovieClipBehaviour.ANIM_FACE.Happy);
	}
	void _test_charaAnger()
	{
		m_CharaMC.GotoAndPlayFaceLabel(UICharaMovieClipBehaviour.ANIM_FACE.Anger);
	}
	void _test_charaShy()
	{
		m_CharaMC.GotoAndPlayFaceLabel(UICharaMovieClipBehaviour.ANIM_FACE.Shy);
	}
	void _test_charaSorrow()
	{
		m_CharaMC.GotoAndPlayFaceLabel(UICharaMovieClipBehaviour.ANIM_FACE.Sorrow);
	}
	void _test_charaNormal()
	{
		m_CharaMC.GotoAndPlayFaceLabel(UICharaMovieClipBehaviour.ANIM_FACE.Normal);
	}

	private void _test_CharaMC()
	{
		if(null == m_AdvChara)
		{
			m_AdvChara = NguiAdvChara.Create(go, 10);
						m_AdvChara.Init(8);
			m_AdvChara.SetChara("s_mc_char_008A");
		}
	}
	/// <summary>
	/// Offsets in outPutMessage of each '*' (half) and '~' (full) marker, passed to the window by
	/// _test_OpeTalk.
	/// </summary>
	private List<int>	half;
	private List<int>	full;
	/// <summary>
	/// Index of the next opeActionDict entry _update waits for; _test_OpeTalk resets it to 0.
	/// </summary>
	private int			current;

	/// <summary>
	/// Appends to outPutMessage without clearing it, so a caller that wants fresh text, such as
	/// _test_OpeTalk, empties it first.
	/// </summary>
	private void _test_string()
	{
		char[] chars = message.ToCharArray();

		opeActionDict = new Dictionary<int, string>();

		half = new List<int>();
		full = new List<int>();

		int i = 0, j = 0;
		for(; i < chars.Length; i++)
		{
			char c = chars[i];
			if(c == '[')
			{
				string s = string.Empty;
				for(j = i + 1; j < chars.Length; j++)
				{
					char h = chars[j];
					if(h == ']')
					{
						// Converts the raw index to an offset in the plain text by subtracting
						// every earlier tag (name plus both brackets) and every earlier marker.
						// For message, '*' at 0 goes to half as 0, and '[shy]' at 1 gives 1 - 0 -
						// 1 = 0, so the shy face starts with the first shown character.
						int count = i;
						opeActionDict.Do(pair =>
						{
							count -= (pair.Value.Length + 2);
						});
						count -= (half.Count + full.Count);
						// A tag followed only by markers, or by nothing, is moved back one so that it
						// still falls within the displayed text.
						if(chars.Skip(j + 1).All(ch => ch == '*' || ch == '~'))
						{
							count -= 1;
						}
						// Dictionary.Add throws if two tags resolve to the same offset.
						opeActionDict.Add(count, s);
						break;
					}
					else
					{
						s += h;
					}
				}

				// The character right after ']' is consumed here; a marker is instead stepped back
				// so the loop's i++ lands on it and records it. Without a closing ']', j reaches
				// the end and the rest of message is dropped.
				i = j + 1;
				if(i < chars.Length)
				{
					if(chars[i] != '*' && chars[i] != '~')
					{
						outPutMessage += chars[i];
					}
					else
					{
						i--;
					}
				}
			}
			else if(c == '~')
			{
				int count = i;
				opeActionDict.Do(pair =>
				{
					count -= (pair.Value.Length + 2);
				});
				count -= (half.Count + full.Count);
				full.Add(count);
			}
			else if(c == '*')
			{
				int count = i;
				opeActionDict.Do(pair =>
				{
					count -= (pair.Value.Length + 2);
				});
				count -= (half.Count + full.Count);
				half.Add(count);
			}
			else
			{
				outPutMessage += c;
			}
		}
	}

	private void _test_OpeTalk()
	{
		outPutMessage = string.Empty;
		current = 0;
		_test_string();
		m_AdvWindow.Initialize();
		m_AdvWindow.SetDelayData(half, full);
		m_AdvWindow.SetTalk("オペ子", outPutMessage);
		m_bLoop = true;
	}

	private bool m_bLoop = false;

	private IEnumerator _opeCol()
	{
		bool bLoop = true;
		while(bLoop)
		{
			if(outPutMessage.Length <= m_AdvWindow.GetOffset())
			{
				bLoop = false;
			}
			else
			{
				var ans = new KeyValuePair<int, string>(-1, string.Empty);
				opeActionDict.Do((pair, index) =>
				{
					if(index == current)
					{
						ans = pair;
					}
				});

				if(0 <= ans.Key && ans.Key <= m_AdvWindow.GetOffset())
				{
					switch (ans.Value)
					{
						case "normal":
						_test_charaNormal();
						break;
						case "happy":
						_test_faceHappy();
						break;
						case "shy":
						_test_charaShy();
						break;
						case "anger":
						_test_charaAnger();
						break;
						case "sorrow":
						_test_charaSorrow();
						break;
						default:
						break;
					}

					current++;
				}
			}
			yield return null;
		}
	}
}
