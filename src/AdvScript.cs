/*
 * Drives an adventure script on top of ScriptBase by answering its system calls. SystemFuncCall
 * does the immediate work on the background and character cels and the talk window. For calls that
 * must wait, it starts a system process that SystemFuncProc polls until its condition holds and
 * calls EndSystemProc. Window clicks arrive through _update as m_input, and unknown call numbers
 * go out through OnCallExec and are held until EndExec. Create must come first, since the handlers
 * use m_cel and m_window without null checks.
 */
using UnityEngine;
using System;

public class AdvScript : ScriptBase
{
    private AdvCel m_cel;           // 背景、キャラクター
    private AdvWindow m_window;     // 会話ウインドウ

    /// <summary>
    /// Set to 0 by _update on a window click and reset to -1 at the end of every SystemFuncProc
    /// pass, so each click is seen by at most one pass.
    /// </summary>
    private int m_input;            // 入力していたら0、変更なしは-1
    private bool m_exec;            // 実行していたら１、何も実行していないなら０

    public delegate void OnFileEndHandler();
    public event OnFileEndHandler OnFileEnd;

    public delegate void OnCallExecHandler(AdvScriptEvent e);
    public event OnCallExecHandler OnCallExec;

    public AdvScript() : base()
    {
    }

    public void Create()
    {
        m_cel = new AdvCel();
        m_cel.Create();
        m_window = new AdvWindow();
        m_window.Create();
    }

    public void Destroy()
    {
        if (m_cel != null)
        {
            m_cel.Destroy();
            m_cel = null;
        }
        if (m_window != null)
        {
            m_window.Destroy();
            m_window = null;
        }
    }

    // 初期化
    protected override void initialize()
    {
        m_input = -1;
        m_exec = false;
    }

    // 開放
    protected override void finalize()
    {
        if (OnFileEnd != null)
        {
            OnFileEnd();
        }
    }

    protected override void _update()
    {
        if (this.isTouch(UnityEngine.TouchPhase.Ended))
        {
            m_input = 0;
        }
    }

    /// <summary>
    /// Reads and clears the window's click flag, so one click yields true only once.
    /// </summary>
    private bool isTouch(TouchPhase touchPhase = TouchPhase.Ended)
    {

        if (m_window != null && m_window.is_click_window)
        {
            m_window.is_click_window = false;
            return true;
        }

        return false;
    }

    // システムコール
    protected override void SystemFuncCall(int call_no)
    {
        bool flag = false;
        AdvDefType.STCFuncEnum funcNo = (AdvDefType.STCFuncEnum)call_no;
        switch (funcNo)
        {
            case AdvDefType.STCFuncEnum.WINDOW_OPEN:    // ウインドウオープン
                m_window.Open();
                break;

            case AdvDefType.STCFuncEnum.WINDOW_CLOSE:   // ウインドウクローズ
                m_window.Close();
                break;

            case AdvDefType.STCFuncEnum.WINDOW_CLEAR:   // ウインドウクリア
                m_window.ClearMessage();
                break;

            case AdvDefType.STCFuncEnum.WINDOW_TALK:    // ウインドウの指定位置にメッセージ表示 & 改行まち
                {
                    // Argument 1 is the speaker and argument 0 the text. A speaker of exactly one
                    // space shows the text with the name field cleared.
                    string name = this.GetStringArg(1);
                    string msg = this.GetStringArg(0);
                    if (name == " ")
                    {
                        m_window.SetMessage(msg);
                    }
                    else
                    {
                        m_window.SetTalk(name, msg);
                    }
                    flag = true;
                }break;

            case AdvDefType.STCFuncEnum.WINDOW_WAIT:    // ウインドウにメッセージを表示しきるまで待つ
                flag = true;
                break;

            case AdvDefType.STCFuncEnum.BG_SET:         // 背景セット
                m_cel.SetBg(this.GetStringArg(0));
                break;

            case AdvDefType.STCFuncEnum.BG_SHOW:        // 背景表示
                m_cel.ShowBg(true);
                break;

            case AdvDefType.STCFuncEnum.BG_HIDE:        // 背景消去
                m_cel.ShowBg(false);
                break;

            case AdvDefType.STCFuncEnum.CHARA_SET:      // キャラセット
                m_cel.SetChara(this.GetStringArg(0));
                break;

            case AdvDefType.STCFuncEnum.CHARA_IN:       // キャラ登場
                m_cel.ShowChara(true);
                break;

            case AdvDefType.STCFuncEnum.CHARA_OUT:      // キャラ消去
                m_cel.ShowChara(false);
                break;

            case AdvDefType.STCFuncEnum.CHARA_WAIT:     // キャラ待機
                flag = true;
                break;

            case AdvDefType.STCFuncEnum.GET_INPUT:      // 入力情報を取得
                flag = true;
                break;

            case AdvDefType.STCFuncEnum.GET_RANDOM:     // 乱数を生成
                {
                    int max = this.GetIntArg(0);
                    // Random.Range with int bounds excludes the upper bound, so max + 1 gives 0 to
                    // max inclusive; max 3 yields 0, 1, 2 or 3.
                    int rand = UnityEngine.Random.Range(0, max + 1);
                    SetIntReturn(rand);
                }break;

            default:
                // Unknown call numbers go to OnCallExec listeners, and the process stays open
                // until EndExec clears m_exec.
                m_exec = true;
                flag = true;

                if (OnCallExec != null)
                {
                    OnCallExec(new AdvScriptEvent("call", call_no));
                }
                break;
        }

        // SystemFuncProcをコールさせる
        if (flag)
        {
            StartSystemProc();
        }
    }

    // システムプロセス
    protected override void SystemFuncProc(int call_no)
    {
        bool flag = false;
        AdvDefType.STCFuncEnum funcNo = (AdvDefType.STCFuncEnum)call_no;
        switch (funcNo)
        {
            case AdvDefType.STCFuncEnum.WINDOW_TALK:     // ウインドウの指定位置にメッセージ表示 & 改行まち
                // Ends only on a pass that sees a click while the text is waiting.
                // AdvWindow.IsMove always returns false, so that check never holds the wait.
                if(!m_window.IsMove() && m_window.IsWait() && (m_input== 0))
                {
                    flag = true;
                }
                break;

            case AdvDefType.STCFuncEnum.WINDOW_WAIT:    // ウインドウにメッセージを表示しきるまで待つ
                // AdvWindow.IsMove always returns false, so this wait ends on its first pass.
                if (!m_window.IsMove())
                {
                    flag = true;
                }
                break;


            case AdvDefType.STCFuncEnum.CHARA_WAIT:     // キャラ待機
                if (!m_cel.IsMove())
                {
                    flag = true;
                }
                break;

            case AdvDefType.STCFuncEnum.GET_INPUT:      // 入力情報を取得
                // Returns 0 after a click; with no click m_input is -1 and the process keeps
                // waiting.
                if (0 <= m_input)
                {
                    SetIntReturn(m_input);
                    flag = true;
                }
                break;

            default:
                if (!m_exec)
                {
                    flag = true;
                }
                break;
        }

        // 次の処理へ
        if (flag)
        {
            EndSystemProc();
        }


        // Clearing here drops any click that this pass did not consume.
        m_input = -1;
    }

    /// <summary>
    /// Lets a process started by an unknown call number end on its next pass.
    /// </summary>
    public void EndExec()
    {
        m_exec = false;
    }
}

public class AdvScriptEvent
{
    public const string CALL = "call";

    /// <summary>
    /// Holds the system call number that raised the event.
    /// </summary>
    public int value;

    public AdvScriptEvent(string type, int value)
    {
        this.value = value;
    }
}
