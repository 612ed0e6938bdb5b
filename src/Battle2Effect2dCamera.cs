/*
 * Sets this camera up as an orthographic camera for the current screen size, then adds a second
 * camera beside it that draws only the BATTLE_UIOVERLAYEFFECT layer on top.
 */
using UnityEngine;

public class Battle2Effect2dCamera : MonoBehaviour
{
    public int m_screenwidth;
    public int m_screenheight;
    public Camera m_UiOverlayCamera;

	// Use this for initialization
	private void Start ()
    {
        this.m_screenwidth = Screen.width;
        this.m_screenheight = Screen.height;

        var cb = GetComponent<Camera>();

        SetOrthoCamera.Setup(cb, this.m_screenwidth, this.m_screenheight);

        var u = new GameObject("UiOverlayCamera");
        this.m_UiOverlayCamera = u.AddComponent<Camera>();
        u.transform.parent = this.transform.parent;   // 親は   キャンバス
        SetOrthoCamera.Setup(this.m_UiOverlayCamera, this.m_screenwidth, this.m_screenheight);
        // Depth 22 and clearFlags Nothing make it render after lower-depth cameras without
        // clearing their image; the clip planes are copied from the main camera.
        this.m_UiOverlayCamera.depth = 22;
        this.m_UiOverlayCamera.cullingMask = 1 << LayerMask.NameToLayer("BATTLE_UIOVERLAYEFFECT");
        this.m_UiOverlayCamera.clearFlags = CameraClearFlags.Nothing;
        this.m_UiOverlayCamera.orthographic = true;
        this.m_UiOverlayCamera.nearClipPlane = cb.nearClipPlane;
        this.m_UiOverlayCamera.farClipPlane = cb.farClipPlane;
    }
}
