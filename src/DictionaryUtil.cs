/*
 * Helpers that treat a Dictionary as an ordered sequence. First, last, next key, position lookup
 * and index access all follow the dictionary's enumeration order. GetNextKeyCyclicWithNull builds
 * on IsLastKey, GetFirst and GetNextKey to step through the keys, with null standing for the
 * position before the first key and after the last. RemoveAll, Find, FindIndex and AllTrue apply a
 * key-value predicate.
 */
using System;
using System.Collections.Generic;

public static class DictionaryUtil
{
	public static void Foreach<T, U>(this Dictionary<T, U> dic, Action<KeyValuePair<T, U>> act)
	{
		foreach(KeyValuePair<T, U> dic_pair in dic){
			act(dic_pair);
		}
	}


    /// <summary>
    /// On an empty dictionary the result is a default pair, whose key is null or zero.
    /// </summary>
    public static KeyValuePair<T, U> GetFirst<T, U>(Dictionary<T, U> dic) {
        KeyValuePair<T, U> res = new KeyValuePair<T, U>();
        foreach (KeyValuePair<T, U> dic_pair in dic)
        {
            res = dic_pair;
            break;
		}
        return res;
	}
    public static KeyValuePair<T, U> GetLast<T, U>(Dictionary<T, U> dic)
    {
        KeyValuePair<T, U> res = new KeyValuePair<T, U>();
        foreach (KeyValuePair<T, U> dic_pair in dic)
        {
            res = dic_pair;
        }
        return res;
    }
    
    /// <summary>
    /// The stored key's Equals does the comparison, so on an empty dictionary a default null key
    /// makes this call throw.
    /// </summary>
    public static bool IsFirstKey<T,U>(Dictionary<T,U> dic, T k) {
        KeyValuePair<T, U> first = GetFirst(dic);
        return first.Key.Equals(k);
    }
    
    public static bool IsLastKey<T, U>(Dictionary<T, U> dic, T k)
    {
        KeyValuePair<T, U> last = GetLast(dic);
        return last.Key.Equals(k);
    }
    
    /// <summary>
    /// Returns the key enumerated right after k. A plain Exception is thrown when k is absent or is
    /// the last key.
    /// </summary>
    public static T GetNextKey<T, U>(Dictionary<T, U> dic, T k)
    {
        bool found = false;
        foreach (T dic_pair in dic.Keys)
        {
            if (found) return dic_pair;
            if (dic_pair.Equals(k)) found = true;
        }
        throw new Exception();
    }
    
    // 最後であればnullが返る。
    public static T GetNextKeyCyclicWithNull<T, U>(Dictionary<T, U> dic, T k) where T:class
    {
        // The order of checks matters. With keys A, B, C, passing C gives null, passing null gives
        // A (IsLastKey(null) is false while the last key is not null), and passing A gives B.
        // Repeated calls therefore cycle null, A, B, C, null.
        if (IsLastKey(dic, k)) return null;
        if(k == null) return GetFirst(dic).Key;

        return GetNextKey(dic, k);
	}

    // from http://stackoverflow.com/questions/5432658/dictionary-removeall
    // evaluate dictionary while iterating, removing in Action<>-style
    public static void RemoveAll<K, V>(Dictionary<K, V> dict, Func<K, V, bool> match)
    {
        // A removal invalidates the running enumerator, so each pass removes at most one match and
        // then restarts. The pass count equals the starting size, which is enough to remove every
        // entry, at a cost of up to n full scans.
        int count = dict.Keys.Count;
        for (int i = 0; i < count; i++)
        {
            foreach (var item in dict)
            {
                if (match(item.Key, item.Value))
                {
                    dict.Remove(item.Key);
                    break; // we removed an entry, foreach assertions would fail upon next cycle
                }
            }
        }
    }

    // from http://stackoverflow.com/questions/10783534/c-sharp-different-ways-to-foreach-quantity-performance-included
    public static KeyValuePair<K, V>? Find<K, V>(this Dictionary<K, V> dict, Func<K, V, bool> match)
    {
        // Returns the first matching pair in enumeration order, or null when nothing matches.
        foreach (var item in dict)
        {
            if (match(item.Key, item.Value))
            {
                return item;
            }
        }
        return null;
    }
    public static int FindIndex<K, V>(Dictionary<K, V> dict, Func<K, V, bool> match)
    {
        // Counts enumeration positions, and -1 means no match. The index pairs with Get, which
        // walks the same order.
        int i = 0;
        foreach (var item in dict)
        {
            if (match(item.Key, item.Value))
            {
                return i;
            }
            i++;
        }
        return -1;
    }
    public static KeyValuePair<K, V>? Get<K, V>(Dictionary<K, V> dict, int idx)
    {
        // A negative or too-large idx walks the whole dictionary and returns null.
        int i = 0;
        foreach (var item in dict)
        {
            if (i == idx)
            {
                return item;
            }
            i++;
        }
        return null;
    }

    public static bool AllTrue<V,K>(this Dictionary<K, V> dict, Func<K, V, bool> match)
    {
        // An empty dictionary yields true. The type parameters are declared value-first, so
        // explicit type arguments go as <V, K>.
        foreach (var item in dict)
        {
            if (!match(item.Key, item.Value))
            {
                return false;
            }
        }
        return true;
    }
}
