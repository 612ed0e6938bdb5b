/*
 * Holds one user's target record. initialize copies seven fields from a keyed dictionary in a
 * fixed order. master_data looks up the master target by target_id on first use and caches it.
 * getCombinationData writes the fields back out as one delimited string. initialize has to run
 * first, because master_data keys on the parsed target_id.
 */
using System.Collections.Generic;
using System.Text;

[System.Serializable]
public class NR_parts_user_target : NR_Base_parts
{
    /// <summary>
    /// Set by the first master_data read that finds a record, and not reset by initialize.
    /// </summary>
    private NR_parts_mst_target m_master_data;
    [Common.Encryption.EncryptedField()]
    private long m_user_target_id;
    [Common.Encryption.EncryptedField()]
    private long m_user_id;
    [Common.Encryption.EncryptedField()]
    private int m_target_type;
    [Common.Encryption.EncryptedField()]
    private string m_target_id;
    [Common.Encryption.EncryptedField()]
    private string m_target_date;
    [Common.Encryption.EncryptedField()]
    private int m_win_count;
    [Common.Encryption.EncryptedField()]
    private int m_status;

    public NR_parts_mst_target master_data
    {
        get
        {
            // A null lookup result is not stored, so the lookup repeats on the next read.
            if( m_master_data == null )
            {
                m_master_data = Global.param.master.GetMstTargetData( target_id, true );
            }
            return m_master_data;
        }
    }

    public long user_target_id
    {
        get { return m_user_target_id; }
    }

    public long user_id
    {
        get { return m_user_id; }
    }

    public int target_type
    {
        get { return m_target_type; }
    }

    public string target_id
    {
        get { return m_target_id; }
    }

    public string target_date
    {
        get { return m_target_date; }
    }

    public int win_count
    {
        get { return m_win_count; }
    }

    public int status
    {
        get { return m_status; }
    }

    public override bool initialize( Dictionary<object,object> i_Data)
    {
        // The first key _parse rejects ends the method with false, and the remaining fields are
        // not read.
        if (i_Data == null)
        {
            return false;
        }

        if (_parse(ref m_user_target_id, i_Data, "user_target_id") == false)
        {
            return false;
        }

        if (_parse(ref m_user_id, i_Data, "user_id") == false)
        {
            return false;
        }

        if (_parse(ref m_target_type, i_Data, "target_type") == false)
        {
            return false;
        }

        if (_parse(ref m_target_id, i_Data, "target_id") == false)
        {
            return false;
        }

        // Unlike the other keys, target_date passes an extra false argument to _parse.
        if (_parse(ref m_target_date, i_Data, "target_date", false) == false)
        {
            return false;
        }

        if (_parse(ref m_win_count, i_Data, "win_count") == false)
        {
            return false;
        }

        if (_parse(ref m_status, i_Data, "status") == false)
        {
            return false;
        }
        
        return true;
    }

    //! El 要素の文字列を返す.
    public string getCombinationData()
    {
        // Uses the same field order as initialize. For example, 1, 2, 3, "t1", "d", 4, 0 gives
        // "1,2,3,t1,d,4,0;". A null target_date appends nothing, which leaves two commas side by
        // side.
        StringBuilder data = new StringBuilder();
        return data.Append(m_user_target_id).Append(",").Append(m_user_id).Append(",").Append(m_target_type).Append(",").Append(m_target_id).Append(",").Append(m_target_date).Append(",").Append(m_win_count).Append(",").Append(m_status).Append(";").ToString();
    }
}
