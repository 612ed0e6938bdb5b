// Stand-in for the UniSWF Flash UI plug-in (MovieClipPlayer, MovieClip, WWWMovieClip): the plug-in can't be had here; timelines (frames, labels, frame scripts, stop frames) play, nothing is drawn.
using System;
using System.Collections.Generic;
using pumpkin.display;
using pumpkin.events;

namespace pumpkin.swf
{
    public class MovieClipPlayer : Sprite
    {
        private static ISwfResourceLoader _rootResourceLoader = new BuiltinResourceLoader();
        private static readonly Dictionary<string, SwfAssetContext> globalContextCache = new Dictionary<string, SwfAssetContext>();

        public static ISwfResourceLoader rootResourceLoader
        {
            get { return _rootResourceLoader; }
            set { _rootResourceLoader = value ?? new BuiltinResourceLoader(); }
        }

        public static Dictionary<string, SwfAssetContext> getGlobalContextCache()
        {
            return globalContextCache;
        }

        public static bool unloadSwf(string swf)
        {
            globalContextCache.Remove(swf);
            return rootResourceLoader.unloadSWF(swf);
        }

        private int frames = 1;
        private Dictionary<string, int> labels = new Dictionary<string, int>();
        private HashSet<int> stops = new HashSet<int>();
        private readonly Dictionary<int, List<EventDispatcher.EventCallback>> frameScripts = new Dictionary<int, List<EventDispatcher.EventCallback>>();
        private int _currentFrame = 1;
        private bool playing = true;
        private bool scriptsPending;

        public bool looping = true;

        // Takes the timeline of a symbol; a missing symbol leaves one empty frame and no labels.
        internal void setTimeline(SwfSymbol symbol)
        {
            frames = symbol != null ? Math.Max(1, symbol.frameCount) : 1;
            labels = symbol != null ? new Dictionary<string, int>(symbol.labels) : new Dictionary<string, int>();
            stops = symbol != null ? new HashSet<int>(symbol.stops) : new HashSet<int>();
            _currentFrame = 1;
        }

        // Setting it moves the playhead and keeps the play state.
        public int currentFrame
        {
            get { return _currentFrame; }
            set { seek(value); }
        }
        public int totalFrames { get { return frames; } }
        public bool isPlaying { get { return playing; } }

        public int getTotalFrames()
        {
            return frames;
        }

        // The label of the current frame, or of the nearest labelled frame before it; null when there is none.
        public string currentLabel
        {
            get
            {
                string best = null;
                int bestFrame = 0;
                foreach (var kv in labels)
                {
                    if (kv.Value <= _currentFrame && kv.Value > bestFrame)
                    {
                        best = kv.Key;
                        bestFrame = kv.Value;
                    }
                }
                return best;
            }
        }

        // The frame number of a label, 0 when the clip has no such label.
        public int getFrameLabel(string label)
        {
            int f;
            return label != null && labels.TryGetValue(label, out f) ? f : 0;
        }

        public void play() { playing = true; }
        public void stop() { playing = false; }

        public void gotoAndPlay(int frame) { seek(frame); playing = true; }
        public void gotoAndPlay(string label) { seek(label); playing = true; }
        public void gotoAndPlay(object frame) { seek(frame); playing = true; }
        public void gotoAndStop(int frame) { seek(frame); playing = false; }
        public void gotoAndStop(string label) { seek(label); playing = false; }
        public void gotoAndStop(object frame) { seek(frame); playing = false; }

        public void nextFrame() { seek(_currentFrame + 1); playing = false; }
        public void prevFrame() { seek(_currentFrame - 1); playing = false; }

        public void playAll()
        {
            play();
            forEachChildClip(c => c.playAll());
        }

        public void stopAll()
        {
            stop();
            forEachChildClip(c => c.stopAll());
        }

        private void forEachChildClip(Action<MovieClipPlayer> action)
        {
            for (int i = 0; i < numChildren; i++)
            {
                var c = getChildAt(i) as MovieClipPlayer;
                if (c != null) { action(c); }
            }
        }

        private void seek(object frame)
        {
            if (frame is string) { seek((string)frame); }
            else if (frame != null) { seek(Convert.ToInt32(frame)); }
        }

        // An unknown label leaves the playhead where it is.
        private void seek(string label)
        {
            int f = getFrameLabel(label);
            if (f > 0) { seek(f); }
        }

        private void seek(int frame)
        {
            int f = clampFrame(frame);
            if (f != _currentFrame)
            {
                _currentFrame = f;
                scriptsPending = true;
            }
        }

        private int clampFrame(int frame)
        {
            return Math.Max(1, Math.Min(frames, frame));
        }

        public void addFrameScript(int frame, EventDispatcher.EventCallback callback)
        {
            int f = clampFrame(frame);
            List<EventDispatcher.EventCallback> list;
            if (!frameScripts.TryGetValue(f, out list))
            {
                list = new List<EventDispatcher.EventCallback>();
                frameScripts[f] = list;
            }
            if (!list.Contains(callback)) { list.Add(callback); }
        }

        public void addFrameScript(string label, EventDispatcher.EventCallback callback)
        {
            int f = getFrameLabel(label);
            if (f > 0) { addFrameScript(f, callback); }
        }

        public void removeFrameScript(int frame, EventDispatcher.EventCallback callback)
        {
            List<EventDispatcher.EventCallback> list;
            if (frameScripts.TryGetValue(clampFrame(frame), out list)) { list.Remove(callback); }
        }

        // One frame of the timeline: a frame reached by goto shows (and runs its scripts) first, then playback moves on.
        // A frame with a stop action in the SWF's timeline halts playback once it is shown, unless a script moved on from it.
        internal void advanceFrame()
        {
            if (scriptsPending)
            {
                scriptsPending = false;
                enterFrame();
                return;
            }
            if (!playing || frames <= 1) { return; }
            if (_currentFrame < frames) { _currentFrame++; }
            else if (looping) { _currentFrame = 1; }
            else { playing = false; return; }
            enterFrame();
        }

        private void enterFrame()
        {
            int f = _currentFrame;
            runScripts();
            if (!scriptsPending && _currentFrame == f && stops.Contains(f)) { playing = false; }
        }

        private void runScripts()
        {
            List<EventDispatcher.EventCallback> list;
            if (!frameScripts.TryGetValue(_currentFrame, out list)) { return; }
            foreach (var cb in list.ToArray()) { cb(new CEvent(CEvent.ENTER_FRAME) { target = this, currentTarget = this }); }
        }
    }
}

namespace pumpkin.display
{
    using pumpkin.swf;

    public class MovieClip : MovieClipPlayer
    {
        public SwfURI swfUri { get; private set; }
        private SwfAssetContext context;

        public MovieClip()
        {
            swfUri = new SwfURI(string.Empty);
        }

        public MovieClip(string linkage) : this(new SwfURI(linkage)) { }

        public MovieClip(string swf, string symbolName) : this(new SwfURI(swf + ":" + symbolName)) { }

        public MovieClip(SwfURI uri) : this(MovieClipPlayer.rootResourceLoader, uri) { }

        public MovieClip(ISwfResourceLoader resourceLoader, string linkage) : this(resourceLoader, new SwfURI(linkage)) { }

        public MovieClip(SwfAssetContext context, string symbolName)
        {
            swfUri = new SwfURI((context != null ? context.swfUri : string.Empty) + ":" + symbolName);
            build(context);
        }

        private MovieClip(ISwfResourceLoader resourceLoader, SwfURI uri)
        {
            swfUri = uri;
            var loader = resourceLoader ?? MovieClipPlayer.rootResourceLoader;
            build(string.IsNullOrEmpty(uri.swf) ? null : loader.loadSWF(uri.swf));
        }

        private void build(SwfAssetContext ctx)
        {
            context = ctx;
            SwfSymbol symbol = ctx != null ? ctx.getSymbol(swfUri.linkage) : null;
            setTimeline(symbol);
            if (symbol == null) { return; }
            foreach (var info in symbol.children)
            {
                DisplayObject child;
                if (info.text != null)
                {
                    var tf = new BitmapTextField();
                    tf.width = info.width;
                    tf.height = info.height;
                    tf.text = info.text;
                    child = tf;
                }
                else
                {
                    child = new MovieClip(ctx, info.symbolName);
                }
                child.name = info.name;
                child.x = info.x;
                child.y = info.y;
                child.scaleX = info.scaleX;
                child.scaleY = info.scaleY;
                child.rotation = info.rotation;
                child.alpha = info.alpha;
                addChild(child);
            }
        }

        // A fresh copy of the same symbol from the same asset.
        public MovieClip newInstance()
        {
            return context != null ? new MovieClip(context, swfUri.linkage) : new MovieClip(swfUri);
        }
    }

    // A clip whose SWF comes from a URL. SWF data can't be read here, so it stays blank and reports ErrorEvent.ERROR once it is on a stage.
    public class WWWMovieClip : MovieClip
    {
        private bool reported;

        public WWWMovieClip(string url, string symbolName)
        {
            addEventListener(CEvent.ENTER_FRAME, onFrame);
            this.url = url;
            this.symbolName = symbolName;
        }

        public string url { get; private set; }
        public string symbolName { get; private set; }

        private void onFrame(CEvent e)
        {
            if (reported) { return; }
            reported = true;
            removeEventListener(CEvent.ENTER_FRAME, onFrame);
            dispatchEvent(new ErrorEvent(ErrorEvent.ERROR, "SWF data can't be loaded: " + url));
        }
    }
}
