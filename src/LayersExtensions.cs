/*
 * Builds the screen's fixed stack of layers and wraps a layer so that adding or removing children
 * can run extra steps. UniSwfLayerManager is one shared instance; its Create makes seven layers
 * and adds them to the overlay camera's stage in the order its enumerator yields them.
 * DisplayObjectContainerForLayer holds one named Sprite. Its generic form forwards adds to that
 * Sprite and then calls a virtual hook, while removes go only to a hook. WindowObjectContainer
 * uses those hooks to open and close modal clips and to cross-fade two shared black overlays
 * between the top modal and the one beneath it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using pumpkin.display;

/// <summary>
/// レイヤ格納時に出来る限りprotectedを使って下さい
/// 1.publicに公開するとオーバーライドされてない子供から
/// 親メソッドが直接呼ばれてしまうためpostProcessが呼ばれなくなります
/// ex.window.addChildで親のメソッドが呼ばれてしまったので、post-processが呼ばれなかった
/// 2.privateだと親とフィールドを共有できないので、仕方なくprotectedにしました。
/// </summary>

//UIの管理とUIのカテゴリ分け
public sealed class UniSwfLayerManager : IEnumerable, IEnumerable<pumpkin.display.Sprite>
{
    /// <summary>
    /// The private constructor plus the static field make _instance the only instance obtainable
    /// outside this class.
    /// </summary>
    UniSwfLayerManager() { }
    static UniSwfLayerManager _instance = new UniSwfLayerManager();

    public static UniSwfLayerManager instance
    {
        get { return _instance; }
    }

    /// <summary>
    ///最上位레이어
    /// </summary>
    public pumpkin.display.Sprite root { get; private set; }

    /// <summary>
    /// 下位レイヤー
    /// </summary>
    public pumpkin.display.Sprite sub { get; private set; }

    /// <summary>
    /// ウインドウレイヤー
    /// </summary>
    public WindowObjectContainer window { get; private set; }

    /// <summary>
    /// タッチパネル用レイヤー
    /// </summary>
    public pumpkin.display.Sprite touch { get; private set; }

    /// <summary>
    /// ロードエフェクト用レイヤー
    /// </summary>
    public pumpkin.display.Sprite loading { get; private set; }

    /// <summary>
    ///最下位레이어
    /// </summary>
    public pumpkin.display.Sprite clip { get; private set; }

    /// <summary>
    ///最下位単独
    /// </summary>
    public DisplayObjectPool pool { get; private set; }

    public void Create()
    {
        // MovieClipOverlayCameraBehaviour.instance and its stage must exist before Create runs.
        Stage rootStage = MovieClipOverlayCameraBehaviour.instance.stage;

        root = new pumpkin.display.Sprite { name = "root" };
        sub = new pumpkin.display.Sprite { name = "sub" };

        window = new WindowObjectContainer("window");
        touch = new pumpkin.display.Sprite { name = "touch" };
        loading = new pumpkin.display.Sprite { name = "loading" };
        clip = new pumpkin.display.Sprite { name = "clip" };
        pool = new DisplayObjectPool();
        // The enumerator sets the stage order: root, sub, window, touch, loading, clip, and the
        // pool last.
        foreach (var item in this)
        {
            rootStage.addChild(item);
        }
    }

    public IEnumerator<pumpkin.display.Sprite> GetEnumerator()
    {
        // Before Create has set root, enumeration yields nothing rather than a run of nulls.
        if (root == null) { yield break; }
        yield return root;
        yield return sub;
        yield return window.instance;
        yield return touch;
        yield return loading;
        yield return clip;
        yield return pool.instance;
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}

public class DisplayObjectContainerForLayer
{
    public DisplayObjectContainerForLayer(string displayObjectContainerName)
    {
        instance = new pumpkin.display.Sprite { name = displayObjectContainerName };
    }

    public pumpkin.display.Sprite instance { get; protected set; }
}

public class DisplayObjectContainerForLayer<T> : DisplayObjectContainerForLayer where T : pumpkin.display.MovieClip
{
    public DisplayObjectContainerForLayer(string name) : base(name) { }

    /// <summary>
    /// The hook runs after the child is already on instance, so the hook can locate it by child
    /// index.
    /// </summary>
    public void addChild(T displayObject)
    {
        instance.addChild(displayObject);
        addChildPostProcess(displayObject);
    }

    public void addChildAt(T displayObject, int index)
    {
        instance.addChildAt(displayObject, index);
        addChildPostProcess(displayObject);
    }

    public pumpkin.display.DisplayObject getChildAt(int id)
    {
        return instance.getChildAt(id);
    }

    public pumpkin.display.DisplayObject getChildByName(string name)
    {
        return instance.getChildByName(name);
    }

    public T0 getChildAt<T0>(int id) where T0 : pumpkin.display.DisplayObject
    {
        return instance.getChildAt<T0>(id);
    }

    public T0 getChildByName<T0>(string name) where T0 : pumpkin.display.DisplayObject
    {
        return instance.getChildByName<T0>(name);
    }

    /// <summary>
    /// Neither remove method takes the child off instance itself. The hook alone decides whether
    /// and when that happens, and the base hook does nothing.
    /// </summary>
    public void removeChild(T displayObject)
    {
        removeChildPostProcess(displayObject);
    }

    public void removeChildAt(int id)
    {
        // getChildAt<T> resolves the index to an object before the hook runs, so the hook always
        // receives the object.
        removeChildPostProcess(instance.getChildAt<T>(id));
    }

    public int numChildren
    {
        get { return instance.numChildren; }
    }

    protected virtual void addChildPostProcess(T displayObject) { }

    protected virtual void removeChildPostProcess(T displayObject) { }
}

public class WindowObjectContainer : DisplayObjectContainerForLayer<ModalMovieClip>
{
    protected internal interface IModalMovieClip
    {
        void Open(Action update = null, Action complete = null);
        void Close(Action update = null, Action complete = null);
    }

    public WindowObjectContainer(string name) : base(name)
    {
        // Two overlays are needed because during a transition the modal that is opening or closing
        // and the modal under it each fade their own black at the same time.
        m_mc_black_1 = new pumpkin.display.MovieClip();
        m_mc_black_2 = new pumpkin.display.MovieClip();

        m_mc_black_1.name = "m_mc_black";
        m_mc_black_2.name = "m_mc_black";

        // Both overlays are opaque black rectangles, 640 wide and 1136 tall, starting at y -88.
        // How visible they are depends only on their alpha.
        m_mc_black_1.graphics.drawSolidRectangle(new Color(0, 0, 0, 1), 0, -88, 640, 1136);
        m_mc_black_2.graphics.drawSolidRectangle(new Color(0, 0, 0, 1), 0, -88, 640, 1136);
    }

    public pumpkin.display.MovieClip m_mc_black_1 { get; private set; }
    public pumpkin.display.MovieClip m_mc_black_2 { get; private set; }
    public const float BLACK_ALPHA = 0.5f;

    protected override void addChildPostProcess(ModalMovieClip displayObject)
    {
        Action update = null;
        Action complete = null;

        // The new child is already on instance, so one index below it is the previous modal. A
        // result of -1 means the new modal is alone, and no cross-fade is set up.
        var index = this.instance.getChildIndex(displayObject) - 1;
        if (index >= 0)
        {
            ModalMovieClip preDisplayObject = this.instance.getChildAt<ModalMovieClip>(index);
            preDisplayObject.m_mc_black = m_mc_black_2;
            preDisplayObject.m_mc_black.alpha = BLACK_ALPHA;
            update = () =>
            {
                // Keeps the combined opacity of the two overlays at BLACK_ALPHA, because with this
                // a2, 1 - (1 - a1)(1 - a2) = 0.5. Example: a1 = 0.25 gives a2 = 1 - 0.5 / 0.75 ≈
                // 0.333, and 0.75 × 0.667 = 0.5. At a1 = 0.5, a2 reaches 0.
                m_mc_black_2.alpha = 1f - BLACK_ALPHA / (1f - m_mc_black_1.alpha);
            };

            complete = () =>
            {
                // Once the new modal has finished opening, the lower modal's overlay is hidden,
                // leaving only the new modal's black.
                m_mc_black_2.alpha = 0f;
            };
        }

        // The modal being opened always takes m_mc_black_1. Its cross-fade callbacks stay null
        // when it is alone.
        displayObject.m_mc_black = m_mc_black_1;
        ((IModalMovieClip)displayObject).Open(update, complete);
    }

    protected override void removeChildPostProcess(ModalMovieClip displayObject)
    {
        Action update = null;
        Action complete = null;

        var index = this.instance.getChildIndex(displayObject) - 1;
        if (index >= 0)
        {
            ModalMovieClip preDisplayObject = this.instance.getChildAt<ModalMovieClip>(index);
            // This mirrors opening. The lower modal's overlay starts at 0, rises as m_mc_black_1
            // fades, and ends at BLACK_ALPHA in complete.
            preDisplayObject.m_mc_black = m_mc_black_2;
            preDisplayObject.m_mc_black.alpha = 0f;

            update = () =>
            {
                m_mc_black_2.alpha = 1f - BLACK_ALPHA / (1f - m_mc_black_1.alpha);
            };

            complete = () =>
            {
                m_mc_black_2.alpha = BLACK_ALPHA;
                // 一番下にあるm_mc_black_1を取り除く
                displayObject.removeChild(m_mc_black_1);
            };
        }

        // The modal actually closed is the topmost child with mouseChildrenEnabled, which need not
        // be displayObject.
        ModalMovieClip closeModal = this.instance.getChildren<ModalMovieClip>().Where(e => e.mouseChildrenEnabled).LastOrDefault();
        if (closeModal != null)
        {
            // Appending to complete means the closed modal leaves instance only after its close
            // finishes, after the overlay steps above.
            complete += () => { this.instance.removeChild(closeModal); };
            closeModal.m_mc_black = m_mc_black_1;
            ((IModalMovieClip)closeModal).Close(update, complete);
        }

        //---------[ ここからクレイジーな処理です ]---------// 

        // 対象のモーダルまで、上にあるモーダルを閉じる

        if (displayObject != closeModal)
        {
            // Modal children are walked from the top, skipping the topmost one. Each is closed
            // with no callbacks, and the walk stops after displayObject itself.
            var removeTargets = this.instance.getChildren().OfType<IModalMovieClip>().Reverse().Skip(1).ToArray(); // skip(1)はcloseModalをスキップ
            foreach (var removeTarget in removeTargets)
            {
                removeTarget.Close();
                if (displayObject == removeTarget) { break; }
            }
        }
    }
}

public class DisplayObjectPool : DisplayObjectContainerForLayer
{
    /// <summary>
    /// The pool layer's Sprite gets an empty name and has no add or remove hooks.
    /// </summary>
    public DisplayObjectPool() : base(String.Empty) { }
}
