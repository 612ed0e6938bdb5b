/*
 * Sizes an orthographic camera for a layout 640 units wide and converts between screen pixels and
 * those centred units. Setup picks a mode from the height-to-width ratio and sizes the camera. It
 * stores the mode, valid area and screen size in static fields that every other method reads, so
 * it must run before them; the getters throw while the mode is NONE.
 */
using UnityEngine;

public static class SetOrthoCamera
{
	// NORMAL      1.5 ~ 1.775
	// OVERWIDTH  ~1.5
	// OVERHEIGHT 1.775 ~ 

	static SysDef.ORTHOCAMERAMODE	m_mode;

	static Vector2	m_validArea;

	static float	m_screenWidht;
	static float	m_screenHeight;

	public static SysDef.ORTHOCAMERAMODE CalcMode(float screenwidth, float screenheight)
	{
		// For example, 640x960 gives 1.5 and so NORMAL, 768x1024 gives 1.333 and so OVERWIDTH, and
		// 1080x1920 gives 1.778 and so OVERHEIGHT.
		float hw_rate = (float)screenheight / (float)screenwidth;

		if (hw_rate >= 1.5f && hw_rate <= 1.775f)
		{
			return SysDef.ORTHOCAMERAMODE.NORMAL;
		}

		if (hw_rate < 1.5f)
			{
			return SysDef.ORTHOCAMERAMODE.OVERWIDTH;
		}

		return SysDef.ORTHOCAMERAMODE.OVERHEIGHT;
	}

	public static SysDef.ORTHOCAMERAMODE Setup(Camera cam, float screenwidth, float screenheight)
	{
		var mode = CalcMode(screenwidth, screenheight);

		float hw_rate = (float)screenheight / (float)screenwidth;
		float comporthosize, newhosize;
		SysDef.ORTHOCAMERAMODE tmp = mode;
		switch (tmp)
		{
			case SysDef.ORTHOCAMERAMODE.NORMAL:
				// The orthographic size is half the visible height; 640x1136 gives a ratio of
				// 1.775, a height of 1136 units and a size of 568.
				comporthosize = hw_rate * 640.0f;
				cam.orthographicSize = comporthosize / 2;
				// In NORMAL the valid area is stored in layout units, like the other modes.
				m_validArea = new Vector2(640.0f, comporthosize);
			break;
	
			case SysDef.ORTHOCAMERAMODE.OVERWIDTH:
				// The height is fixed at 960 units, so a wider screen shows extra width beyond
				// 640.
				cam.orthographicSize		= 480;
				m_validArea = new Vector2(640, 960);
			break;
	
			case SysDef.ORTHOCAMERAMODE.OVERHEIGHT:
				// The width stays 640 units, so a taller screen shows extra height, while the
				// valid area stays 640x1136.
				newhosize = 640.0f * hw_rate;
				cam.orthographicSize = newhosize / 2;
				m_validArea = new Vector2(640, 1136);
			break;
		}

		m_mode = mode;
		m_screenWidht = screenwidth;
		m_screenHeight = screenheight;

		return mode;
	}

	public static void GetValidArea(out float width, out float height)
	{
		if(m_mode == SysDef.ORTHOCAMERAMODE.NONE)
		{
			throw new System.Exception();
		}

		width = m_validArea.x;
		height = m_validArea.y;
	}

	public static Vector2 GetValidArea()
	{
		if (m_mode == SysDef.ORTHOCAMERAMODE.NONE)
		{
			throw new System.Exception();
		}

		return m_validArea;
	}

	public static float GetValidWidth()
	{
		if (m_mode == SysDef.ORTHOCAMERAMODE.NONE)
		{
			throw new System.Exception();
		}

		return m_validArea.x;
	}

	public static float GetValidHeight()
	{
		if (m_mode == SysDef.ORTHOCAMERAMODE.NONE)
		{
			throw new System.Exception();
		}

		return m_validArea.y;
	}

	public static float GetScreenWidth()
	{
		if (m_mode == SysDef.ORTHOCAMERAMODE.NONE)
		{
			throw new System.Exception();
		}

		return m_screenWidht;
	}

	public static float GetScreenHeight()
	{
		if (m_mode == SysDef.ORTHOCAMERAMODE.NONE)
		{
			throw new System.Exception();
		}

		return m_screenHeight;
	}

	public static Vector2 GetOrthoPointFromScreenPoint(Vector2 pos )
	{
		// Moves the origin to the screen centre, then scales pixels to units. The scale comes from
		// the width in NORMAL and OVERHEIGHT, which are 640 units across, and from the height in
		// OVERWIDTH, which is 960 units tall. On a 1280x2272 NORMAL screen, pixel (1280,2272)
		// becomes (640,1136) and then (320,568).
		var cp = pos - new Vector2(m_screenWidht / 2, m_screenHeight / 2);

		switch (m_mode)
		{
			case SysDef.ORTHOCAMERAMODE.NORMAL:
				return new Vector2(cp.x*640.0f/m_screenWidht, cp.y * 640.0f / m_screenWidht);

			case SysDef.ORTHOCAMERAMODE.OVERWIDTH:
				return new Vector2(cp.x * 960.0f / m_screenHeight, cp.y * 960.0f / m_screenHeight);

			case SysDef.ORTHOCAMERAMODE.OVERHEIGHT:
				return new Vector2(cp.x * 640.0f / m_screenWidht, cp.y * 640.0f / m_screenWidht);
		}

		// Reached only when Setup hasn't set a mode yet.
		throw new System.Exception();
	}

	public static Vector2 GetScreenPointFromOrthoPoint(Vector3 pos)
	{
		// Reverses GetOrthoPointFromScreenPoint by scaling units back to pixels and adding the
		// screen centre; pos.z is ignored.
		Vector2 cp = Vector2.zero;

		switch (m_mode)
		{
			case SysDef.ORTHOCAMERAMODE.NORMAL:
				cp = new Vector2(pos.x*m_screenWidht/640.0f, pos.y * m_screenWidht / 640.0f);
				break;

			case SysDef.ORTHOCAMERAMODE.OVERWIDTH:
				cp = new Vector2(pos.x * m_screenHeight / 960.0f, pos.y * m_screenHeight / 960.0f);
				break;

			case SysDef.ORTHOCAMERAMODE.OVERHEIGHT:
				cp = new Vector2(pos.x * m_screenWidht / 640.0f, pos.y * m_screenWidht / 640.0f);
				break;

			default:
				throw new System.Exception();
		}

		return cp + new Vector2(m_screenWidht / 2, m_screenHeight / 2);
	}
}
