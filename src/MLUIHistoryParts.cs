/*
 * Fills one row of a dispatch history list and wires its detail button. Setting copies the
 * employer's name, rank and friend flag. It then parses the stored employ date and compares it
 * with the request-time clock from NRequestTimeUtil. A same-day entry shows 今日 plus the time; any
 * other entry shows a full date built by _getHistory. SetDelegate puts the row's m_ListId into the
 * delegate's first parameter and replaces the button's click entries, so the handler can tell
 * which row was pressed.
 */
using UnityEngine;
using UniLinq;
using System;

/// <summary>
/// 派遣歴リストのパーツ用クラス.
/// </summary>
public class MLUIHistoryParts : MLUIListPartsBase
{
    public UIButton m_DetailBtn;
    public UILabel m_TxPlayerName;
    public UILabel m_TxRank;
    public UILabel m_TxHistory;
    public UISprite m_SpFriend;


    /// <summary>
    /// 準備.
    /// </summary>
    private void Start()
    {
    }

    /// <summary>
    /// 表示の設定.
    /// </summary>
    public void Setting(HistoryList.HistoryListData i_HistoryListData = null)
    {
        // A null entry leaves the row exactly as it was; no placeholder is written on this path.
        if (null == i_HistoryListData)
        {
            return;
        }

        m_TxPlayerName.text = i_HistoryListData.m_UserHistoryEx.user_employed_history.employed_user_name;
        m_TxRank.text = i_HistoryListData.m_UserHistoryEx.user_summary.hr.ToString();

        int spFriend = i_HistoryListData.m_UserHistoryEx.user_employed_history.is_friend;
        // Zero or any negative value hides the friend badge; only positive values show it.
        if (0 >= spFriend)
        {
            m_SpFriend.enabled = false;
        }
        else
        {
            m_SpFriend.enabled = true;
        }

        // 今日の場合は｢今日｣という文字を入れてあげて.
        string empDate = i_HistoryListData.m_UserHistoryEx.user_employed_history.employ_date;
        // DateTime.Parse reads the string by the current culture and throws FormatException when
        // it cannot parse it.
        DateTime empDateTime = DateTime.Parse(empDate);
        DateTime nowDateTime = NRequestTimeUtil.getNowTimeDateTime();
        string history = string.Empty;
        // Same day means equal year, month and day, not within 24 hours. An entry at 23:50
        // yesterday, viewed at 00:10 today, takes the full-date branch.
        if (empDateTime.Year == nowDateTime.Year
            && empDateTime.Month == nowDateTime.Month
            && empDateTime.Day == nowDateTime.Day)
        {
            // An entry at 9:05 today gives 今日09:05, with hour and minute padded to two digits.
            history = "今日" + empDateTime.Hour.ToString("00")
                + ":" + empDateTime.Minute.ToString("00");
        }
        else
        {
            history = _getHistory(
                   empDateTime.Year,
                   empDateTime.Month,
                   empDateTime.Day,
                   empDateTime.Hour,
                   empDateTime.Minute);
        }

        m_TxHistory.text = history;
    }

    /// <summary>
    /// 派遣日時履歴.
    /// </summary>
    /// <param name="i_year">年</param>
    /// <param name="i_month">月</param>
    /// <param name="i_day">日</param>
    /// <param name="i_hour">時間</param>
    /// <param name="i_minute">分</param>
    /// <returns>表示用文字列</returns>
    private string _getHistory(
        int i_year,
        int i_month,
        int i_day,
        int i_hour,
        int i_minute)
    {
        // Month and day are not padded, hour and minute are, and the time separator has spaces
        // around it. For example, 2015, 2, 15, 10, 5 gives 2015/2/15 10 : 05.
        string str = i_year.ToString()
            + "/" + i_month.ToString()
            + "/" + i_day
            + " " + i_hour.ToString("00")
            + " : " + i_minute.ToString("00");

        return str;
    }

    /// <summary>
    /// ボタンをクリックした時の処理を送る.
    /// </summary>
    /// <param name="i_NguiDelegate"></param>
    public void SetDelegate(NGUIEventDelegate i_NguiDelegate)
    {
        // The parameter carries this row's list index. It overwrites parameters[0], so the
        // delegate needs at least one parameter slot.
        NGUIEventDelegate.Parameter param = new NGUIEventDelegate.Parameter(m_ListId);
        i_NguiDelegate.parameters[0] = param;

        // Each existing click entry is set to null rather than removed, and then the new delegate
        // is added. After this, only the newly added delegate is non-null.
        m_DetailBtn.onClick.Do
        (
            ( act, index) =>
            {
                m_DetailBtn.onClick[index] = null;
            }
        );

        m_DetailBtn.onClick.Add(i_NguiDelegate);
    }

    /// <summary>
    /// テストデータ入力
    /// </summary>
    private void _textSetting()
    {
        // Fixed placeholder values that always go through _getHistory, never the 今日 branch.
        m_TxPlayerName.text = "プレイヤー名です";
        int rankRand = UnityEngine.Random.Range(0, 999);
        m_TxRank.text = rankRand.ToString();
        int spFriend = UnityEngine.Random.Range(0, 2);
        if(0 == spFriend)
        {
            m_SpFriend.enabled = false;
        }
        else
        {
            m_SpFriend.enabled = true;
        }
        int year = 2015;
        int month = 2;
        int day = 15;
        int hour = 10;
        int minute  = 30;
        m_TxHistory.text = _getHistory(year, month, day, hour, minute);
    }
}
