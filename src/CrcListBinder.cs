using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

/// <summary>
/// Restricts deserialization of the downloaded CRC list to what a Dictionary&lt;string, uint&gt; holds: the
/// dictionary, its key/value pairs and the default string comparer, all from mscorlib; any other type throws.
/// </summary>
internal sealed class CrcListBinder : SerializationBinder
{
	public override Type BindToType(string assemblyName, string typeName)
	{
		if (assemblyName != null && assemblyName.StartsWith("mscorlib", StringComparison.Ordinal) && typeName != null)
		{
			// The generic arguments carry their assembly qualifiers, so each is matched by its prefix.
			bool uintValue = typeName.Contains("],[System.UInt32,");
			if (typeName.StartsWith("System.Collections.Generic.Dictionary`2[[System.String,", StringComparison.Ordinal) && uintValue)
				return typeof(Dictionary<string, uint>);
			if (typeName.StartsWith("System.Collections.Generic.KeyValuePair`2[[System.String,", StringComparison.Ordinal) && uintValue)
				return typeof(KeyValuePair<string, uint>);
			if (typeName.StartsWith("System.Collections.Generic.GenericEqualityComparer`1[[System.String,", StringComparison.Ordinal))
				return Type.GetType("System.Collections.Generic.GenericEqualityComparer`1[System.String]");
		}
		throw new SerializationException("Unexpected type: " + typeName);
	}
}
