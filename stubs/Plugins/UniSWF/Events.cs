// Stand-in for the UniSWF Flash UI plug-in (pumpkin.events): the plug-in can't be had here; listeners and dispatch work, Flash-style.
using System.Collections.Generic;

namespace pumpkin.events
{
    public class EventDelegate
    {
        public EventDispatcher.EventCallback callback;
        public bool useCapture;

        public EventDelegate(EventDispatcher.EventCallback callback, bool useCapture)
        {
            this.callback = callback;
            this.useCapture = useCapture;
        }
    }

    public class EventDispatcher
    {
        public delegate void EventCallback(CEvent e);

        private Dictionary<string, List<EventDelegate>> listeners;

        // The next object up the chain for capture and bubbling (the display parent).
        internal virtual EventDispatcher eventParent { get { return null; } }

        public void addEventListener(string type, EventCallback callback)
        {
            addEventListener(type, callback, false);
        }

        public void addEventListener(string type, EventCallback callback, bool useCapture)
        {
            if (callback == null) { return; }
            if (listeners == null) { listeners = new Dictionary<string, List<EventDelegate>>(); }
            List<EventDelegate> list;
            if (!listeners.TryGetValue(type, out list))
            {
                list = new List<EventDelegate>();
                listeners[type] = list;
            }
            foreach (var d in list)
            {
                if (d.useCapture == useCapture && d.callback == callback) { return; }
            }
            list.Add(new EventDelegate(callback, useCapture));
        }

        public void removeEventListener(string type, EventCallback callback)
        {
            removeListener(type, callback, null);
        }

        public void removeEventListener(string type, EventCallback callback, bool useCapture)
        {
            removeListener(type, callback, useCapture);
        }

        private void removeListener(string type, EventCallback callback, bool? useCapture)
        {
            List<EventDelegate> list;
            if (listeners == null || !listeners.TryGetValue(type, out list)) { return; }
            list.RemoveAll(d => d.callback == callback && (useCapture == null || d.useCapture == useCapture.Value));
            if (list.Count == 0) { listeners.Remove(type); }
        }

        public void removeAllEventListeners(string type)
        {
            if (listeners != null) { listeners.Remove(type); }
        }

        public bool hasEventListener(string type)
        {
            List<EventDelegate> list;
            return listeners != null && listeners.TryGetValue(type, out list) && list.Count > 0;
        }

        public Dictionary<string, List<EventDelegate>> getEventListeners()
        {
            return listeners;
        }

        // Capture phase (root down to the parent), target, then bubbling (parent up to the root) when the event bubbles.
        public bool dispatchEvent(CEvent e)
        {
            if (e == null) { return false; }
            e.target = this;
            var path = new List<EventDispatcher>();
            if (e.bubbles)
            {
                for (var p = eventParent; p != null; p = p.eventParent) { path.Add(p); }
                for (int i = path.Count - 1; i >= 0; i--) { path[i].invoke(e, true); }
            }
            invoke(e, false);
            for (int i = 0; i < path.Count; i++) { path[i].invoke(e, false); }
            return true;
        }

        private void invoke(CEvent e, bool capture)
        {
            List<EventDelegate> list;
            if (listeners == null || !listeners.TryGetValue(e.type, out list)) { return; }
            e.currentTarget = this;
            foreach (var d in list.ToArray())
            {
                if (d.useCapture == capture) { d.callback(e); }
            }
        }
    }

    public class CEvent
    {
        public const string ENTER_FRAME = "enterFrame";
        public const string REMOVED_FROM_STAGE = "removedFromStage";
        public const string COMPLETE = "complete";

        public string type;
        public bool bubbles;
        public object target;
        public object currentTarget;

        public CEvent(string type) : this(type, false) { }

        public CEvent(string type, bool bubbles)
        {
            this.type = type;
            this.bubbles = bubbles;
        }
    }

    public class MouseEvent : CEvent
    {
        public const string CLICK = "click";
        public const string MOUSE_DOWN = "mouseDown";
        public const string MOUSE_UP = "mouseUp";
        public const string MOUSE_MOVE = "mouseMove";
        public const string MOUSE_ENTER = "mouseEnter";
        public const string MOUSE_LEAVE = "mouseLeave";

        public float stageX;
        public float stageY;

        public MouseEvent(string type, float stageX, float stageY) : base(type, true)
        {
            this.stageX = stageX;
            this.stageY = stageY;
        }
    }

    public class ErrorEvent : CEvent
    {
        public const string ERROR = "error";

        public string text;

        public ErrorEvent(string type, string text) : base(type)
        {
            this.text = text;
        }
    }
}
