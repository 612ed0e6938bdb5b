/*
 * Shows two logos in turn and then moves to TitleScene, with each step driven by a fade callback.
 * _start resets loading and fades, swaps every UISprite to the first logo and fades it in. Each
 * fade completion moves the SimpleStateMachine to the next step, which first sends it back to
 * _wait and then starts its own fade. The sequence is fade in, fade out, swap to the second logo,
 * fade in, fade out, change scene. A click shortens the fades that follow it.
 */
using UnityEngine;
using UniLinq;
////--------------------------------------------------------------------------------
/// <summary>
/// ロゴ画面
/// </summary>
////--------------------------------------------------------------------------------
public class LogoScene : MLSceneBase
{
    public SimpleFadeObject m_FadeObject;

    SimpleStateMachine m_StateMachine;

    protected override void _awake()
    {
    }
	
    protected override void _start()
    {
        MLLoading.Quit();
        FadeObject.FadeReset(false); // ひとまず、フェードは大丈夫にしておきます
        FadeObject.FadeInReset();

        m_StateMachine = new SimpleStateMachine();
        m_StateMachine.Goto(_wait);

        m_FadeObject.QuickOut();

        // メーカーロゴに変える
        GameObject.FindObjectsOfType<UISprite>().Do(sprite =>
        {
            if (sprite != null)
            {
                sprite.spriteName = "successLogo";
            }
        });

        // Setting NGUI's fallThrough to this object lets touches that no widget handles reach
        // OnClick here.
        UICamera.fallThrough = this.gameObject;

        // The voice starts two frames after _start rather than in the same frame.
        MLDelayFunc.RunAfterFrame(() =>
        {
            VoiceUtility.PlayLogoVoice();
        }, 2);

        // Set before FadeInStart so this fade uses the 2-second duration.
        m_FadeObject.m_TweenAlpha.duration = 2f; // 遅くしておく
        m_FadeObject.FadeInStart(() =>
        {
            m_StateMachine.Goto(_hideSuccess);
        });
    }
	
    protected override void _update (float i_DeltaTime)
    {
        m_StateMachine.Update();
    }

    protected override void _destroy()
    {
    }

    protected override void _post_render()
    {
    }

    void OnClick()
    {
        // Fades started after a click use 0.5 s unless they set their own duration. The fade-outs
        // in _hideSuccess and _hideCRI set none, while _showCRI sets 2 s again.
        m_FadeObject.m_TweenAlpha.duration = .5f; // はやくしておく
    }
    //////////////////////////////////////////////////////////////////
    // member
    //////////////////////////////////////////////////////////////////

    void _wait(bool i_IsFirst)
    {
        // 待つだけ
    }

    void _hideSuccess(bool i_IsFirst)
    {
        // Going back to _wait first means the next state is entered only from the fade-out's
        // completion callback.
        m_StateMachine.Goto(_wait);
        m_FadeObject.FadeOutStart(() =>
        {
            m_StateMachine.Goto(_showCRI);
        });
    }

    void _showCRI(bool i_IsFirst)
    {
        m_StateMachine.Goto(_wait);

        // cri に変える
        GameObject.FindObjectsOfType<UISprite>().Do(sprite =>
        {
            if (sprite != null)
            {
                sprite.spriteName = "criwareLogo";

            }
        });

        m_FadeObject.m_TweenAlpha.duration = 2f; // 遅くしておく
        m_FadeObject.FadeInStart(() =>
        {
            m_StateMachine.Goto(_hideCRI);
        });
    }

    void _hideCRI(bool i_IsFirst)
    {
        m_StateMachine.Goto(_wait);
        m_FadeObject.FadeOutStart(() =>
        {
            m_StateMachine.Goto(_nextScene);
        });
    }


    void _nextScene(bool i_IsFirst)
    {
        m_StateMachine.Goto(_wait);
        // The last step parks the machine in _wait and requests the scene change.
        MLSceneManager.ChangeScene("TitleScene", null);
    }
}
