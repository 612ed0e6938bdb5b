/*
 * Tests scene changes and loading displays from a button grid. One button keeps objects alive
 * across a scene change, two swap backgrounds, and one runs a multi-phase progress-bar coroutine.
 * Each phase of _ProgressCo starts the bar with _finish as its callback and loops until _finish
 * clears the shared bWait flag. It then sets the flag back to true for the next phase.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UniLinq;

public class BelsarixSceneChangeTest01 : MLSceneBase
{
	public	GameObject	m_Root;
	public	GameObject	m_Tips;
	private	Dictionary<string, System.Action>	m_Buttons;

	public	UIRect			m_Mat;
	public	UIRect			m_Tx;
	public	UIBgManager	m_BgManager;

	private float		ratio;
	private bool		bWait = true;
	private int			item;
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

		// Same grid as the other test scenes: three columns, each row a sixteenth of the height
		// left after margins.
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
		m_Buttons = new Dictionary<string, System.Action>()
		{
			{"パス", ()=>{_test_path();}},
			{"BlindEye", ()=>{_test_Eye1();}},
			{"BlindEye2", ()=>{_test_Eye2();}},
			{"BlindEye3", ()=>{_test_Eye3();}},
	        {"トップへ戻る", ()=>{MLSceneManager.ChangeScene("BelsarixTestTop");}},
		};
	}

	private void _test_path()
	{
		// DontDestroyOnLoad keeps these objects, plus a new empty one, alive through the scene
		// change; each press adds another empty object.
		DontDestroyOnLoad(m_Root);
		DontDestroyOnLoad(m_Tips);
		DontDestroyOnLoad(new GameObject("ahoge"));
		MLSceneManager.ChangeScene("SceneChangeTest02");
	}

	void _test_Eye1()
	{
		m_BgManager.DisplayBg(UIBgManager.BgKind.bg02_mypage01);
	}

	void _test_Eye2()
	{
		m_BgManager.DisplayBg(UIBgManager.BgKind.bg05_vendor01);
	}

	void _test_Eye3()
	{
		// Started by name, so renaming _ProgressCo would break this call without a compile error.
		StartCoroutine("_ProgressCo");
	}

	private IEnumerator _ProgressCo()
	{
		MLExLoading.ShowWithTips(false);
		yield return null;

		MLExLoading.ProgressBar.StartProgress(_finish, 30);
		// bWait is left false after a completed run, so a later run skips this first loop's body.
		while(bWait)
		{
			MLExLoading.ProgressBar.IncrementItemProgress();
			yield return new WaitForSeconds(0.1f);
		}

		bWait = true;

		MLExLoading.ProgressBar.StartProgress(_finish, 30);

		while(bWait)
		{
			// ratio starts at 0 from the field default here; once it exceeds 0.3, every step also
			// calls FinishProgress and waits an extra 0.2s.
			if(ratio > 0.3f)
			{
				MLExLoading.ProgressBar.FinishProgress();
				yield return new WaitForSeconds(0.2f);
			}
			ratio += 0.1f;
			MLExLoading.ProgressBar.SetRatio(ratio);
			yield return new WaitForSeconds(0.2f);
		}

		bWait = true;

		ratio = 0;
		MLExLoading.ProgressBar.StartProgress(_finish, -1);

		while(bWait)
		{
			ratio += 0.02f;
			MLExLoading.ProgressBar.SetRatio(ratio);
			yield return new WaitForSeconds(0.2f);
		}

		bWait = true;

		ratio = 0;
		MLExLoading.ProgressBar.StartProgress(_finish, 30);

		while(bWait)
		{
			// item is never reset, so repeat runs continue counting from its last value.
			item++;
			MLExLoading.ProgressBar.SetItemProgress(item);
			yield return new WaitForSeconds(0.1f);
		}

		MLExLoading.ProgressBar.EndDisplay();

		yield return new WaitForSeconds(3f);

		MLExLoading.ProgressBar.StartProgress(_finish, 30);

		bWait = true;
		while(bWait)
		{
			MLExLoading.ProgressBar.IncrementItemProgress();
			yield return new WaitForSeconds(0.1f);
		}
	}

	private void _finish()
	{
		bWait = false;
	}
}
