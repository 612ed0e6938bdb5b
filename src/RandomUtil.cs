/*
 * Picks random elements or indices with UnityEngine.Random, reducing a draw from 0 to int.MaxValue
 * - 1 modulo the collection size.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class RandomUtil
{
    public static T Get<T>(T[] list)
    {
        var num = UnityEngine.Random.Range(0, int.MaxValue);
        // An empty array makes the modulo divide by zero and throw.
        return list[(num % list.Length)];
    }
    public static T Get<T>(List<T> list)
    {
        var num = UnityEngine.Random.Range(0, int.MaxValue);
        return list[(num % list.Count)];
    }

    public static T[] Get<T>(T[] list, int num)
    {
        var tmp_list = new List<T>();

        var tmp_sample = new List<T>(list);
        // Samples without replacement from a copy, so the input is left untouched and at most its
        // length is returned; for example, 5 requested from 3 gives all 3 in random order, and num
        // 0 or less gives none.
        for (var i = 0; i < num; ++i)
        {
            if (tmp_sample.Count == 0)
            {
                break;
            }

            var t_index = UnityEngine.Random.Range(0, int.MaxValue) % tmp_sample.Count;
            var tmp_sampled = tmp_sample[t_index];
            tmp_sample.RemoveAt(t_index);
            tmp_list.Add(tmp_sampled);
        }
        return tmp_list.ToArray();
    }
    public static List<T> Get<T>(List<T> list, int num)
    {
        var tmp_list = new List<T>();


        var tmp_sample = new List<T>(list);
        for (var i = 0; i < num; ++i)
        {
            if (tmp_sample.Count == 0)
            {
                break;
            }

            var t_index = UnityEngine.Random.Range(0, int.MaxValue) % tmp_sample.Count;
            var tmp_sampled = tmp_sample[t_index];
            tmp_sample.RemoveAt(t_index);
            tmp_list.Add(tmp_sampled);
        }
        return tmp_list;
    }
    /// <summary>
    /// Returns 0 to num - 1 for positive num.
    /// </summary>
    public static int Mod(int num)
    {
        var n = UnityEngine.Random.Range(0, int.MaxValue);
        return (n % num);
    }
}
