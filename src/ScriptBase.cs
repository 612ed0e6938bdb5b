using UnityEngine;

/// <summary>
/// スクリプト処理ベースクラス
/// </summary>
public abstract class ScriptBase
{
	/***********************************************************************/
	/* ステートマシン */
	private enum ST_TYPE
	{
		ST_NONE = 0,	//停止
		ST_PROC,		//プロセス
		ST_USER,		//ユーザ処理
	}

	//スクリプト実行本体
	private ScriptCore m_Core;
	//現在の状態
	private ST_TYPE m_State;

	/// <summary>
	/// スクリプトインスタンスを作る(protectedでも良さそうだけどデメリットあり)
	/// </summary>
	public void StartScript(byte[] src, int position)
	{
		//スクリプトデータを流す
		m_Core = new ScriptCore(src,position);

		// Runs before the state leaves ST_NONE, so derived fields are reset before the first
		// command.
		initialize();

		m_State=ST_TYPE.ST_PROC;
	}

	/// <summary>
	/// 更新(外部から適切に呼ぶこと)
	/// </summary>
	public void Update()
	{
		//スクリプト停止中はスクリプト処理を行わない
		if (m_State!=ST_TYPE.ST_NONE)
		{
			//プロセス
			int ret;
			bool isEnd=false;

			// Runs commands one after another in the same frame until one asks to wait (ST_USER)
			// or the script ends.
			while (m_State==ST_TYPE.ST_PROC)
			{
				ret=m_Core.Next();
				// A negative value from Next means the end of the script. Any other value is a
				// call number.
				if (ret>=0)
				{
					SystemFuncCall(ret);
				}
				else
				{
					//実行終了処理へ
					isEnd=true;
					m_State=ST_TYPE.ST_NONE;
				}
			}

			//外部待ち
			if (m_State==ST_TYPE.ST_USER)
			{
				// Each waiting frame polls the current call number until EndSystemProc moves the
				// state back to ST_PROC.
				SystemFuncProc(m_Core.systemCall);
			}

			//定型処理
			AlreadyProc();

			//終了処理
			if (isEnd)
			{
				//強制とかに使う
				finalize();
			}
		}

		//派生先の処理
		_update();
	}

	/// <summary>
	/// 動作中か
	/// </summary>
	public bool IsAction()
	{
		return m_State!=ST_TYPE.ST_NONE;
	}

	/// <summary>
	/// 引数取得
	/// </summary>
	public int GetIntArg(int idx) { return (m_Core.GetIntArg(idx)); }
	public bool GetBoolArg(int idx) { return (m_Core.GetBoolArg(idx)); }
	public string GetStringArg(int idx) { return (m_Core.GetStringArg(idx)); }

	/// <summary>
	/// 戻り値設定
	/// </summary>
	public void SetIntReturn(int ret) { m_Core.SetIntReturn(ret); }
	public void SetBoolReturn(bool ret) { m_Core.SetBoolReturn(ret); }

	/// <summary>
	/// システムコール終了待ち開始
	/// </summary>
	protected void StartSystemProc()
	{
		// The next Update stops running commands and starts polling SystemFuncProc.
		m_State=ST_TYPE.ST_USER;
	}

	/// <summary>
	/// システムコール終了待ち終了
	/// </summary>
	protected void EndSystemProc()
	{
		m_State=ST_TYPE.ST_PROC;
	}

	/// <summary>
	/// 初期化処理(派生先で書き換え可能)
	/// </summary>
	protected virtual void initialize()
	{
	}

	/// <summary>
	/// 終了処理(派生先で書き換え可能)
	/// </summary>
	protected virtual void finalize()
	{
	}

	/// <summary>
	/// システムコール呼び出し(派生先で書き換え必須)
	/// </summary>
	/// <param name="call_no">Call_no.</param>
	protected virtual void SystemFuncCall(int call_no)
	{
	}

	/// <summary>
	/// システムコール終了待ち(派生先で書き換え必須)
	/// </summary>
	protected virtual void SystemFuncProc(int call_no)
	{
	}

	/// <summary>
	/// 更新処理(派生先で書き換え可能)
	/// </summary>
	protected abstract void _update();

	/// <summary>
	/// システムコール終了待ち後の定型動作(派生先で書き換え可能)
	/// </summary>
	protected virtual void AlreadyProc()
	{
	}
}
