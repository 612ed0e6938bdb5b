/*
 * Extension methods for finding and walking display-tree children and for clearing listeners.
 * getChildByPath resolves slash-separated names one step at a time. getChildren and
 * getAllChildrenAndSelf are lazy iterators, and the latter recurses through nested containers.
 * removeAllEventListeners clears every event type the dispatcher reports.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace pumpkin.display
{
    internal static partial class UniSwfExtensions
    {
        /// <summary>
        /// pathで指定したオブジェクトを返す
        /// 見つからなければnullを返す
        /// </summary>
        public static DisplayObject getChildByPath(this DisplayObject mc, string path)
        {
            return mc.getChildByPath<DisplayObject>(path);
        }

        public static T getChildByPath<T>(this DisplayObject mc, string path) where T : DisplayObject
        {
            // Each segment is either ".." for the parent or a child name; "../panel/title" goes up
            // one level and then down two. A null at any step ends the search. A leading or
            // doubled slash produces an empty segment that is looked up as a name.
            foreach (var elem in path.Split('/'))
            {
                if (elem == "..")
                {
                    mc = mc.parent;
                }
                else
                {
                    mc = mc.getChildByName(elem);
                }
                if (mc == null)
                {
                    return default(T);
                }
            }
            // A found object of another type also gives null through the as cast.
            return mc as T;
        }


        public static IEnumerable<DisplayObject> getChildren(this DisplayObjectContainer mc)
        {
            // numChildren is read again on every step of the lazy loop, so changing the container
            // during enumeration changes what is yielded.
            for (int i = 0; i < mc.numChildren; i++)
            {
                yield return mc.getChildAt(i);
            }
        }

        public static IEnumerable<T> getChildren<T>(this DisplayObjectContainer mc) where T : DisplayObject
        {
            for (int i = 0; i < mc.numChildren; i++)
            {
                var item = mc.getChildAt<T>(i);
                // Indexes where getChildAt<T> returns null are skipped, so the result can be
                // shorter than numChildren.
                if (item == null)
                {
                    continue;
                }
                yield return item;
            }
        }
        /// <summary>
        /// mc直下のDisplayObjectのコンテナだけでなく、
        /// mc以下のすべてのDisplayObjectのコンテナを順不同で得る
        /// </summary>
        public static IEnumerable<DisplayObject> getAllChildren(this DisplayObjectContainer mc)
        {
            // Skip(1) drops mc itself, which getAllChildrenAndSelf always yields first.
            return getAllChildrenAndSelf(mc).Skip(1);
        }

        public static IEnumerable<DisplayObject> getAllChildrenAndSelf(this DisplayObjectContainer mc)
        {
            // The walk is depth-first, with each container before its descendants. Only children
            // that are containers are yielded or searched.
            yield return mc;
            foreach (var child in mc.getChildren())
            {
                var container = child as DisplayObjectContainer;
                if (container != null)
                {
                    foreach (var c in container.getAllChildrenAndSelf())
                    {
                        yield return c;
                    }
                }
            }
        }

        /// <summary>
        /// コンテナについているリスナ群を取り除く
        /// </summary>
        public static void removeAllEventListeners(this pumpkin.events.EventDispatcher mc)
        {
            // A null listener map is treated as empty. Keys are copied with ToList first so that
            // removals do not change the collection being enumerated.
            var evs = mc.getEventListeners() ?? new Dictionary<string, List<pumpkin.events.EventDelegate>>();
            foreach (var ev in evs.Select(x => x.Key).ToList())
            {
                mc.removeAllEventListeners(ev);
            }
        }
    }

}
