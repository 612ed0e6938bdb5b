/*
 * Runs queued callbacks one at a time from a persistent singleton whose state machine advances on
 * every Update. Request enqueues a Task; S_WAIT moves to S_TASK_EXEC when the queue is non-empty
 * and not suspended, and S_TASK_EXEC calls the current task's action once per frame until it
 * returns true. When the queue drains, S_TASK_END resets the request count and returns to S_WAIT.
 * Stop and Resume toggle a suspend flag routed through S_SUSPEND, and GetProgress reports how much
 * of the batch has left the queue.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MLTaskScheduler : MonoBehaviour
{
	//=================================================================
	#region パラメータ
	//-------------------------------------------------------------
	// クラス
	//-------------------------------------------------------------
	private class Task
	{
		// コンストラクタ
		public Task(string i_name, object i_param, Func<object, bool, bool> i_action, int i_wait_cnt = 0)
		{
			this.name = i_name;
			this.param = i_param;
			this.action = i_action;
			this.wait_cnt = i_wait_cnt;
		}

		public string name;
		/// <summary>
		/// Called with param and a flag that is true only on the task's first call; returning true
		/// finishes the task, false repeats it on the next frame.
		/// </summary>
		public Func<object, bool, bool> action;
		public object param;

		// 実行までのウエイトカウンター
		public int wait_cnt;
	}

	private bool m_bSuspend;
	/// <summary>
	/// Requests since the last S_TASK_END; the denominator of the progress value.
	/// </summary>
	private int m_request_num;
	/// <summary>
	/// Task run across frames; it is already out of the queue while it runs.
	/// </summary>
	private Task m_curTask;
	private Queue<Task> m_request_queue = new Queue<Task>();
	#endregion
	//=================================================================







	//=================================================================
	#region シングルトン管理
	// スタティック
	private static MLTaskScheduler smInstance = null;
	//-------------------------------------------------------------
	// インスタンスゲッター
	public static MLTaskScheduler instance
	{
		get
		{
			return smInstance;
		}
	}

	// インスタンス生成
	public static void Create(GameObject i_parent = null)
	{
		// MLDelayFunc is attached to the same object; AddComponent runs Awake at once, so the
		// scheduler is registered before Create returns unless another instance exists.
		GameObject instance = new GameObject("TaskScheduler");
		instance.AddComponent<MLTaskScheduler>();
		if (i_parent != null)
		{
			instance.transform.parent = i_parent.transform;
		}
		instance.AddComponent<MLDelayFunc>();
	}

	#endregion

	//-------------------------------------------------------------
	private void Awake()
	{
		if (smInstance == null)
		{
			smInstance = this;
			DontDestroyOnLoad(this);
			_Init();
		}
		else // new created duplicated
		{
			Destroy(this.gameObject);
		}
	}

	// 初期化
	private void _Init()
	{
		m_bSuspend = false;
		m_request_num = 0;
		m_progress = 0.0f;
		m_request_queue.Clear();

		// m_sm is built by its field initializer, so it is ready here inside Awake.
		m_sm.Goto(S_WAIT);
	}

	// 終了処理
	public static void Dispose()
	{
		if (instance)
		{
			instance._Dispose();
		}
	}

	//-------------------------------------------------------------
	// 継承用
	//-------------------------------------------------------------
	private void _Dispose()
	{
		m_sm.Goto(S_WAIT);

		// Unlike _Init, this also drops a half-finished task, so its action is not called again.
		m_curTask = null;
		m_bSuspend = false;
		m_request_num = 0;
		m_progress = 0.0f;
		m_request_queue.Clear();
	}




	//=================================================================
	#region 処理リクエスト

	//-------------------------------------------------------------
	// ステートマシンとしてのハンドラ
	public static void Request(string i_task_name, object i_param, Func<object, bool, bool> i_action, int i_wait_cnt = 0)
	{
		// Requests made before Create are dropped without notice.
		if (instance == null)
		{
			return;
		}

		instance._Request(i_task_name, i_param, i_action, i_wait_cnt);
	}

	//-------------------------------------------------------------
	// メソッド単体の処理リクエスト
	// mono.StartInvokeみたいな使い方
	private void _Request(string i_task_name, object i_param, Func<object, bool, bool> i_action, int i_wait_cnt = 0)
	{
		m_request_queue.Enqueue(new Task(i_task_name, i_param, i_action, i_wait_cnt));
		m_request_num++;
	}
	#endregion	// 処理リクエスト
	//=================================================================

	// キューチェック
	public static bool IsEmpty()
	{
		// Counts only queued tasks, so while the last task is still running over several frames
		// this already reports empty.
		if ((instance == null) || instance._isEmpty())
		{
			return true;
		}

		return false;
	}

	// キューチェック
	private bool _isEmpty()
	{
		return ((m_request_queue.Count > 0) ? (false) : (true));
	}




	// 停止
	public static void Stop()
	{
		// Unlike Resume, there is no null check here; the scheduler must exist.
		instance._Stop();
	}

	private void _Stop()
	{
		// Stopping with an empty queue sends S_SUSPEND straight back to S_WAIT, but the flag stays
		// set, so new requests wait until Resume.
		m_bSuspend = true;

		// ステートを中断に変更
		m_sm.Goto(S_SUSPEND);
	}

	// 再開
	public static void Resume()
	{
		if (instance)
		{
			instance._Resume();
		}
	}

	private void _Resume()
	{
		// S_SUSPEND sees the cleared flag on its next Update and returns to S_WAIT, which then
		// moves back to S_TASK_EXEC.
		m_bSuspend = false;
	}



#region ステートマシン
	//------------------------------------------------------------------------------
	// ステートマシン
	//------------------------------------------------------------------------------
	private SimpleStateMachineExtend m_sm = new SimpleStateMachineExtend();

	//------------------------------------------------------------------------------
	// 待機中
	//------------------------------------------------------------------------------
	private void S_WAIT(bool bFirst)
	{
		if (!m_bSuspend && m_request_queue.Count > 0)
		{
			m_sm.Goto(S_TASK_EXEC);
		}
	}

	//------------------------------------------------------------------------------
	// 中断中
	//------------------------------------------------------------------------------
	private void S_SUSPEND(bool bFirst)
	{
		// Leaves the suspended state once resumed or once the queue is empty.
		if (!m_bSuspend || m_request_queue.Count <= 0)
		{
			m_sm.Goto(S_WAIT);
		}
	}

	//------------------------------------------------------------------------------
	// タスク実行中
	//------------------------------------------------------------------------------
	private void S_TASK_EXEC(bool bFirst)
	{
		// Suspending mid-task keeps m_curTask, so after resuming its action is called again with
		// the first flag false.
		if (m_bSuspend)
		{
			// 中断
			m_sm.Goto(S_SUSPEND);
			return;
		}
		bool bTaskFirst = false;
		if (m_curTask == null)
		{
			// タスクを取得
			m_curTask = m_request_queue.Peek();

			// 待機フレーム数
			if (m_curTask.wait_cnt > 0)
			{
				// A waiting task stays at the head and blocks those behind it; with wait_cnt 2 two
				// frames only decrement it and the third dequeues and runs it.
				m_curTask.wait_cnt--;
				m_curTask = null;
				return;
			}

			// タスクを取り出す
			m_request_queue.Dequeue();
			bTaskFirst = true;
		}

		// タスクを実行
		AppUtility.StartStopWatch();
		bool bDone = m_curTask.action(m_curTask.param, bTaskFirst);
		AppUtility.DumpStopWatchElaspedTime(m_curTask.name);

		// プログレス計算
		_CalcProgress();

		// When the task is done but more are queued, the state stays in S_TASK_EXEC and the next
		// frame takes the next task.
		if (bDone)
		{
			// タスクが終了しているなら次へ
			m_curTask = null;
			if (_isEmpty())
			{
				// タスクが空なので、終了処理へ
				m_sm.Goto(S_TASK_END);
				return;
			}
		}
	}
	#endregion



	#region タスクプログレス進捗（0〜100）

	private float m_progress;

	//=================================================================
	// static v2.0
	// プログレス取得
	public static float GetProgress()
	{
		if (instance == null)
		{
			return 0.0f;
		}
		return instance._GetProgress();
	}

	//-------------------------------------------------------------
	// プログレス取得
	private float _GetProgress()
	{
		// m_progress is the share of the batch already dequeued: with 4 requests and 1 still
		// queued, 100 - 1/4*100 = 75.
		return m_progress;
	}

	//-------------------------------------------------------------
	// プログレス計算
	private void _CalcProgress()
	{
		// プログレス算出
		m_progress = (100.0f - ((float)m_request_queue.Count / m_request_num) * 100.0f);

		// ０〜１００に補正
		if (m_progress < 0.0f)
		{
			m_progress = 0.0f;
		}
		if (m_progress >= 100.0f)
		{
			m_progress = 100.0f;
		}
	}
	#endregion	// タスクプログレス


	//-------------------------------------------------------------
	// 終了処理
	//-------------------------------------------------------------
	private void _TaskEnd()
	{
		// Resetting the count makes the next batch's progress start over from its own requests.
		m_request_num = 0;
	}

	//-------------------------------------------------------------
	// 終了中
	//-------------------------------------------------------------
	private void S_TASK_END(bool bFirst)
	{
		// 終了指定
		_TaskEnd();

		// 次が要求されているなら待機に戻る
		m_sm.Goto(S_WAIT);
	}



	//-------------------------------------------------------------
	// MonoBehaviour virtual function
	//-------------------------------------------------------------
	private void Start()
	{

	}

	private void Update()
	{
		m_sm.Update();
	}
}
