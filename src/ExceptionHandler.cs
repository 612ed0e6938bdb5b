//----------------------------------------------------------------------
// <summary>
// 例外ハンドラ.
// </summary>
//----------------------------------------------------------------------

using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Keeps the last log lines for the error report (GetBuffer) and sends an uncaught exception
/// to the error scene through MLSceneBase.ErrorProcess.
/// </summary>
public static class ExceptionHandler
{
	// 保持するログの行数
	private const int			BUFFER_LINE_MAX	= 100;

	private static bool			mst_bCreate		= false;
	private static Queue<string>	mst_buffer		= new Queue<string>();

	public static void Create()
	{
		if( mst_bCreate )
		{
			return;
		}
		mst_bCreate	= true;
		Application.logMessageReceived	+= _onLog;
	}

	private static void _onLog( string i_Condition, string i_StackTrace, LogType i_Type )
	{
		Log( "[" + i_Type + "] " + i_Condition );
		if( i_Type == LogType.Exception )
		{
			Log( i_StackTrace );
			MLSceneBase.ErrorProcess( i_Condition, i_StackTrace, Environment.StackTrace );
		}
	}

	public static void Log( string i_Msg )
	{
		lock( mst_buffer )
		{
			mst_buffer.Enqueue( i_Msg );
			while( mst_buffer.Count > BUFFER_LINE_MAX )
			{
				mst_buffer.Dequeue();
			}
		}
	}

	/// <summary>
	/// The kept lines, oldest first, one per line.
	/// </summary>
	public static string GetBuffer()
	{
		StringBuilder	l_sb	= new StringBuilder();
		lock( mst_buffer )
		{
			foreach( string l_line in mst_buffer )
			{
				l_sb.Append( l_line ).Append( "\n" );
			}
		}
		return l_sb.ToString();
	}
}
