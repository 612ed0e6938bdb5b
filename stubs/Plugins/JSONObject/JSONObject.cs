// Stand-in for the JSONObject plug-in: a JSON value tree with real parsing and printing (Type, list, keys, str/n/f/i/b, AddField, GetField).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	public Type type = Type.NULL;
	/// <summary>Values of an ARRAY or OBJECT (null for other types).</summary>
	public List<JSONObject> list;
	/// <summary>Keys of an OBJECT, parallel to list (null for other types).</summary>
	public List<string> keys;
	public string str;
	public float n;
	public long i;
	/// <summary>The number was written or read as an integer (printed from i).</summary>
	public bool useInt;
	public bool b;

	public float f { get { return n; } }

	public JSONObject() { }

	public JSONObject(Type t)
	{
		type = t;
		if (t == Type.ARRAY || t == Type.OBJECT) list = new List<JSONObject>();
		if (t == Type.OBJECT) keys = new List<string>();
	}

	public JSONObject(string s) { SetString(s); }
	public JSONObject(int v) { SetInt(v); }
	public JSONObject(long v) { SetInt(v); }
	public JSONObject(float v) { type = Type.NUMBER; n = v; i = (long)v; }
	public JSONObject(bool v) { type = Type.BOOL; b = v; }

	/// <summary>Parses JSON text; text that is not JSON gives a NULL object. maxDepth &lt; 0: no limit.</summary>
	public JSONObject(string text, int maxDepth, bool storeExcessLevels = false, bool strict = false)
	{
		Parse(text, maxDepth);
	}

	static JSONObject StringValue(string s)
	{
		var o = new JSONObject();
		o.type = Type.STRING;
		o.str = s;
		return o;
	}

	void SetString(string text) { Parse(text, -1); }

	void SetInt(long v)
	{
		type = Type.NUMBER;
		i = v;
		n = v;
		useInt = true;
	}

	public JSONObject this[int index] { get { return list[index]; } }
	public JSONObject this[string key] { get { return GetField(key); } }

	public void Add(JSONObject obj)
	{
		if (obj == null) return;
		if (type != Type.ARRAY) { type = Type.ARRAY; if (list == null) list = new List<JSONObject>(); keys = null; }
		list.Add(obj);
	}

	public void AddField(string name, string val) { AddField(name, StringValue(val)); }
	public void AddField(string name, int val) { AddField(name, new JSONObject(val)); }
	public void AddField(string name, long val) { AddField(name, new JSONObject(val)); }
	public void AddField(string name, float val) { AddField(name, new JSONObject(val)); }

	public void AddField(string name, JSONObject obj)
	{
		if (obj == null) obj = new JSONObject(Type.NULL);
		if (type != Type.OBJECT)
		{
			type = Type.OBJECT;
			list = new List<JSONObject>();
			keys = new List<string>();
		}
		list.Add(obj);
		keys.Add(name);
	}

	/// <summary>The value of the first field with that name, or null.</summary>
	public JSONObject GetField(string name)
	{
		if (type != Type.OBJECT || keys == null) return null;
		int k = keys.IndexOf(name);
		return k < 0 ? null : list[k];
	}

	public override string ToString()
	{
		var sb = new StringBuilder();
		Print(sb);
		return sb.ToString();
	}

	void Print(StringBuilder sb)
	{
		switch (type)
		{
			case Type.STRING: PrintString(sb, str); break;
			case Type.NUMBER:
				if (useInt) sb.Append(i.ToString(CultureInfo.InvariantCulture));
				else if (float.IsNaN(n) || float.IsInfinity(n)) sb.Append("null");
				else sb.Append(n.ToString("R", CultureInfo.InvariantCulture));
				break;
			case Type.BOOL: sb.Append(b ? "true" : "false"); break;
			case Type.ARRAY:
				sb.Append('[');
				for (int k = 0; k < list.Count; k++)
				{
					if (k > 0) sb.Append(',');
					list[k].Print(sb);
				}
				sb.Append(']');
				break;
			case Type.OBJECT:
				sb.Append('{');
				for (int k = 0; k < list.Count; k++)
				{
					if (k > 0) sb.Append(',');
					PrintString(sb, keys[k]);
					sb.Append(':');
					list[k].Print(sb);
				}
				sb.Append('}');
				break;
			default: sb.Append("null"); break;
		}
	}

	static void PrintString(StringBuilder sb, string s)
	{
		sb.Append('"');
		if (s != null)
		{
			foreach (char c in s)
			{
				switch (c)
				{
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					case '\b': sb.Append("\\b"); break;
					case '\f': sb.Append("\\f"); break;
					default:
						if (c < 0x20) sb.Append("\\u").Append(((int)c).ToString("x4"));
						else sb.Append(c);
						break;
				}
			}
		}
		sb.Append('"');
	}

	// ---- parsing ----

	void Parse(string text, int maxDepth)
	{
		if (string.IsNullOrEmpty(text)) return;
		int pos = 0;
		JSONObject v;
		try
		{
			v = ParseValue(text, ref pos, maxDepth < 0 ? int.MaxValue : maxDepth);
			SkipWs(text, ref pos);
			if (pos != text.Length) v = null;
		}
		catch (FormatException)
		{
			v = null;
		}
		if (v == null) return;
		type = v.type; list = v.list; keys = v.keys; str = v.str; n = v.n; i = v.i; useInt = v.useInt; b = v.b;
	}

	static void SkipWs(string s, ref int p)
	{
		while (p < s.Length && char.IsWhiteSpace(s[p])) p++;
	}

	static FormatException Bad(int p) { return new FormatException("JSONObject: bad JSON at " + p); }

	static JSONObject ParseValue(string s, ref int p, int depth)
	{
		SkipWs(s, ref p);
		if (p >= s.Length) throw Bad(p);
		char c = s[p];
		if (c == '{' || c == '[')
		{
			if (depth <= 0) throw Bad(p);
			bool isObj = c == '{';
			var o = new JSONObject(isObj ? Type.OBJECT : Type.ARRAY);
			p++;
			SkipWs(s, ref p);
			char close = isObj ? '}' : ']';
			if (p < s.Length && s[p] == close) { p++; return o; }
			while (true)
			{
				SkipWs(s, ref p);
				if (isObj)
				{
					if (p >= s.Length || s[p] != '"') throw Bad(p);
					string key = ParseString(s, ref p);
					SkipWs(s, ref p);
					if (p >= s.Length || s[p] != ':') throw Bad(p);
					p++;
					o.keys.Add(key);
				}
				o.list.Add(ParseValue(s, ref p, depth - 1));
				SkipWs(s, ref p);
				if (p >= s.Length) throw Bad(p);
				if (s[p] == ',') { p++; continue; }
				if (s[p] == close) { p++; return o; }
				throw Bad(p);
			}
		}
		if (c == '"') return StringValue(ParseString(s, ref p));
		if (Match(s, ref p, "true")) return new JSONObject(true);
		if (Match(s, ref p, "false")) return new JSONObject(false);
		if (Match(s, ref p, "null")) return new JSONObject(Type.NULL);
		int start = p;
		while (p < s.Length && "+-0123456789.eE".IndexOf(s[p]) >= 0) p++;
		string num = s.Substring(start, p - start);
		var r = new JSONObject();
		r.type = Type.NUMBER;
		long l;
		double d;
		if (num.IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && long.TryParse(num, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out l))
		{
			r.i = l; r.n = l; r.useInt = true;
		}
		else if (double.TryParse(num, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
		{
			r.n = (float)d; r.i = (long)d;
		}
		else throw Bad(start);
		return r;
	}

	static bool Match(string s, ref int p, string word)
	{
		if (string.CompareOrdinal(s, p, word, 0, word.Length) != 0) return false;
		p += word.Length;
		return true;
	}

	static string ParseString(string s, ref int p)
	{
		p++; // opening quote
		var sb = new StringBuilder();
		while (true)
		{
			if (p >= s.Length) throw Bad(p);
			char c = s[p++];
			if (c == '"') return sb.ToString();
			if (c != '\\') { sb.Append(c); continue; }
			if (p >= s.Length) throw Bad(p);
			char e = s[p++];
			switch (e)
			{
				case 'n': sb.Append('\n'); break;
				case 'r': sb.Append('\r'); break;
				case 't': sb.Append('\t'); break;
				case 'b': sb.Append('\b'); break;
				case 'f': sb.Append('\f'); break;
				case 'u':
					if (p + 4 > s.Length) throw Bad(p);
					sb.Append((char)int.Parse(s.Substring(p, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
					p += 4;
					break;
				default: sb.Append(e); break;
			}
		}
	}
}
