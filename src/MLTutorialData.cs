/*
 * Looks up a tutorial arrow position by using an ArrowPos value as an index into ArrowPosList, so
 * both must keep the same order.
 */
using System.Collections.Generic;
using UnityEngine;

public static class MLTutorialData
{

	static public List<Vector3> ArrowPosList = new List<Vector3>
	{
		new Vector3(-127f,-310f,0f),
	};

	public enum ArrowPos
	{
		Intro_GotoFormation,
	}

	static public Vector3 GetArrowPos(ArrowPos i_ArrowPos)
	{
		return ArrowPosList[(int)i_ArrowPos];
	}
}
