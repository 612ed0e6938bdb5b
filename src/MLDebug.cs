/*
 * Takes an Action delegate and returns without invoking it.
 */
using System;

public static class MLDebug
{
	public static void Action(Action func)
	{
	}
}
