using System;

/// <summary>
/// Enum helpers for flag tests and stepping through members.
/// </summary>
public static class EnumUtil
{
	/// <summary>
	/// True when every bit of flag is set in value.
	/// </summary>
	public static bool IsOnFlag(int value, int flag)
	{
		return (value & flag) == flag;
	}

	/// <summary>
	/// The member declared after value; after the last member comes the first again.
	/// </summary>
	public static T GetNextCyclic<T>(T value) where T : struct
	{
		T[] values = (T[])Enum.GetValues(typeof(T));
		int index = Array.IndexOf(values, value);
		return values[(index + 1) % values.Length];
	}
}
