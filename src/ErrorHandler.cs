/*
 * Stores a user message in Global.exception_usermsg, then throws a SystemException to break off
 * the current flow.
 */
using UnityEngine;
using System;

public static class ErrorHandler
{
	public static void GotoErrorScene( string msg )	{
		// 処理の最後でindexに戻ります.
		Global.exception_usermsg = msg;

		throw new SystemException();
	}
}
