/*
 * Feeds geometry built elsewhere into NGUI. The caller passes vertex, UV and color arrays to
 * SetOnFillParam. NGUI calls OnFill to copy them into its buffers, and OnUpdate keeps that refill
 * happening. Material and shader come from the two override fields.
 */
using UnityEngine;

public class UIMovieClipWidget : UIWidget
{
    public MeshFilter meshFilter;

    private UnityEngine.Vector3[] verts;
    private UnityEngine.Vector2[] uvs;
    private UnityEngine.Color32[] cols;
    private int[] triangles;

    public Material overrideMaterial;
    public Shader overrideShader;

    int materialNumber = 3;

    public override Material material
    {
        get
        {
            return overrideMaterial;
        }
    }

    public override Shader shader
    {
        get
        {
            return overrideShader;
        }
    }

    void Awake()
    {
        meshFilter = gameObject.GetComponent<MeshFilter>();
    }

    /// <summary>
    /// Setting mChanged on every update marks the geometry dirty, so OnFill copies the latest
    /// arrays again.
    /// </summary>
    override protected void OnUpdate()
    {
        base.OnUpdate();

        // 今はUpdateは使われていないので適当
        this.mChanged = true;
    }
    
    /// <summary>
    /// Call this before the first OnFill, because OnFill loops over these arrays. The widget stores
    /// the caller's array references, so the caller's later edits appear on the next fill.
    /// </summary>
    public void SetOnFillParam(Vector3[] verts, Vector2[] uvs, Color32[] cols, int[] triangles)
    {
        this.verts = verts;
        this.uvs = uvs;
        this.cols = cols;
        this.triangles = triangles;
    }

    public override void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
    {
        verts.Clear();
        uvs.Clear();
        cols.Clear();

        foreach(Vector3 vert in this.verts)
        {
            verts.Add(vert);
        }

        foreach(Vector2 uv in this.uvs)
        {
            uvs.Add(uv);
        }

        foreach(Color32 col in this.cols)
        {
            cols.Add(DrawingColor(col));
        }
    }

    /// <summary>
    /// Only the alpha of the incoming color is used. For example, finalAlpha 0.8 and vertex alpha
    /// 128 give 0.8 × 128/255 ≈ 0.40. The widget's RGB is then premultiplied by that alpha.
    /// </summary>
    Color32 DrawingColor(Color32 col)
    {
        Color tempCol = color;
        tempCol.a = finalAlpha * (col.a / 255f);
        tempCol = NGUITools.ApplyPMA(tempCol);
        // The power curve is applied only when the project renders in Linear color space.
        if (QualitySettings.activeColorSpace == ColorSpace.Linear)
        {
            tempCol.r = Mathf.Pow(tempCol.r, 2.2f);
            tempCol.g = Mathf.Pow(tempCol.g, 2.2f);
            tempCol.b = Mathf.Pow(tempCol.b, 2.2f);
        }

        return tempCol;
    }
}
