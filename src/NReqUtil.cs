/// <summary>
/// <para>Title    : Webリクエスト wrapper</para>
/// <para>Version  : 1.0.0</para>
/// <para>Date     : 2016/04/25</para>
/// <para>History  : 2016/04/25 ：新規作成</para>
/// </summary>

using UnityEngine;
using System;
using System.Collections.Generic;


/// <summary>
/// State is static, so one batch runs at a time; starting another before the first ends replaces
/// its list and its completion callback.
/// </summary>
public class NReqUtil
{
    static List<string> m_sqList;
    static Action m_SendUsrSqlsAction;
    /// <summary>
    /// SQLの連続指定
    /// </summary>
    /// <param name="sql"></param>
    /// <param name="completedFunc"></param>
    static public void SendUsrSqls( string[] sql, Action completedFunc )
    {
        m_SendUsrSqlsAction = completedFunc;

        // The list goes back to null when a batch ends, so a leftover list means the earlier batch
        // never finished.
        if( m_sqList != null )
        {
            Debug.LogWarning("SendUsrSqls:Warning 命令が残っています。前回の終了が不正です。" );
        }

        m_sqList = new List<string>( sql );
        SendUsrSql_action();
    }

    static void SendUsrSql_action()
    {
        if( m_sqList == null || m_sqList.Count==0 )
        {
            m_sqList = null;
            m_SendUsrSqlsAction();
            return;
        }

        string sql = m_sqList[0];
        m_sqList.RemoveAt(0);
        // Passing this method as the reply callback chains the batch: each SQL is sent after the
        // previous one returns, and an empty array completes at once.
        NReqWRAP.debugapi_sql( "user", sql, SendUsrSql_action );
    }
}
