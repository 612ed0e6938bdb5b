/*
 * Builds Unity colors from 0 to 255 channel values and wraps text in bracketed hex color tags;
 * ff3e2f in TextRed is 255, 62, 47, as in Red.
 */
using UnityEngine;

public static class MLTextColor
{

	public static Color GetColor(float r, float g, float b)
	{
		// Each channel is divided by 255, so 255 becomes 1 and 180 about 0.706; alpha stays at 1.
		return new Color(r / 255.0f, g / 255.0f, b / 255.0f);
	}

	// 白文字
	public static Color White
	{
		get
		{
			return GetColor(255.0f, 252.0f, 228.0f);
		}
	}

	// 青文字
	public static Color Blue
	{
		get
		{
			return GetColor(0.0f, 180.0f, 255.0f);
		}
	}

	// 赤文字
	public static Color Red
	{
		get
		{
			return GetColor(255.0f, 62.0f, 47.0f);
		}
	}

	public static string TextRed(string msg)
	{
		return GetColorText(msg, "ff3e2f");
	}

	// オレンジ文字
	public static Color Orange
	{
		get
		{
			return GetColor(255.0f, 162.0f, 0.0f);
		}
	}

	public static Color WomanVoice
	{
		get
		{
			return GetColor(255.0f, 161.0f, 181.0f);
		}
	}
	public static string TextWomanVoice(string msg)
	{
		return GetColorText(msg, "ffa1b5");
	}

	public static Color ManVoice
	{
		get
		{
			return GetColor(142, 203, 255);
		}
	}
	public static string TextManVoice(string msg)
	{
		return GetColorText(msg, "8ecbff");
	}



	public static string GetColorText(string msg, string color_code)
	{
		// TextRed("Hi") gives "[ff3e2f]Hi[-]": the code in brackets precedes the text and [-]
		// follows it.
		return string.Format("[{1}]{0}[-]", msg, color_code);
	}

	public static void HalfColor(ref Color col)
	{
		// Halves only r, g and b of the caller's variable; alpha is unchanged.
		col.r = col.r / 2f;
		col.g = col.g / 2f;
		col.b = col.b / 2f;
	}
}
