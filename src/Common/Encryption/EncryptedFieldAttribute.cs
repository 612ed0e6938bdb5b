using System;

namespace Common.Encryption
{
	/// <summary>
	/// Marks a record field whose value is meant to be kept disguised in memory. A marker only:
	/// nothing reads it at run time.
	/// </summary>
	[AttributeUsage( AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false )]
	public sealed class EncryptedFieldAttribute : Attribute
	{
	}
}
