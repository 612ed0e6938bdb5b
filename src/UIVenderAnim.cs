/*
 * Drives the vending-machine movie clip through a small state machine. Initialize loads the clip
 * from an asset bundle and stops its slot child. PlayDemo loops the demo section, and PlayChance
 * plays the chance section followed by either the success or the failure section. Each Update,
 * _playAnim compares the clip's current frame with the end frame of the current state and calls
 * _endAnim once that frame is reached. _endAnim then restarts the demo, branches from chance to a
 * result, or fires the stored result callback once and goes idle. During the chance section a
 * sound effect also plays on the listed frames.
 */
using UnityEngine;
using System;
using UniLinq;

using pumpkin.display;
using pumpkin.swf;

public class UIVenderAnim : MonoBehaviour
{
    /* member フィールド*/
    public enum AnimState
    {
        Normal,
        Demo,
        Chance,
        Success,
        failure,
    }
    public AnimState m_AnimState { get; private set; }

    /// <summary>
    /// Result callback given to PlayChance. It runs once, when the success or failure section ends,
    /// and is then cleared.
    /// </summary>
    Action m_ACChanceResult;

    readonly string MC_FOLDER_NAME = "05_dungeon";
    readonly string MC_SIMBOL_NAME = "s_mc_vendor";

    readonly string LABEL_NORMAL = "normal";
    readonly string LABEL_DEMO = "demo";
    readonly string LABEL_CHANCE = "chance";
    readonly string LABEL_SUCCESS = "success";
    readonly string LABEL_FAILURE = "failure";

    /// <summary>
    /// Last frame of each labelled section. _playAnim ends a state once currentFrame reaches the
    /// matching value; for example, the demo ends at 226 and is restarted.
    /// </summary>
    readonly int LAST_FRAME_NORMAL = 1;
    readonly int LAST_FRAME_DEMO = 226;
    readonly int LAST_FRAME_CHANCE = 435;
    readonly int LAST_FRAME_SUCCESS = 495;
    readonly int LAST_FRAME_FAILURE = 555;

    /// <summary>
    /// Frames inside the chance section on which the chance sound effect plays again while the
    /// chance state is checked.
    /// </summary>
    int[] m_ChanceSeFrames = new int[] { 227, 230, 233, 236, 239, 246, 250, 254, 258, 262, 271, 286, 301, 316, 330, 366, 381, 396, 411, };

    public UIMovieClipBehaviour m_UIMovieClipBehaviour;
    MovieClip m_McVender;

    bool m_bLottery;

    SimpleStateMachine m_StateMachine = new SimpleStateMachine();

    Action m_LoadEndCB;

    void Awake()
    {
        m_AnimState = AnimState.Normal;

        // Starts idle. Nothing plays until Initialize has loaded the clip and PlayDemo or
        // PlayChance is called.
        m_StateMachine.Goto(_wait);
    }

    void Update()
    {
        m_StateMachine.Update();
    }

    /* methods はメソッド */
    public void Initialize(Action i_ACLoadEND = null)
    {
        m_LoadEndCB = i_ACLoadEND;

        m_UIMovieClipBehaviour.LoadFromAssetBundle(MC_FOLDER_NAME, MC_SIMBOL_NAME, () =>
        {
            // Only the m_mc_slot child is driven by the Play methods. The root clip is set playing
            // while this child is stopped until a Play method picks a label.
            m_McVender = m_UIMovieClipBehaviour.movieClipBehaviour.movieClip.getChildByPath<MovieClip>("m_mc_slot");

            m_UIMovieClipBehaviour.Play();

            m_McVender.stop();

            if (null != i_ACLoadEND)
            {
                i_ACLoadEND();
            }
        });
    }

    public void Destory()
    {
        m_ACChanceResult = null;
        m_McVender = null;
    }

    void _wait(bool i_bFirst){}

    public void PlayNormal()
    {
        // Each public Play method returns without changing state until the clip has loaded.
        if (null == m_McVender){ return; }

        m_McVender.gotoAndStop(LABEL_NORMAL);

        m_AnimState = AnimState.Normal;

        m_StateMachine.Goto(_wait);
    }

    public void PlayDemo()
    {
        if (null == m_McVender){ return; }

        m_McVender.gotoAndPlay(LABEL_DEMO);

        m_AnimState = AnimState.Demo;

        m_StateMachine.Goto(_playAnim);
    }

    /* methods はメソッド */
    //i_Lotteryが当たりかハズレ
    public void PlayChance(bool i_Lottery, Action i_ACResult = null)
    {
        // This return happens before i_ACResult is stored, so in this case the result callback is
        // not invoked.
        if (null == m_McVender){ return; }

        // A null callback leaves any previously stored callback in place.
        if (null != i_ACResult)
        {
         m_ACChanceResult = i_ACResult;
        }

        // The outcome is kept until the chance section ends, when _endAnim uses it to choose
        // success or failure.
        m_bLottery = i_Lottery;

        m_McVender.gotoAndPlay(LABEL_CHANCE);

        m_AnimState = AnimState.Chance;

        m_StateMachine.Goto(_playAnim);

        AudioManager.PlaySE("se_045");
    }

    private void _playSuccess()
    {
        // Without the clip, the result is reported at once and nothing plays.
        if (null == m_McVender)
        {
            _callAnimEndAction();
            return;
        }

        m_McVender.gotoAndPlay(LABEL_SUCCESS);

        m_AnimState = AnimState.Success;

        m_StateMachine.Goto(_playAnim);

        AudioManager.PlaySE("se_046");
    }

    private void _playFailure()
    {
        if (null == m_McVender)
        {
            _callAnimEndAction();
            return;
        }

        m_McVender.gotoAndPlay(LABEL_FAILURE);

        m_AnimState = AnimState.failure;

        m_StateMachine.Goto(_playAnim);
    }

    /// <summary>
    /// Entered only through Play methods that first confirmed the clip was loaded.
    /// </summary>
    private void _playAnim(bool i_bFirst)
    {
        if (AnimState.Chance == m_AnimState)
        {
            m_ChanceSeFrames.Do(frame =>
            {
                if (frame == m_McVender.currentFrame)
                {
                    AudioManager.PlaySE("se_045");
                }
            });
        }

        int _endFrame = _getEndFrame(m_AnimState);

        // Uses >=, so a frame skipped past the end still ends the state. For example, Chance at
        // frame 435 or later moves on to success or failure.
        if (m_McVender.currentFrame >= _endFrame)
        {
            _endAnim();
        }
    }

    private void _endAnim()
    {
        switch (m_AnimState)
        {
            case AnimState.Normal:
                break;
            case AnimState.Demo:
                // Restarting at the demo label makes the demo loop until another Play method is
                // called.
                PlayDemo();
                break;
            case AnimState.Chance:
                //以下のAC分岐
                if (m_bLottery)
                {
                    _playSuccess();
                }
                else
                {
                    _playFailure();
                }
                break;
            case AnimState.Success:
                // Success and failure both end by firing the result callback and idling the state
                // machine, which stops further end-frame checks.
                _callAnimEndAction();
                m_StateMachine.Goto(_wait);
                break;
            case AnimState.failure:
                _callAnimEndAction();
                m_StateMachine.Goto(_wait);
                break;
        }
    }

    private int _getEndFrame(AnimState i_State)
    {
        int _endFrame = 0;

        switch (i_State)
        {
            case AnimState.Normal:
                _endFrame = LAST_FRAME_NORMAL;
                break;
            case AnimState.Demo:
                _endFrame = LAST_FRAME_DEMO;
                break;
            case AnimState.Chance:
                _endFrame = LAST_FRAME_CHANCE;
                break;
            case AnimState.Success:
                _endFrame = LAST_FRAME_SUCCESS;
                break;
            case AnimState.failure:
                _endFrame = LAST_FRAME_FAILURE;
                break;
        }

        return _endFrame;
    }

    private void _callAnimEndAction()
    {
        // Cleared after the call, so one PlayChance reports its result at most once.
        if (null != m_ACChanceResult)
        {
            m_ACChanceResult();
            m_ACChanceResult = null;
        }
    }
}
