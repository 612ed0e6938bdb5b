/*
 * Extension methods for clips: a temporary frame jump, tweening shortcuts, label and color
 * helpers, a rectangle drawing overload, a bounding-box hit test and a recursive playback reset.
 * Most forward straight to the display, tweener or graphics APIs. frameScan and resetPlaying move
 * clips between frames and then restore or restart playback.
 */
using pumpkin.tweener;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using pumpkin.display;

namespace pumpkin.display
{
    internal static partial class UniSwfExtensions
    {
        /// <summary>
        /// 引数に応じたフレームに移動してからActionを実行し、元のフレームに戻す。
        /// </summary>
        public static void frameScan<T>(this T target, object gotoFrame, Action<T> action) where T : pumpkin.display.MovieClip
        {
            // Frame and play state are saved before the jump so they can be restored. If action
            // throws, the clip stays stopped on gotoFrame.
            int currentFrame = target.currentFrame;
            bool isPlaying = target.isPlaying;

            target.gotoAndStop(gotoFrame);
            action(target);

            // The earlier play state is kept: a clip that was playing resumes from its saved
            // frame, and a stopped clip stays stopped there.
            if (isPlaying)
            {
                target.gotoAndPlay(currentFrame);
            }
            else
            {
                target.gotoAndStop(currentFrame);
            }
        }

        public static pumpkin.tweener.TweenerObj addTween(this DisplayObject mc, params object[] args)
        {
            // args go to Tweener.Hash unchanged, so their layout must be whatever Hash accepts.
            return pumpkin.tweener.Tweener.addTween(mc, Tweener.Hash(args));
        }

        public static pumpkin.tweener.TweenerObj addTween(this DisplayObject mc, Dictionary<string, object> args)
        {
            // The dictionary goes through GenericCollection.Concat before the collection is handed
            // to Tweener.addTween.
            utils.GenericCollection p = new utils.GenericCollection();
            p.Concat(args); ;
            return pumpkin.tweener.Tweener.addTween(mc, p);
        }

        public static void removeTweens(this DisplayObject mc)
        {
            pumpkin.tweener.Tweener.removeTweens(mc);
        }

        /// <summary>
        /// ラベルを持っているかどうか
        /// </summary>
        public static bool hasLabel(this swf.MovieClipPlayer mc, string label)
        {
            // A positive frame number counts as having the label; 0 or below counts as missing.
            return mc.getFrameLabel(label) > 0;
        }

        public static void setColorTransformChildren(this DisplayObject i_target, float i_r, float i_g, float i_b, float i_a = 1f)
        {
            Color color = new Color(i_r, i_g, i_b, i_a);
            i_target.setColorTransformChildren(color);
        }

        //////////////
        // Graphics
        //////////////
        public static GraphicsDrawOP drawSolidRectangle(this Graphics graphic, Color c, Rect r)
        {
            return graphic.drawSolidRectangle(c, r.x, r.y, r.width, r.height);
        }

        public static Boolean hitTest(this DisplayObject target, float local_x, float local_y)
        {
            // Coordinates are local and the bounds are inclusive. With width 100, x = 0 and x =
            // 100 hit, while x = -0.1 does not.
            bool retVal = (local_x >= 0 && local_x <= target.width &&
                           local_y >= 0 && local_y <= target.height);
            return retVal;
        }

        /// <summary>
        /// アニメーションが最初の状態に戻り、再生状態になります。
        /// </summary>
        public static void resetPlaying(this MovieClip i_target)
        {
            // Every frame from 1 to totalFrames is visited so that child clips present on any
            // frame are reset too. A child shown on all 10 frames of its parent is therefore reset
            // 10 times, and nesting multiplies this.
            for (int i = 1; i <= i_target.totalFrames; i++)
            {
                i_target.gotoAndPlay(i);
                for (int j = 0; j < i_target.numChildren; j++)
                {
                    DisplayObject curObj = i_target.getChildAt(j);
                    if (curObj is MovieClip)
                    {
                        resetPlaying((MovieClip)curObj);
                    }
                }
            }
            // After the scan, the clip restarts through gotoAndPlay(0).
            i_target.gotoAndPlay(0);
        }
    }
}
