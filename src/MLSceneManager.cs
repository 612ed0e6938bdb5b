/*
 * Runs scene transitions from one persistent instance whose state machine advances on every
 * Update. ChangeScene loads directly through MLSceneBase.LoadScene after logging the target and
 * possibly redirecting to ErrorScene. StartSceneChange instead raises the interaction blocker and
 * loading screen, then walks S_SCHNE_CHANGE_INIT, S_SCENE_CHANGE_START and S_SCENE_CHANGING. A
 * coroutine loads the scene asynchronously with activation held back, runs the start callback,
 * rotates the next, now and previous names, activates the scene and sets m_bEndChangeScene, after
 * which the end callback runs and the machine returns to S_WAIT.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MLSceneManager : MonoBehaviour
{
	//
	//ステートマシン関連
	//
	SimpleStateMachineExtend m_sm;
	/// <summary>
	/// Only the first instance builds the state machine and survives scene loads; later copies
	/// destroy their own GameObject, so m_sm exists only on the instance reachable through
	/// instance.
	/// </summary>
	private void Awake()
	{
		if (smInstance == null)
		{
			m_sm = new SimpleStateMachineExtend();
			m_sm.Goto(S_WAIT);
			smInstance = this;
			DontDestroyOnLoad(this);
		}
		else
		{
			Destroy(gameObject); // new created duplicated
		}
	}
	private void Start()
	{

	}

	private void Update()
	{
		m_sm.Update();
	}

	// 待機
	private void S_WAIT(bool bFirst)
	{
	}

	// シーン遷移開始
	private void S_SCENE_CHANGE_START(bool bFirst)
	{
		// On entry it arms a one-second cooldown, clears the completion flag and starts the
		// loader; on later frames the state only waits for the coroutine to set m_bEndChangeScene.
		if (bFirst)
		{
			m_sm.SetCdTimer(1.0f);// これが無いと、ローディング画面にならずに「引きこもる」人が発生してしまう。理由不明。
			m_bEndChangeScene = false;
			StartCoroutine(_LoadNextLevel());
		}
		if (m_bEndChangeScene)
		{
			m_sm.Goto(S_SCENE_CHANGING);
		}
	}

	/// <summary>
	/// With allowSceneActivation off, Unity stops reporting progress at 0.9, so the loop waits both
	/// for that point and for m_sm.CheckCdTimer() to return false.
	/// </summary>
	private IEnumerator _LoadNextLevel()
	{
		AsyncOperation ao = Application.LoadLevelAsync(m_next_scene_name);
		ao.allowSceneActivation = false;	// 自動でシーンを切り替えないように設定
		while (ao.progress < 0.9f || m_sm.CheckCdTimer())
		{
			yield return null;
		}

		if (m_scene_change_start_callback != null)
		{
			m_scene_change_start_callback();
		}

		GC.Collect();

		// 変更
		m_now_scene_name = m_next_scene_name;
		// Read before activation, so loadedLevelName still names the outgoing scene.
		m_prev_scene_name = Application.loadedLevelName;
		m_next_scene_name = null;

		ao.allowSceneActivation = true;

		// isDone can become true only after activation is allowed; the flag is set once the new
		// scene is in place.
		while (ao.isDone == false)
		{
			yield return new WaitForEndOfFrame();
		}
		m_bEndChangeScene = true;

		yield return null;

	}

	// シーン遷移中
	private void S_SCENE_CHANGING(bool bFirst)
	{
		if (m_scene_change_end_callback != null)
		{
			m_scene_change_end_callback();
		}

		m_sm.Goto(S_WAIT);
	}

	//  次のシーンに遷移
	private string _ChangeScene(string i_scene_name, string i_back_scene_name)
	{
		// The requested scene is logged and recorded before any redirect, so a forced return still
		// logs the requested name rather than ErrorScene.
		MLSceneLogger.Log_At_ChangeScene(i_scene_name);

		MLResumeControl.RecordScene(i_scene_name);
		m_back_scene_name = i_back_scene_name;

		// タイトルへ強制リターン
		if (MLForceTitleReturn.CanGotoTitleAndClearFlags() && "ErrorScene" != i_scene_name)
		{
			MLForceTitleReturn.ClearHeaderBuffer();
			Global.commParam.m_bForceChangeTitle = true;
			return MLSceneBase.LoadScene("ErrorScene");
		}

		return MLSceneBase.LoadScene(i_scene_name);
	}

	//-------------------------------------------------------------
	#region シーン遷移

	//=================================================================
	// static v2.0
	//  次のシーンに遷移
	public static string ChangeScene(string i_scene_name, string i_back_scene_name = null)
	{
		// Although static, this dereferences instance, so CreateInstance or another MLSceneManager
		// must have run Awake first.
		AdvAssetBundleController.CleanAssetBundleFilesForEndScene(); // reduce memory consumption

		return instance._ChangeScene(i_scene_name, i_back_scene_name);
	}

	// 前のシーンに戻る
	private void _BackScene()
	{
		// A null or empty back target makes BackScene do nothing; the target is set only by
		// ChangeScene.
		if (!string.IsNullOrEmpty(m_back_scene_name))
		{
			MLSceneBase.LoadScene(m_back_scene_name);
		}
	}

	//=================================================================
	// static v2.0
	// 前のシーンに戻る
	public static void BackScene()
	{
		instance._BackScene();
	}

	// 戻り先のシーン名を渡す
	public static string GetBackSceneName()
	{
		return instance.m_back_scene_name;
	}

	// シーン遷移中?
	public static bool isChangingScene()
	{
		if (instance == null)
		{
			return false;
		}

		return instance._isChangingScene();
	}

	private bool _isChangingScene()
	{
		// ２つのステートを回答する
		if (m_sm.CheckState(S_SCENE_CHANGE_START))
		{
			return true;
		}
		if (m_sm.CheckState(S_SCENE_CHANGING))
		{
			return true;
		}

		return false;
	}


	//遷移バージョン
	public static void StartSceneChange(string i_scene_name)
	{
		instance._StartSceneChange(i_scene_name);
	}

	private void _StartSceneChange(string i_scene_name)
	{
		// A request made while a change is still loading is ignored. Once the new scene is
		// activated (m_next_scene_name cleared), its start may already ask for the next change.
		if (m_next_scene_name != null && _isChangingScene())
		{
			return;
		}

		// The blocker and loading screen are nested calls; OnLevelWasLoaded ends each only once,
		// guarded by blockerStarted, so a request made before the level loads starts them once.
		if (!blockerStarted)
		{
			BlockerAction();
		}

		// The name is stored after the state switch; S_SCHNE_CHANGE_INIT reads it back from
		// m_sm.value_string when it runs.
		m_sm.Goto(S_SCHNE_CHANGE_INIT);
		m_sm.SetValueStr(i_scene_name);
	}

	private void S_SCHNE_CHANGE_INIT(bool bFirst)
	{
		// The current scene component is captured on entry only; _StartSceneChange2 then moves the
		// machine on to S_SCENE_CHANGE_START.
		if (bFirst)
		{
			m_sm.SetObject(GetNowLoadedScene());
		}
		MLSceneBase msb = m_sm.GetObject() as MLSceneBase;

		_StartSceneChange2(m_sm.value_string);
	}

	private void _StartSceneChange2(string i_scene_name)
	{
		MLSceneBase msb = GetNowLoadedScene();

		m_prev_scene_name = Application.loadedLevelName;

		// 遷移するシーンを覚える
		m_next_scene_name = i_scene_name;

		// シーン遷移開始
		m_sm.Goto(S_SCENE_CHANGE_START);
	}

	// シーン遷移完了（遷移できたとは言っていないので注意）
	private void _EndSceneChange()
	{
		// 変更
		m_now_scene_name = m_next_scene_name;
		// Same rotation that _LoadNextLevel performs inline just before activating the scene.
		m_prev_scene_name = Application.loadedLevelName;
		m_next_scene_name = null;
	}

	/// <summary>
	/// True between BlockerAction and the next OnLevelWasLoaded, keeping start and end calls of the
	/// nested blocker and loading screen paired.
	/// </summary>
	private bool blockerStarted = false;

	void BlockerAction()
	{
		InteractionBlocker.StartForNested(InteractionBlocker.Type.SceneChange);

		MLLoading.ShowForNested(MLLoading.Type.SceneChange, false);
		blockerStarted = true;
	}

	void OnLevelWasLoaded(int level)
	{
		// ChangeScene loads without BlockerAction, so such a load finds the flag false and ends
		// nothing.
		if (blockerStarted)
		{
			//blocker end as soon as possible
			blockerStarted = false;			
			InteractionBlocker.EndForNested(InteractionBlocker.Type.SceneChange);

			MLLoading.HideForNested(MLLoading.Type.SceneChange, false);
		}

	}
	#endregion	// シーン遷移
	//-------------------------------------------------------------
	#region シーン取得

	//=================================================================
	// static v2.0
	// 現在のシーンを返す
	public static MLSceneBase GetNowLoadedScene()
	{
		return GetSceneComponent(Application.loadedLevelName);
	}
	//=================================================================
	// static v2.0
	// シーンコンポーネントを取得
	public static MLSceneBase GetSceneComponent(string i_scene_name)
	{
		return AppUtility.FindComponent<MLSceneBase>(i_scene_name);
	}
	//=================================================================
	// static v2.0
	// 前のシーンを取得
	public static string GetPreviousScene()
	{
		return instance._GetPreviousScene();
	}

	// 前のシーンを取得
	private string _GetPreviousScene()
	{
		return m_prev_scene_name;
	}

	#endregion
	//-------------------------------------------------------------
	#region インスタンス
	private static MLSceneManager smInstance = null;
	public static MLSceneManager instance
	{
		get
		{
			return smInstance;
		}
	}

	public static void SetSceneChangeStartCallback(Action i_scene_change_start_callback)
	{
		// Each setter keeps a single callback and replaces any earlier one; passing null stops the
		// callback from firing, since both call sites check for null.
		MLSceneManager.instance.m_scene_change_start_callback = i_scene_change_start_callback;
	}

	public static void SetSceneChangeEndCallback(Action i_scene_change_start_callback)
	{
		MLSceneManager.instance.m_scene_change_end_callback = i_scene_change_start_callback;
	}
	// インスタンス生成
	public static void CreateInstance()
	{
		// AddComponent runs Awake at once, which registers this object as the singleton unless one
		// already exists.
		GameObject obj = new GameObject("MLSceneManager");
		obj.AddComponent<MLSceneManager>();
	}
	#endregion
	//-------------------------------------------------------------
	// デバッグ
	//-------------------------------------------------------------
	#region デバッグ

	// パラメータ
	private string m_back_scene_name;
	private AsyncOperation m_asyncOperation;

	private string m_next_scene_name;
	private string m_prev_scene_name;
	private string m_now_scene_name;

	private bool m_bEndChangeScene;


	public string m_test_scene_name = string.Empty;
	private System.Action m_scene_change_start_callback;
	private System.Action m_scene_change_end_callback;


	private bool m_bConfigUpdate = false;
	private void OnGUI()
	{
		if (Global.commParam == null) { return; }
		// Debug button shown only while Global.commParam.bConfigUpdate is set; its label gains 更新中
		// from the click until the config request answers.
		if (Global.commParam.bConfigUpdate)
		{
			if (GUI.Button(new Rect(5, 5, 120, 60), "Config:" + (m_bConfigUpdate ? "更新中" : string.Empty)))
			{
				HTTPNetworkManager.instance.UpdateConfigData(
					(string res) =>
					{
						m_bConfigUpdate = false;
					});
				m_bConfigUpdate = true;
			}
		}
	}

	// テスト用のシーンに遷移
	[ContextMenu("シーン遷移テスト")]
	private void _dbg_ChangeScene()
	{
		ChangeScene(m_test_scene_name);
	}
	#endregion	// デバッグ

}
