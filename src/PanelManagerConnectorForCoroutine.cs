/*
 * Coroutine form of panel start and shutdown. The sealed StartPanel and ShutPanel each start a
 * coroutine, wrapped by ToTimeCheckIEnumeratorYieldInstruction with 0.01f. That coroutine calls
 * the base method, steps through the subclass's enumerator yielding each instruction, and calls
 * _endRady only after the enumerator is exhausted. Subclasses must implement
 * UIPanelControlerStart, while UIPanelControlerEnd finishes immediately unless overridden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// PanelManagerにパネルを制御されているパネル向けの基底クラス。
/// 基本はこちらを継承する。
/// 開始処理や終了処理が時間のかかるコルーチンになっている。
/// </summary>
public abstract class PanelManagerConnectorForCoroutine : ML_UIPanelBase
{
    [HideInInspector]
    public sealed override void StartPanel()
    {
        // Runs on this MonoBehaviour, so deactivating the object stops the coroutine, and _endRady
        // is then never reached.
        StartCoroutine(_StartPanel().ToTimeCheckIEnumeratorYieldInstruction(0.01f));
    }

    IEnumerator<YieldInstruction> _StartPanel()
    {
        base.StartPanel();

        var itr = UIPanelControlerStart();

        // The inner enumerator is stepped by hand, forwarding each yielded instruction to the
        // outer coroutine.
        while (itr.MoveNext())
        {
            yield return itr.Current;
        }

        _endRady();
    }

    [HideInInspector]
    public sealed override void ShutPanel()
    {
        StartCoroutine(_ShutPanel().ToTimeCheckIEnumeratorYieldInstruction(0.01f)); 
    }

    IEnumerator<YieldInstruction> _ShutPanel()
    {
        base.ShutPanel();

        var itr = UIPanelControlerEnd();

        while (itr.MoveNext())
        {
            yield return itr.Current;
        }

        _endRady();

    }

    /// <summary>
    /// パネル開始時の処理
    /// </summary>
    /// <returns></returns>
    protected abstract IEnumerator<UnityEngine.YieldInstruction> UIPanelControlerStart();
    /// <summary>
    /// パネル終了時の処理
    /// </summary>
    /// <returns></returns>
    virtual protected IEnumerator<UnityEngine.YieldInstruction> UIPanelControlerEnd() { yield break; }

}
