/*
 * Holds one user's tank shell stack. initialize copies six fields from a keyed dictionary.
 * master_data fetches the matching master record by tank_shell_id on first read and keeps it. The
 * item getters forward to that record, so the object can serve as an IItemPropertyUser.
 * getCombinationData flattens the user fields back into one delimited string. initialize has to
 * run before master_data is read, because the lookup key is the parsed m_tank_shell_id.
 */
using System.Collections.Generic;
using System.Text;

[System.Serializable]
public class NR_parts_user_tank_shell : NR_Base_parts, IItemPropertyUser
{
    /// <summary>
    /// Cache for the master record, null until master_data is first read. initialize never clears
    /// it, so re-initializing with another tank_shell_id after a read keeps the earlier record.
    /// </summary>
    private NR_parts_mst_tank_shell m_master_data;
    [Common.Encryption.EncryptedField()]
    private long m_user_tank_shell_id;
    [Common.Encryption.EncryptedField()]
    private long m_user_id;
    [Common.Encryption.EncryptedField()]
    private string m_tank_shell_id;
    [Common.Encryption.EncryptedField()]
    private int m_num;
    [Common.Encryption.EncryptedField()]
    private int m_is_protect;
    [Common.Encryption.EncryptedField()]
    private string m_get_date = "1970-1-1";

    public NR_parts_mst_tank_shell master_data
    {
        get
        {
            // Only a non-null lookup result is cached, so a lookup that returns null runs again on
            // every access.
            if( m_master_data == null )
            {
                m_master_data = Global.param.master.GetMstTankShellData( tank_shell_id, true );
            }
            return m_master_data;
        }
    }

    /// <summary>
    /// These item getters dereference master_data directly, so they need the master lookup to have
    /// found a row for tank_shell_id.
    /// </summary>
    public string item_id
    {
        get { return master_data.item_id; }
    }
    
    public string name
    {
        get { return master_data.name; }
    }
    
    public int type
    {
        get { return master_data.type; }
    }
    
    public int kind
    {
        get { return master_data.kind; }
    }
    
    public int rarity
    {
        get { return master_data.rarity; }
    }
    
    public int is_disposable
    {
        get { return master_data.is_disposable; }
    }
    
    public int gold_price
    {
        get { return master_data.gold_price; }
    }
    
    public int mt_price
    {
        get { return master_data.mt_price; }
    }
    
    public int sale_price
    {
        get { return master_data.sale_price; }
    }
    
    public int table_type
    {
        get { return master_data.table_type; }
    }
    
    public string icon
    {
        get { return master_data.icon; }
    }
    
    public IItemPropertyMaster property_master
    {
        get { return master_data; }
    }

    /// <summary>
    /// Meets IItemPropertyUser by returning the same value as user_tank_shell_id.
    /// </summary>
    public long user_item_id
    {
        get { return user_tank_shell_id; }
    }

    public long user_tank_shell_id
    {
        get { return m_user_tank_shell_id; }
    }

    public long user_id
    {
        get { return m_user_id; }
    }

    public string tank_shell_id
    {
        get { return m_tank_shell_id; }
    }

    public int num
    {
        get { return m_num; }
    }

    public int is_protect
    {
        get { return m_is_protect; }
    }

    public string get_date
    {
        get { return m_get_date; }
    }

    public override bool initialize( Dictionary<object,object> i_Data)
    {
        // Keys are read in a fixed order, and the method returns false at the first one _parse
        // rejects. The fields after that key are left as they were.
        if (i_Data == null)
        {
            return false;
        }

        if (_parse(ref m_user_tank_shell_id, i_Data, "user_tank_shell_id") == false)
        {
            return false;
        }

        if (_parse(ref m_user_id, i_Data, "user_id") == false)
        {
            return false;
        }

        if (_parse(ref m_tank_shell_id, i_Data, "tank_shell_id") == false)
        {
            return false;
        }

        if (_parse(ref m_num, i_Data, "num") == false)
        {
            return false;
        }

        if (_parse(ref m_is_protect, i_Data, "is_protect") == false)
        {
            return false;
        }

        if (_parse(ref m_get_date, i_Data, "get_date") == false)
        {
            return false;
        }
        
        return true;
    }

    //! El 要素の文字列を返す.
    public string getCombinationData()
    {
        // Writes the six user fields in initialize order, joined by commas and closed by a
        // semicolon, with no master fields. For example, id 10, user 5, shell "a1", num 3, protect
        // 0 and the default date give "10,5,a1,3,0,1970-1-1;".
        StringBuilder data = new StringBuilder();
        return data.Append(m_user_tank_shell_id).Append(",").Append(m_user_id).Append(",").Append(m_tank_shell_id).Append(",").Append(m_num).Append(",").Append(m_is_protect).Append(",").Append(m_get_date).Append(";").ToString();
    }
}
