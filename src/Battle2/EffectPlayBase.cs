/*
 * Plays one battle effect GameObject and destroys it when its lifetime ends. PLAY picks that
 * lifetime: a positive endFlame in seconds, a loop when m_obj's name contains a LoopEffectsKey
 * member name, or 3 seconds otherwise. It then sets the render layer, launches any missile or
 * throwing component toward the look-at point, and starts _play on the given MonoBehaviour. _play
 * waits out the lifetime, or for a loop until STOP clears loopNow, and then destroys m_obj. STOP
 * also deactivates m_obj at once, so isPlay returns false before the destroy happens.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Battle2
{
public class EffectPlayBase{
    /// <summary>
    /// The keys are matched as substrings of m_obj.name through ToString, so the member names
    /// themselves are the match text; renaming a member changes which effects loop.
    /// </summary>
    enum LoopEffectsKey{
        _bs_ ///  足場下のループ, ゲーム開始時、カメラにカットインするエフェクトを再生
        ,_le_ /// 自動前進時のループ
        ,Smoke_ ///エネミーの足下の煙
    }

    UnityEngine.Animator _animator;

    string EFFCT_PATH = "Effects/06_battle/animation/";

    float wait;
    public bool m_uiLayer;
    public GameObject m_obj;

    bool loop;
    bool loopNow;

    /// <summary>
    /// 再生
    /// </summary>
    public virtual void PLAY(MonoBehaviour mono, Vector3? lookat = null ,float endFlame = 0f)
    {
        if(m_obj == null){
            return ;
        }

        // A positive endFlame becomes the timer as given and skips the name check, leaving loop
        // untouched; for example, 1.5 keeps a non-looping effect alive for 1.5 seconds.
        if (0f < endFlame )
        {
            this.wait = endFlame;
        }
        else
        {
            this.loop =!string.IsNullOrEmpty(m_obj.name) && (
                    m_obj.name.Contains(LoopEffectsKey._bs_.ToString())
                    || m_obj.name.Contains(LoopEffectsKey._le_.ToString())
                    || m_obj.name.Contains(LoopEffectsKey.Smoke_.ToString())
                );

            // A looping effect gets no timer here, because _play waits on loopNow instead.
            if ( this.loop == false)
            {
                this.wait = 3f;
            }
        }

        // UI-overlay effects render on BATTLE_UIOVERLAY3D and all others on BATTLE_3DEFFECT; the
        // layer index is applied through TraverseSetLayerMask.
        var layer = LayerMask.NameToLayer( m_uiLayer ? "BATTLE_UIOVERLAY3D" : "BATTLE_3DEFFECT");
        m_obj.transform.TraverseSetLayerMask( layer );

        var mesi = m_obj.GetComponent<Effect3DMissile>();
        // The missile and throwing components are launched only when a look-at point is passed;
        // without one the effect plays where it stands.
        if ( null != mesi && lookat.HasValue ) {
            mesi.Shoot( lookat.Value );
        }

        var thr = m_obj.GetComponent<Effect3DThrowing>();
        if ( null != thr && lookat.HasValue )
        {
            thr.Shoot( m_obj.transform, lookat.Value );
        }

        // StartCoroutine needs an active host, so with a missing or inactive mono no coroutine
        // runs and this path never destroys m_obj.
        if ( null != mono && null != mono.gameObject && mono.gameObject.activeSelf)
        {
            mono.StartCoroutine( _play() );
        }
    }  

    /// <summary>
    /// 強制ストップ
    /// </summary>
    public virtual void STOP()
    {
        // Clearing loopNow lets the wait loop in _play exit on its next frame, and _play then
        // destroys the object.
        this.loopNow = false;

        if( m_obj != null ){
            m_obj.SetActive( false );
        }
    }

    
    public virtual bool isPlay()
    {
        return
        m_obj != null &&
        m_obj.activeSelf;
    }

    /// <summary>
    /// Chooses a timed wait when wait is positive and the effect does not loop, a frame-by-frame
    /// wait on loopNow for loops, and a fixed 3 seconds otherwise, then destroys m_obj if it still
    /// exists.
    /// </summary>
    IEnumerator _play()
    {
        /// 設定されたフレーム秒まち
        if (0f < this.wait && this.loop == false)
        {
            yield return new WaitForSeconds( this.wait );
        }
        else
        {
            /// ループ指定さるエフェクト
            if (this.loop == true)
            {
                // loopNow is raised only here, so a loop keeps running until STOP clears it after
                // this point.
                this.loopNow = true;
                while (this.loopNow == true)
                {
                    yield return null;
                }
            }
            else
            {
                /// 消しちゃいかんよ
                yield return new WaitForSeconds( 3f );
            }
        }
        /// 削除
        if ( null != m_obj )
        {
            GameObject.Destroy( m_obj );
        }
    }
}
}
