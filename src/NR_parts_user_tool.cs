/*
 * Holds one user's tool stack. initialize reads six fields from a keyed dictionary. master_data
 * resolves the master tool by tool_id on first access and caches it. The name, price, rarity and
 * icon getters pass through to that record, so the class can act as an IItemPropertyUser.
 * getCombinationData joins the user fields into one string. master_data depends on tool_id, so it
 * gives a useful result only after initialize has succeeded.
 */
using System.Collections.Generic;
using System.Text;

[System.Serializable]
public class NR_parts_user_tool : NR_Base_parts, IItemPropertyUser
{
    /// <summary>
    /// Lazily filled cache of the master tool, kept across later initialize calls.
    /// </summary>
    private NR_parts_mst_tool m_master_data;
    [Common.Encryption.EncryptedField()]
    private long m_user_tool_id;
    [Common.Encryption.EncryptedField()]
    private long m_user_id;
    [Common.Encryption.EncryptedField()]
    private string m_tool_id;
    [Common.Encryption.EncryptedField()]
    private int m_num;
    [Common.Encryption.EncryptedField()]
    private int m_is_protect;
    [Common.Encryption.EncryptedField()]
    private string m_get_date = "1970-1-1";

    public NR_parts_mst_tool master_data
    {
        get
        {
            // The cache is only set when the lookup returns a record, so a missing tool is looked
            // up again on each read.
            if( m_master_data == null )
            {
                m_master_data = Global.param.master.GetMstToolData( tool_id, true );
            }
            return m_master_data;
        }
    }

    /// <summary>
    /// Each of these getters reads through master_data, so a tool_id with no master row leaves them
    /// nothing to dereference.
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
    /// The IItemPropertyUser id is the same value as user_tool_id.
    /// </summary>
    public long user_item_id
    {
        get { return user_tool_id; }
    }

    public long user_tool_id
    {
        get { return m_user_tool_id; }
    }

    public long user_id
    {
        get { return m_user_id; }
    }

    public string tool_id
    {
        get { return m_tool_id; }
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
        // Parses user_tool_id, user_id, tool_id, num, is_protect and get_date in that order. It
        // stops with false at the first failure, so later fields keep their prior values.
        if (i_Data == null)
        {
            return false;
        }

        if (_parse(ref m_user_tool_id, i_Data, "user_tool_id") == false)
        {
            return false;
        }

        if (_parse(ref m_user_id, i_Data, "user_id") == false)
        {
            return false;
        }

        if (_parse(ref m_tool_id, i_Data, "tool_id") == false)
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
        // Produces comma-separated fields ending in ";". For example, id 4, user 9, tool "t2", num
        // 1, protect 1, date "2000-1-1" give "4,9,t2,1,1,2000-1-1;".
        StringBuilder data = new StringBuilder();
        return data.Append(m_user_tool_id).Append(",").Append(m_user_id).Append(",").Append(m_tool_id).Append(",").Append(m_num).Append(",").Append(m_is_protect).Append(",").Append(m_get_date).Append(";").ToString();
    }
}
