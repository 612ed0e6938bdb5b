using System;
using System.Collections.Generic;
using System.Text;

#if UNITY_EDITOR || UNITY_EDITOR_OSX
using UnityEngine;
#endif

[Serializable]
public class NR_parts_user_character_class : NR_Base_parts
{
#pragma warning disable 0219

    long m_user_character_class_id_masked;
    private Int64 m_user_character_class_id_value
    {
        get { return ~m_user_character_class_id_masked; }
        set { m_user_character_class_id_masked = ~value; }
    }
    private Int64 m_user_character_class_id { get { return m_user_character_class_id_value; } set { m_user_character_class_id_value = value; } }
    public Int64 user_character_class_id { get { return m_user_character_class_id_value; } }

    long m_user_id_masked;
    private Int64 m_user_id_value
    {
        get { return 1218959420 ^ m_user_id_masked; }
        set { m_user_id_masked = 1218959420 ^ value; }
    }
    private Int64 m_user_id { get { return m_user_id_value; } set { m_user_id_value = value; } }
    public Int64 user_id { get { return m_user_id_value; } }

    int m_character_class_masked;
    private int m_character_class_value
    {
        get { return ~m_character_class_masked; }
        set { m_character_class_masked = ~value; }
    }
    private int m_character_class { get { return m_character_class_value; } set { m_character_class_value = value; } }
    public int character_class { get { return m_character_class_value; } }

    int m_max_level_masked;
    private int m_max_level_value
    {
        get { return -1644518087 ^ m_max_level_masked; }
        set { m_max_level_masked = -1644518087 ^ value; }
    }
    private int m_max_level { get { return m_max_level_value; } set { m_max_level_value = value; } }
    public int max_level { get { return m_max_level_value; } }

#pragma warning restore 0219
    // ==============================================================================================
    public override bool initialize(Dictionary<object, object> i_Data)
    {
        if ( null == i_Data ) { return false; }
        
        // parse
        Int64 parsed_user_character_class_id = m_user_character_class_id_value;
        if ( !_parse( ref parsed_user_character_class_id, i_Data, "user_character_class_id" ) ) { return false; }
        m_user_character_class_id_value = parsed_user_character_class_id;
        Int64 parsed_user_id = m_user_id_value;
        if ( !_parse( ref parsed_user_id, i_Data, "user_id" ) ) { return false; }
        m_user_id_value = parsed_user_id;
        int parsed_character_class = m_character_class_value;
        if ( !_parse( ref parsed_character_class, i_Data, "character_class" ) ) { return false; }
        m_character_class_value = parsed_character_class;
        int parsed_max_level = m_max_level_value;
        if ( !_parse( ref parsed_max_level, i_Data, "max_level" ) ) { return false; }
        m_max_level_value = parsed_max_level;

        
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
            + m_user_character_class_id_value + ","
            + m_user_id_value + ","
            + m_character_class_value + ","
            + m_max_level_value
            + ";"
        );

        return sb.ToString();
    }
} // end NR_parts_user_character_class
