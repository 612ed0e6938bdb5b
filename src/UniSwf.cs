/*
 * Static helpers for a SWF display layer drawn through an overlay camera. Initialize must run
 * after the camera instance exists. It fits the stage to the screen, creates the layers, reapplies
 * the stored button state and hooks stage mouse-down to track usedMouse. The other helpers do
 * several jobs: they swap bitmaps into clips, build solid rectangles, convert between Unity screen
 * and stage coordinates, and nudge header, footer and text positions depending on screen ratio and
 * platform.
 */
using System.Collections;
using System.Collections.Generic;

using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using pumpkin.swf;

using UnityEngine;

using UniLinq;

public static class UniSwf
{
    /// <summary>
    /// A singleton loader that only serves SWFs already in the global context cache. The three
    /// material and unload calls go to the root loader.
    /// </summary>
    public class UniSwfPreloadAfterLoader : ISwfResourceLoader
    {
        private UniSwfPreloadAfterLoader(){}
        private static UniSwfPreloadAfterLoader _instance = new UniSwfPreloadAfterLoader();
        public static UniSwfPreloadAfterLoader instance { get { return _instance; } }

        public SwfAssetContext loadSWF(string swfUri)
        {
            // A cache miss returns null rather than loading the file, so the SWF has to be
            // preloaded first.
            Dictionary<string, SwfAssetContext> assets = MovieClipPlayer.getGlobalContextCache();
            if (assets.ContainsKey(swfUri))
            {
                return assets[swfUri];
            }
            return null;
        }

        public Material getMaterial(MovieClipPlayer player, SwfAssetContext assetContext, DisplayObjectInfo dispInfo, BitmapAssetInfo bmpInfo)
        {
            return MovieClipPlayer.rootResourceLoader.getMaterial(player, assetContext, dispInfo, bmpInfo);
        }

        public virtual Material getCharMaterial(BitmapTextField txt, SwfAssetContext assetContext
            , BitmapFontAssetInfo fontInfo, BitmapFontCharInfo charInfo, BitmapAssetInfo bmpInfo)
        {
            return MovieClipPlayer.rootResourceLoader.getCharMaterial(txt, assetContext, fontInfo, charInfo, bmpInfo);
        }

        public bool unloadSWF(string swfUri)
        {
            return MovieClipPlayer.rootResourceLoader.unloadSWF(swfUri);
        }
    }

    /// <summary>
    /// Set true by the stage mouse-down listener in Initialize. ReleaseCheckCoroutine clears it one
    /// frame after the press is released.
    /// </summary>
    public static bool usedMouse { get; private set; }
    public static void SetUsedMouse( bool _usedMouse ) {
        usedMouse = _usedMouse;
    }

    public static MovieClipOverlayCameraBehaviour instance { get { return MovieClipOverlayCameraBehaviour.instance; } }
    public static UniSwfLayerManager layer { get { return UniSwfLayerManager.instance; } }

    public static UniSwfPreloadAfterLoader loaderfp { get { return UniSwfPreloadAfterLoader.instance; } }

    /// <summary>
    /// An empty name returns the default instance. Any other name looks up a scene GameObject by
    /// that name and returns its overlay camera component.
    /// </summary>
    public static MovieClipOverlayCameraBehaviour GetInstance(string i_cameraName = "")
    {
        if (i_cameraName == string.Empty)
        {
            return instance;
        }

        GameObject go = GameObject.Find(i_cameraName);
        return go.GetComponent<MovieClipOverlayCameraBehaviour>();
    }

    public static void Initialize()
    {
        var cam = instance;
        // Without a camera instance nothing is set up, and the stage listener is not registered.
        if (cam == null) { return; }

        FitCamera(MovieClipOverlayCameraBehaviour.instance);
        layer.Create();
        // Layers are created just above, so this pushes the stored button flag onto them.
        // Otherwise a SetButtonActive call made before Initialize would not reach them.
        SetButtonActive(_buttonActive);

        // マウスダウンの際は、一瞬で離れた際にmCoroutineRunner空振りし、gDownedSomewhere残っちゃう。
        // UIマスクで軍団選択するときにマスクの外で離されると、そのまま画面遷移の有効化になっちゃう
        instance.stage.addEventListener(MouseEvent.MOUSE_DOWN, (CEvent e) =>
        {
            usedMouse = true;
            instance.StartCoroutine(ReleaseCheckCoroutine());
        });

        if( !MLLoadingCircle.GetInstance().IsInitialized()) {
            MLLoadingCircle.GetInstance().Initialize();
        }
        instance.StartCoroutine(AddLoadingLayer());
    }

    /// <summary>
    /// Adds the loading layer only when layer.loading already exists. Otherwise it just yields one
    /// frame and ends.
    /// </summary>
    private static IEnumerator AddLoadingLayer() {
        // 用意されているレイヤーの中でインデックスが最大になっている為最前面になるハズ
        if( layer.loading != null ) {
            // local時にカメラ初期化する前にこちら側が実行されてしまうので、一応初期化を行う
            MLLoadingCircle.GetInstance().AddLayer();
        } else {
            yield return null;
        }
    }

    private static IEnumerator ReleaseCheckCoroutine()
    {
        // Waits for the release of the press: touch 0 reaching Ended when any touch is present,
        // otherwise the left mouse button coming up.
        while (!(Input.touchCount > 0 ? Input.GetTouch(0).phase == TouchPhase.Ended : Input.GetMouseButtonUp(0)))
        {
            yield return null;
        }
        // The extra frame keeps usedMouse true for the whole release frame, so code checking it in
        // that frame still sees the press.
        yield return null;
        usedMouse = false;
    }

    /// <summary>
    /// A MovieClip is stopped first. Children are then removed from index 0 until none remain.
    /// </summary>
    public static void ClearChild(DisplayObjectContainer i_target)
    {
        if (i_target is MovieClip)
        {
            ((MovieClip)i_target).stop();
        }

        while (i_target.numChildren > 0)
        {
            i_target.removeChildAt(0);
        }
    }

    [ System.Obsolete]
    public static void FitHeaderMovieClip(DisplayObject target)
    {
        target.y -= FitMovieClipHelper();
    }

    [ System.Obsolete]
    public static void FitFooterMovieClip(DisplayObject target)
    {
        target.y += FitMovieClipHelper();
    }

    /// <summary>
    /// Clamps the height/width ratio to 1.5–1.775 and maps it linearly to 0–88. For example, a
    /// ratio of 1.6375 gives per 0.5 and returns 44.
    /// </summary>
    private static float FitMovieClipHelper()
    {
        var cam = MovieClipOverlayCameraBehaviour.instance;
        var dispSize = cam.stage.screenHeight / cam.stage.screenWidth;
        if (dispSize < 1.5f) dispSize = 1.5f;
        if (dispSize > 1.775f) dispSize = 1.775f;
        float per = (dispSize - 1.5f) / (1.775f - 1.5f);
        return 88f * per;
    }

    public static void OldFitHeaderMovieClip(DisplayObject target)
    {
        target.y += OldFitMovieClipHelper();
    }

    public static void OldFitFooterMovieClip(DisplayObject target)
    {
        target.y -= OldFitMovieClipHelper();
    }

    public static void OldFitParentMovieClip(DisplayObject target)
    {
        target.y -= 88f;
    }

    /// <summary>
    /// The inverse mapping of FitMovieClipHelper: ratio 1.5 returns 88 and ratio 1.775 returns 0.
    /// </summary>
    private static float OldFitMovieClipHelper()
    {
        var cam = MovieClipOverlayCameraBehaviour.instance;
        var dispSize = cam.stage.screenHeight / cam.stage.screenWidth;
        if (dispSize < 1.5f) dispSize = 1.5f;
        if (dispSize > 1.775f) dispSize = 1.775f;
        float per = 1 - (dispSize - 1.5f) / (1.775f - 1.5f);
        return 88f * per;
    }

    /// <summary>
    /// Only containers get the hook. When removed from the stage, the container and all its
    /// descendants lose every listener, and that includes this hook.
    /// </summary>
    public static void AddRemoveAllEventTrigger(DisplayObject mc)
    {
        if (mc is DisplayObjectContainer) {
            var cmc = (DisplayObjectContainer)mc;
            cmc.addEventListener(CEvent.REMOVED_FROM_STAGE, (e) =>
            {
                cmc.getAllChildrenAndSelf().Do(m => m.removeAllEventListeners());
            });
        }
    }

    /// <summary>
    /// Adjusts every descendant TextField's position, size and leading. In the editor, a size-28
    /// field moves up 3, gets leading 3 and shrinks to 27, and a size-29 field grows to 30. On
    /// devices, sizes from 19 up move down (8 on iPad, 5 otherwise), and size 22 becomes 21.
    /// </summary>
    public static void AdjustmentTextField(DisplayObjectContainer target)
    {
        IEnumerable<TextField> list = target.getAllChildren().OfType<TextField>();

        list.Do(@field =>
        {
            TextFormat format = @field.textFormat;

            if (Application.isEditor)
            {
                if (format.size >= 19) {
                    @field.y -= 3f;
                    format.leading = 3f;
                }
                else if (format.size <= 16) {
                    // Sizes 17 and 18 fall between these branches and keep their position.
                    @field.y -= 8f;
                }

                if (format.size > 27 && format.size <= 28)
                {
                    format.size = 27;
                }

                if (format.size > 28 && format.size <= 29)
                {
                    format.size = 30;
                }

                if (format.size >= 19) {
                    format.leading = 3f;
                }
            }
            else
            {
                // iOSに合わせてイメージサイズを調整
                if (format.size > 21 && format.size <= 22)
                {
                    format.size = 21;
                }

                if (format.size >= 19) {
                    if( Application.platform == RuntimePlatform.IPhonePlayer && SystemInfo.deviceModel.Contains("iPad") ) {
                        @field.y += 8f;
                    } else {
                        @field.y += 5f;
                    }
                    format.leading = 3f;
                } else if (format.size <= 16 && Application.platform == RuntimePlatform.Android) {
                    @field.y -= 1;
                }
            }

            // For every field, the font class name is cleared and leading is kept non-negative
            // before the format is assigned back.
            format.fontClassName = null;

            if (format.leading < 0) {
                format.leading = 0f;
            }

            @field.textFormat = format;
        });
    }

    /// <summary>
    /// Scales the stage uniformly so a 640 × 960 area (width × 1.5) fits the screen, then centers
    /// it on the spare axis. At 1080×1920, scaleW 1.6875 is below scaleH 2, giving x 0 and y (1920
    /// − 1620)/2 = 150.
    /// </summary>
    public static void FitCamera(MovieClipOverlayCameraBehaviour cam)
    {
        float width = (float)640;
        float height_min = width * 1.5f;
        float height_max = width * 1.775f;

        float scaleW = cam.stage.screenWidth / width;
        float scaleH = cam.stage.screenHeight / height_min;

        if (scaleW < scaleH)
        {
            cam.stageScale.x = cam.stageScale.y = scaleW;
            cam.stage.x = 0;
            cam.stage.y = (cam.stage.screenHeight - height_min * scaleW) / 2;
        }
        else
        {
            // Here the height limits the scale. At 1536×2048, the scale is 2048/960 ≈ 2.133, y
            // becomes 0 and x becomes (1536 − 1365.3)/2 ≈ 85.3.
            cam.stageScale.x = cam.stageScale.y = scaleH;
            cam.stage.y = (cam.stage.screenHeight - height_min * scaleH) / 2;
            cam.stage.x = (cam.stage.screenWidth - width * scaleH) / 2;
        }

        // Both offsets are kept at 0 or above.
        if (cam.stage.x < 0)
        {
            cam.stage.x = 0;
        }

        if (cam.stage.y < 0)
        {
            cam.stage.y = 0;
        }
    }

    public static UnityEngine.Texture ExchangeImage(MovieClip i_target, string i_target_image_path, float i_x = 0f, float i_y = 0f)
    {
        UnityEngine.Texture tex = (UnityEngine.Texture)Resources.Load(i_target_image_path);

        ExchangeImage(i_target, tex, i_x, i_y);

        return tex;
    }

    /// <summary>
    /// Draws the whole texture (UV 0–1) at its pixel size with its top-left at (i_x, i_y). Removing
    /// the children afterwards leaves only the drawn image in the clip.
    /// </summary>
    public static void ExchangeImage(MovieClip i_target, UnityEngine.Texture i_tex, float i_x = 0f, float i_y = 0f)
    {
        i_target.graphics.clear();
        i_target.graphics.drawRectUV(i_tex, new Rect(0f, 0f, 1f, 1f), new Rect(i_x, i_y, i_tex.width, i_tex.height));
        ClearChild(i_target);
    }

    public static UnityEngine.Texture ExchangeImageCenter(MovieClip i_target, string i_target_image_path, float i_x = 0f, float i_y = 0f)
    {
        UnityEngine.Texture tex = (UnityEngine.Texture)Resources.Load(i_target_image_path);

        ExchangeImageCenter(i_target, tex, i_x, i_y);

        return tex;
    }

    /// <summary>
    /// Shifts the origin by half the texture size so (i_x, i_y) becomes the center. A 100×60
    /// texture at (0,0) is drawn from (−50,−30).
    /// </summary>
    public static void ExchangeImageCenter(MovieClip i_target, UnityEngine.Texture i_tex, float i_x = 0f, float i_y = 0f)
    {
        i_x -= i_tex.width / 2f;
        i_y -= i_tex.height / 2f;

        ExchangeImage(i_target, i_tex, i_x, i_y);
    }

    /// <summary>
    /// Stretches the texture to the clip's width and height instead of the texture's own size.
    /// </summary>
    public static void ExchangeImageResize(MovieClip i_target, UnityEngine.Texture i_tex, float i_x = 0f, float i_y = 0f)
    {
        i_target.graphics.clear();
        i_target.graphics.drawRectUV(i_tex, new Rect(0f, 0f, 1f, 1f), new Rect(i_x, i_y, i_target.width, i_target.height));
        ClearChild(i_target);
    }

    /// <summary>
    /// The half-size offsets use the clip's size, read here before ExchangeImageResize clears the
    /// graphics.
    /// </summary>
    public static void ExchangeImageResizeCenter(MovieClip i_target, UnityEngine.Texture i_tex, float i_x = 0f, float i_y = 0f)
    {
        i_x -= i_target.width / 2;
        i_y -= i_target.height / 2;

        ExchangeImageResize(i_target, i_tex, i_x, i_y);
    }

    public static MovieClip CreateSolidRectangleMovieClip(float i_width, float i_height)
    {
        return CreateSolidRectangleMovieClip(0f, 0f, i_width, i_height);
    }

    public static MovieClip CreateSolidRectangleMovieClip(float i_x, float i_y, float i_width, float i_height)
    {
        return CreateSolidRectangleMovieClip(i_x, i_y, i_width, i_height, Color.black);
    }

    /// <summary>
    /// The clip is stopped so it stays on its single drawn frame.
    /// </summary>
    public static MovieClip CreateSolidRectangleMovieClip(float i_x, float i_y, float i_width, float i_height, Color color)
    {
        MovieClip mc = new MovieClip();
        mc.stop();
        mc.graphics.drawSolidRectangle(color, i_x, i_y, i_width, i_height);

        return mc;
    }

    /// <summary>
    /// Unity screen y grows upward from the bottom, so y is flipped against screenHeight before
    /// globalToLocal. A point with negative z, as Unity's WorldToScreenPoint gives behind the
    /// camera, is replaced by (−9999, −9999).
    /// </summary>
    public static Vector2 ConvertCoordinateUnityToUniSwf(Stage i_stage, Vector3 i_src_pos)
    {
        float x = i_src_pos.x;
        float y = -i_src_pos.y + i_stage.screenHeight;

        if (i_src_pos.z < 0f)
        {
            x = -9999f;
            y = -9999f;
        }

        return i_stage.globalToLocal(x, y);
    }

    /// <summary>
    /// Reverses the conversion above: stage-local to global, then y flipped back to Unity's
    /// bottom-origin screen space.
    /// </summary>
    public static Vector2 ConvertCoordinateUniSwfToUnity(Stage i_stage, Vector3 i_src_pos)
    {

        Vector2 res = i_stage.localToGlobal(i_src_pos);
        res.y = -res.y + i_stage.screenHeight;

        return res;
    }

    // trueで押せる
    private static bool _buttonActive = true;
    /// <summary>
    /// Stores the flag and sets mouseChildrenEnabled on every Sprite in the layer manager.
    /// Initialize reapplies it to newly created layers.
    /// </summary>
    public static void SetButtonActive(bool active) {
        _buttonActive = active;
        foreach (Sprite stage in layer)
        {
            stage.mouseChildrenEnabled = _buttonActive;
        }
    }
    public static bool GetButtonActive() {
        return _buttonActive;
    }

    public static void getChildMcDump(MovieClip i_root)
    {
        for (int i = 0; i < i_root.numChildren; i++)
        {
            DisplayObject dispObj = i_root.getChildAt(i);
            MovieClip mc = dispObj as MovieClip;

            if (mc != null)
            {
                getChildMcDump(mc);
            }
        }
    }

    /// <summary>
    /// Checks the rect against a screen-sized rect starting at (0,0), using Unity pixel dimensions.
    /// </summary>
    public static bool IsScreenCollision(Rect i_rect)
    {
        Rect screen_rect = new Rect(0f, 0f, (float)Screen.width, (float)Screen.height);
        return AppUtility.IsCollision(i_rect, screen_rect);
    }

    /// <summary>
    /// Sums the x and y offsets of the target and each ancestor up to, but not including, the
    /// stage. A clip at (10,5) inside a parent at (100,200) gives (110,205).
    /// </summary>
    public static Vector2 GetStagePos(DisplayObject target)
    {
        var result = new Vector2();
        while (target != target.stage)
        {
            result.x += target.x;
            result.y += target.y;
            target = target.parent;
        }

        return result;
    }

    public static void DumpMcPosition(MovieClip i_mc)
    {
    }

    /// <summary>
    /// UIコンポーネントからMovieClip名取得用（Linkageからの命名規約によるもの）  
    /// </summary>
    /// <returns>The instance name by linkage.</returns>
    /// <param name="i_linkage">I linkage.</param>
    public static string GetInstanceNameByLinkage(string i_linkage)
    {
        // Drops the first two characters of the linkage and prefixes "m_", so "c_Button" becomes
        // "m_Button". A linkage shorter than two characters throws.
        return "m_" + i_linkage.Substring(2);
    }
}
