using UnityEngine;

/// <summary>
/// Holds a shader reference for a map point.
/// </summary>
public class MapPoint : MonoBehaviour
{
	public Shader m_shader;

	// Update is called once per frame
	void Update ()
	{
	
	}
}
