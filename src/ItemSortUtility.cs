/*
 * Builds a comparison that orders items by name, then by ascending rarity, and sorts a list in
 * place with it; items equal on both keys may end up in any order.
 */
using System;
using System.Collections.Generic;

public class ItemSortUtility
{
	public static Comparison<T> OrderBy<T>(Func<T, string> nameSelecter, Func<T, int> raritySelecter)
	{
		return delegate(T a, T b)
		{
			int num = string.Compare(nameSelecter(a), nameSelecter(b));
			if (num != 0)
			{
				return num;
			}
			int num2 = raritySelecter(a);
			int num3 = raritySelecter(b);
			if (num2 != num3)
			{
				// Lower rarity sorts first: for rarities 3 and 5 this returns -2, so a comes
				// before b.
				return num2 - num3;
			}
			return 0;
		};
	}

	public static void Sort<T>(List<T> list, Func<T, string> nameSelecter, Func<T, int> raritySelecter)
	{
		list.Sort(OrderBy(nameSelecter, raritySelecter));
	}
}
