/*
 * Pairs a rotation and position, either given directly or taken from a Transform's world values,
 * and compares two pairs field by field.
 */
using UnityEngine;

[System.Serializable]
public struct MLTransform
{
	public Quaternion	rotation;
	public Vector3		position;

	public MLTransform(Quaternion i_quat, Vector3 i_pos)
	{
		this.rotation = i_quat;
		this.position = i_pos;
	}
	public MLTransform(Transform i_transform)
	{
		this.rotation = i_transform.rotation;
		this.position = i_transform.position;
	}

	public static bool operator== (MLTransform lhs, MLTransform rhs)
	{
		// Unity's == on Quaternion and Vector3 tolerates tiny differences, so nearly equal pairs
		// count as equal.
		if (lhs.rotation != rhs.rotation) return false;
		if (lhs.position != rhs.position) return false;

		return true;
	}
	public static bool operator!= (MLTransform lhs, MLTransform rhs)
	{
		return ((lhs == rhs)? false : true);
	}
}
