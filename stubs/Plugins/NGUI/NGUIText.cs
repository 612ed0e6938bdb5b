// Stand-in for the NGUI UI plug-in (NGUIText): the plug-in can't be had here; text helpers measured plainly by character counts (one glyph = fontSize square).
using System.Text;
using UnityEngine;

public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right, Justified }

	public static string EncodeColor(Color c)
	{
		int i = 0xFFFFFF & (NGUIMath.ColorToInt(c) >> 8);
		return i.ToString("X6");
	}

	public static string EncodeColor(string text, Color c) { return "[c][" + EncodeColor(c) + "]" + text + "[-][/c]"; }

	// Length of the BBCode-like symbol starting at text[index] ("[ff0000]", "[-]", "[b]", "[/c]"...), 0 if none.
	public static int ParseSymbol(string text, int index)
	{
		if (text == null || index >= text.Length || text[index] != '[') return 0;
		int close = text.IndexOf(']', index + 1);
		if (close < 0) return 0;
		string sym = text.Substring(index + 1, close - index - 1);
		switch (sym)
		{
			case "-": case "b": case "/b": case "i": case "/i": case "u": case "/u": case "s": case "/s":
			case "c": case "/c": case "sub": case "/sub": case "sup": case "/sup": case "/url":
				return sym.Length + 2;
		}
		if (sym.StartsWith("url=")) return sym.Length + 2;
		if (sym.Length == 6 || sym.Length == 8 || sym.Length == 2)
		{
			for (int i = 0; i < sym.Length; ++i)
			{
				char ch = sym[i];
				bool hex = (ch >= '0' && ch <= '9') || (ch >= 'a' && ch <= 'f') || (ch >= 'A' && ch <= 'F');
				if (!hex) return 0;
			}
			return sym.Length + 2;
		}
		return 0;
	}

	public static string StripSymbols(string text)
	{
		if (string.IsNullOrEmpty(text)) return text;
		StringBuilder sb = new StringBuilder(text.Length);
		for (int i = 0; i < text.Length; )
		{
			int n = ParseSymbol(text, i);
			if (n > 0) { i += n; continue; }
			sb.Append(text[i]);
			++i;
		}
		return sb.ToString();
	}

	// Wraps text into lines of at most lineChars characters (0 = no limit) and maxLines lines (0 = no limit); false if it didn't fit.
	public static bool WrapText(string text, int lineChars, int maxLines, out string finalText)
	{
		if (string.IsNullOrEmpty(text)) { finalText = ""; return true; }
		StringBuilder sb = new StringBuilder(text.Length);
		int lines = 1, col = 0;
		bool fits = true;
		for (int i = 0; i < text.Length; )
		{
			int n = ParseSymbol(text, i);
			if (n > 0) { sb.Append(text, i, n); i += n; continue; }
			char ch = text[i];
			if (ch == '\n' || (lineChars > 0 && col >= lineChars))
			{
				if (maxLines > 0 && lines >= maxLines) { fits = false; break; }
				sb.Append('\n');
				++lines;
				col = 0;
				if (ch == '\n') { ++i; continue; }
			}
			sb.Append(ch);
			++col;
			++i;
		}
		finalText = sb.ToString();
		return fits;
	}

	public static Vector2 CalculatePrintedSize(string text, int fontSize, int spacingX, int spacingY)
	{
		if (string.IsNullOrEmpty(text)) return Vector2.zero;
		string plain = StripSymbols(text);
		string[] lines = plain.Split('\n');
		int widest = 0;
		for (int i = 0; i < lines.Length; ++i) if (lines[i].Length > widest) widest = lines[i].Length;
		float w = widest * (fontSize + spacingX) - (widest > 0 ? spacingX : 0);
		float h = lines.Length * (fontSize + spacingY) - spacingY;
		return new Vector2(w, h);
	}
}
