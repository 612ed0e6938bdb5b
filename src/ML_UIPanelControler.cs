/*
 * Runs an NGUI panel's show and hide transitions as states of a SimpleStateMachine that Update
 * advances each frame; the fade and tween states do their set-up when i_bFiest is true. Show and
 * Hide jump to a start state that runs the before-callbacks and branches on m_Effect. NONE sets
 * UIPanel.alpha at once, FADE eases alpha over m_TotalTime seconds, and TWEEN plays the UITweener
 * list and waits for m_bFinished. Each path ends in a state that sets m_bEnable, runs the
 * after-callbacks, clears m_bBusy and parks in an idle state. QuickShow and QuickHide force the
 * plain path once.
 */
using UnityEngine;
using System.Collections.Generic;

using UniLinq;

[RequireComponent(typeof(UIPanel))]
public class ML_UIPanelControler : MonoBehaviour {

    public enum Effect {
        NONE = 0,
        FADE = 1,
        TWEEN = 2
    }

    public enum ML_UIAnimationType {
        body = 0,
        head = 1,
        foot = 2,
        modal = 3,
        none = 4
    }

    //変数
    public const float TotalTime = 0.7F;    // アニメーション時間
    public Effect m_Effect = Effect.FADE;   // エフェクトの指定
    public List<UITweener> m_TweenList = new List<UITweener>();  // 再生するトゥイーン
    public List<UITweener> m_TweenListRE = new List<UITweener>();  // 再生するトゥイーンの逆再生
    /// <summary>
    /// When true, hiding plays m_TweenListRE forward; otherwise m_TweenList runs backwards from
    /// factor 1.
    /// </summary>
    public bool m_bUseReverse = false;
    public ML_UIAnimationType uiAnimation;

    [HideInInspector]
    public ML_PanelManager m_PanelManger;

    [HideInInspector]
    public UIPanel m_Panel;

    [HideInInspector]
    public List<NGUIEventDelegate> m_OnBeforeShow = new List<NGUIEventDelegate>();

    [HideInInspector]
    public List<NGUIEventDelegate> m_OnAfterShow = new List<NGUIEventDelegate>();

    [HideInInspector]
    public List<NGUIEventDelegate> m_OnBeforeHide = new List<NGUIEventDelegate>();

    [HideInInspector]
    public List<NGUIEventDelegate> m_OnAfterHide = new List<NGUIEventDelegate>();

    //メンバー
    public delegate bool PanelContorolerDel(bool i_bFirst);    //処理のデリゲート

    //アクセス
    public bool m_bEnable { get; private set; }
    public bool m_bBusy { get; protected set; }

    //メンバー
    private Effect m_BufferEffect = Effect.FADE;
    private System.Action m_TweenAction = null;
    private bool m_bFuncFirst = true;  // はじめて呼び出したときのみよばれる。処理済みになったらでお
    private bool m_bForceAction = false;    // アクションを無視して強制実行
    /// <summary>
    /// Set by _onFinished, which is reached through the longest tween's onFinished, or by
    /// TweenFinished. The TWEEN states poll it to move on.
    /// </summary>
    private bool m_bFinished = false;   // TWEENの終了
    private SimpleStateMachine m_BaseStateMachine = new SimpleStateMachine(); //処理用のステートマシーン
    private float m_Time = 0.0f;  // 経過時間
    /// <summary>
    /// Start alpha and signed change of the running fade, so a fade begun part way covers only the
    /// remaining range.
    /// </summary>
    private float m_DiffValue = 1.0f;
    private float m_BeginValue = 0.0f;
    public float m_TotalTime = TotalTime;    // アニメーション時間
    //メソッド

    //作成補助

    /// <summary>
    /// 減速イーズを実現する
    /// </summary>
    protected float _cubicInOut(float i_t, float i_b, float i_c, float i_d) {
        // Cubic ease in-out of t over duration d, from b by change c: t is rescaled to 0..2, the
        // first half speeds up and the second half slows. With b 0, c 1 and d 0.7, t 0.35 gives
        // 0.5 and t 0.7 gives 1. Past d the result overshoots (t 0.84 gives 1.032), which is why
        // the fade states clamp.
        i_t /= i_d / 2f;
        if (i_t < 1f)
            return i_c / 2f * i_t * i_t * i_t + i_b;
        i_t -= 2f;
        return i_c / 2f * (i_t * i_t * i_t + 2f) + i_b;
    }

    /// <summary>
    /// The first run starts every tween in m_TweenList from factor 0. Later runs only wait for
    /// m_bFinished, which _directPlayTween has reset.
    /// </summary>
    protected virtual void _playForward(bool i_bFiest) {
        if (i_bFiest) {
            this._directPlayTween(this.m_TweenList);
        } else {
            if (this.m_bFinished) {
                this.m_BaseStateMachine.Goto(this._showInitEnd);
            }
        }
    }
    protected virtual void _playReverse(bool i_bFiest) {
        if (i_bFiest) {
            this.m_bFinished = false;
            if (this.m_bUseReverse) {
                this._directPlayTween(this.m_TweenListRE);
            } else {
                this._directPlayTween(this.m_TweenList, false);
            }
        } else {
            if (this.m_bFinished) {
                this.m_BaseStateMachine.Goto(this._hideEnd);
            }
        }
    }
    /// <summary>
    /// The tween with the largest duration plus delay is the one whose onFinished signals
    /// completion. With 0.3+0, 0.5+0.2 and 0.4+0, the second (0.7) is picked; ties keep the earlier
    /// index.
    /// </summary>
    private void _directPlayTween(List<UITweener> i_TweenList, bool i_bFW = true) {
        this.m_bFinished = false;
        float totalTime = 0f;
        int maxIndex = 0;
        //Panelマネージャなどにつながってなかったとき対策
        if (null == i_TweenList) {
            // A null list returns with m_bFinished already false, so a TWEEN state waiting on it
            // stays put until TweenFinished is called.
            return;
        }
        i_TweenList.Do(
            (tween, index) => {
                float playTime = tween.duration + tween.delay;
                if (totalTime < playTime) {
                    maxIndex = index;
                    totalTime = playTime;
                }

                if (i_bFW) {
                    tween.tweenFactor = 0f;
                    tween.PlayForward();
                }
                else {
                    tween.tweenFactor = 1f;
                    tween.PlayReverse();
                }
            });

        // Assigning a new list replaces any onFinished delegates that tween already had.
        i_TweenList[maxIndex].onFinished = _createOnFinished();
    }

    //終了を受けるOnFinishedを作成する
    private List<NGUIEventDelegate> _createOnFinished() {
        List<NGUIEventDelegate> returnEvtDelList = new List<NGUIEventDelegate>();
        NGUIEventDelegate evtDel = new NGUIEventDelegate();
        // Binding is by method name string, so _onFinished has to keep this name.
        evtDel.Set(this, "_onFinished");
        returnEvtDelList.Add(evtDel);
        return returnEvtDelList;
    }

    //アニメーション発火させる用
    public void _onFinished() {
        m_bFinished = true;
    }

    protected virtual void _destroy() {
    }


    //MonoBehaviour
    private void OnValidate() {
    }
    private void Awake() {
        this.m_bEnable = false;
        if (null == this.m_Panel) {
            this.m_Panel = this.GetComponent<UIPanel>();
        }
        // With no tweens assigned, falls back to every UITweener on this GameObject.
        if (0 >= this.m_TweenList.Count) {
            UITweener[] component = this.GetComponents<UITweener>();
            this.m_TweenList = component.ToList();
        }
        // Starts idle; nothing moves until Show, Hide or a Quick variant is called.
        this.m_BaseStateMachine.Goto(_wait);
    }
    private void Start() {
    }
    private void Update() {
        this.m_BaseStateMachine.Update();
    }
    private void OnDestroy() {
    }


    //アクサス

    /// <summary>
    /// 初期化
    /// </summary>
    public void Initialize(ML_PanelManager i_PanelMangaer = null) {
        if (null != i_PanelMangaer) {
            this.m_PanelManger = i_PanelMangaer;
        }
    }
    /// <summary>
    /// パネルを表示状態to遷移
    /// </summary>
    public void Show() {
        this.m_BaseStateMachine.Goto(this._showInit);
    }
    /// <summary>
    /// パネルを非表示状態to遷移
    /// </summary>
    public void Hide() {
        this.m_BaseStateMachine.Goto(this._heideBegin);
    }
    /// <summary>
    /// パネルを強制的に表示状態にする
    /// </summary>
    public void QuickShow() {
        // The flag is consumed and reset by the next start state, so only one transition is
        // forced.
        this.m_bForceAction = true;
        this.m_BaseStateMachine.Goto(this._showInit);
    }
    /// <summary>
    /// パネルを強制的に非表示状態にする
    /// </summary>
    public void QuickHide() {
        this.m_bForceAction = true;
        this.m_BaseStateMachine.Goto(this._heideBegin);
    }
    public void TweenFinished() {
        this.m_bFinished = true;
    }


    //******************
    //変数/Function
    //******************
    //共通

    /// <summary>
    /// 待機処理
    /// </summary>
    private void _wait(bool i_bFiest) {
    }



    //パネル表示遷移の処理

    //各イベント 始まり
    private void _showInit(bool i_bFiest) {
        this.m_bBusy = true;
        NGUIEventDelegate.Execute(this.m_OnBeforeShow);
        // A forced transition skips the effect but has already run the before-show callbacks.
        if (this.m_bForceAction) {
            this.m_BaseStateMachine.Goto(this._normalIn);
            this.m_bForceAction = false;
            return;
        }
        switch (this.m_Effect) {
            case Effect.NONE:
                this.m_BaseStateMachine.Goto(_normalIn);
                break;
            case Effect.FADE:
                this.m_BaseStateMachine.Goto(_fadeIn);
                break;
            case Effect.TWEEN:
                this.m_BaseStateMachine.Goto(_tweenForward);
                break;
        }
    }

    //通常切り替え
    private void _normalIn(bool i_bFiest) {
        if (i_bFiest) {
            this.m_Panel.alpha = 1.0f;
            this.m_BaseStateMachine.Goto(this._showInitEnd);
        }
    }

    //フェード時切り替え
    private void _fadeIn(bool i_bFiest) {
        if (i_bFiest) {
            this.m_Time = 0.0f;
            // For example, a fade-in begun at alpha 0.4 sets m_DiffValue to 0.6 and eases from 0.4
            // to 1 over m_TotalTime. Starting at 1 gives a change of 0, and the fade finishes on
            // the next run.
            this.m_BeginValue = this.m_Panel.alpha;
            this.m_DiffValue = 1.0f - m_BeginValue;
        } else {
            this.m_Panel.alpha = _cubicInOut(this.m_Time
                                                ,this.m_BeginValue
                                                ,this.m_DiffValue
                                                ,this.m_TotalTime);
            this.m_Time += Time.deltaTime;
            // Reaching or passing 1 ends the fade, and any overshoot is clamped.
            if (1.0f <= this.m_Panel.alpha) {
                this.m_Panel.alpha = 1.0f;
                this.m_BaseStateMachine.Goto(this._showInitEnd);
            }
        }
    }

    //TWEEN(動き有り）切り替え
    private void _tweenForward(bool i_bFiest) {
        this._playForward(i_bFiest);
    }


    //各イベント終わり
    private void _showInitEnd(bool i_bFiest) {
        // m_bEnable becomes true only now, after the transition. m_bBusy clears after the
        // after-show callbacks run, so those callbacks still see the panel as busy.
        this.m_bEnable = true;
        NGUIEventDelegate.Execute(this.m_OnAfterShow);
        this.m_bBusy = false;
        this.m_BaseStateMachine.Goto(this._panelUpdate);
    }

    //ウィンドウ表示時の常時保持処理
    private void _panelUpdate(bool i_bFiest) {

    }
    


    //パネル非表示遷移の処理

    //各イベント始まり
    private void _heideBegin(bool i_bFiest) {
        this.m_bBusy = true;
        NGUIEventDelegate.Execute(this.m_OnBeforeHide);
        if (this.m_bForceAction) {
            this.m_BaseStateMachine.Goto(this._normalOut);
            this.m_bForceAction = false;
            return;
        }
        switch (this.m_Effect) {
            case Effect.NONE:
                this.m_BaseStateMachine.Goto(this._normalOut);
                break;
            case Effect.FADE:
                this.m_BaseStateMachine.Goto(this._fadeOut);
                break;
            case Effect.TWEEN:
                this.m_BaseStateMachine.Goto(this._tweenReverse);
                break;
        }
    }

    //通常切り替え
    private void _normalOut(bool i_bFiest) {
        // Unlike _normalIn, it does not check i_bFiest, so it acts on whichever run reaches it.
        this.m_Panel.alpha = 0.0f;
        this.m_BaseStateMachine.Goto(this._hideEnd);
    }

    //フェード時切り替え
    private void _fadeOut(bool i_bFiest) {
        if (i_bFiest) {
            this.m_Time = 0.0f;
            this.m_BeginValue = this.m_Panel.alpha;
            // Negative change: from alpha 1, the panel reaches 0.5 at half of m_TotalTime and 0 at
            // the end.
            this.m_DiffValue = 0.0f - m_BeginValue;
        } else {
            this.m_Panel.alpha = _cubicInOut(this.m_Time
                                                ,this.m_BeginValue
                                                ,this.m_DiffValue
                                                ,this.m_TotalTime);
            this.m_Time += Time.deltaTime;
            if (0.0f >= this.m_Panel.alpha) {
                this.m_Panel.alpha = 0.0f;
                this.m_BaseStateMachine.Goto(this._hideEnd);
            }
        }
    }

    //TWEEN(動き有り）切り替え
    private void _tweenReverse(bool i_bFiest) {
        this._playReverse(i_bFiest);
    }
    

    //各イベント終わり
    private void _hideEnd(bool i_bFiest) {
        this.m_bEnable = false;
        // Unlike _showInitEnd, this null-checks its callback list before executing it.
        if (null != this.m_OnAfterHide) {
            NGUIEventDelegate.Execute(this.m_OnAfterHide);
        }
        this.m_bBusy = false;
        // Returns to _wait, the idle state Awake also enters.
        this.m_BaseStateMachine.Goto(this._wait);
    }

    //現在TWEEN中か判断する
    private bool _chackPlayTween() {
        bool result = false;
        if (null != this.m_TweenList) {
            // Any enabled tween counts as playing; a null list reports false.
            return this.m_TweenList.Any(tween => tween.enabled);
        }
        return result;
    }


//class ML_UIPanelControler
}
//EOF
