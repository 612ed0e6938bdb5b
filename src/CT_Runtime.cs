/*
 * Plays the whole entry list in order through a coroutine, handing each entry to CT_ActionsListUp
 * until that entry reports done. Static controls work through the instance in V. Start sets V and
 * adds the Animation that GetAnimation returns, so it must run before any static member is used.
 */
using UnityEngine;
using System.Collections;

public class CT_Runtime : MonoBehaviour
{
    bool m_bRealtime = false;
    Camera m_cam = null;
    bool m_playing = false;
    float m_start;
    bool m_bPasue = false;

    void Start()
    {
        V = this;
        gameObject.AddComponent<Animation>();
    }

    public static Animation GetAnimation()
    {
        return V.animation;
    }

    public static void Play( Camera cam, bool bRealtime = true )
    {
        // Restarts the coroutine from the first entry and clears any pause.
        V.m_cam = cam;
        V.m_bRealtime = bRealtime;
        V.m_playing = true;
        V.m_bPasue = false;
        V.StopCoroutine("PLAYCR");
        V.StartCoroutine("PLAYCR");
    }

    public static void PlayCancel()
    {
        V.m_playing = false;
        V.StopCoroutine("PLAYCR");
    }

    public static void PlayPause()
    {
        if (V.m_playing)
        {
            V.m_bPasue = !V.m_bPasue;
        }
    }

    public static bool IsPlaying()
    {
        return V != null && V.m_playing;
    }

    public static float GetElapsed()
    {
        float ret = V.m_bRealtime ? Time.realtimeSinceStartup : Time.time;
        return ret - V.m_start;
    }

    IEnumerator PLAYCR()
    {
        m_start = m_bRealtime ? Time.realtimeSinceStartup : Time.time;

        foreach (var d in CT_DataManager.m_list)
        {
            object actObj = CT_ActionsListUp.CreateObj(d);

            CT_ActionsListUp.InitObj(actObj, d);
            float delta = 0;
            bool bDone = false;
            while (!bDone)
            {
                
                // Each update receives the time of the previous frame; the first update of an
                // entry gets 0.
                bDone = CT_ActionsListUp.IsDone_UpdateObj(actObj, delta, m_cam);

                float saveTime = Time.realtimeSinceStartup;
                yield return new WaitForEndOfFrame();

                if (m_bRealtime)
                {
                    delta = Time.realtimeSinceStartup - saveTime;
                }
                else
                {
                    delta = Time.deltaTime;
                }

                // While paused, delta is forced to 0 so actions do not advance. In real-time mode
                // the start time is also pushed forward, so GetElapsed leaves paused time out. In
                // game-time mode it is not.
                if (m_bPasue)
                {
                    if (m_bRealtime)
                    {
                        V.m_start += delta;
                    }
                    delta = 0;
                }
            }
        }
        m_playing = false;
    }

    // ==============================
    //    MemberParams
    // ==============================

    static CT_Runtime V;
}
