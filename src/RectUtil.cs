/*
 * Builds Rects: it grows a rect to include a point, maps the mouse into a rect's 0 to 1 space, and
 * places a rect of a given size on the screen with y counting down from the top.
 */
using System;
using UnityEngine;

public static class RectUtil
{
    /// <summary>
    /// Example: rect (0,0,2,2) and point (3,-1) give Rect(0,-1,3,3); a point already inside returns
    /// the same bounds.
    /// </summary>
    public static Rect Combine( Rect rect, Vector2 pos )
    {
        float l = (pos.x < rect.xMin) ? pos.x : rect.xMin;
        float r = (pos.x > rect.xMax) ? pos.x : rect.xMax;
        float t = (pos.y > rect.yMax) ? pos.y : rect.yMax;
        float b = (pos.y < rect.yMin) ? pos.y : rect.yMin;

        Rect result = new Rect(l, b, r - l, t - b);
        return result;
    }

    public static Vector2? GetMousePositionTo01(Rect rect, Vector3 mousepos, int? screen_height = null)
    {
        int h = screen_height.HasValue ? screen_height.Value : Screen.height;
        // Flips y because mouse positions count up from the bottom while the rect is taken to
        // count down from the top; for example, height 100 and mouse (30,80) become (30,20), which
        // maps to (0.5,0.5) in rect (20,10,20,20).
        Vector2 pos = new Vector2(mousepos.x, h - mousepos.y);
        if (rect.Contains(pos) == true)
        {
            return new Vector2((pos.x - rect.min.x) / rect.width, (pos.y - rect.min.y) / rect.height);
        }
        return null;
    }

    /// <summary>
    /// 画面の中央に矩形を配置する
    /// </summary>
    public static Rect GetCenterRectOnScreen(float w, float h)
    {
        return new Rect((Screen.width - w) / 2, (Screen.height - h) / 2, w, h);
    }
    /// <summary>
    /// 画面の下部に矩形を配置する
    /// </summary>
    public static Rect GetBottomRectOnScreen(float w, float h)
    {
        return new Rect((Screen.width - w) / 2, (Screen.height - h), w, h);
    }
    /// <summary>
    /// 画面の上部に矩形を配置する
    /// </summary>
    public static Rect GetTopRectOnScreen(float w, float h)
    {
        return new Rect((Screen.width - w) / 2, 0, w, h);
    }
}
