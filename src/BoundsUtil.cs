/*
 * Merges overlapping axis-aligned bounds into larger enclosing bounds. GroupBounds_ignoreY first
 * builds new working bounds through VectorUtil.Zero_Y and VectorUtil.Affect_Y and then grows one
 * group at a time. MergeIfIntersect tests the bounds as given on all axes and merges one pair per
 * pass.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class BoundsUtil
{

    /// <summary>
    /// 与えられたbouns同士のXZを比較し、重なっていたら結合したboundsに変換して返却する
    /// Xは重なりチェックにて、高さは無視する。重なっているかった場合は引数のbondsをそのまま返す
    /// </summary>
    /// <param name="bo">Bos.</param>
    public static Bounds[] GroupBounds_ignoreY(Bounds[] bolist)
    {
        // The overlap tests below use these rebuilt copies, and the groups returned are built from
        // them, not from the caller's bounds.
        Bounds[] rslt = new Bounds[bolist.Length];
        for(int i = 0; i < bolist.Length; i++)
        {
            var bo = bolist[i];
            rslt[i] = new Bounds(VectorUtil.Zero_Y(bo.center), VectorUtil.Affect_Y(bo.size,1f));
        }

        // restlist holds the indices that are not in a group yet; GetPickupIndex always takes the
        // lowest one, so groups come out in the order of their first member.
        List<int> restlist = new List<int>();
        for (int i = 0; i < bolist.Length; i++)
        {
            restlist.Add(i);
        }
        List<Bounds> rsltlist = new List<Bounds>();

        Func<int?> GetPickupIndex = () =>{
            if(restlist.Count == 0){
                return null;
            }
            int index = restlist[0];
            restlist.RemoveAt(0);
            return index;
        };

        while(restlist.Count>0)
        {
            var pickupindex = GetPickupIndex();
            if (pickupindex == null)
            {
                throw new Exception();
            }

            var bounds = rslt[pickupindex.Value];

            bool check = true;
            // The scan restarts after every merge because the grown bounds may now reach an index
            // that was already skipped. For example, with A touching only C and C touching B, A
            // skips B, takes C, and the rescan then takes B.
            while (check)
            {
                check = false;
                foreach (var restindex in restlist)
                {
                    if (bounds.Intersects(rslt[restindex]))
                    {
                        check = true;
                        bounds.Encapsulate(rslt[restindex]);
                        // The break after Remove is needed because changing restlist inside the
                        // foreach would make the enumerator throw.
                        restlist.Remove(restindex);
                        break;
                    }
                }
            }
            rsltlist.Add(bounds);
        }

        return rsltlist.ToArray();
    }

    /// <summary>
    /// Merges if intersect. 今後どれだけ利用されるかわかんないので、Y方向とX方向の重なりをそのまま利用
    /// </summary>
    /// <returns>The if intersect.</returns>
    /// <param name="bo">Bo.</param>
    public static Bounds[] MergeIfIntersect(Bounds[] bo)
    {
        // With one element or none, the caller's own array is returned rather than a copy.
        if (bo.Length <= 1) return bo;
        List<Bounds> list = new List<Bounds>(bo);

        // Each pass merges at most one pair and then restarts, so 1000 passes allow at most 1000
        // merges. For example, with A∩B and B∩C, the passes give [AB, C], then [ABC], then the
        // loop stops.
        for (int z=0; z<1000; ++z)//ここ無限ループになったらこの数値を上げる
        {
			//一個になれば終了
            if (list.Count == 1) break;
            bool eliminate = false;
            for (int i = 0; i < list.Count - 1; i++)
            {
                for (int j = i+ 1; j < list.Count; j++)
                {
                    var p = list[i];
                    if (p.Intersects(list[j]))
                    {
                        p.Encapsulate(list[j]);
                        list[i] = p;
                        list.RemoveAt(j);
                        eliminate = true;
                        break;
                    }
                }
                if(eliminate){
                    break;
                }
            }
            //どのも削除されなかったら終了
            if (!eliminate) break;
        }
        return list.ToArray();
    }
}
