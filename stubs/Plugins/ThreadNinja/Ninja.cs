// Stand-in for the Thread Ninja plug-in (CielaSpike: StartCoroutineAsync, Ninja.JumpToUnity/JumpBack, Task): runs a coroutine's body on a worker thread, and on the frame loop between JumpToUnity and JumpBack.
using System;
using System.Collections;
using System.Threading;
using UnityEngine;

namespace CielaSpike
{
	/// <summary>Values a coroutine run by StartCoroutineAsync yields to change threads.</summary>
	public static class Ninja
	{
		/// <summary>Go on with the body on the frame loop (main thread).</summary>
		public static readonly object JumpToUnity = new object();
		/// <summary>Go on with the body on a worker thread.</summary>
		public static readonly object JumpBack = new object();
	}

	public enum TaskState
	{
		Init,
		Running,
		RunningAsync,
		Done,
		Error,
	}

	/// <summary>Drives one coroutine: starts on a worker thread; other yields made there are passed over (a thread has no frames).</summary>
	public class Task : IEnumerator
	{
		readonly IEnumerator routine;
		volatile TaskState state = TaskState.Init;
		object current;

		public Task(IEnumerator routine)
		{
			this.routine = routine;
		}

		public TaskState State { get { return state; } }
		public Exception Exception { get; private set; }
		public object Current { get { return current; } }
		public void Reset() { throw new NotSupportedException(); }

		/// <summary>One step of the driving coroutine on the frame loop.</summary>
		public bool MoveNext()
		{
			current = null;
			if (state == TaskState.Init)
			{
				StartAsync();
				return true;
			}
			if (state == TaskState.RunningAsync) return true;
			if (state != TaskState.Running) return false;
			// on the frame loop: step the body until it yields something to wait for
			while (true)
			{
				object y;
				if (!Step(out y)) return false;
				if (y == Ninja.JumpBack)
				{
					StartAsync();
					return true;
				}
				if (y == Ninja.JumpToUnity) continue;
				current = y;
				return true;
			}
		}

		bool Step(out object yielded)
		{
			yielded = null;
			try
			{
				if (!routine.MoveNext())
				{
					state = TaskState.Done;
					return false;
				}
				yielded = routine.Current;
				return true;
			}
			catch (Exception e)
			{
				Exception = e;
				state = TaskState.Error;
				Debug.LogError(e.ToString());
				return false;
			}
		}

		void StartAsync()
		{
			state = TaskState.RunningAsync;
			ThreadPool.QueueUserWorkItem(_ =>
			{
				while (true)
				{
					object y;
					if (!Step(out y)) return;
					if (y == Ninja.JumpToUnity)
					{
						state = TaskState.Running;
						return;
					}
				}
			});
		}
	}

	public static class ThreadNinjaMonoBehaviourExtensions
	{
		/// <summary>Starts the routine as a Thread Ninja task; the returned coroutine ends when the routine does.</summary>
		public static Coroutine StartCoroutineAsync(this MonoBehaviour behaviour, IEnumerator routine)
		{
			return behaviour.StartCoroutine(new Task(routine));
		}
	}
}
