/*
 * Plays queued messages one at a time through the battle UI manager's text. ShowMsg only appends
 * to a list. An Update-driven state machine idles until the list is non-empty, then shows the head
 * entry. It clears that entry after its own time, or sooner once another message waits and the
 * minimum display time from the wait settings has passed.
 */
using System.Collections.Generic;
using UnityEngine;

public class Battle2UITextPlay : MonoBehaviour
{
    public class Data
    {
        public string text;		//!< 表示するテキスト
        public float time;		//!< 表示時間（この時間が過ぎたら次のデータへ）
        public Data()
        {
            text = null;
            time = 1.0f;
        }
    }

    List<Data> m_queue;
    SimpleStateMachine m_sm;
    Data m_curData;
    float m_showTime;
    float KEEPTIME
    {
        get { return Battle2Util.Get_WaitSetting().time_minimumMessageDisplayingTime; }
    }

    void Start()
    {
        m_queue = new List<Data>();
        m_sm = new SimpleStateMachine();
        m_sm.Goto(S_IDLE);
    }

    void Update()
    {
        m_sm.Update();
    }

    /// <summary>
    /// The entry frame returns early, so a waiting message is picked up on the next idle frame at
    /// the soonest.
    /// </summary>
    void S_IDLE(bool bFirst)
    {
        if (bFirst)
        {
            return;
        }
        if (m_queue.Count > 0)
        {
            m_sm.Goto(S_SHOW);
        }
    }
    void S_SHOW(bool bFirst)
    {
        if (bFirst)
        {
            if (m_queue.Count == 0)
            {
                m_sm.Goto(S_IDLE);
                return;
            }
            //	データ取得
            m_curData = m_queue[0];
            m_queue.RemoveAt(0);

            // A null text clears the display and returns to idle at once, so it works as an erase
            // entry.
            if (m_curData.text == null)
            {
                _setMsg(null);
                m_sm.Goto(S_IDLE);
                return;
            }

            _setMsg(m_curData.text);
            m_showTime = Time.time;
        }
        else
        {
            float nowTime = Time.time - m_showTime;
            //	キューにデータがあって表示最低時間を越えた
            if (m_queue.Count > 0 && (nowTime > KEEPTIME))
            {
                _setMsg(null);
                m_sm.Goto(S_IDLE);
                return;
            }

            //	規定時間を超えた
            if (m_curData.time > 0f && m_curData.time < nowTime)
            {
                _setMsg(null);
                m_sm.Goto(S_IDLE);
            }
        }
    }

    /**
	 * 終了の確認
	 */
    public bool IsDone()
    {
        // Both conditions matter: the queue can be empty while a message is still on screen in
        // S_SHOW.
        if (m_queue.Count != 0 || m_sm.CheckState(S_IDLE) == false)
        {
            return false;
        }
        return true;
    }


    /**
	 *	メッセージ表示
	 */
    public void ShowMsg(string text, float time = 1.0f)
    {
        Data data = new Data();
        data.text = text;
        data.time = time;
        m_queue.Add(data);
    }
    private void _setMsg(string s = null)
    {
        Battle2Coordinator.V.m_uiMan.SetText(s);
    }
}
