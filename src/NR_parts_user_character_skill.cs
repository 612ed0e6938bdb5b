using System;
using System.Collections.Generic;
using System.Text;

#if UNITY_EDITOR || UNITY_EDITOR_OSX
using UnityEngine;
#endif

[Serializable]
public class NR_parts_user_character_skill : NR_Base_parts
{
#pragma warning disable 0219

    long m_user_character_skill_id_masked;
    private Int64 m_user_character_skill_id_value
    {
        get { return 888978057 ^ m_user_character_skill_id_masked; }
        set { m_user_character_skill_id_masked = 888978057 ^ value; }
    }
    private Int64 m_user_character_skill_id { get { return m_user_character_skill_id_value; } set { m_user_character_skill_id_value = value; } }
    public Int64 user_character_skill_id { get { return m_user_character_skill_id_value; } }

    long m_user_id_masked;
    private Int64 m_user_id_value
    {
        get { return 1892774435 ^ m_user_id_masked; }
        set { m_user_id_masked = 1892774435 ^ value; }
    }
    private Int64 m_user_id { get { return m_user_id_value; } set { m_user_id_value = value; } }
    public Int64 user_id { get { return m_user_id_value; } }

    long m_user_character_id_masked;
    private Int64 m_user_character_id_value
    {
        get { return ~m_user_character_id_masked; }
        set { m_user_character_id_masked = ~value; }
    }
    private Int64 m_user_character_id { get { return m_user_character_id_value; } set { m_user_character_id_value = value; } }
    public Int64 user_character_id { get { return m_user_character_id_value; } }

    string m_skill_id_masked;
    private string m_skill_id_value
    {
        get { return (null != m_skill_id_masked ? Encoding.UTF8.GetString(Convert.FromBase64String(m_skill_id_masked)) : null);  }
        set { m_skill_id_masked = (null != value ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null); }
    }
    private string m_skill_id { get { return m_skill_id_value; } set { m_skill_id_value = value; } }
    public string skill_id { get { return m_skill_id_value; } }

    int m_skill_level_masked;
    private int m_skill_level_value
    {
        get { return ~m_skill_level_masked; }
        set { m_skill_level_masked = ~value; }
    }
    private int m_skill_level { get { return m_skill_level_value; } set { m_skill_level_value = value; } }
    public int skill_level { get { return m_skill_level_value; } }

    int m_total_skill_point_masked;
    private int m_total_skill_point_value
    {
        get { return ~(-605786434 ^ m_total_skill_point_masked); }
        set { m_total_skill_point_masked = -605786434 ^ ~value; }
    }
    private int m_total_skill_point {  get { return m_total_skill_point_value; } set { m_total_skill_point_value = value; } }
    public int total_skill_point { get { return m_total_skill_point_value; } }

    int m_is_check_masked = -738720732;
    private int m_is_check_value
    {
        get { return ~(738720731 ^ m_is_check_masked); }
        set { m_is_check_masked = 738720731 ^ ~value; }
    }
    private int m_is_check { get { return m_is_check_value; } set { m_is_check_value = value; } }
    public int is_check { get { return m_is_check_value; } }

#pragma warning restore 0219
    // ==============================================================================================
    public override bool initialize(Dictionary<object, object> i_Data)
    {
        if ( null == i_Data ) { return false; }
        
        // parse
        Int64 parsed_user_character_skill_id = m_user_character_skill_id_value;
        if ( !_parse( ref parsed_user_character_skill_id, i_Data, "user_character_skill_id" ) ) { return false; }
        m_user_character_skill_id_value = parsed_user_character_skill_id;
        Int64 parsed_user_id = m_user_id_value;
        if ( !_parse( ref parsed_user_id, i_Data, "user_id" ) ) { return false; }
        m_user_id_value = parsed_user_id;
        Int64 parsed_user_character_id = m_user_character_id_value;
        if ( !_parse( ref parsed_user_character_id, i_Data, "user_character_id" ) ) { return false; }
        m_user_character_id_value = parsed_user_character_id;
        string parsed_skill_id = m_skill_id_value;
        if ( !_parse( ref parsed_skill_id, i_Data, "skill_id", true ) ) { return false; }
        m_skill_id_value = parsed_skill_id;
        int parsed_skill_level = m_skill_level_value;
        if ( !_parse( ref parsed_skill_level, i_Data, "skill_level" ) ) { return false; }
        m_skill_level_value = parsed_skill_level;
        int parsed_total_skill_point = m_total_skill_point_value;
        if ( !_parse( ref parsed_total_skill_point, i_Data, "total_skill_point" ) ) { return false; }
        m_total_skill_point_value = parsed_total_skill_point;
        int parsed_is_check = m_is_check_value;
        if ( !_parse( ref parsed_is_check, i_Data, "is_check" ) ) { return false; }
        m_is_check_value = parsed_is_check;

        
        // success
        return true;
    }
    // ==============================================================================================
    // get : combinationKey
    public string getCombinationData()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(
            ""
            + m_user_character_skill_id_value + ","
            + m_user_id_value + ","
            + m_user_character_id_value + ","
            + m_skill_id_value + ","
            + m_skill_level_value + ","
            + m_total_skill_point_value + ","
            + m_is_check_value
            + ";"
        );

        return sb.ToString();
    }
} // end NR_parts_user_character_skill
