/*
 * Holds one user's wanted record, with two dates and four counters. initialize copies ten fields
 * from a keyed dictionary in order. master_data fetches the master wanted entry by wanted_id on
 * first read and keeps it. getCombinationData serializes all ten fields into a single delimited
 * string. The class exposes no setters, so every value comes from initialize, which must run
 * before master_data is used.
 */
using System.Collections.Generic;
using System.Text;

[System.Serializable]
public class NR_parts_user_wanted : NR_Base_parts
{
    /// <summary>
    /// Cached master entry. It is set only on a successful lookup and never reset by initialize.
    /// </summary>
    private NR_parts_mst_wanted m_master_data;
    [Common.Encryption.EncryptedField()]
    private long m_user_wanted_id;
    [Common.Encryption.EncryptedField()]
    private long m_user_id;
    [Common.Encryption.EncryptedField()]
    private int m_wanted_type;
    [Common.Encryption.EncryptedField()]
    private string m_wanted_id;
    [Common.Encryption.EncryptedField()]
    private string m_wanted_date;
    [Common.Encryption.EncryptedField()]
    private string m_repop_date;
    [Common.Encryption.EncryptedField()]
    private int m_win_count;
    [Common.Encryption.EncryptedField()]
    private int m_get_count;
    [Common.Encryption.EncryptedField()]
    private int m_meet_count;
    [Common.Encryption.EncryptedField()]
    private int m_continue_count;

    public NR_parts_mst_wanted master_data
    {
        get
        {
            // A null result leaves the cache empty, so the next read looks it up again.
            if( m_master_data == null )
            {
                m_master_data = Global.param.master.GetMstWantedData( wanted_id, true );
            }
            return m_master_data;
        }
    }

    public long user_wanted_id
    {
        get { return m_user_wanted_id; }
    }

    public long user_id
    {
        get { return m_user_id; }
    }

    public int wanted_type
    {
        get { return m_wanted_type; }
    }

    public string wanted_id
    {
        get { return m_wanted_id; }
    }

    public string wanted_date
    {
        get { return m_wanted_date; }
    }

    public string repop_date
    {
        get { return m_repop_date; }
    }

    /// <summary>
    /// The four counters are read-only here and change only through another initialize call.
    /// </summary>
    public int win_count
    {
        get { return m_win_count; }
    }

    public int get_count
    {
        get { return m_get_count; }
    }

    public int meet_count
    {
        get { return m_meet_count; }
    }

    public int continue_count
    {
        get { return m_continue_count; }
    }

    public override bool initialize( Dictionary<object,object> i_Data)
    {
        if (i_Data == null)
        {
            return false;
        }

        // Each key is parsed in turn, and the method returns false at the first failure, leaving
        // later fields unread.
        if (_parse(ref m_user_wanted_id, i_Data, "user_wanted_id") == false)
        {
            return false;
        }

        if (_parse(ref m_user_id, i_Data, "user_id") == false)
        {
            return false;
        }

        if (_parse(ref m_wanted_type, i_Data, "wanted_type") == false)
        {
            return false;
        }

        if (_parse(ref m_wanted_id, i_Data, "wanted_id") == false)
        {
            return false;
        }

        // Both date keys, wanted_date and repop_date, pass an extra false argument to _parse that
        // the other keys do not.
        if (_parse(ref m_wanted_date, i_Data, "wanted_date", false) == false)
        {
            return false;
        }

        if (_parse(ref m_repop_date, i_Data, "repop_date", false) == false)
        {
            return false;
        }

        if (_parse(ref m_win_count, i_Data, "win_count") == false)
        {
            return false;
        }

        if (_parse(ref m_get_count, i_Data, "get_count") == false)
        {
            return false;
        }

        if (_parse(ref m_meet_count, i_Data, "meet_count") == false)
        {
            return false;
        }

        if (_parse(ref m_continue_count, i_Data, "continue_count") == false)
        {
            return false;
        }
        
        return true;
    }

    //! El 要素の文字列を返す.
    public string getCombinationData()
    {
        // Ten fields joined by commas and closed by ";". For example, 1, 2, 0, "w1", "d1", "d2",
        // 3, 1, 5, 0 gives "1,2,0,w1,d1,d2,3,1,5,0;". A null date contributes an empty column.
        StringBuilder data = new StringBuilder();
        return data.Append(m_user_wanted_id).Append(",").Append(m_user_id).Append(",").Append(m_wanted_type).Append(",").Append(m_wanted_id).Append(",").Append(m_wanted_date).Append(",").Append(m_repop_date).Append(",").Append(m_win_count).Append(",").Append(m_get_count).Append(",").Append(m_meet_count).Append(",").Append(m_continue_count).Append(";").ToString();
    }
}
