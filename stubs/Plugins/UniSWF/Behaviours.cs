// Stand-in for the UniSWF Flash UI plug-in (MovieClipBehaviour, MovieClipOverlayCameraBehaviour): the plug-in can't be had here; each owns a stage that plays per frame and takes pointer input, nothing is drawn.
using pumpkin.display;
using pumpkin.events;
using pumpkin.swf;
using UnityEngine;

public class MovieClipBehaviour : MonoBehaviour
{
    public string swf;
    public string symbolName;
    public Vector2 drawScale = Vector2.one;
    public bool useFastRenderer = true;
    public bool editorPreview;
    public bool enableKeyboard;
    public bool enableMouse;

    public MovieClip movieClip;

    private Stage _stage;
    private readonly SwfPointerInput pointer = new SwfPointerInput();

    public Stage stage
    {
        get
        {
            if (_stage == null) { _stage = new Stage(); }
            return _stage;
        }
    }

    // Loads the clip named by swf/symbolName when there is none yet and puts the clip on the stage.
    public virtual void Awake()
    {
        if (movieClip == null && !string.IsNullOrEmpty(swf) && !string.IsNullOrEmpty(symbolName))
        {
            movieClip = new MovieClip(swf, symbolName);
        }
        if (movieClip != null && movieClip.parent == null) { stage.addChild(movieClip); }
    }

    public virtual void Update()
    {
        if (enableKeyboard) { handleKeyboardInput(); }
        if (enableMouse) { handleUserInput(); }
        renderFrame();
    }

    public MovieClip loadMovieClip(string linkage)
    {
        stage.removeAllChildren();
        var uri = new SwfURI(linkage);
        swf = uri.swf;
        symbolName = uri.linkage;
        movieClip = new MovieClip(linkage);
        stage.addChild(movieClip);
        return movieClip;
    }

    // No script listens for keyboard events, so there is nothing to dispatch.
    public void handleKeyboardInput() { }

    public void handleUserInput()
    {
        pointer.update(stage);
    }

    // Plays the stage for this frame's time; nothing is drawn.
    public void renderFrame()
    {
        stage.advance(Time.deltaTime);
    }
}

public class MovieClipOverlayCameraBehaviour : MonoBehaviour
{
    public static MovieClipOverlayCameraBehaviour instance;

    public bool enableKeyboard;
    public bool enableMouse = true;
    public Vector2 stageScale = Vector2.one;

    private Stage _stage;
    private readonly SwfPointerInput pointer = new SwfPointerInput();

    public Stage stage
    {
        get
        {
            if (_stage == null) { _stage = new Stage(); }
            return _stage;
        }
    }

    public float fps { get { return stage.fps; } }

    public void setFps(float fps)
    {
        stage.fps = fps;
    }

    public virtual void Awake()
    {
        if (instance == null) { instance = this; }
    }

    public virtual void Update()
    {
        if (enableKeyboard) { handleKeyboardInput(); }
        if (enableMouse) { handleUserInput(); }
        renderFrame();
    }

    public virtual void OnDestroy()
    {
        if (instance == this) { instance = null; }
    }

    // No script listens for keyboard events, so there is nothing to dispatch.
    public void handleKeyboardInput() { }

    public void handleUserInput()
    {
        applyScale();
        pointer.update(stage);
    }

    public void renderFrame()
    {
        applyScale();
        stage.advance(Time.deltaTime);
    }

    private void applyScale()
    {
        stage.scaleX = stageScale.x;
        stage.scaleY = stageScale.y;
    }
}

// Pointer (first touch, else the mouse) turned into MouseEvents on the object under it, in stage coordinates (y down).
internal class SwfPointerInput
{
    private DisplayObject over;
    private DisplayObject pressed;
    private Vector2 last = new Vector2(float.NaN, float.NaN);

    public void update(Stage stage)
    {
        Vector2 pos;
        bool down, up;
        if (Input.touchCount > 0)
        {
            Touch t = Input.GetTouch(0);
            pos = t.position;
            down = t.phase == TouchPhase.Began;
            up = t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled;
        }
        else
        {
            pos = Input.mousePosition;
            down = Input.GetMouseButtonDown(0);
            up = Input.GetMouseButtonUp(0);
        }
        float gx = pos.x, gy = Screen.height - pos.y;

        if (Sprite.dragging != null) { Sprite.dragging.dragTo(gx, gy); }

        DisplayObject target = hit(stage, gx, gy);
        bool moved = gx != last.x || gy != last.y;
        last = new Vector2(gx, gy);

        if (target != over)
        {
            if (over != null) { over.dispatchEvent(new MouseEvent(MouseEvent.MOUSE_LEAVE, gx, gy)); }
            over = target;
            if (over != null) { over.dispatchEvent(new MouseEvent(MouseEvent.MOUSE_ENTER, gx, gy)); }
        }
        if (moved && target != null) { target.dispatchEvent(new MouseEvent(MouseEvent.MOUSE_MOVE, gx, gy)); }
        if (down)
        {
            pressed = target ?? stage;
            pressed.dispatchEvent(new MouseEvent(MouseEvent.MOUSE_DOWN, gx, gy));
        }
        if (up)
        {
            var upTarget = target ?? stage;
            upTarget.dispatchEvent(new MouseEvent(MouseEvent.MOUSE_UP, gx, gy));
            if (pressed != null && (pressed == upTarget || (pressed is DisplayObjectContainer && ((DisplayObjectContainer)pressed).contains(upTarget))))
            {
                pressed.dispatchEvent(new MouseEvent(MouseEvent.CLICK, gx, gy));
            }
            pressed = null;
        }
    }

    // The stage's own transform applies (its x, y and scale place it on the screen).
    private static DisplayObject hit(Stage stage, float gx, float gy)
    {
        return stage.hitTestTop(gx, gy);
    }
}
