// Stand-in for UniLinq.Enumerable (the plug-in's LINQ-to-Objects in namespace UniLinq): each method hands on to System.Linq.Enumerable.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using L = System.Linq.Enumerable;

namespace UniLinq
{
	public static class Enumerable
	{
		public static IEnumerable<int> Range(int start, int count) { return L.Range(start, count); }
		public static IEnumerable<T> Repeat<T>(T element, int count) { return L.Repeat(element, count); }
		public static IEnumerable<T> Empty<T>() { return L.Empty<T>(); }

		public static IEnumerable<T> Where<T>(this IEnumerable<T> source, Func<T, bool> predicate) { return L.Where(source, predicate); }
		public static IEnumerable<R> Select<T, R>(this IEnumerable<T> source, Func<T, R> selector) { return L.Select(source, selector); }
		public static IEnumerable<R> Select<T, R>(this IEnumerable<T> source, Func<T, int, R> selector) { return L.Select(source, selector); }
		public static Dictionary<K, V> ToDictionary<T, K, V>(this IEnumerable<T> source, Func<T, K> keySelector, Func<T, V> elementSelector) { return L.ToDictionary(source, keySelector, elementSelector); }
		public static IEnumerable<R> SelectMany<T, R>(this IEnumerable<T> source, Func<T, IEnumerable<R>> selector) { return L.SelectMany(source, selector); }
		public static IEnumerable<R> Cast<R>(this IEnumerable source) { return L.Cast<R>(source); }
		public static IEnumerable<R> OfType<R>(this IEnumerable source) { return L.OfType<R>(source); }
		public static IEnumerable<T> Concat<T>(this IEnumerable<T> first, IEnumerable<T> second) { return L.Concat(first, second); }
		public static IEnumerable<T> Distinct<T>(this IEnumerable<T> source) { return L.Distinct(source); }
		public static IEnumerable<T> Except<T>(this IEnumerable<T> first, IEnumerable<T> second) { return L.Except(first, second); }
		public static IEnumerable<T> Reverse<T>(this IEnumerable<T> source) { return L.Reverse(source); }
		public static IEnumerable<T> Skip<T>(this IEnumerable<T> source, int count) { return L.Skip(source, count); }
		public static IEnumerable<T> SkipWhile<T>(this IEnumerable<T> source, Func<T, bool> predicate) { return L.SkipWhile(source, predicate); }
		public static IEnumerable<T> Take<T>(this IEnumerable<T> source, int count) { return L.Take(source, count); }
		public static IEnumerable<T> TakeWhile<T>(this IEnumerable<T> source, Func<T, bool> predicate) { return L.TakeWhile(source, predicate); }

		public static IOrderedEnumerable<T> OrderBy<T, K>(this IEnumerable<T> source, Func<T, K> keySelector) { return L.OrderBy(source, keySelector); }
		public static IOrderedEnumerable<T> OrderByDescending<T, K>(this IEnumerable<T> source, Func<T, K> keySelector) { return L.OrderByDescending(source, keySelector); }
		public static IOrderedEnumerable<T> ThenBy<T, K>(this IOrderedEnumerable<T> source, Func<T, K> keySelector) { return L.ThenBy(source, keySelector); }

		public static T[] ToArray<T>(this IEnumerable<T> source) { return L.ToArray(source); }
		public static List<T> ToList<T>(this IEnumerable<T> source) { return L.ToList(source); }

		public static T First<T>(this IEnumerable<T> source) { return L.First(source); }
		public static T FirstOrDefault<T>(this IEnumerable<T> source) { return L.FirstOrDefault(source); }
		public static T FirstOrDefault<T>(this IEnumerable<T> source, Func<T, bool> predicate) { return L.FirstOrDefault(source, predicate); }
		public static T LastOrDefault<T>(this IEnumerable<T> source) { return L.LastOrDefault(source); }
		public static T ElementAt<T>(this IEnumerable<T> source, int index) { return L.ElementAt(source, index); }

		public static bool Any<T>(this IEnumerable<T> source) { return L.Any(source); }
		public static bool Any<T>(this IEnumerable<T> source, Func<T, bool> predicate) { return L.Any(source, predicate); }
		public static bool All<T>(this IEnumerable<T> source, Func<T, bool> predicate) { return L.All(source, predicate); }
		public static bool Contains<T>(this IEnumerable<T> source, T value) { return L.Contains(source, value); }
		public static int Count<T>(this IEnumerable<T> source) { return L.Count(source); }
		public static int Count<T>(this IEnumerable<T> source, Func<T, bool> predicate) { return L.Count(source, predicate); }

		public static T Aggregate<T>(this IEnumerable<T> source, Func<T, T, T> func) { return L.Aggregate(source, func); }

		public static int Sum(this IEnumerable<int> source) { return L.Sum(source); }
		public static int Sum<T>(this IEnumerable<T> source, Func<T, int> selector) { return L.Sum(source, selector); }

		public static double Average(this IEnumerable<int> source) { return L.Average(source); }
	}
}
