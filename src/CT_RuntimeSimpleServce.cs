/*
 * Reads camera entries from the CT_SaveData on a given object and gathers the animation clips of a
 * chain of entries. Init must run before the other methods. It stores the object and its data and
 * records every entry name as a camera id. GetClips starts at an id, matched by name first and
 * guid second. It then follows each sequence's m_next_guid, collecting clips from the object's
 * Animation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class CT_RuntimeSimpleServce
{
    GameObject m_go;
    CT_FILEDATA m_data;
    List<string> m_camIdList;

    public List<string> GetCamIdList()
    {
        return m_camIdList;
    }

    public void Init(GameObject go)
    {
        m_go = go;
        var dat = go.GetComponent<CT_SaveData>();
        m_data = dat.data;

        m_camIdList = new List<string>();
        _InitCamIdList();
    }

    void _InitCamIdList()
    {
        m_data.list.ForEach(i => m_camIdList.Add(i.name));
    }

    /// <summary>
    ///        アニメーションクリップ取得
    /// </summary>
    /// <returns>
    ///        アニメーションクリップの配列
    /// </returns>
    /// <param name='camId'>
    ///        Cam Key (Master IDじゃないよ!!)
    /// </param>
    public AnimationClip[] GetClips(string camId)
    {
        Func<string, string> I_GETCLIPID = delegate(string id)
        {
            var rd = m_data.list.Find(i => i.name == id);
            if (rd == null)
            {
                rd = m_data.list.Find(i => i.guid == id);
            }
            if (rd != null)
            {
                var seq = rd.m_seqData;
                // The clip name is the second action argument when that argument is a string, and
                // null otherwise. A found entry must have sequence data.
                return seq.m_argsAct[1].useType == CT_ARGTYPE.STRING ? seq.m_argsAct[1].s : null;
            }
            return null;
        };

        Func<string, string> I_GETNEXTID = delegate(string id)
        {
            var rd = m_data.list.Find(i => i.name == id);
            if (rd == null)
            {
                rd = m_data.list.Find(i => i.guid == id);
            }
            if (rd != null)
            {
                var seq = rd.m_seqData;
                return seq.m_next_guid;
            }
            return null;
        };


        List<AnimationClip> ret = new List<AnimationClip>();

        string key = camId;
        for (int i = 0; ; i++)
        {
            // The chain is capped at ten steps. A chain such as A to B and back to A would never
            // end on its own, so the tenth step throws.
            if (i == 10)
            {
                // Panic Code!!
                throw new Exception("Unexpexted out of loop at RUNTIME_GETANIMATIONCLIPS");
            }

            string clipname = I_GETCLIPID(key);
            // Masterにはアニメーションが適応されない
            AnimationState state = clipname != null ? m_go.animation[clipname] : null;
            if (state != null)
            {
                ret.Add(state.clip);
            }
            key = I_GETNEXTID(key);
            if (String.IsNullOrEmpty(key))
            {
                break;
            }
        }
        return ret.ToArray();
    }

}
