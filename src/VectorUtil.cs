using UnityEngine;

/// <summary>
/// Small vector helpers; each returns a changed copy and leaves the argument as it was.
/// </summary>
public static class VectorUtil
{
	public static Vector3 Zero_X(this Vector3 v)
	{
		return new Vector3(0f, v.y, v.z);
	}

	public static Vector3 Zero_Y(this Vector3 v)
	{
		return new Vector3(v.x, 0f, v.z);
	}

	public static Vector3 Zero_XZ(this Vector3 v)
	{
		return new Vector3(0f, v.y, 0f);
	}

	public static Vector3 Zero_Z(this Vector3 v)
	{
		return new Vector3(v.x, v.y, 0f);
	}

	public static Vector3 Affect_Y(this Vector3 v, float y)
	{
		return new Vector3(v.x, y, v.z);
	}

	public static Vector3 Affect_Z(this Vector3 v, float z)
	{
		return new Vector3(v.x, v.y, z);
	}

	public static Vector3 Set_X(this Vector3 v, float x)
	{
		return new Vector3(x, v.y, v.z);
	}

	public static Vector3 Set_Y(this Vector3 v, float y)
	{
		return new Vector3(v.x, y, v.z);
	}

	public static Vector3 Set_Z(this Vector3 v, float z)
	{
		return new Vector3(v.x, v.y, z);
	}

	public static Vector3 Minus_X(this Vector3 v)
	{
		return new Vector3(-v.x, v.y, v.z);
	}

	public static Vector3 Minus_Y(this Vector3 v)
	{
		return new Vector3(v.x, -v.y, v.z);
	}

	public static Vector3 Minus_YZ(this Vector3 v)
	{
		return new Vector3(v.x, -v.y, -v.z);
	}

	/// <summary>
	/// Each component clamped between the matching components of min and max.
	/// </summary>
	public static Vector3 Clamp(Vector3 v, Vector3 min, Vector3 max)
	{
		return new Vector3(Mathf.Clamp(v.x, min.x, max.x), Mathf.Clamp(v.y, min.y, max.y), Mathf.Clamp(v.z, min.z, max.z));
	}

	public static Vector3 ToVector3(Vector2 v)
	{
		return new Vector3(v.x, v.y, 0f);
	}

	/// <summary>
	/// Wraps each component into 0-1 by keeping its fractional part, e.g. 1.25 gives 0.25.
	/// </summary>
	public static Vector2 UVClamp01(Vector2 uv)
	{
		return new Vector2(uv.x - Mathf.Floor(uv.x), uv.y - Mathf.Floor(uv.y));
	}

	/// <summary>
	/// Catmull-Rom point between p2 (t = 0) and p3 (t = 1), with p1 and p4 as the outer neighbours.
	/// </summary>
	public static Vector3 CutmullRomSpline(Vector3 p1, Vector3 p2, Vector3 p3, Vector3 p4, float t)
	{
		float t2 = t * t;
		float t3 = t2 * t;
		return 0.5f * ((2f * p2)
			+ (-p1 + p3) * t
			+ (2f * p1 - 5f * p2 + 4f * p3 - p4) * t2
			+ (-p1 + 3f * p2 - 3f * p3 + p4) * t3);
	}
}
