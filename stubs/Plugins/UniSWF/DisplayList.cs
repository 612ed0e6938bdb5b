// Stand-in for the UniSWF Flash UI plug-in (pumpkin.display display list): the plug-in can't be had here; keeps the tree and its state, draws nothing.
using System;
using System.Collections.Generic;
using pumpkin.events;
using UnityEngine;

namespace pumpkin.display
{
    public class DisplayObject : EventDispatcher
    {
        public string name;
        public float x;
        public float y;
        public float scaleX = 1f;
        public float scaleY = 1f;
        public float rotation;
        public float alpha = 1f;
        public bool visible = true;
        public bool mouseEnabled = true;
        public Color colorTransform = Color.white;

        private static int lastDispId;
        public readonly int uniqueDispId = ++lastDispId;

        public DisplayObjectContainer parent { get; internal set; }

        internal override EventDispatcher eventParent { get { return parent; } }

        public virtual Stage stage
        {
            get
            {
                DisplayObject d = this;
                while (d.parent != null) { d = d.parent; }
                return d as Stage;
            }
        }

        // Size of the content (own drawing and children) in the parent's units; setting it scales the object.
        public virtual float width
        {
            get { return contentBounds().width * Math.Abs(scaleX); }
            set { float w = contentBounds().width; if (w > 0f) { scaleX = value / w; } }
        }

        public virtual float height
        {
            get { return contentBounds().height * Math.Abs(scaleY); }
            set { float h = contentBounds().height; if (h > 0f) { scaleY = value / h; } }
        }

        public virtual DisplayObject getChildByName(string name)
        {
            return null;
        }

        public void setColorTransformChildren(Color color)
        {
            colorTransform = color;
            var container = this as DisplayObjectContainer;
            if (container == null) { return; }
            for (int i = 0; i < container.numChildren; i++)
            {
                container.getChildAt(i).setColorTransformChildren(color);
            }
        }

        public Vector2 localToGlobal(Vector2 point)
        {
            float px = point.x, py = point.y;
            for (DisplayObject d = this; d != null; d = d.parent) { d.toParent(ref px, ref py); }
            return new Vector2(px, py);
        }

        public Vector2 globalToLocal(Vector2 point)
        {
            return globalToLocal(point.x, point.y);
        }

        public Vector2 globalToLocal(float gx, float gy)
        {
            var chain = new List<DisplayObject>();
            for (DisplayObject d = this; d != null; d = d.parent) { chain.Add(d); }
            for (int i = chain.Count - 1; i >= 0; i--) { chain[i].fromParent(ref gx, ref gy); }
            return new Vector2(gx, gy);
        }

        internal void toParent(ref float px, ref float py)
        {
            float sx = px * scaleX, sy = py * scaleY;
            double r = rotation * Math.PI / 180.0;
            float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
            px = x + sx * c - sy * s;
            py = y + sx * s + sy * c;
        }

        internal void fromParent(ref float px, ref float py)
        {
            float dx = px - x, dy = py - y;
            double r = rotation * Math.PI / 180.0;
            float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
            float lx = dx * c + dy * s, ly = -dx * s + dy * c;
            px = scaleX != 0f ? lx / scaleX : 0f;
            py = scaleY != 0f ? ly / scaleY : 0f;
        }

        // Bounds of the object's own content in its own coordinates (empty rect when there is none).
        internal virtual Rect contentBounds()
        {
            return new Rect(0f, 0f, 0f, 0f);
        }

        // Bounds in the parent's coordinates, or null when the object has no content.
        internal Rect? boundsInParent()
        {
            Rect b = contentBounds();
            if (b.width <= 0f && b.height <= 0f) { return null; }
            float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
            float[] xs = { b.x, b.x + b.width, b.x, b.x + b.width };
            float[] ys = { b.y, b.y, b.y + b.height, b.y + b.height };
            for (int i = 0; i < 4; i++)
            {
                float px = xs[i], py = ys[i];
                toParent(ref px, ref py);
                minX = Math.Min(minX, px); minY = Math.Min(minY, py);
                maxX = Math.Max(maxX, px); maxY = Math.Max(maxY, py);
            }
            return new Rect(minX, minY, maxX - minX, maxY - minY);
        }

        internal static Rect union(Rect? a, Rect b)
        {
            if (a == null) { return b; }
            Rect r = a.Value;
            float minX = Math.Min(r.x, b.x), minY = Math.Min(r.y, b.y);
            float maxX = Math.Max(r.x + r.width, b.x + b.width), maxY = Math.Max(r.y + r.height, b.y + b.height);
            return new Rect(minX, minY, maxX - minX, maxY - minY);
        }

        // The topmost object under a point given in the parent's coordinates, for mouse input.
        internal virtual DisplayObject hitTestTop(float px, float py)
        {
            if (!visible || !mouseEnabled) { return null; }
            float lx = px, ly = py;
            fromParent(ref lx, ref ly);
            Rect b = contentBounds();
            bool inside = (b.width > 0f || b.height > 0f) && lx >= b.x && lx <= b.x + b.width && ly >= b.y && ly <= b.y + b.height;
            return inside ? this : null;
        }

        internal virtual void collect(List<DisplayObject> into)
        {
            into.Add(this);
        }
    }

    public class DisplayObjectContainer : DisplayObject
    {
        private readonly List<DisplayObject> children = new List<DisplayObject>();

        public bool mouseChildrenEnabled = true;

        // Children outside this rectangle (own coordinates) are clipped; an empty rect clips nothing.
        public Rect clipRect;

        public int numChildren { get { return children.Count; } }

        public DisplayObject addChild(DisplayObject child)
        {
            return addChildAt(child, children.Count);
        }

        public DisplayObject addChildAt(DisplayObject child, int index)
        {
            if (child == null) { throw new ArgumentNullException("child"); }
            if (child == this || (child is DisplayObjectContainer && ((DisplayObjectContainer)child).contains(this)))
            {
                throw new ArgumentException("A display object can't be added to itself or to one of its children.");
            }
            if (child.parent == this)
            {
                setChildIndex(child, index);
                return child;
            }
            if (child.parent != null) { child.parent.removeChild(child); }
            index = Math.Max(0, Math.Min(index, children.Count));
            children.Insert(index, child);
            child.parent = this;
            return child;
        }

        public DisplayObject removeChild(DisplayObject child)
        {
            if (child == null || child.parent != this) { return child; }
            if (stage != null) { notifyRemovedFromStage(child); }
            children.Remove(child);
            child.parent = null;
            return child;
        }

        public DisplayObject removeChildAt(int index)
        {
            if (index < 0 || index >= children.Count) { return null; }
            return removeChild(children[index]);
        }

        public void removeAllChildren()
        {
            while (children.Count > 0) { removeChild(children[children.Count - 1]); }
        }

        private static void notifyRemovedFromStage(DisplayObject child)
        {
            var all = new List<DisplayObject>();
            child.collect(all);
            foreach (var d in all) { d.dispatchEvent(new CEvent(CEvent.REMOVED_FROM_STAGE)); }
        }

        public DisplayObject getChildAt(int index)
        {
            return index >= 0 && index < children.Count ? children[index] : null;
        }

        public T getChildAt<T>(int index) where T : DisplayObject
        {
            return getChildAt(index) as T;
        }

        public override DisplayObject getChildByName(string name)
        {
            foreach (var c in children)
            {
                if (c.name == name) { return c; }
            }
            return null;
        }

        public T getChildByName<T>(string name) where T : DisplayObject
        {
            return getChildByName(name) as T;
        }

        public int getChildIndex(DisplayObject child)
        {
            return children.IndexOf(child);
        }

        public void setChildIndex(DisplayObject child, int index)
        {
            if (!children.Remove(child)) { return; }
            children.Insert(Math.Max(0, Math.Min(index, children.Count)), child);
        }

        public bool contains(DisplayObject child)
        {
            for (var d = child; d != null; d = d.parent)
            {
                if (d == this) { return true; }
            }
            return false;
        }

        internal override Rect contentBounds()
        {
            Rect? r = ownBounds();
            foreach (var c in children)
            {
                Rect? b = c.boundsInParent();
                if (b != null) { r = union(r, b.Value); }
            }
            return r ?? new Rect(0f, 0f, 0f, 0f);
        }

        internal virtual Rect? ownBounds()
        {
            return null;
        }

        internal override DisplayObject hitTestTop(float px, float py)
        {
            if (!visible || !mouseEnabled) { return null; }
            float lx = px, ly = py;
            fromParent(ref lx, ref ly);
            bool clipped = (clipRect.width > 0f || clipRect.height > 0f) &&
                !(lx >= clipRect.x && lx <= clipRect.x + clipRect.width && ly >= clipRect.y && ly <= clipRect.y + clipRect.height);
            if (!clipped)
            {
                for (int i = children.Count - 1; i >= 0; i--)
                {
                    var hit = children[i].hitTestTop(lx, ly);
                    if (hit != null) { return mouseChildrenEnabled ? hit : this; }
                }
            }
            Rect? own = ownBounds();
            if (own != null && lx >= own.Value.x && lx <= own.Value.x + own.Value.width && ly >= own.Value.y && ly <= own.Value.y + own.Value.height)
            {
                return this;
            }
            return null;
        }

        internal override void collect(List<DisplayObject> into)
        {
            into.Add(this);
            foreach (var c in children.ToArray()) { c.collect(into); }
        }
    }

    public class Sprite : DisplayObjectContainer
    {
        private Graphics _graphics;
        public bool buttonMode;

        internal static Sprite dragging;
        internal bool dragLockCenter;
        internal Rect? dragBounds;
        internal Vector2 dragOffset;

        public Graphics graphics
        {
            get
            {
                if (_graphics == null) { _graphics = new Graphics(); }
                return _graphics;
            }
        }

        public void startDrag(bool lockCenter, Rect bounds)
        {
            dragging = this;
            dragLockCenter = lockCenter;
            dragBounds = (bounds.width > 0f || bounds.height > 0f) ? bounds : (Rect?)null;
            dragOffset = new Vector2(float.NaN, float.NaN);
        }

        public void stopDrag()
        {
            if (dragging == this) { dragging = null; }
        }

        // Moves the dragged sprite under a pointer given in global coordinates.
        internal void dragTo(float gx, float gy)
        {
            Vector2 p = parent != null ? parent.globalToLocal(gx, gy) : new Vector2(gx, gy);
            if (float.IsNaN(dragOffset.x))
            {
                dragOffset = dragLockCenter ? new Vector2(0f, 0f) : new Vector2(p.x - x, p.y - y);
            }
            float nx = p.x - dragOffset.x, ny = p.y - dragOffset.y;
            if (dragBounds != null)
            {
                Rect b = dragBounds.Value;
                nx = Math.Max(b.x, Math.Min(b.x + b.width, nx));
                ny = Math.Max(b.y, Math.Min(b.y + b.height, ny));
            }
            x = nx;
            y = ny;
        }

        internal override Rect? ownBounds()
        {
            return _graphics != null ? _graphics.bounds() : null;
        }
    }

    public class Stage : DisplayObjectContainer
    {
        internal float fps = 30f;
        private float pending;

        public override Stage stage { get { return this; } }

        public float screenWidth { get { return Screen.width; } }
        public float screenHeight { get { return Screen.height; } }
        public float stageWidth { get { return Screen.width; } }
        public float stageHeight { get { return Screen.height; } }

        // Plays the display list for the elapsed time: clips step at the stage's frame rate and ENTER_FRAME goes to every object.
        internal void advance(float deltaTime)
        {
            pending += deltaTime;
            float step = fps > 0f ? 1f / fps : 0f;
            int steps = 0;
            while (pending >= step && steps < 4)
            {
                pending -= step;
                steps++;
                frame();
            }
            if (steps == 4) { pending = 0f; }
        }

        private void frame()
        {
            var all = new List<DisplayObject>();
            collect(all);
            foreach (var d in all)
            {
                var clip = d as pumpkin.swf.MovieClipPlayer;
                if (clip != null && clip.stage == this) { clip.advanceFrame(); }
            }
            foreach (var d in all)
            {
                if (d.stage == this) { d.dispatchEvent(new CEvent(CEvent.ENTER_FRAME)); }
            }
        }
    }

    public class GraphicsDrawOP
    {
        public Color color;
        public Texture texture;
        public Rect uv;
        public Rect rect;
    }

    // Records the drawing calls (rectangles) so that sizes and hit tests follow them; nothing is drawn.
    public class Graphics
    {
        private readonly List<GraphicsDrawOP> ops = new List<GraphicsDrawOP>();

        public GraphicsDrawOP drawSolidRectangle(Color color, float x, float y, float width, float height)
        {
            var op = new GraphicsDrawOP { color = color, rect = new Rect(x, y, width, height) };
            ops.Add(op);
            return op;
        }

        public GraphicsDrawOP drawSolidRectangle(Color color, Vector4 rect)
        {
            return drawSolidRectangle(color, rect.x, rect.y, rect.z, rect.w);
        }

        public GraphicsDrawOP drawRectUV(Texture texture, Rect uv, Rect rect)
        {
            var op = new GraphicsDrawOP { color = Color.white, texture = texture, uv = uv, rect = rect };
            ops.Add(op);
            return op;
        }

        public void clear()
        {
            ops.Clear();
        }

        internal Rect? bounds()
        {
            Rect? r = null;
            foreach (var op in ops) { r = DisplayObject.union(r, op.rect); }
            return r;
        }
    }
}
