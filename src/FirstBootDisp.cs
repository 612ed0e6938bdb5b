/*
 * Shows a progress bar whose shown value eases toward a target and runs a completion callback once
 * the bar is full. Initalize resets both values, stores the callback and makes the widgets
 * visible. SetProgress and Finish only move the target. Update steps the shown value by a fixed
 * amount each frame and writes it to the slider and the percent label. When the shown value has
 * stopped changing at 1 or more, Update runs the callback once, sets IsFinish and stops acting.
 */
using UnityEngine;
using System;

public class FirstBootDisp : MonoBehaviour
{
    public UILabel m_TxDownLoad;
    public UISlider m_Slider;
    public UILabel m_TxProgress;

    //プロパティ
    public bool IsFinish
    {
        get
        {
            return m_bFinish;
        }
    }
    /// <summary>
    /// Shown value, stepped toward m_BuffProgressNum by Update.
    /// </summary>
    private float m_ProgressNum;
    /// <summary>
    /// Target value, kept within 0..1 by SetProgress.
    /// </summary>
    private float m_BuffProgressNum;

    private readonly string PROGRESS_TEXT = "{0}%";
    /// <summary>
    /// Step per frame: going from 0 to 1 takes about 50 frames.
    /// </summary>
    private readonly float ADD_NUM = 0.02f;

    private Action m_FinishCallBack;

    private bool m_bAction;
    private bool m_bFinish;
    
    /// <summary>
    /// Widgets stay hidden until Initalize is called.
    /// </summary>
    private void Awake()
    {
        SetVisible(false);
    }

    //終わった時にしたい処理が入った関数を渡してください。
    public void Initalize(Action i_FinishCallBack = null)
    {
        m_FinishCallBack = i_FinishCallBack;
        m_BuffProgressNum = 0f;
        m_ProgressNum = 0f;
        m_Slider.value = m_ProgressNum;
        // Passes the slider value just reset to 0, so the target also starts at 0.
        SetProgress(m_Slider.value);
        // Update does nothing until this flag is set.
        m_bAction = true;
        SetVisible(true);
    }

    public void SetProgress(float i_Progress)   //実際の数値をセットして、バーをアニメさせる
    {
        // Clamps the target: -0.5 becomes 0 and 1.3 becomes 1.
        float setProgress = i_Progress;
        if(0f > setProgress)
        {
            setProgress = 0f;
        }
        if(1f < setProgress)
        {
            setProgress = 1f; 
        }
        m_BuffProgressNum = setProgress;
    }

    private void Update()
    {
        if (!m_bAction)
        {
            return;
        }
        // The step can overshoot and is cut back to the target next. Example: shown 0.99, target 1
        // gives 1.01, then 1.
        if(m_ProgressNum < m_BuffProgressNum)
        {
            m_ProgressNum += ADD_NUM;
        }
        if (m_ProgressNum > m_BuffProgressNum)
        {
            m_ProgressNum = m_BuffProgressNum;
        }
        if(0f > m_ProgressNum)
        {
            m_ProgressNum = 0f;
        }
        // While the slider still moves, the method returns, so the finish check runs only on a
        // frame where nothing changed.
        if (m_ProgressNum != m_Slider.value)
        {
            m_Slider.value = m_ProgressNum;
            SetProgressText(m_Slider.value);
            return;
        }
        // Reached only once the target is 1, through SetProgress(1) or Finish. Clearing m_bAction
        // keeps the callback from running again.
        if(1f <= m_Slider.value)
        {
            if(null != m_FinishCallBack)
            {
                m_FinishCallBack();
            }
            m_bFinish = true;
            m_bAction = false;
        }
    }

    public void Finish()
    {
        // Sets the target to full, so Update animates to the end and then completes.
        m_BuffProgressNum = 1f;
    }

    public void End()
    {
        // Drops the callback, so a completion reached later runs nothing.
        m_FinishCallBack = null;
    }

    private void SetVisible(bool i_bool)
    {
        float A = i_bool ? 1 : 0;
        m_TxDownLoad.alpha = A;
        m_TxDownLoad.alpha = A;
        m_Slider.alpha = A;
    }
    private void SetProgressText(float i_Progress)
    {
        float prog = i_Progress * 100f;
        // Floors the percent: 0.999 gives 99.9 and shows "99%", so 100% appears only when the bar
        // is full.
        int flooredProg = (int)Math.Floor(prog);
        m_TxProgress.text = string.Format(PROGRESS_TEXT,flooredProg);
    }

}
