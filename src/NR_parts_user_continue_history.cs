using System;
using System.Collections.Generic;
using System.Text;

#if UNITY_EDITOR || UNITY_EDITOR_OSX
using UnityEngine;
#endif

[Serializable]
public class NR_parts_user_continue_history : NR_Base_parts
{
#pragma warning disable 0219

    long m_user_continue_history_id_masked;
    private Int64 m_user_continue_history_id_value
    {
        get { return -1502293930 ^ m_user_continue_history_id_masked; }
        set { m_user_continue_history_id_masked = -1502293930 ^ value; }
    }
    private Int64 m_user_continue_history_id { get { return m_user_continue_history_id_value; } set { m_user_continue_history_id_value = value; } }
    public Int64 user_continue_history_id { get { return m_user_continue_history_id_value; } }

    long m_user_id_masked;
    private Int64 m_user_id_value
    {
        get { return 1198142768 ^ m_user_id_masked; }
        set { m_user_id_masked = 1198142768 ^ value; }
    }
    private Int64 m_user_id { get { return m_user_id_value; } set { m_user_id_value = value; } }
    public Int64 user_id { get { return m_user_id_value; } }

    string m_battle_token_masked;
    private string m_battle_token_value
    {
        get { return (null != m_battle_token_masked ? Encoding.UTF8.GetString(Convert.FromBase64String(m_battle_token_masked)) : null);  }
        set { m_battle_token_masked = (null != value ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null); }
    }
    private string m_battle_token { get { return m_battle_token_value; } set { m_battle_token_value = value; } }
    public string battle_token { get { return m_battle_token_value; } }

    int m_status_masked = -1504477318;
    private int m_status_value
    {
        get { return ~(1504477317 ^ m_status_masked); }
        set { m_status_masked = 1504477317 ^ ~value; }
    }
    private int m_status { get { return m_status_value; } set { m_status_value = value; } }
    public int status { get { return m_status_value; } }

#pragma warning restore 0219
    // ==============================================================================================
    public override bool initialize(Dictionary<object, object> i_Data)
    {
        if ( null == i_Data ) { return false; }
        
        // parse
        Int64 parsed_user_continue_history_id = m_user_continue_history_id_value;
        if ( !_parse( ref parsed_user_continue_history_id, i_Data, "user_continue_history_id" ) ) { return false; }
        m_user_continue_history_id_value = parsed_user_continue_history_id;
        Int64 parsed_user_id = m_user_id_value;
        if ( !_parse( ref parsed_user_id, i_Data, "user_id" ) ) { return false; }
        m_user_id_value = parsed_user_id;
        string parsed_battle_token = m_battle_token_value;
        if ( !_parse( ref parsed_battle_token, i_Data, "battle_token", true ) ) { return false; }
        m_battle_token_value = parsed_battle_token;
        int parsed_status = m_status_value;
        if ( !_parse( ref parsed_status, i_Data, "status" ) ) { return false; }
        m_status_value = parsed_status;

        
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
            + m_user_continue_history_id_value + ","
            + m_user_id_value + ","
            + m_battle_token_value + ","
            + m_status_value
            + ";"
        );

        return sb.ToString();
    }
} // end NR_parts_user_continue_history
