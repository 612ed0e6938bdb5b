/*
 * Runs ADV scenario commands on top of ScriptBase, driving a dialog window and a character
 * display, so Create must run before the script starts. ScriptBase hands each command number to
 * SystemFuncCall; commands that must wait enter the wait state, and SystemFuncProc then polls
 * their end condition once per Update until EndSystemProc resumes the script. Clicks reach the
 * polls through m_input: _update runs after SystemFuncProc in the same Update, so a click recorded
 * there is seen by the next frame's poll.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// ADV関連の動作コード管理クラス
/// </summary>
public class NguiAdvScript : ScriptBase
{
	/***********************************************************************/
	/* 変数宣言 */
	//入力（クリックやタッチがされたらセット）
	int m_input;
	//実行フラグ（シナリオクラスでのみ使う用のフラグ）
	bool m_exec;
	//キャラクターアニメ
	NguiAdvChara m_chara;
	//ウインドウ管理
	NguiAdvWindow m_window;

	/***********************************************************************/
	/* イベント宣言 */
	public delegate void OnFileEndHandler();
	//終了イベント（シナリオ終了時に呼ばれる）
	public event OnFileEndHandler OnFileEnd;
	/// <summary>
	/// Raised for any call number without its own case; the handler runs the command elsewhere and
	/// must call EndExec, or the script stays waiting.
	/// </summary>
	public delegate void OnCallExecHandler(AdvScriptEvent e);
	//実行イベント（作ったイベントを実行する際に使う）
	public event OnCallExecHandler OnCallExec;

	/***********************************************************************/
	/* メソッド宣言 */
	public void Create(GameObject parent)
	{
        m_chara = NguiAdvChara.Create(parent, 1);
        m_window = NguiAdvWindow.Create(parent, 2);
    }

	/// <summary>
	/// 初期化処理
	/// </summary>
	protected override void initialize()
	{
		m_input=-1;
		m_exec = false;
    }

	/// <summary>
	/// 終了処理
	/// </summary>
	protected override void finalize()
	{
		if (OnFileEnd != null){
			OnFileEnd();
		}
	}

	/// <summary>
	/// 更新処理
	/// </summary>
	protected override void _update()
	{
		//入力取得
		if (isTouch(TouchPhase.Ended))
		{
			// 0 is the only input value set here, so GET_INPUT always returns 0.
			m_input=0;
		}
	}

	/// <summary>
	/// タッチチェック(Unity固有実装)
	/// </summary>
	bool isTouch(TouchPhase touchPhase = TouchPhase.Ended)
	{
        // Reading the window's click flag also clears it, so one click yields one input; the null
        // check lets this run before Create.
        if (null != m_window && m_window.is_click_window)
        {
            m_window.is_click_window = false;
            return true;
        }

        return false;
	}


	/// <summary>
	/// 呼び出し開始実装
	/// </summary>
	/// <param name="call_no">Call_no.</param>
	protected override void SystemFuncCall(int call_no){
		bool isWait = false;
		AdvDefType.STCFuncEnum func = (AdvDefType.STCFuncEnum)call_no;

		switch (func)
		{
            case AdvDefType.STCFuncEnum.WINDOW_OPEN: //ウィンドウを開く
                m_window.Show(true);
                break;
            case AdvDefType.STCFuncEnum.WINDOW_CLOSE: //ウィンドウを閉じる
                m_window.Show(false);
                break;
            case AdvDefType.STCFuncEnum.WINDOW_CLEAR: //ウィンドウのメッセージをクリアする
                m_window.ClearMessage();
                break;
            case AdvDefType.STCFuncEnum.WINDOW_TALK://ウィンドウにメッセージを表示する
                {
                    // Arg 1 is the speaker and arg 0 the text; a name of a single space shows the
                    // text with no speaker.
                    var name = GetStringArg(1);
                    var msg = GetStringArg(0);
                    if (name == " ")
                        m_window.SetMessage(msg);
                    else
                        m_window.SetTalk(name, msg);
                    isWait = true; 
                }
                break;
            case AdvDefType.STCFuncEnum.CHARA_SET: //キャラを設定する
                m_chara.SetChara(GetStringArg(0));
                break;
            case AdvDefType.STCFuncEnum.CHARA_IN: //キャラを登場させる
                m_chara.Show(true);
                break;
            case AdvDefType.STCFuncEnum.CHARA_OUT: //キャラを退場させる
                m_chara.Show(false);
                break;
            case AdvDefType.STCFuncEnum.CHARA_WAIT: //キャラの動きを待つ
                isWait = true; 
                break;
            case AdvDefType.STCFuncEnum.GET_INPUT: //入力待ち 
                isWait = true;
                break;
            case AdvDefType.STCFuncEnum.GET_RANDOM: //ランダムで値を返す
                var max = GetIntArg(0);
                // The int overload of Range excludes its upper bound, so max + 1 makes max itself
                // possible: with max 3 the result is 0 to 3.
                var r = UnityEngine.Random.Range(0, max + 1);
                SetIntReturn(r);
                break;
            // These return at once: isWait stays false, so the script goes on to its next command
            // in the same Update.
            case AdvDefType.STCFuncEnum.WINDOW_WAIT:
            case AdvDefType.STCFuncEnum.BG_SET:
            case AdvDefType.STCFuncEnum.BG_SHOW:
            case AdvDefType.STCFuncEnum.BG_HIDE:
                break;
            default:
                // 汎用命令（外部で実行し、EndExecで終了を通知する）
                m_exec = true;
                isWait = true;
                if (OnCallExec != null)
                    OnCallExec(new AdvScriptEvent("call", call_no));
                break;
		}

		if (isWait)
		{
			//終了待ちへ
			StartSystemProc();
		}
	}

	/// <summary>
	/// 呼び出し終了待ち実装
	/// </summary>
	/// <param name="call_no">Call_no.</param>
	protected override void SystemFuncProc(int call_no){
		//システムコール実装
		bool isEnd = false;

        AdvDefType.STCFuncEnum func = (AdvDefType.STCFuncEnum)call_no;
        switch (func)
        {
            case AdvDefType.STCFuncEnum.WINDOW_TALK:
                // Ends only when typing has finished and a click arrived; the window raises its
                // click flag only after its last page, so earlier clicks just finish typing or
                // turn pages.
                if (m_window.IsWait() && m_input == 0)
                { isEnd = true; }
                break;
            case AdvDefType.STCFuncEnum.WINDOW_WAIT:
                // IsMove returns false, so this wait ends on its first poll.
                if (!m_window.IsMove())
                { isEnd = true; }
                break;
            case AdvDefType.STCFuncEnum.CHARA_WAIT:
                if (!m_chara.IsLoading())
                { isEnd = true; }
                break;
            case AdvDefType.STCFuncEnum.GET_INPUT:
                if (0 <= m_input)
                {
                    SetIntReturn(m_input);
                    isEnd = true;
                }
                break;
            default:
                if (!m_exec)
                { isEnd = true; }
                break;
        }

		// EndSystemProc sets ScriptBase back to running commands on the next Update; m_input is
		// cleared after every poll, so a click not used this frame is dropped.
		if (isEnd)
		{
			//次のプロセスへ
			EndSystemProc();
		}
		//入力はリセット
		m_input = -1;
	}

	/// <summary>
	/// 汎用命令終了時に呼ぶ(外部から呼ぶ)
	/// </summary>
	public void EndExec()
	{
		m_exec=false;
	}

	/// <summary>
	/// キャラクターの深度設定
	/// </summary>
	public void DepthChara(int depth){
        m_chara.Depth(depth);
    }

	/// <summary>
	/// ウィンドウの深度設定
	/// </summary>
	public void DepthWindow(int depth){
        m_window.Depth(depth);
    }
}
