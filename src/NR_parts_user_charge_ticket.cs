using System;
using System.Collections.Generic;
using System.Text;

#if UNITY_EDITOR || UNITY_EDITOR_OSX
using UnityEngine;
#endif

[Serializable]
public class NR_parts_user_charge_ticket : NR_Base_parts
{
#pragma warning disable 0219

    long m_user_charge_ticket_id_masked;
    private Int64 m_user_charge_ticket_id_value
    {
        get { return -1315471238 ^ m_user_charge_ticket_id_masked; }
        set { m_user_charge_ticket_id_masked = -1315471238 ^ value; }
    }
    private Int64 m_user_charge_ticket_id { get { return m_user_charge_ticket_id_value; } set { m_user_charge_ticket_id_value = value; } }
    public Int64 user_charge_ticket_id { get { return m_user_charge_ticket_id_value; } }

    long m_user_id_masked;
    private Int64 m_user_id_value
    {
        get { return ~(-782266446 ^ m_user_id_masked); }
        set { m_user_id_masked = -782266446 ^ ~value; }
    }
    private Int64 m_user_id { get { return m_user_id_value; } set { m_user_id_value = value; } }
    public Int64 user_id { get { return m_user_id_value; } }

    int m_ticket_type_masked;
    private int m_ticket_type_value
    {
        get { return ~(1830243922 ^ m_ticket_type_masked); }
        set { m_ticket_type_masked = 1830243922 ^ ~value; }
    }
    private int m_ticket_type { get { return m_ticket_type_value; } set { m_ticket_type_value = value; } }
    public int ticket_type { get { return m_ticket_type_value; } }

    int m_charge_num_masked;
    private int m_charge_num_value
    {
        get { return ~(200661435 ^ m_charge_num_masked); }
        set { m_charge_num_masked = 200661435 ^ ~value; }
    }
    private int m_charge_num { get { return m_charge_num_value; } set { m_charge_num_value = value; } }
    public int charge_num { get { return m_charge_num_value; } }

    string m_mt_id_masked;
    private string m_mt_id_value
    {
        get { return (null != m_mt_id_masked ? Encoding.UTF8.GetString(Convert.FromBase64String(m_mt_id_masked)) : null);  }
        set { m_mt_id_masked = (null != value ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null); }
    }
    private string m_mt_id { get { return m_mt_id_value; } set { m_mt_id_value = value; } }
    public string mt_id { get { return m_mt_id_value; } }

#pragma warning restore 0219
    // ==============================================================================================
    public override bool initialize(Dictionary<object, object> i_Data)
    {
        if ( null == i_Data ) { return false; }
        
        // parse
        Int64 parsed_user_charge_ticket_id = m_user_charge_ticket_id_value;
        if ( !_parse( ref parsed_user_charge_ticket_id, i_Data, "user_charge_ticket_id" ) ) { return false; }
        m_user_charge_ticket_id_value = parsed_user_charge_ticket_id;
        Int64 parsed_user_id = m_user_id_value;
        if ( !_parse( ref parsed_user_id, i_Data, "user_id" ) ) { return false; }
        m_user_id_value = parsed_user_id;
        int parsed_ticket_type = m_ticket_type_value;
        if ( !_parse( ref parsed_ticket_type, i_Data, "ticket_type" ) ) { return false; }
        m_ticket_type_value = parsed_ticket_type;
        int parsed_charge_num = m_charge_num_value;
        if ( !_parse( ref parsed_charge_num, i_Data, "charge_num" ) ) { return false; }
        m_charge_num_value = parsed_charge_num;
        string parsed_mt_id = m_mt_id_value;
        if ( !_parse( ref parsed_mt_id, i_Data, "mt_id", false ) ) { return false; }
        m_mt_id_value = parsed_mt_id;

        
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
            + m_user_charge_ticket_id_value + ","
            + m_user_id_value + ","
            + m_ticket_type_value + ","
            + m_charge_num_value + ","
            + m_mt_id_value
            + ";"
        );

        return sb.ToString();
    }
} // end NR_parts_user_charge_ticket
