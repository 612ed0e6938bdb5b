/*
 * Debug helpers that turn a display object's place in the display tree into readable text. getPath
 * climbs parents up to the stage and builds a slash path; getStringTree recurses down through
 * containers and prints one indented line per object.
 */
using System;
using pumpkin.display;
using UniLinq;
using Debug = UnityEngine.Debug;

namespace pumpkin.debug
{
    internal static class UniSwfExtensions
    {
        public static string getPath(this DisplayObject target)
        {
            var p = new System.Text.StringBuilder();
            // Names are prepended while climbing, so for stage > a > b the result is root/a/b. The
            // target must reach its stage through parent.
            while (target != target.stage)
            {
                var v = target.name;
                if (v == null || v == string.Empty)
                {
                    v = "[noname]";
                }
                p.Insert(0, v);
                target = target.parent;
                p.Insert(0, "/");
            }
            p.Insert(0, "root");
            return p.ToString();
        }

        public static string getStringTree(this DisplayObject target)
        {
            var output = new System.Text.StringBuilder();

            Action<DisplayObject, int> loop = null;
            loop = (d, cnt) =>
            {
                // The "{0, n}" format pads an empty string to n = depth × 4 spaces. The name
                // follows, then the type name after its last dot.
                output.AppendLine(string.Format("{0, " + (cnt * 4) + "}", string.Empty) + d.name + "(" + d.GetType().ToString().Split('.').LastOrDefault() + ")");
                if (d is DisplayObjectContainer)
                {
                    var m = (DisplayObjectContainer)d;
                    foreach (var child in Enumerable.Range(0, m.numChildren).Select(i => m.getChildAt(i)).NotNull())
                    {
                        loop(child, cnt + 1);
                    }
                }
            };
            loop(target, 0);
            return output.ToString();
        }

    }

}
