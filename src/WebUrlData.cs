using UnityEngine;

/// <summary>
/// What a web view shows: the page and its margins (left, top, right, bottom, in pixels).
/// Loaded as an asset from Resources/Prefabs/9300_WebView/.
/// </summary>
public class WebUrlData : ScriptableObject
{
	public string	url;
	public int[]	size;
}
