/*
 * Replays a stored camera entry on a camera, either by playing its animation clip or by waiting a
 * set time while aiming at the look-at point. CT_ReplayCameraInfo wraps one CT_CameraRawData. It
 * resolves the object the position is relative to, and the look-at object, caching each once
 * found; sequence overrides apply only in sequence mode. Setup must run on the camera first: it
 * adds the components and creates a disabled helper camera object that plays clips for relative
 * positioning. After Play or PlaySeq, LateUpdate drives the animation or the wait each frame. In
 * sequence mode it follows m_next_guid from entry to entry until none is left.
 */
using System;
using UnityEngine;

/// <summary>
///        情報保持用クラス
/// </summary>
public class CT_ReplayCameraInfo
{
    /// <summary>
    /// When true, the sequence's overwrite names for the base object and look-at target take
    /// precedence over the entry's own names.
    /// </summary>
    bool m_bSeq;
    public CT_CameraRawData m_rd = null;
    Transform __relObj = null;
    Matrix4x4 __relMtx;
    Transform __lookAtObj = null;

    public CT_SequeceData m_sd
    {
        get { return m_rd.m_seqData; }
    }

    public bool m_isRelated
    {
        get
        {
            // Any position mode other than ABSOLUTE counts as relative.
            return m_sd.m_posMode != CT_POSMODE.ABSOLUTE;
        }
    }

    public Transform m_relatedObj
    {
        get
        {
            if (!m_isRelated)
            {
                return null;
            }
            // The object is cached once resolved. __relMtx is set at the same moment, so m_relMtx
            // holds the right matrix only after this getter has run. C# evaluates arguments left
            // to right, so __updateAnimation reads this getter before reading the matrix.
            if (__relObj != null)
            {
                return __relObj;
            }
            switch (m_sd.m_posMode)
            {
            case CT_POSMODE.RELATED_BASE:
                {
                    string objname = !m_bSeq || m_sd.m_overwriteBaseObj == null ? m_rd.baseObj : m_sd.m_overwriteBaseObj;
                    __relObj = CT_Targets.GetTarget( objname );
                }
                __relMtx = m_rd.relBaseMtx;
                break;

            case CT_POSMODE.RELATED_LOOKAT:
                {
                    string objname = !m_bSeq || m_sd.m_overwiteLookAtTarget == null ? m_rd.lookAtTarget : m_sd.m_overwiteLookAtTarget;
                    __relObj = CT_Targets.GetTarget(objname);
                }
                __relMtx = m_rd.relTargetMtx;
                break;
            }
            return __relObj;
        }
    }

    public Matrix4x4? m_relMtx
    {
        get
        {
            if (!m_isRelated)
            {
                return null;
            }
            return __relMtx;
        }
    }

    public Transform m_lookatObj
    {
        get
        {
            // Only OBJ mode resolves an object, and a resolved object is cached. Other modes
            // return null.
            if (__lookAtObj != null)
            {
                return __lookAtObj;
            }
            switch (m_rd.lookMode)
            {
            case CT_LOOKATMODE.OBJ:
                {
                    string objname = !m_bSeq || m_sd.m_overwiteLookAtTarget == null ? m_rd.lookAtTarget : m_sd.m_overwiteLookAtTarget;
                    __lookAtObj = CT_Targets.GetTarget(objname);
                }
                break;
            }
            return __lookAtObj;
        }
    }

    public Vector3? m_lookAt
    {
        get
        {
            // OBJ gives the object's position, or null if it did not resolve. POSITION gives the
            // stored point. Any other mode gives null, so no aiming happens.
            switch (m_rd.lookMode)
            {
            case CT_LOOKATMODE.OBJ:
                if (m_lookatObj != null)
                {
                    return m_lookatObj.transform.position;
                }
                return null;
            case CT_LOOKATMODE.POSITION:
                return m_rd.lookAtPosition;
            }
            return null;
        }
    }

    public CT_ReplayCameraInfo(CT_CameraRawData rd, bool bSeq)
    {
        m_rd = rd;
        m_bSeq = bSeq;
    }
}


/// <summary>
///        再生用
/// </summary>
public class CT_ReplayCamera2 : MonoBehaviour
{
    /// <summary>
    /// Null means nothing is playing; IsPlaying and LateUpdate both test this.
    /// </summary>
    CT_ReplayCameraInfo m_if = null;

    /// <summary>
    /// While this object's animation plays, its transform overrides the camera's position and
    /// rotation in __updateAnimation.
    /// </summary>
    GameObject m_absMixObj = null;
    /// <summary>
    /// This helper plays clips for relative modes. Its position is then mapped through the relative
    /// object onto the camera.
    /// </summary>
    GameObject m_RelObj = null;

    bool m_playSeq = false;

    //カメラ移動時間
    bool m_realTime = false;

    //待機中の板着時間
    float m_elapsed;
    float m_saveTime;
    /// <summary>
    /// This is the Time.time by which the current clip counts as finished, even if an animation is
    /// still playing.
    /// </summary>
    float m_limitTime;

    public static void Stop(Camera cam)
    {
        var In = cam.gameObject.GetComponent<CT_ReplayCamera2>();
        if (In != null)
        {
            In.StopReplay();
        }
    }

    public static CT_ReplayCamera2 Setup(Camera cam)
    {
        // Components are added only when missing, so repeated calls reuse them, and the helper is
        // created once per component. Clips come from CT_Runtime's Animation, which must already
        // exist. That requires CT_Runtime.Start to have set its V.
        GameObject go = cam.gameObject;

        // Animation Camponent
        NGUITools.AddMissingComponent<Animation>(go);

        CT_AnimationEventFunc ef = NGUITools.AddMissingComponent<CT_AnimationEventFunc>(go);
                
        var In = NGUITools.AddMissingComponent<CT_ReplayCamera2>(go);
        In.m_absMixObj = ef.SetupMixObj();

        if (In.m_RelObj == null)
        {
            In.m_RelObj = new GameObject("CT_RELOBJ");
            In.m_RelObj.AddComponent<Camera>().enabled = false;
            In.m_RelObj.AddComponent<Animation>();
            In.m_RelObj.transform.position = Vector3.zero;

            CT_AnimationEventFunc rel_ef = In.m_RelObj.AddComponent<CT_AnimationEventFunc>();
            rel_ef.SetupRelMixObj(In.m_absMixObj);
        }

        // Speed調整用のAnimation
        AnimationUtil.CopyAllClips(CT_Runtime.GetAnimation(), go.animation);
        AnimationUtil.CopyAllClips(CT_Runtime.GetAnimation(), In.m_RelObj.animation);

        ef.UpdateMixObj();
        return In;
    }

    /// <summary>
    /// 再生中?
    /// </summary>
    /// <returns></returns>
    public bool IsPlaying()
    {
        return m_if != null;
    }

    void OnDestroy()
    {
        if (m_RelObj != null)
        {
            UnityEngine.Object.DestroyImmediate(m_RelObj);
        }
    }

    /// <summary>
    ///        フル再生(Sequence)
    /// </summary>
    /// <param name='rd'>
    ///        カメラ情報
    /// </param>
    public void PlaySeq(CT_CameraRawData rd, bool bRealtime = false)
    {
        m_playSeq = true;
        _Play(rd, bRealtime);
    }

    /// <summary>
    ///        シンプル再生(シーケンス無効)
    /// </summary>
    /// <param name='rd'>
    ///        カメラ情報
    /// </param>
    public void Play(CT_CameraRawData rd, bool bRealtime = false)
    {
        m_playSeq = false;
        _Play(rd, bRealtime);
        return;
    }

    /// <summary>
    ///        再生停止
    /// </summary>
    public void StopReplay()
    {
        // This assumes Setup has created m_RelObj.
        if (animation.isPlaying)
        {
            animation.Stop();
        }
        if (m_RelObj.animation.isPlaying)
        {
            m_RelObj.animation.Stop();
        }

        m_if = null;
    }

    void _Play(CT_CameraRawData rd, bool bRealtime)
    {
        m_realTime = bRealtime;
        // m_playSeq must already be set, because the info object captures it here.
        m_if = new CT_ReplayCameraInfo(rd, m_playSeq);
        
        if (m_if.m_sd.IsAnimationPlay())
        {
            __playAnimation();
        }
        else
        {
            __playWait();
        }
    }
    
    void LateUpdate()
    {
        if (m_if == null)
        {
            return;
        }

        if (m_if.m_sd.IsAnimationPlay())
        {
            __updateAnimation();
        }
        else
        {
            __updateWait();
        }
    }

    void __playAnimation()
    {
        try
        {
            string clipName = m_if.m_sd.GetString();

            Animation anim = null;

            // Relative clips play on the helper. Absolute clips play on the camera itself.
            if (m_if.m_isRelated)
            {
                anim = m_RelObj.animation;
            }
            else
            {
                anim = animation;
            }

            // In sequence mode an overwrite speed wins over the sequence's first float. Real-time
            // mode divides by timeScale: with timeScale 0.5 and fspeed 2, the speed is (1/0.5)*2 =
            // 4. A timeScale of 0 throws, and the empty catch leaves the clip unplayed.
            float fspeed = m_playSeq && m_if.m_sd.m_overwriteSpeed != null ?
                           m_if.m_sd.m_overwriteSpeed.Value :
                           m_if.m_sd.Get1stFloat().Value;
            if (Time.timeScale == 0)
            {
                throw new Exception("Set Time Scale. ie. 0.00001f");
            }
            
            float speed = (m_realTime ? 1.0f / Time.timeScale : 1.0f) * fspeed;

            anim[clipName].speed = speed;
            anim.Play(clipName);

            // The deadline is in game time. A 3 s clip at speed 4 ends 0.75 game seconds later,
            // which is 1.5 real seconds at timeScale 0.5.
            m_limitTime = Time.time + anim[clipName].clip.length / speed;
        }
        catch (Exception)
        {
        }
    }

    void __updateAnimation()
    {
        if (Time.time < m_limitTime)
        {
            // Per-frame work runs only before the deadline and while a clip plays on either
            // object. Otherwise control falls through to the sequence step.
            if (animation.isPlaying || m_RelObj.animation.isPlaying)
            {
                if (m_if.m_isRelated)
                {
                    transform.position =  CT_Util.RelocatePosition(m_if.m_relatedObj, m_if.m_relMtx.Value, m_RelObj.transform.position );
                }

                if (m_if.m_lookAt != null)
                {
                    transform.LookAt(m_if.m_lookAt.Value);
                }

                if (m_absMixObj.animation.isPlaying)
                {
                    transform.position = m_absMixObj.transform.position;
                    transform.rotation = m_absMixObj.transform.rotation;
                }
                return;
            }
        }

        // next sequence, once the clip has ended or its deadline has passed
        if (m_playSeq && m_if != null && m_if.m_sd.m_next_guid != null)
        {
            // Looks the next entry up in CT_DataManager's list, so that list must hold the chain.
            // An unknown guid ends playback.
            var rd = CT_DataManager.m_list.Find(d => d.guid == m_if.m_sd.m_next_guid);
            if (rd != null)
            {
                _Play(rd, m_realTime);
                return;
            }
        }

        m_if = null;
    }

    void __playWait()
    {
        // Elapsed time restarts at 0. In real-time mode the wall-clock reading is stored as the
        // baseline.
        m_elapsed = 0;
        if (m_realTime)
        {
            m_saveTime = Time.realtimeSinceStartup;
        }

        // Wait Mode can't move position. So, don't use relational objectives.
        if (m_if.m_sd.m_posMode == CT_POSMODE.ABSOLUTE)
        {
            // Relative modes keep the camera where it is.
            transform.position = m_if.m_rd.pos;
        }
    }

    void __updateWait()
    {
        float? tp = m_if.m_sd.Get1stFloat();
        // The wait ends on the first frame where elapsed time exceeds the sequence's first float.
        // For example, with 2 the wait ends once more than 2 s has accumulated. Without a float,
        // the wait lasts until StopReplay.
        if (tp != null && m_elapsed > tp.Value)
        {
            m_if = null;
            return;
        }


        if (m_realTime)
        {
            // Measures wall-clock time between frames, so timeScale does not affect the wait.
            float now_time = Time.realtimeSinceStartup;
            m_elapsed += now_time - m_saveTime;
            m_saveTime = now_time;
        }
        else
        {
            m_elapsed += Time.deltaTime;
        }

        if (m_if.m_lookAt != null)
        {
            transform.LookAt(m_if.m_lookAt.Value);
        }
    }
}
