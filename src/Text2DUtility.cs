/*
 * Creates screen-space GUIText labels from a prefab loaded through Resources, placed over a world
 * point as seen from a given camera.
 */
using UnityEngine;

public static class Text2dUtility
{
	/// <summary>
	/// 3D空間でテキスト描く
	/// </summary>
	/// <param name="s">S.</param>
	/// <param name="i_camera">I_camera.</param>
	private static GameObject _CreateTextObj( string s, Vector3 i_world_pos, Camera i_camera, Color i_color)
	{
		GameObject go = (GameObject)GameObject.Instantiate( Resources.Load("Prefabs/Common/Text2D", typeof(GameObject)));
		GUIText guitext = go.GetComponent<GUIText>();
		guitext.text =s;
		go.name = s;
		guitext.color = i_color;
		Vector3 pos = i_camera.WorldToScreenPoint(i_world_pos);
    // GUIText positions are in viewport units, so pixels are divided by screen size, e.g. pixel
    // (960, 540) on 1920×1080 becomes (0.5, 0.5); depth is dropped.
    go.transform.localPosition = new Vector3(pos.x/Screen.width,pos.y/Screen.height , 0.0f);
    return go;
	}

	/// <summary>
	/// テキストを作る、白固定
	/// </summary>
	/// <param name="s">S.</param>
	/// <param name="i_camera">I_camera.</param>
	public static GameObject CreateTextObj( string s, Vector3 i_world_pos, Camera i_camera , Color i_color )
	{
		// Always passes white here; CreateTextObjAppendColor forwards the caller's colour.
		return _CreateTextObj(s, i_world_pos, i_camera, new Color(1,1,1));
	}
	
	/// <summary>
	/// テキストを作る、色指定アリ使いにくい
	/// </summary>
	/// <param name="s">S.</param>
	/// <param name="i_world_pos">I_world_pos.</param>
	/// <param name="i_camera">I_camera.</param>
	/// <param name="i_color">I_color.</param>
	public static GameObject CreateTextObjAppendColor(string s, Vector3 i_world_pos, Camera i_camera , Color i_color )
	{
		return _CreateTextObj(s, i_world_pos, i_camera, i_color);
	}
	


}
