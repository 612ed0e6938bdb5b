/*
 * Holds one voice pack master row, parsed from a dictionary by initialize and written back out by
 * getCombinationData as a comma-separated record ending in a semicolon. Voice entries in the pack
 * read its gender value to choose their display colour.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// ボイスパック用
/// </summary>
[Serializable]
public class NR_parts_mst_voice_pack : NR_Base_parts
{
    /// <summary> ID.</summary>
    private string m_voice_pack_id;
    public string voice_pack_id { get { return m_voice_pack_id; } }

    /// <summary> 名前 </summary>
    private string m_name;
    public string name { get { return m_name; } }
    
    public string GetNameForDisplay()
    {
        // Same rule as for single voices: gender 1 gives the male-voice colour, and every other
        // value gives the female-voice one.
        return gender == 1 ? MLTextColor.TextManVoice(name) : MLTextColor.TextWomanVoice(name);
    }

    /// <summary> CV </summary>
    private string m_cv;
    public string cv { get { return m_cv; } }

    private int m_gender;
    public int gender{ get{ return m_gender; } }

    public override bool initialize(Dictionary<object, object> i_Data)
    {
        // Null input ends parsing with false, and so does the first field that fails.
        if (i_Data == null) return false;

        if (!_parse(ref m_voice_pack_id, i_Data, "voice_pack_id", true)) return false;

        if (!_parse(ref m_name, i_Data, "name", true)) return false;

        if (!_parse(ref m_cv, i_Data, "cv", true)) return false;

        if (!_parse(ref m_gender, i_Data, "gender")) return false;

        return true;
    }

    public string getCombinationData()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        return sb.Append(
            m_voice_pack_id).Append(",").Append(
            m_name).Append(",").Append(
            m_cv).Append(",").Append(
            m_gender).Append(
            ";").ToString();
    }
}
