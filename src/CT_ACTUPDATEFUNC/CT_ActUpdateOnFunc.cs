/*
 * Two per-frame camera actions share one shape. INIT stores the raw data, and IS_DONE_UPDATE is
 * then called every frame with the frame time and camera, returning true once the action has
 * finished. Both wait until the first update to touch the camera, because INIT receives none.
 */
using UnityEngine;

namespace CT_ACTUPDATEFUNC
{
    public class WAIT
    {
        public static string ARGS = "f";

        CT_CameraRawData m_data;
        float m_time;
        CT_SequeceData m_seq;
        float m_elapsed;
        bool m_bFirst;

        public void INIT(CT_CameraRawData data)
        {
            m_data = data;
            m_time = data.m_seqData.Get1stFloat().Value;
            m_seq = m_data.m_seqData;
            m_bFirst = true;
            m_elapsed = 0.0f;
        }

        public bool IS_DONE_UPDATE(float deltatime, Camera cam)
        {
            if (m_bFirst)
            {
                m_bFirst = false;
                CT_Actions.ChangeCamera(cam, m_data);
            }

            // The elapsed time must be strictly greater than the duration. With a duration of 1.0
            // and 0.5-second frames, the second call reaches 1.0 and returns false, and the third
            // returns true.
            m_elapsed += deltatime;

            return m_elapsed > m_time;
        }
    }


    public class ANIMATION
    {
        public static string ARGS = "fs";

        CT_CameraRawData m_data;
        bool m_first;
        CT_ReplayCamera2 m_rc;

        public void INIT(CT_CameraRawData data)
        {
            m_data = data;
            m_first = true;
        }

        public bool IS_DONE_UPDATE(float deltatime, Camera cam)
        {
            if (m_first)
            {
                m_first = false;
                m_rc = CT_ReplayCamera2.Setup(cam);
                m_rc.Play(m_data, false);
            }

            return !m_rc.IsPlaying();
        }

        public bool PAUSE(bool b)
        {
            return false;
        }

        public void CANCEL()
        {

        }
    }


}
