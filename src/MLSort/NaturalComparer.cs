using System;
using System.Collections.Generic;

namespace MLSort
{
	[Flags]
	public enum NaturalComparerOptions
	{
		None = 0,
		/// <summary>
		/// Roman numeral characters (U+2160-U+217F, e.g. "Ⅱ") count as the numbers they stand for.
		/// </summary>
		JpRomanNumber = 1,
	}

	/// <summary>
	/// Orders strings so that runs of digits compare by value: "a2" comes before "a10".
	/// Full-width digits count as digits. Other characters compare ordinally.
	/// </summary>
	public class NaturalComparer : IComparer<string>
	{
		public NaturalComparerOptions Options { get; set; }

		public int Compare(string x, string y)
		{
			if (ReferenceEquals(x, y)) return 0;
			if (x == null) return -1;
			if (y == null) return 1;

			int ix = 0;
			int iy = 0;
			while (ix < x.Length && iy < y.Length)
			{
				long nx;
				long ny;
				int lx = ReadNumber(x, ix, out nx);
				int ly = ReadNumber(y, iy, out ny);
				if (lx > 0 && ly > 0)
				{
					if (nx != ny) return nx < ny ? -1 : 1;
					ix += lx;
					iy += ly;
					continue;
				}
				int c = x[ix].CompareTo(y[iy]);
				if (c != 0) return c;
				ix++;
				iy++;
			}
			int rest = (x.Length - ix).CompareTo(y.Length - iy);
			return rest != 0 ? rest : string.CompareOrdinal(x, y);
		}

		// Length of the number starting at start (0 if none) and its value.
		int ReadNumber(string s, int start, out long value)
		{
			value = 0;
			if ((Options & NaturalComparerOptions.JpRomanNumber) != 0)
			{
				int roman = RomanValue(s[start]);
				if (roman > 0)
				{
					value = roman;
					return 1;
				}
			}
			int i = start;
			while (i < s.Length)
			{
				int d = DigitValue(s[i]);
				if (d < 0) break;
				if (value < long.MaxValue / 10) value = value * 10 + d;
				i++;
			}
			return i - start;
		}

		static int DigitValue(char c)
		{
			if (c >= '0' && c <= '9') return c - '0';
			if (c >= '\uFF10' && c <= '\uFF19') return c - '\uFF10';
			return -1;
		}

		static readonly int[] s_romanValues = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 50, 100, 500, 1000 };

		static int RomanValue(char c)
		{
			if (c >= '\u2160' && c <= '\u216F') return s_romanValues[c - '\u2160'];
			if (c >= '\u2170' && c <= '\u217F') return s_romanValues[c - '\u2170'];
			return 0;
		}
	}
}
