/*
 * Modal window component that plays its open and close animations and runs start and finish
 * delegate lists around them. When the close finishes, it reports back to its manager. Init
 * records the manager, attaches an optional dark background and gathers the UITweener components.
 * It then opens, either at once or after a WaitOpenUIModal component's PreProcess step. Opening
 * plays every tweener forward and closing plays them in reverse. An InteractionBlocker of type
 * Modal is held until the first tweener reports it finished; with no tweeners, the finish step
 * runs at once.
 */
using System;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;

[RequireComponent( typeof( UIPanel ) )]
public class UIModal : MonoBehaviour
{
    /// <summary>
    /// The manager implements this; CloseFinished calls it through an explicit cast.
    /// </summary>
    protected internal interface IManager
    {
        void Close( UIModal obj );
    }

    /// <summary>
    /// WaitOpenUIModal implements this and receives InternalOpen to call when ready.
    /// </summary>
    protected internal interface IWait
    {
        void PreProcess( System.Action action );
    }

    //固定、無くてもいい
    public const ML_UIPanelControler.ML_UIAnimationType UIAnimation = ML_UIPanelControler.ML_UIAnimationType.modal;

    private UIButton[] m_Buttons = null;

    public UIButton[] Buttons
    {
        get { return m_Buttons; }
    }

    /// <summary>
    /// Collects child buttons only while a tutorial runs; otherwise Buttons keeps its previous
    /// value, null at first.
    /// </summary>
    public void FinedButtons()
    {
        if( !MLTutorialManager.bTutorial )
            return;
        m_Buttons = gameObject.GetComponentsInChildren<UIButton>();
    }

    public UIModalManager manager { get; private set; }
    public UIPanel panel { get; private set; }
    public GameObject background { get; private set; }
    public int panelCount { get; set; }

    //p Createによるオブジェクト生成時か
    public bool isCreate { get; private set; }

    /// <summary>
    /// Tweeners set in the inspector plus those Init finds on this object.
    /// </summary>
    public List<UITweener> tweeners;

    [HideInInspector]
    public List<NGUIEventDelegate> onOpenStarted = new List<NGUIEventDelegate>();

    [HideInInspector]
    public List<NGUIEventDelegate> onOpenFinished = new List<NGUIEventDelegate>();

    [HideInInspector]
    public List<NGUIEventDelegate> onCloseStarted = new List<NGUIEventDelegate>();

    [HideInInspector]
    public List<NGUIEventDelegate> onCloseFinished = new List<NGUIEventDelegate>();

    [HideInInspector]
    public void Init(UIModalManager manager, bool isCreate, GameObject black)
    {
        this.isCreate = isCreate;
        this.manager = manager;
        this.panel = GetComponent<UIPanel>();

        // The background is reparented under this modal and activated, so it moves and is
        // destroyed with the modal.
        if (black != null)
        {
            background = black;
            background.transform.parent = this.transform;
            background.SetActive(true);
        }

        //Tweenerぜんぶ捕まえる
        UITweener[] tweners = this.gameObject.GetComponents<UITweener>();

        // Adds only tweeners not already listed, so a repeat Init creates no duplicates.
        tweners.Where(e => !this.tweeners.Contains(e)).Do(e => this.tweeners.Add(e));

        WaitOpenUIModal wait = GetComponent<WaitOpenUIModal>();
        if (wait == null)
        {
            InternalOpen();
        }
        else
        {
            ((IWait)wait).PreProcess(InternalOpen);
        }
    }

    private void InternalOpen()
    {
        // bStartPush picks which of two AudioManager calls plays the same sound.
        if (Global.commParam.bStartPush)
        {
            AudioManager.PlaySE("se_047");
        }
        else
        {
            AudioManager.BuildInPlay_SE("se_047");
        }

        // 開始
        NGUIEventDelegate.Execute(onOpenStarted);

        // アニメーション開始
        var list = tweeners.NotNull().ToArray();
        // Only the first tweener's onFinished is hooked, so opening counts as finished when that
        // tweener ends.
        if (list.Length > 0)
        {
            // Started here and ended in the finish handler, so each animated open uses one
            // start/end pair.
            InteractionBlocker.StartForNested(InteractionBlocker.Type.Modal);
            AddEvent(list[0].onFinished, () =>
                                             {
                                                 OpenFinished();
                                                 InteractionBlocker.EndForNested(InteractionBlocker.Type.Modal);
                                             });
            list.Do(e =>
                    {
                        // Resets each tweener to 0 so the forward play starts from the closed
                        // state.
                        e.tweenFactor = 0f;
                        e.PlayForward();
                    });
        }
        else
        {
            OpenFinished();
        }
    }

    public void Close()
    {
        if (Global.commParam.bStartPush)
        {
            AudioManager.PlaySE("se_048");
        }
        else
        {
            AudioManager.BuildInPlay_SE("se_048");
        }

        // 開始
        NGUIEventDelegate.Execute(onCloseStarted);

        // アニメーション開始
        var list = tweeners.NotNull().ToArray();
        if (list.Length > 0)
        {
            InteractionBlocker.StartForNested(InteractionBlocker.Type.Modal);
            AddEvent(list[0].onFinished, () =>
                                             {
                                                 CloseFinished();
                                                 InteractionBlocker.EndForNested(InteractionBlocker.Type.Modal);
                                             });
            list.Do(e =>
                    {
                                                 // Set to 1 so PlayReverse runs from fully open back
                                                 // to closed.
                                                 e.tweenFactor = 1f;
                                                e.PlayReverse();
                    });
        }
        else
        {
            CloseFinished();
        }
    }

    private void OpenFinished()
    {
        NGUIEventDelegate.Execute(onOpenFinished);
    }

    private void CloseFinished()
    {
        NGUIEventDelegate.Execute(onCloseFinished);

        // The manager's Close runs only after the onCloseFinished delegates.
        if (manager != null)
        {
            ((IManager)manager).Close(this);
        }
        
      
    }


    /// <summary>
    /// Runs in the editor and keeps the listed tweeners disabled until PlayForward or PlayReverse
    /// starts them.
    /// </summary>
    private void OnValidate()
    {
        tweeners
            .Where(e => e != null)
            .Do(e => e.enabled = false);
    }

    /// <summary>
    /// Builds a one-shot handler that removes itself from the list before running action, so a
    /// later finish of the same tweener does not repeat it.
    /// </summary>
    private void AddEvent(List<NGUIEventDelegate> list, System.Action action)
    {
        NGUIEventDelegate callback = null;

        // callback is declared first so the lambda can refer to its own delegate when removing it.
        callback = new NGUIEventDelegate(() =>
        {
            list.Remove(callback);
            action();
        });
        list.Add(callback);
    }
}
