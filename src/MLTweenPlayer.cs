/*
 * Plays every UITweener on its GameObject together, forward or in reverse, and runs one callback
 * when all of them have finished. Each play resets both counters and counts the started tweens in
 * m_Count; _onFinished, registered on each tween, then increments m_CompCount until it reaches
 * m_Count. A new play replaces any pending callback. Actions in m_CallBackList run on every single
 * tween finish, not once per play.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UniLinq;

public class MLTweenPlayer : MonoBehaviour 
{
    #region メンバ変数
    private int m_Count = 0;
    private int m_CompCount = 0;
    public List<System.Action> m_CallBackList = new List<Action>();
    private System.Action m_CallBack;
    #endregion
    #region メソッド
    public void PlayForward(System.Action i_CallBack = null) 
    {
        m_CallBack = i_CallBack;
        m_Count = 0;
        m_CompCount = 0;
        this.GetComponents<UITweener>().Do((tween) => 
        {
            NGUIEventDelegate del = new NGUIEventDelegate(this, "_onFinished");

            // Checks by method name whether _onFinished is already registered. This stops repeated
            // plays from adding a second handler, which would count one finish twice.
            bool bAdd = true;
            tween.onFinished.Do((eventDel) => 
            {
                if (eventDel.methodName == "_onFinished")
                {
                    bAdd = false;
                }

            });
            if (bAdd)
            {
                tween.onFinished.Add(del);
            }
            // Rewinds to the start so the tween plays fully even if it stopped midway.
            tween.tweenFactor = 0.0f;
            tween.PlayForward();
            m_Count++;
        });
        // With no tweeners nothing will ever call _onFinished, so the callback runs immediately.
        if (0 >= this.GetComponents<UITweener>().Count()) 
        {
            if (null != i_CallBack) 
            {
                i_CallBack();
            }
        }
    }
    public void PlayReverse(System.Action i_CallBack = null)
    {
        m_CallBack = i_CallBack;
        m_Count = 0;
        m_CompCount = 0;
        this.GetComponents<UITweener>().Do((tween) =>
        {
            NGUIEventDelegate del = new NGUIEventDelegate(this, "_onFinished");

            bool bAdd = true;
            tween.onFinished.Do((eventDel) =>
            {
                if (eventDel.methodName == "_onFinished")
                {
                    bAdd = false;
                }
            });
            if (bAdd) 
            {
                tween.onFinished.Add(del);
            }
            // Reverse play starts from the fully played end.
            tween.tweenFactor = 1.0f;
            tween.PlayReverse();
            m_Count++;
        });
        if (0 >= this.GetComponents<UITweener>().Count())
        {
            if (null != i_CallBack)
            {
                i_CallBack();
            }
        }
    }

    /// <summary>
    /// Puts every tweener back at its start. Alpha tweens also get their current value set to 0.
    /// </summary>
    public void InitFacter() 
    {
        this.GetComponents<UITweener>().Do((tween) =>
        {
            tween.tweenFactor = 0.0f;

            TweenAlpha alpha = null;
            try 
            {
            alpha = tween as TweenAlpha;
            }
            catch { }
            if (null != alpha) 
            {
                alpha.value = 0;
            }
        });
    }
    #region メソッド内関数
    private void _onFinished()
    {
        this.m_CompCount++;
        // Example: with three tweeners m_Count is 3, so the callback runs when the third finish
        // arrives.
        if (this.m_CompCount >= this.m_Count)
        {
            if (null != this.m_CallBack)
            {
                this.m_CallBack();
            }
        }

        if (null != this.m_CallBackList)
        {
            this.m_CallBackList.Do((callback) =>
            callback());
        }
    }
    #endregion

    #endregion
}
