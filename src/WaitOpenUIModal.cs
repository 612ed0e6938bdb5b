/*
 * Delays showing a UIModal until a subclass's Processing coroutine finishes. PreProcess hides the
 * panel with alpha 0 and starts Wait, which shows loading and blocks input while it steps
 * Processing. Wait then ends both, sets alpha back to 1 and invokes the action.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;


[RequireComponent(typeof(UIModal))]
public abstract class WaitOpenUIModal:MonoBehaviour, UIModal.IWait
{
    void UIModal.IWait.PreProcess(Action action)
    {
       gameObject.GetComponent<UIModal>().panel.alpha = 0;
       // The coroutine runs on UIRoot.main rather than on this object.
       UIRoot.main.StartCoroutine(Wait(action));
    }

    void Finished(Action action)
    {
            gameObject.GetComponent<UIModal>().panel.alpha = 1;

            if (action != null)
            {
                action();
            }

    }
    
    IEnumerator Wait(Action action)
    {
        var itr = this.Processing();

        MLLoading.ShowForNested(MLLoading.Type.Modal, false);
        InteractionBlocker.StartForNested(InteractionBlocker.Type.Modal);

        while (itr.MoveNext())
        {
            yield return itr.Current;
        }

        // The end calls mirror the start calls in reverse order, pairing each nested start.
        InteractionBlocker.EndForNested(InteractionBlocker.Type.Modal);
        MLLoading.HideForNested(MLLoading.Type.Modal, false);

        this.Finished(action);
    }

    abstract protected IEnumerator Processing();
}
