// Stand-in for the MsgPack-for-Unity plug-in (MsgPack.BoxingPacker, MsgPack.ObjectPacker): real msgpack over the MessagePack package's reader/writer, strings as old-spec raw.
using System;
using System.Buffers;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using MessagePack;

namespace MsgPack
{
	/// <summary>Packs primitives, strings, maps (IDictionary) and arrays (IList); unpacks maps to Dictionary&lt;object,object&gt;, arrays to object[], raw to string.</summary>
	public class BoxingPacker
	{
		public byte[] Pack(object o)
		{
			return MsgPackCore.Pack(o, false);
		}

		public object Unpack(byte[] buf)
		{
			return MsgPackCore.Unpack(buf);
		}
	}

	/// <summary>Packs an object graph (the game's classes by their instance fields, as a map of field name to value) and unpacks it into a given type.</summary>
	public class ObjectPacker
	{
		public byte[] Pack(object o)
		{
			return MsgPackCore.Pack(o, true);
		}

		public T Unpack<T>(byte[] buf)
		{
			return (T)Unpack(typeof(T), buf);
		}

		public object Unpack(Type type, byte[] buf)
		{
			return MsgPackCore.ConvertTo(MsgPackCore.Unpack(buf), type);
		}
	}

	internal static class MsgPackCore
	{
		const int MaxDepth = 64;

		public static byte[] Pack(object o, bool byFields)
		{
			var buffer = new ArrayBufferWriter<byte>();
			var writer = new MessagePackWriter(buffer);
			// The server's wire format is the old spec (raw strings, no str8/bin); the object packer's local files use the current one.
			writer.OldSpec = !byFields;
			Write(ref writer, o, byFields, new List<object>());
			writer.Flush();
			return buffer.WrittenSpan.ToArray();
		}

		static void Write(ref MessagePackWriter w, object o, bool byFields, List<object> path)
		{
			if (o == null || o is Delegate || o is UnityEngine.Object || path.Count > MaxDepth) { w.WriteNil(); return; }
			if (o is string) { w.Write((string)o); return; }
			if (o is bool) { w.Write((bool)o); return; }
			if (o is int) { w.Write((int)o); return; }
			if (o is long) { w.Write((long)o); return; }
			if (o is short) { w.Write((short)o); return; }
			if (o is sbyte) { w.Write((sbyte)o); return; }
			if (o is byte) { w.Write((byte)o); return; }
			if (o is ushort) { w.Write((ushort)o); return; }
			if (o is uint) { w.Write((uint)o); return; }
			if (o is ulong) { w.Write((ulong)o); return; }
			if (o is float) { w.Write((float)o); return; }
			if (o is double) { w.Write((double)o); return; }
			if (o is decimal) { w.Write((double)(decimal)o); return; }
			if (o is char) { w.Write((ushort)(char)o); return; }
			if (o is Enum) { w.Write(Convert.ToInt64(o)); return; }
			if (o is DateTime) { w.Write(((DateTime)o).ToBinary()); return; }
			if (o is byte[]) { w.Write((byte[])o); return; }

			foreach (var p in path) { if (ReferenceEquals(p, o)) { w.WriteNil(); return; } }
			path.Add(o);
			try
			{
				var dict = o as IDictionary;
				if (dict != null)
				{
					w.WriteMapHeader(dict.Count);
					foreach (DictionaryEntry e in dict)
					{
						Write(ref w, e.Key, byFields, path);
						Write(ref w, e.Value, byFields, path);
					}
					return;
				}
				var list = o as ICollection;
				if (list != null)
				{
					w.WriteArrayHeader(list.Count);
					foreach (var e in list) Write(ref w, e, byFields, path);
					return;
				}
				if (!byFields) throw new ArgumentException("MsgPack: can't pack a " + o.GetType().FullName);
				var fields = FieldsOf(o.GetType());
				w.WriteMapHeader(fields.Count);
				foreach (var f in fields)
				{
					w.Write(f.Name);
					Write(ref w, f.GetValue(o), byFields, path);
				}
			}
			finally
			{
				path.RemoveAt(path.Count - 1);
			}
		}

		static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

		/// <summary>Instance fields, base class first, in declaration order; [NonSerialized] ones left out.</summary>
		static List<FieldInfo> FieldsOf(Type t)
		{
			lock (fieldCache)
			{
				List<FieldInfo> r;
				if (fieldCache.TryGetValue(t, out r)) return r;
				r = new List<FieldInfo>();
				var chain = new List<Type>();
				for (var c = t; c != null && c != typeof(object) && c != typeof(ValueType); c = c.BaseType) chain.Insert(0, c);
				foreach (var c in chain)
				{
					foreach (var f in c.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.IsNotSerialized) continue;
						r.Add(f);
					}
				}
				fieldCache[t] = r;
				return r;
			}
		}

		public static object Unpack(byte[] buf)
		{
			var reader = new MessagePackReader(new ReadOnlyMemory<byte>(buf));
			return Read(ref reader);
		}

		static object Read(ref MessagePackReader r)
		{
			switch (r.NextMessagePackType)
			{
				case MessagePackType.Nil:
					r.ReadNil();
					return null;
				case MessagePackType.Boolean:
					return r.ReadBoolean();
				case MessagePackType.Integer:
					switch (r.NextCode)
					{
						case MessagePackCode.UInt64: return r.ReadUInt64();
						case MessagePackCode.UInt32: return r.ReadUInt32();
						case MessagePackCode.Int64: return r.ReadInt64();
						default: return r.ReadInt32();
					}
				case MessagePackType.Float:
					if (r.NextCode == MessagePackCode.Float32) return r.ReadSingle();
					return r.ReadDouble();
				case MessagePackType.String:
					return r.ReadString();
				case MessagePackType.Binary:
					return r.ReadBytes().Value.ToArray();
				case MessagePackType.Array:
				{
					int n = r.ReadArrayHeader();
					var a = new object[n];
					for (int i = 0; i < n; i++) a[i] = Read(ref r);
					return a;
				}
				case MessagePackType.Map:
				{
					int n = r.ReadMapHeader();
					var d = new Dictionary<object, object>(n);
					for (int i = 0; i < n; i++)
					{
						var k = Read(ref r);
						var v = Read(ref r);
						if (k != null) d[k] = v;
					}
					return d;
				}
				case MessagePackType.Extension:
					return r.ReadExtensionFormat().Data.ToArray();
				default:
					throw new FormatException("MsgPack: unknown code " + r.NextCode);
			}
		}

		/// <summary>Turns an unpacked tree (as Read gives it) into an instance of the given type.</summary>
		public static object ConvertTo(object v, Type t)
		{
			if (t == typeof(object)) return v;
			var under = Nullable.GetUnderlyingType(t);
			if (v == null) return (t.IsValueType && under == null) ? Activator.CreateInstance(t) : null;
			if (under != null) t = under;
			if (t.IsInstanceOfType(v) && !(v is object[]) && !(v is Dictionary<object, object>)) return v;
			if (t == typeof(string)) return v is byte[] ? System.Text.Encoding.UTF8.GetString((byte[])v) : v.ToString();
			if (t.IsEnum) return Enum.ToObject(t, Convert.ToInt64(v));
			if (t == typeof(DateTime)) return DateTime.FromBinary(Convert.ToInt64(v));
			if (t.IsPrimitive || t == typeof(decimal))
			{
				if (t == typeof(char)) return (char)Convert.ToUInt16(v);
				return Convert.ChangeType(v, t, System.Globalization.CultureInfo.InvariantCulture);
			}
			if (t == typeof(byte[]))
			{
				var s = v as string;
				return s != null ? System.Text.Encoding.UTF8.GetBytes(s) : v;
			}

			var arr = v as object[];
			if (arr != null)
			{
				if (t.IsArray)
				{
					var et = t.GetElementType();
					var res = Array.CreateInstance(et, arr.Length);
					for (int i = 0; i < arr.Length; i++) res.SetValue(ConvertTo(arr[i], et), i);
					return res;
				}
				var lt = typeof(object);
				if (t.IsGenericType && t.GetGenericArguments().Length == 1) lt = t.GetGenericArguments()[0];
				var concrete = t.IsInterface ? typeof(List<>).MakeGenericType(lt) : t;
				var list = (IList)Activator.CreateInstance(concrete);
				foreach (var e in arr) list.Add(ConvertTo(e, lt));
				return list;
			}

			var map = v as Dictionary<object, object>;
			if (map == null) throw new InvalidCastException("MsgPack: can't turn a " + v.GetType().Name + " into a " + t.FullName);
			if (typeof(IDictionary).IsAssignableFrom(t) || (t.IsInterface && t.IsGenericType))
			{
				Type kt = typeof(object), vt = typeof(object);
				if (t.IsGenericType && t.GetGenericArguments().Length == 2) { kt = t.GetGenericArguments()[0]; vt = t.GetGenericArguments()[1]; }
				var concrete = t.IsInterface ? typeof(Dictionary<,>).MakeGenericType(kt, vt) : t;
				var d = (IDictionary)Activator.CreateInstance(concrete);
				foreach (var e in map) d[ConvertTo(e.Key, kt)] = ConvertTo(e.Value, vt);
				return d;
			}
			object o;
			if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
				o = RuntimeHelpers.GetUninitializedObject(t);
			else
				o = Activator.CreateInstance(t, true);
			foreach (var f in FieldsOf(t))
			{
				object fv;
				if (!map.TryGetValue(f.Name, out fv)) continue;
				if (fv == null && (typeof(Delegate).IsAssignableFrom(f.FieldType) || typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType))) continue;
				f.SetValue(o, ConvertTo(fv, f.FieldType));
			}
			return o;
		}
	}
}
