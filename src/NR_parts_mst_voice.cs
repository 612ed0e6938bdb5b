/*
 * Holds one row of voice master data parsed from a dictionary by initialize, which must succeed
 * before the properties carry values. Each voice refers to its pack by ID. The pack object is
 * fetched from the global master data on demand, and its gender decides how the voice name is
 * coloured.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// ボイスマスタデータパック用
/// </summary>
[Serializable]
public class NR_parts_mst_voice : NR_Base_parts
{
	/// <summary> ID.</summary>
	private string m_voice_id;
    public string voice_id{get{return m_voice_id;}}
	
	/// <summary> パック.</summary>
	private string m_voice_pack_id;
    public string voice_pack_id { get{return m_voice_pack_id;} }
    private NR_parts_mst_voice_pack m_voice_pack;
    public NR_parts_mst_voice_pack voice_pack
    {
        get
        {
            // Lazy lookup: the pack is fetched by voice_pack_id on first read and then cached. A
            // lookup that yields null is not cached, so the next read tries again.
            if(m_voice_pack == null) m_voice_pack = Global.param.master.GetMstVoicePackData(voice_pack_id, true);
            return m_voice_pack;
        }
    }

	/// <summary> 種類 </summary>
	private int m_type;
	public int type{get{return m_type;}}

    /// <summary> 名前 </summary>
    private string m_name;
    public string name{ get{ return m_name; } }
    public string GetNameForDisplay()
    {
        // The pack's gender picks the colour: 1 uses the male-voice text colour, and any other
        // value, such as 0 or 2, uses the female-voice one.
        return voice_pack.gender == 1 ? MLTextColor.TextManVoice(name) : MLTextColor.TextWomanVoice(name);
    }

	/// <summary> ファイル </summary>
	private string m_voice_file;
    public string voice_file{get{return m_voice_file;}}

    public override bool initialize( Dictionary<object,object> i_Data ){
		// Parsing stops with false at the first field that fails, and later fields are not read.
		if(i_Data == null) return false;

		if(!_parse(ref m_voice_id, i_Data, "voice_id", true)) return false;

		if(!_parse(ref m_voice_pack_id, i_Data, "voice_pack_id", true)) return false;

		if(!_parse(ref m_type, i_Data, "type")) return false;

        if (!_parse(ref m_name, i_Data, "name", true)) return false;

		if(!_parse(ref m_voice_file, i_Data, "voice_file", true)) return false;

		return true;
	}

	public string getCombinationData(){
		System.Text.StringBuilder sb = new System.Text.StringBuilder();

		return sb.Append(
			m_voice_id).Append(",").Append(
			m_voice_pack_id).Append(",").Append(
			m_type).Append(",").Append(
			m_name).Append(",").Append(
			m_voice_file).Append(
			";").ToString();
	}
}
