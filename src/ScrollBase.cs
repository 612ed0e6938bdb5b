/*
 * Builds a one-axis drag-scrolling list on a SWF display tree. The constructor reads the layout
 * template m_mc_clipping from the target, takes its clip area, item position and spacing, and
 * removes it. It then builds root → clipping → debug, plane and scroller sprites clipped to that
 * area. Items added through addChild go into scroller and are laid out on the next frame. Mouse
 * events on root fill the pointer fields and move a state machine between StatePress (drag),
 * StateFree (inertia with edge spring-back) and StateFit (tween to the nearest item). Each frame
 * Update realigns if asked, steps the state, moves the Bar handle and hides items outside the clip
 * area.
 */
using pumpkin.display;
using UnityEngine;
using pumpkin.swf;
using pumpkin.events;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using UniLinq;
using Ionic.Zlib;
using ICSharpCode.SharpZipLib.Zip;
using Sprite = pumpkin.display.Sprite;

//Invokeどんどん上がってくるやつ！
public class ScrollBase
{
    //デバッグ表示
    const bool debugDraw = false;



    //アウトセット情報
    public UnityEngine.Vector2 addSize = new UnityEngine.Vector2(0, 0);
    /// <summary>
    /// Layout values read from the template in the constructor; every field stays zero when the
    /// template or its two sample items are absent.
    /// </summary>
    public class OutsetInfo
    {
        //場所とサイズ
        public Vector2 clipPosition = new Vector2();
        /// <summary>
        /// Origin is always 0,0; the size comes from the template's first child and bounds both the
        /// clipping and the MOUSE_LEAVE check.
        /// </summary>
        public Rect clipRect = new Rect();
        public Vector2 itemPosition = new Vector2();
        public Vector2 itemSize = new Vector2();
        /// <summary>
        /// Offset from item1 to item2, i.e. the pitch between items; gap is derived from it by
        /// subtracting itemSize.
        /// </summary>
        public Vector2 itemGap = new Vector2();
    }
    protected OutsetInfo outset = new OutsetInfo();

    //ポインタ関係のパラメータ
    public class PointerParameter
    {
        public bool isPress = false;
        public bool isDrag = false;
        public bool isMove = false;
        public Vector2 start = new Vector2();
        public Vector2 pre = new Vector2();
        public Vector2 current = new Vector2();
    }
    /// <summary>
    /// start is set on press; pre and current advance on each move while pressed, and their
    /// difference drives the drag.
    /// </summary>
    protected PointerParameter pointer = new PointerParameter();

    //スクロールパラメータ
    public class ScrollParameter
    {
        /// <summary>
        /// Per-frame movement: set from the pointer delta while dragging, then decayed in
        /// StateFree.
        /// </summary>
        public Vector2 speed = new Vector2();
        /// <summary>
        /// Destination of the fit tween, computed once on entering StateFit.
        /// </summary>
        public Vector2 target = new Vector2();
    }
    protected ScrollParameter param = new ScrollParameter();

    //ベース階層
    protected Sprite root;
    protected Sprite clipping;
    protected Sprite scroller;
    /// <summary>
    /// Moves by the same amounts and tweens as scroller, so debug rectangles stay over the items
    /// they mark.
    /// </summary>
    protected Sprite debug;
    /// <summary>
    /// Clear rectangle the size of the clip area; its width and height are subtracted in width and
    /// height below.
    /// </summary>
    protected Sprite plane;

    /// <summary>
    /// Kept after removal so destroy can put the template back into the display tree.
    /// </summary>
    private MovieClip m_mc_clipping;

    //ステートマシーン
    protected SimpleStateMachine<pumpkin.events.CEvent> state = new SimpleStateMachine<pumpkin.events.CEvent>();

    //スクロールバーの設置
    protected Bar bar;
    /// <summary>
    /// Maps the scroll fraction onto the handle m_bt_scroll, moving it linearly between its start
    /// position and its position on the clip's last frame.
    /// </summary>
    public class Bar : IMovieClipWrap
    {
        public MovieClip instance { get; protected set; }
        public ScrollBase parent { get; protected set; }
        public MovieClip m_bt_scroll { get; protected set; }

        private Vector2 first = new Vector2();
        private Vector2 last = new Vector2();
        public Bar(ScrollBase parent, MovieClip target = null)
        {
            // The constructor builds a Bar with no target; instance then stays null, so Update and
            // visible do nothing until SetScrollBar supplies a clip.
            if (target == null) return;

            this.parent = parent;
            instance = target;
            instance.gotoAndStop(2);  //0になるとどうやってもいかないっぽい、というかsetupで0になってしまっている・・・
            instance.gotoAndStop(1);      //直接1にいれると戻らなくなるので1個前にしてあとから戻す
            m_bt_scroll = instance.getChildByPath<MovieClip>("m_bt_scroll");

            //最初の位置をセット
            first = new Vector2(m_bt_scroll.x, m_bt_scroll.y);
            //最後の位置を取得
            last = Vector2.zero;

            // The handle position on the clip's last frame becomes the end point `last`. It stays
            // zero until readLastHandlePosition runs.
            this.instance.frameScan(instance.totalFrames - 1, e => readLastHandlePosition(e));
        }

        /// <summary>
        /// Example: vertical list with height 400 and scroller.y -100 gives rate 0.25, so the
        /// handle sits a quarter of the way from first to last.
        /// </summary>
        public void Update()
        {
            if (instance == null) return;

            float rate = 0;
            if (this.parent.lockX == true && this.parent.lockY == false)
            {
                // A range of zero or less means the content fits, so the handle stays at first;
                // this also avoids dividing by zero.
                if (this.parent.height <= 0) rate = 0;
                else rate = -this.parent.scroller.y / this.parent.height;
            }
            if (this.parent.lockX == false && this.parent.lockY == true)
            {
                if (this.parent.width <= 0) rate = 0;
                else rate = -this.parent.scroller.x / this.parent.width;
            }
            // Clamping keeps the handle at an end while the list is pulled past its limits.
            if (rate < 0) rate = 0;
            if (rate > 1) rate = 1;

            m_bt_scroll.x = first.x + (last.x - first.x) * rate;
            m_bt_scroll.y = first.y + (last.y - first.y) * rate;
        }

        //表示非表示

        public bool visible
        {
            set
            {
                if (instance == null) return;
                this.instance.visible = value;
            }
        }

        /// <summary>
        /// Called by frameScan with the clip on its last frame.
        /// </summary>
        private void readLastHandlePosition(MovieClip e)
        {
            var scroll = e.getChildByPath<MovieClip>("m_bt_scroll");
            last = new Vector2(scroll.x, scroll.y);
        }
    }

    //スクロール可能か
    public bool scrollEnable { get; set; }

    //バブリングのゲートを管理する
    public bool bubblingGate { get; set; }

    //fit状態にするかどうか
    public bool fit { get; set; }


    /// <summary>
    /// After construction exactly one is true; each axis-dependent branch tests this pair, and a
    /// pair that is both true or both false matches none of them.
    /// </summary>
    protected bool lockX;
    protected bool lockY;

    //要素クリック時のアクション付きコンストラクタ
    public ScrollBase(DisplayObjectContainer i_parent, Action<MovieClip> i_action, bool i_vScrollMode = true)
        : this(i_parent, !i_vScrollMode)
    {
        // Set after the chained constructor; i_vScrollMode true passes horizontalScroll false,
        // giving vertical scrolling.
        clickEventForElement = i_action;
    }

    //コンストラクタ
    public ScrollBase(DisplayObjectContainer target, bool horizontalScroll = false)
    {
        //スクロールをロックしておく
        this.lockX = !horizontalScroll;
        this.lockY = horizontalScroll;

        //フィットであわせるかのフラグ
        this.fit = true;
        //バブリングゲート
        this.bubblingGate = true;
        //バーの初期化
        this.bar = new Bar(this);
        //スクロールフラグ
        this.scrollEnable = true;

        //スクロールのサイズ
        this.scrollerWidth = 0;
        // Zero until Reflesh measures the scroller.
        this.scrollerHeight = 0;

        //mcを取得
        this.m_mc_clipping = target.getChildByPath<MovieClip>("m_mc_clipping");

        //アウトセットを取得
        if (this.m_mc_clipping != null)
        {
            this.outset.clipPosition = new Vector2(this.m_mc_clipping.x, this.m_mc_clipping.y);
            this.outset.clipRect = new Rect(0, 0, this.m_mc_clipping.getChildAt(0).width, this.m_mc_clipping.getChildAt(0).height);

            //アイテムもあれば取得する
            var item1 = this.m_mc_clipping.getChildByPath<MovieClip>("m_mc_item1");
            var item2 = this.m_mc_clipping.getChildByPath<MovieClip>("m_mc_item2");
            // Both sample items are needed to derive the pitch; with either missing the item
            // fields stay zero, so gap is zero too.
            if (item1 != null && item2 != null)
            {
                this.outset.itemPosition = new Vector2(item1.x, item1.y);
                this.outset.itemSize = new Vector2(item1.width, item1.height);
                this.outset.itemGap = new Vector2(item2.x - item1.x, item2.y - item1.y);
            }

            //基準であるオブジェクトは削除
            this.m_mc_clipping.parent.removeChild(this.m_mc_clipping);
        }

        //生成
        Func<string, Sprite> mksp = name =>
        {
            var mc = new Sprite();
            mc.name = name;
            return mc;
        };
        root = mksp("root");
        clipping = mksp("clipping");
        scroller = mksp("scroller");
        debug = mksp("debug");
        plane = mksp("plane");

        //根付させる
        target.addChild(root);

        // Children are added in the order debug, plane, scroller, so scroller is drawn on top.
        root.addChild(clipping);
        clipping.addChild(debug);
        clipping.addChild(plane);
        clipping.addChild(scroller);

        //クリッピング領域を設定
        clipping.clipRect = new Rect(this.outset.clipRect);

        //プレーン作っておく
        plane.graphics.drawSolidRectangle(Color.clear, this.clipping.clipRect);

        //ルートの初期位置
        root.x = outset.clipPosition.x;
        // The root takes the template's place. Next, gap becomes the free space between items,
        // e.g. item1 at y 10 with height 80 and item2 at y 100 give itemGap.y 90 and gap.y 10.
        root.y = outset.clipPosition.y;

        //要素間
        gap = this.outset.itemGap - this.outset.itemSize;

        /* スクロール用イベント */
        root.addEventListener(MouseEvent.MOUSE_DOWN, e =>
        {
            if (scrollEnable == false) return;

            if (bubblingGate == false)
            {
                //バブリングを無効にする場合はターゲットが自分であることを確認
                var tar = (DisplayObject)e.target;
                // With the gate off, a press whose target has its own MOUSE_DOWN listener does not
                // start scrolling.
                if (tar.hasEventListener(MouseEvent.MOUSE_DOWN) == true) return;
            }
            //行列が無い状態ではスクロール受け付けない
            if (lockX == true && lockY == false && height < 0) return;
            // A negative range means the content is smaller than the view, so presses are ignored.
            if (lockX == false && lockY == true && width < 0) return;

            //チューイーン除去
            debug.removeTweens();
            // Stopping running fit tweens lets the drag start from the current position instead of
            // fighting the tween.
            scroller.removeTweens();
            scroller.mouseChildrenEnabled = true;


            var mouse = e as MouseEvent;
            pointer.isPress = true;
            pointer.start = new Vector2(mouse.stageX, mouse.stageY);
            pointer.current = new Vector2(mouse.stageX, mouse.stageY);
            pointer.pre = pointer.current;
            pointer.isMove = false;

            // Clears leftover inertia so a press holds the list still.
            param.speed = Vector2.zero;

            state.Goto(StatePress);
        });

        //スクロールの移動
        root.addEventListener(MouseEvent.MOUSE_MOVE, e =>
        {
            // Moves count only while pressed; isMove tells StatePress that pointer.pre and current
            // hold a fresh delta.
            if (pointer.isPress == true)
            {
                var mouse = e as MouseEvent;
                pointer.isMove = true;
                pointer.pre = pointer.current;
                pointer.current = new Vector2(mouse.stageX, mouse.stageY);
            }
        });

        //スクロールの終了
        EventDispatcher.EventCallback leaveAndUpEvent = e =>
        {
            if (lockX == true && lockY == false && height < 0) return;
            if (lockX == false && lockY == true && width < 0) return;

            scroller.mouseChildrenEnabled = true;
            pointer.isPress = false;
            pointer.isDrag = false;
            pointer.isMove = false;
            // StateFree continues with the last drag speed, giving the fling.
            state.Goto(StateFree);
        };

        //スクロールの終了
        root.addEventListener(MouseEvent.MOUSE_LEAVE, e =>
        {
            if (pointer.isPress == true)
            {
                var mouse = e as MouseEvent;
                // Converted to root space so the check below can compare against the clip
                // rectangle.
                var pos = root.globalToLocal(new Vector2(mouse.stageX, mouse.stageY));

                var x = pos.x;
                var y = pos.y;

                var checkEvent =
                    x >= 0 &&
                    x <= outset.clipRect.width &&
                    y >= 0 &&
                    y <= outset.clipRect.height;

                // Leaving a child that still lies inside the clip area does not end the press;
                // only leaving the area itself does.
                if (checkEvent == false)
                {
                    leaveAndUpEvent(e);
                }
            }
        }, true);

        //スクロールの終了
        root.addEventListener(MouseEvent.MOUSE_UP, leaveAndUpEvent, true);

        //アップデート用
        root.addEventListener(CEvent.ENTER_FRAME, Update);
    }

    //スクロール
    protected float scrollerWidth;
    protected float scrollerHeight;


    protected bool needAlign;

    //照合されたアイテムを外部に出す用のパートのアクションを保持する
    private Action<MovieClip> clickEventForElement;

    //外部参照用のパート
    public Sprite instance { get { return root; } }
    public Vector2 gap { get; set; }
    public IEnumerable<DisplayObject> children { get { return scroller.getChildren(); } }

    /// <summary>
    /// Scroll range on X; scroller.x is kept in [-width, 0]. Example: scrollerWidth 1000, plane
    /// width 400, itemPosition.x 10, addSize.x 0 give 1000 - 400 + 20 = 620. It is negative when
    /// the content is narrower than the view.
    /// </summary>
    protected float width { get { return scrollerWidth - plane.width + outset.itemPosition.x * 2 + addSize.x; } }
    protected float height { get { return scrollerHeight - plane.height + outset.itemPosition.y * 2 + addSize.y; } }

    /// <summary>
    /// Realignment runs before the state update so the range limits use the new sizes in the same
    /// frame.
    /// </summary>
    private void Update(CEvent e)
    {
        //アライメント指示があった
        if (needAlign == true)
        {
            needAlign = false;
            //リフレッシュ　※超重要
            Reflesh();
        }

        state.Update(e);

        bar.Update();

        //子によってビジビリティを調整する
        for (int i = 0; i < scroller.numChildren; i++)
        {
            var item = scroller.getChildAt(i);
            var nr = new Rect(scroller.x + item.x, scroller.y + item.y, item.width, item.height);
            // Item rectangle in clipping coordinates; items outside the clip area are hidden.
            item.visible = AppUtility.IsCollision(clipping.clipRect, nr);
        }
    }


    //ステート：スクロール値を取得して終了していく
    private void StatePress(bool first, CEvent e)
    {
        //ドラッグ開始かどうか
        if (pointer.isDrag == false)
        {
            var pos = pointer.start - pointer.current;
            var value = Mathf.Abs(pos.x) + Mathf.Abs(pos.y);
            // Manhattan distance; moving 12 right and 9 down gives 21, which starts a drag, and
            // item mouse input is then turned off so the release is not taken as a click.
            if (value >= 20)    //適当な閾値
            {
                pointer.isDrag = true;
                scroller.mouseChildrenEnabled = false;
            }
        }

        //ドラッグが中止されていたら終了
        if (pointer.isDrag == false) return;

        // With no move this frame the speed stays zero, so holding still before release gives no
        // fling.
        param.speed = Vector2.zero;

        //スクロールが発生しているときは前回のスクロールからの差分を入れておく
        if (pointer.isMove == true)
        {
            param.speed = pointer.current - pointer.pre;
        }

        if (lockX == false)
        {
            scroller.x += param.speed.x;
            debug.x += param.speed.x;
        }
        if (lockY == false)
        {
            scroller.y += param.speed.y;
            debug.y += param.speed.y;
        }
        // Reset so the next frame counts only new movement.
        pointer.isMove = false;
    }

    //ステート：スクロール値を取得して終了していく
    private void StateFree(bool first, CEvent e)
    {
        //外縁補正（画面からはみ出ていたら、何らかの力を加えていく・・・）
        var pram = new Vector2();   //長さパラメータから

        //移動してくる時のパラメータ
        Func<float, float, float> checkFunc = (rect, viewport) => { return (rect - viewport) * 0.2f; };

        //X軸
        if (lockX == false)
        {
            //視野の始点よりプラスだったら引かれる
            if (scroller.x > 0)
            {
                // Overshooting damps the speed by a further 0.6 for each edge that is passed.
                param.speed *= 0.6f;
                pram.x -= checkFunc(scroller.x, 0);
            }

            if (scroller.x < -width)
            {
                param.speed *= 0.6f;
                pram.x -= checkFunc(scroller.x, -width);
            }
        }
        if (lockY == false)
        {
            //視野の始点よりプラスだったら引かれる
            if (scroller.y > 0)
            {
                param.speed *= 0.6f;
                pram.y -= checkFunc(scroller.y, 0);
            }
            if (scroller.y < -height)
            {
                param.speed *= 0.6f;
                pram.y -= checkFunc(scroller.y, -height);
            }
        }

        //摩擦
        param.speed *= 0.8f;
        // Friction plus spring pull; a speed of 10 becomes 8 before it is added.
        var dist = param.speed + pram;

        if (lockX == false)
        {
            scroller.x += dist.x;
            debug.x += dist.x;
        }
        if (lockY == false)
        {
            scroller.y += dist.y;
            debug.y += dist.y;
        }

        //fit待遇じゃなかったら折り畳み
        if (fit == true && Mathf.Abs(param.speed.x) < 5 && Mathf.Abs(param.speed.y) < 5)
        {
            // Runs StateFit at once in the same frame. With fit false the list stays in StateFree,
            // still springing back at edges.
            state.Goto(StateFit);
            state.Update(e);
        }
    }

    //ステート：スクロールをきっちりあわせて終了する
    private void StateFit(bool first, CEvent e)
    {
        // Target and tweens are set up only on the first call after entering the state.
        if (first == true)
        {
            //移動地点を計算
            param.target = new Vector2(scroller.x, scroller.y);

            if (lockX == false)
            {
                //求める場所
                var myx = width < 0 ? outset.itemPosition.x : width;
                // Candidates are item x positions below the range, plus the end stop
                // (itemPosition.x if the content is narrower), negated into scroller offsets.
                // Example: items at 0, 200, 400, width 300 and scroller.x -230 give 0, -200 and
                // -300; the nearest is -200.
                var listX = scroller.getChildren().Select(d => d.x).Where(d => d < width).Concat(new[] { myx }).Select(d => -d).ToList();
                listX.Sort((a, b) => Mathf.Abs(a - scroller.x) < Mathf.Abs(b - scroller.x) ? -1 : 1);
                // The list always holds the end stop, so FirstOrDefault never falls back to a
                // default value.
                param.target.x = listX.FirstOrDefault();
            }
            if (lockY == false)
            {
                //求める場所
                var myy = height < 0 ? outset.itemPosition.y : height;
                var listY = scroller.getChildren().Select(d => d.y).Where(d => d < height).Concat(new[] { myy }).Select(d => -d).ToList();
                listY.Sort((a, b) => Mathf.Abs(a - scroller.y) < Mathf.Abs(b - scroller.y) ? -1 : 1);
                param.target.y = listY.FirstOrDefault();
            }

            //ツイーン発生
            scroller.addTween("transition", "easeOutBack", "time", 0.5f, "x", param.target.x, "y", param.target.y);
            // debug gets the same tween so it stays aligned with scroller.
            debug.addTween("transition", "easeOutBack", "time", 0.5f, "x", param.target.x, "y", param.target.y);
        }
    }

    //再配置
    public void Reflesh()
    {
        //アイテム同士の配置
        this.Alignment();

        //親機になる前は表示にしておく(ここは黒枠とかは考えないことにしている)
        scroller.getChildren().Do(a => { a.visible = true; });

        //サイズ取得
        scrollerWidth = this.scroller.width;
        // Measured after Alignment so the sizes reflect the new item positions; width and height
        // use them from here on.
        scrollerHeight = this.scroller.height;


        //限界領域以下の時は表示しない
        if (this.lockX == true && this.lockY == false && height < 0)
        {
            // The bar is hidden when the content fits inside the view.
            this.bar.visible = false;
        }
        else if (this.lockX == false && this.lockY == true && width < 0)
        {
            this.bar.visible = false;
        }
        else
            this.bar.visible = true;


        // DrawDebugSolidRectangle draws only while debugDraw is true.
        this.DrawDebugSolidRectangle(0, scrollerHeight, 10, outset.itemPosition.y * 3);
        this.DrawDebugSolidRectangle(0, scrollerHeight, 10, outset.itemPosition.y * 2);
        this.DrawDebugSolidRectangle(0, scrollerHeight, 10, outset.itemPosition.y * 1);
    }

    //アイテムの追加
    public void addChild(MovieClip obj)
    {
        // The item stays hidden until the next frame, when Update realigns, Reflesh shows all
        // items and culling sets each item's visibility.
        scroller.addChild(obj);
        obj.visible = false;    //一旦非表示にしておく
        needAlign = true;

        if (clickEventForElement != null)
        {
            // Items are wrapped as buttons only when a click action was given to the constructor.
            var unit = new ButtonUIWrap();
            unit.Init(obj, false);
            unit.OnClickEvent(b =>
            {
                clickEventForElement(b.instance);
            });
        }
    }

    //ScrollBarの設置
    public void SetScrollBar(MovieClip mc)
    {
        // Replaces the constructor's empty bar; Update places the handle at once.
        bar = new Bar(this, mc);
        bar.Update();
    }

    //スクロールの配置
    public void Alignment(Func<DisplayObject, int, Vector2> logic = null)
    {
        //直接入力の場合はそっち使う
        if (logic == null)
        {
            // The default logic is null when the locks match neither one-axis case, and then
            // nothing is moved.
            logic = this.DefaultAlignmentLogic();
        }

        if (logic != null)
        {
            //全部の子を参照
            var items = scroller.getChildren().ToArray();
            for (int i = 0; i < items.Length; i++)
            {
                //データ
                var item = items[i];
                // Called once per child in child order with its index; the default logic keeps a
                // running total, so every call depends on the ones before it.
                var pos = logic.Invoke(item, i);
                item.x = pos.x;
                item.y = pos.y;
            }
            this.DrawDebugSolidRectangle(0, 0, 30, this.outset.itemPosition.y + this.scroller.height);
        }
    }


    Func<DisplayObject, int, Vector2> DefaultAlignmentLogic()
    {
        if (this.lockX == true && this.lockY == false)
        {
            this.DrawDebugSolidRectangle(0, 0, 300, outset.itemPosition.y);
            // Items are stacked down from itemPosition, e.g. itemPosition.y 20, heights 80 and
            // gap.y 10 give y values 20, 110 and 200; sum is fresh on each call to this method.
            Vector2 sum = new Vector2(this.outset.itemPosition.x, this.outset.itemPosition.y);
            return (e, i) =>
            {
                Vector2 ret = sum;
                this.DrawDebugSolidRectangle(0, sum.y, 300, e.height);
                sum.y += e.height;
                this.DrawDebugSolidRectangle(0, sum.y, 300, this.gap.y);
                sum.y += this.gap.y;
                return ret;
            };
        }
        else if (this.lockX == false && this.lockY == true)
        {
            // Same running sum along X, advancing by each item's width plus gap.x.
            Vector2 sum = new Vector2(this.outset.itemPosition.x, this.outset.itemPosition.y);
            return (e, i) =>
            {
                Vector2 ret = sum;
                sum.x += (e.width + this.gap.x);
                return ret;
            };
        }
        return null;
    }

    /// <summary>
    /// デバッグ矩形書きます
    /// </summary>
    private void DrawDebugSolidRectangle(float x, float y, float width, float height)
    {
        // A random light colour per rectangle helps tell neighbouring rectangles apart.
        if (ScrollBase.debugDraw) this.debug.graphics.drawSolidRectangle(new Color(UnityEngine.Random.Range(0.5f, 1f), UnityEngine.Random.Range(0.5f, 1f), UnityEngine.Random.Range(0.5f, 1f), 1), new Vector4(x, y, width, height));
    }

    /// <summary>
    /// Puts the template back at index 0 of root's parent so a later ScrollBase on the same target
    /// can find m_mc_clipping again, then clears root's children and detaches root.
    /// </summary>
    public void destroy()
    {
        //消しちゃうと戻ってこなくなるからいじる
        if (this.root != null)
        {
            this.root.parent.addChildAt(this.m_mc_clipping, 0);
            UniSwf.ClearChild(root);
            this.root.parent.removeChild(this.root);
        }
    }
}
