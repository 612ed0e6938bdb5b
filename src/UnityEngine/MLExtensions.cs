/*
 * Extensions for running IEnumerators in Unity coroutines with real-time slicing. The wrappers run
 * inner steps back to back within a frame, pass non-null yields straight through, and yield null
 * only after more than cycle seconds (0.01 by default) have passed since the last yield. For
 * example, steps that each take 0.004 seconds yield after the third step, at 0.012 seconds.
 * MoveNextAll runs an enumerator to its end at once and ignores what it yields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
	internal static class MLExtensions
	{
		public static IEnumerator ToTimeCheckIEnumerator(this IEnumerator itr, float cycle = 0.01f)
		{
			float timer = Time.realtimeSinceStartup;
			while(itr.MoveNext())
			{
				if (itr.Current != null)
				{
					yield return itr.Current;
					timer = Time.realtimeSinceStartup;
				}
				else if (Time.realtimeSinceStartup - timer > cycle)
				{
					yield return null;
					timer = Time.realtimeSinceStartup;
				}
			}
		}
		
		/// <summary>
		/// Same slicing as ToTimeCheckIEnumerator, but for a YieldInstruction-typed sequence.
		/// </summary>
		public static IEnumerator<YieldInstruction> ToTimeCheckIEnumeratorYieldInstruction(this IEnumerator<YieldInstruction> itr, float cycle = 0.01f)
		{
			float timer = Time.realtimeSinceStartup;
			while(itr.MoveNext())
			{
				if (itr.Current != null)
				{
					yield return itr.Current;
					timer = Time.realtimeSinceStartup;
				}
				else if (Time.realtimeSinceStartup - timer > cycle)
				{
					yield return null;
					timer = Time.realtimeSinceStartup;
				}
			}
		}

		public static void MoveNextAll(this IEnumerator itr)
		{
			while (itr.MoveNext())
			{
			}
		}
	}
}
