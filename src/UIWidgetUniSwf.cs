/*
 * Draws a MeshFilter mesh as an NGUI widget. Vertices and UVs are copied every fill, material and
 * shader come from the renderer's shared material, and OnUpdate sets mChanged each frame so NGUI
 * refills the geometry.
 */
using UnityEngine;

/// <summary>
/// MeshFilterのメッシュをそのままNGUIのUIWidgetとして描画する。
/// 色は頂点色ではなく、ウィジェットの描画色を使う。
/// </summary>

public class UIWidgetUniSwf : UIWidget
{
    public override Material material { get { return renderer.sharedMaterial; } }
    public override Shader shader     { get { return ((renderer.sharedMaterial != null) ? renderer.sharedMaterial.shader : null); } }

	protected override void OnUpdate ()
	{
		base.OnUpdate ();
		mChanged = true;
	}

	public override void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
	{
		var mesh = GetComponent<MeshFilter>().mesh;

		verts.Clear ();
		uvs.Clear ();
		cols.Clear ();

		foreach (var v in mesh.vertices)
		{
			verts.Add (v);
		}

		foreach (var v in mesh.uv)
		{
			uvs.Add (v);
		}

		// 頂点の数だけウィジェットの描画色を入れる
		foreach (var v in mesh.colors)
		{
			cols.Add (DrawingColor ());
		}
	}
	
	Color32 DrawingColor()
	{
		Color		col				= this.color;
		col.a						= this.finalAlpha;
		
		col							= NGUITools.ApplyPMA(col);
		
		// Same conversion as the movie clip: in linear space 0.5 becomes about 0.22.
		if (QualitySettings.activeColorSpace == ColorSpace.Linear)
		{
			col.r = Mathf.Pow(col.r, 2.2f);
			col.g = Mathf.Pow(col.g, 2.2f);
			col.b = Mathf.Pow(col.b, 2.2f);
		}
		
		return col;
	}
}
