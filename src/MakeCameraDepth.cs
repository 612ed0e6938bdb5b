/*
 * Copies the serialized depth onto the referenced camera once, in Awake.
 */
using UnityEngine;

public class MakeCameraDepth : MonoBehaviour
{
	[HeaderAttribute("カメラの優先順位")][SerializeField] int depth;
	[SerializeField] new Camera camera;

	void Awake()
	{
		camera.depth = depth;
	}
}
