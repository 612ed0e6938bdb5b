/*
 * Sets this object's camera up as an orthographic camera sized to the screen dimensions read at
 * Start.
 */
using UnityEngine;

public class MapFogCamera : MonoBehaviour
{
	public int m_screenwidth;
	public int m_screenheight;

	// Use this for initialization
	void Start()
	{
		m_screenwidth = Screen.width;
		m_screenheight = Screen.height;		
		SetOrthoCamera.Setup(this.camera, m_screenwidth, m_screenheight);
	}
}
