/*
 * Provides two per-frame motions. Interpolate runs a coroutine on the given MonoBehaviour that
 * passes linearly interpolated positions to a callback. Damping turns a displacement into a
 * decaying cosine oscillation, sampled by calling Update each frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class MoveUtil
{
    [Serializable]
    public class Interpolate
    {
        MonoBehaviour mono = null;
        public Vector3 start { get; protected set; }
        public Vector3 goal { get; protected set; }
        public float time { get; protected set; }
        public float elapsed { get; protected set; }
        public float ratio { get; protected set; }
        Action<Vector3> act;
        IEnumerator routine;

        bool bEnd = false;

        /// <summary>
        /// The coroutine starts at once, so the callback receives start in this frame; a time of
        /// zero or less delivers goal immediately.
        /// </summary>
        public Interpolate(MonoBehaviour imono, Action<Vector3> iact, Vector3 istart, Vector3 igoal, float itime)
        {
            mono = imono;
            act = iact;
            start = istart;
            goal = igoal;
            time = itime;
            elapsed = 0;

            ratio = 0;
            bEnd = false;

            routine = WorkCoroutine();
            mono.StartCoroutine(routine);
        }
        IEnumerator WorkCoroutine()
        {
            while ( elapsed < time )
            {
                ratio = elapsed / time;
                var pos = Vector3.Lerp(start, goal, ratio);

                act( pos );

                // Elapsed grows only after the yield, so ratio stays below 1 inside the loop and
                // the call after the loop supplies the exact goal.
                yield return new WaitForEndOfFrame();
                elapsed += Time.deltaTime;
            }
            act( goal );
            yield return new WaitForEndOfFrame();

            bEnd = true;
        }
        
        public bool IsEnd()
        {
            return bEnd;
        }

        /// <summary>
        /// After Cancel, IsEnd stays false.
        /// </summary>
        public void Cancel()
        {
            mono.StopCoroutine(routine);
        }
    }


    [Serializable]
    public class Damping
    {
        public float m_kMinRatio;

        public float m_cycle = 5;
        public float m_k = 1;

        float m_Len;
        float m_rad;
        float m_LenMax;

        public Damping( float cycle , float k)
        {
            m_cycle = cycle;
            m_k = k;
        }
        public Damping()
        {

        }

        /// <summary>
        /// Example with k 1 and m_kMinRatio 0: curX 2 sets the amplitude to 2 and the phase to 0, a
        /// decay of 0.2 leaves 1.8, and the call returns 1.8 * cos(0) = 1.8.
        /// </summary>
        public float Update(float curX, float deltaTime)
        {
            if (m_Len < Mathf.Abs(curX))
            {
                m_Len = Mathf.Abs(curX);
                m_rad = (curX > 0 ? 0 : Mathf.PI);
            }

            float f = 0;
            {
                float f0 = (m_k / 10) * (Mathf.Abs(curX));
                float f1 = (m_k * m_kMinRatio / 10) * (Mathf.Abs(m_LenMax));
                // Yields the larger of f0 and f1, so the floor f1 comes from m_kMinRatio and the
                // peak amplitude; decay is applied per call and is not scaled by deltaTime.
                f = Mathf.Clamp(f0, f1, f0);
            }
            float len = m_Len ;
            m_Len = Mathf.Clamp(m_Len - f, 0, m_Len);
            float result = m_Len * Mathf.Cos(m_rad);
            m_rad += (2 * Mathf.PI) * (deltaTime / m_cycle);
            m_LenMax = Mathf.Max(m_LenMax, m_Len);
            return result;
        }
    };


}
