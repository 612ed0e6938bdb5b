/*
 * Purchase notice that slides and fades in, holds, then slides and fades out. StartDisplay plays
 * both tweens forward. After a forward run, onFinished starts _waitLoop, which calls EndDisplay
 * after three seconds to run them in reverse. After a reverse run, onFinished hides the notice.
 */
using UnityEngine;

public class UIVenderBuyInfo : MonoBehaviour
{
    public enum AnimState
    {
        Forward,
        Reverse,
    }
    AnimState m_AnimState;

    public UILabel m_TxMessage;
    public UISprite m_SpMat;
    public TweenPositionForVenderBuy m_TweenBuyInfo;
    public TweenAlpha m_TweenAlpha;

    public void Init()
    {
        _visibleOff();
    }

    public void StartDisplay(string i_InfoMessage)
    {
        m_TxMessage.text = i_InfoMessage;
        _visibleOn();
        // Factors go back to 0 so each display starts its tweens from the beginning.
        m_TweenBuyInfo.tweenFactor = 0;
        m_TweenBuyInfo.PlayForward();
        m_TweenAlpha.tweenFactor = 0;
        m_TweenAlpha.PlayForward();
        m_AnimState = AnimState.Forward;
    }

    System.Collections.IEnumerator _waitLoop()
    {
        // Hold time between the end of the forward tweens and the start of the reverse ones.
        yield return new WaitForSeconds(3.0f);

        EndDisplay();
    }

    public void EndDisplay()
    {
        m_TweenBuyInfo.tweenFactor = 0;
        m_TweenBuyInfo.PlayReverse();
        m_TweenAlpha.tweenFactor = 0;
        m_TweenAlpha.PlayReverse();
        m_AnimState = AnimState.Reverse;
    }

    public void onFinished()
    {
        if (AnimState.Forward == m_AnimState)
        {
            StartCoroutine("_waitLoop");
        }
        else
        {
            // After the reverse run the notice is made fully transparent, the same state Init
            // leaves it in.
            _visibleOff();
        }
    }

    void _visibleOn()
    {
        m_SpMat.alpha = 1.0f;
        m_TxMessage.alpha = 1.0f;
    }

    void _visibleOff()
    {
        m_SpMat.alpha = 0.0f;
        m_TxMessage.alpha = 0.0f;
    }
}
