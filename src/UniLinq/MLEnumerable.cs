/*
 * Extension helpers in the style of LINQ. The Do methods loop eagerly, and the other helpers
 * filter out nulls, pick a random element, zip two sequences and group items into lists.
 * DoCoroutine spreads one action per element across coroutine steps started on
 * MLSceneManager.instance.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

namespace UniLinq
{
	public static class MLEnumerable
	{
		/// <summary>
		/// Runs immediately, unlike Select, which does nothing until its result is enumerated.
		/// </summary>
		public static void Do<TSource>(this IEnumerable<TSource> source, Action<TSource> action)
		{
			foreach (var s in source)
			{
				action(s);
			}
		}

		public static void Do<TSource>(this IEnumerable<TSource> source, Action<TSource, int> action)
		{

			int i = 0;
			foreach (var s in source)
			{
				action(s, i++);
			}
		}
		
		public static IEnumerable<TSource> NotNull<TSource>(this IEnumerable<TSource> source)
		{
			return source.Where(elem => (null != elem));
		}

		/// <summary>
		/// The UnityEngine.Object constraint makes != use Unity's overloaded operator, so destroyed
		/// objects are dropped as well; NotNull compares references only.
		/// </summary>
		public static IEnumerable<TSource> NotNullForUnity<TSource>(this IEnumerable<TSource> source) where TSource : UnityEngine.Object
		{
			return source.Where(elem => (null != elem));
		}

		public static T RandomElement<T>(this IEnumerable<T> source) {
			// Range with ints excludes the maximum, so the index falls in 0 to Count-1; the source
			// is enumerated twice, and an empty source makes ElementAt throw.
			return source.ElementAt(UnityEngine.Random.Range(0,source.Count()));
		}
		
		public static IEnumerable<TResult> Zip<TFirst, TSecond, TResult>(
			this IEnumerable<TFirst>  first,
			IEnumerable<TSecond> second,
			Func<TFirst, TSecond, TResult> resultSelector)
		{
			// Because this is an iterator, the argument check runs only when enumeration starts;
			// [1,2,3] zipped with ["a","b"] gives two results.
			if (resultSelector == null) throw new ArgumentNullException("resultSelector");
			
			using (var first_enumerator = first.GetEnumerator())
				using (var second_enumerator = second.GetEnumerator())
			{
				while (first_enumerator.MoveNext() && second_enumerator.MoveNext())
					yield return resultSelector(first_enumerator.Current, second_enumerator.Current);
			}
		}
		
		/// <summary>
		/// Each element's action is followed by a yield of yieldInstruction, and complete receives
		/// the collected results. With three elements and a null instruction, the first action runs
		/// inside StartCoroutine, the next two on the following frames, and complete one frame
		/// after the third.
		/// </summary>
		public static Coroutine DoCoroutine<TSource,TResult>(this IEnumerable<TSource> source,Func<TSource,TResult> action,Action<IEnumerable<TResult>> complete = null,YieldInstruction yieldInstruction = null){
			var itr_outside = DoCoroutineHelper(source,action,complete,yieldInstruction);
			return MLSceneManager.instance.StartCoroutine(itr_outside);
		}
		
		public static Coroutine DoCoroutine<TSource>(this IEnumerable<TSource> source,Action<TSource> action,Action complete = null,YieldInstruction yieldInstruction = null){
			// The action is wrapped to return 0 so the generic helper can be reused; complete
			// ignores the list of zeros.
			var itr_outside = DoCoroutineHelper(source,s=>{
				action(s);return 0;
			},s=>{
				if(complete != null)complete();
			},yieldInstruction);
			return MLSceneManager.instance.StartCoroutine(itr_outside);
		}
		
		static IEnumerator<YieldInstruction> DoCoroutineHelper<TSource,TResult>(IEnumerable<TSource> source,Func<TSource,TResult> action,Action<IEnumerable<TResult>> complete,YieldInstruction yieldInstruction){
			var itr = DoCoroutineHelper(source,action);
			var _list = new List<TResult>();
			while(itr.MoveNext())
			{
				_list.Add(itr.Current);
				yield return yieldInstruction;
			}
			if(complete != null) complete(_list);
			yield break;
		}

		static IEnumerator<TResult> DoCoroutineHelper<TSource,TResult>(IEnumerable<TSource> source,Func<TSource,TResult> action){
			foreach(var s in source)
			{
				// Deferred: each action runs only when the outer helper calls MoveNext.
				yield return action(s);
			}
			yield break;
		}
		
		public static System.Collections.Generic.IDictionary<TKey, System.Collections.Generic.IList<TItem>>
			ToDictionarys<TKey, TItem>(
				this System.Collections.Generic.IEnumerable<TItem> itemList,
				System.Func<TItem, TKey> keySelector)
		{
			// Checked eagerly, since this is not an iterator; a null itemList gives an empty
			// dictionary, and items keep their source order within each list.
			if (keySelector == null) throw new System.ArgumentNullException("keySelector");
			System.Collections.Generic.Dictionary<TKey, System.Collections.Generic.IList<TItem>> result = new System.Collections.Generic.Dictionary<TKey, System.Collections.Generic.IList<TItem>>();
			if (itemList != null)
			{
				foreach (TItem sl in itemList)
				{
					TKey key = keySelector(sl);
					if (false == result.ContainsKey(key))
					{
						result[key] = new System.Collections.Generic.List<TItem>();
					}
					result[key].Add(sl);
				}
			}
			return result;
		}
		
		/// <summary>
		/// Returns a new lazy wrapper, so callers get enumeration only and not the source's own
		/// type; the enumerator is disposed if it supports it.
		/// </summary>
		public static IEnumerable<T> AsSafeEnumerable<T>(this IEnumerable<T> source)
		{
			IEnumerator e = source.GetEnumerator();
			using(e as IDisposable)
				while(e.MoveNext())
					yield return (T)e.Current;
		}
		
	}
}
