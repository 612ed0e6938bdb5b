/*
 * Limits BinaryFormatter deserialization to three mscorlib types, List<string>, string[] and
 * string, mapping their serialized names back to those types and throwing SerializationException
 * for any other type.
 */
using System;
using System.Runtime.Serialization;

/// <summary>
/// 文字列リストのみデシリアライズを許可するバインダー
/// </summary>
internal sealed class StringListBinder : SerializationBinder
{
	public override Type BindToType(string assemblyName, string typeName)
	{
		if (assemblyName != null && assemblyName.StartsWith("mscorlib", StringComparison.Ordinal) && typeName != null)
		{
			// The generic name is matched by prefix because it goes on with the element type's
			// full assembly identity.
			if (typeName.StartsWith("System.Collections.Generic.List`1[[System.String,", StringComparison.Ordinal))
				return typeof(System.Collections.Generic.List<string>);
			if (typeName == "System.String[]")
				return typeof(string[]);
			if (typeName == "System.String")
				return typeof(string);
		}
		throw new SerializationException("Unexpected type: " + typeName);
	}
}
