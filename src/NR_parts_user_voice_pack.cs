/*
 * Holds a user's ownership of one voice pack. initialize reads its three fields from a keyed
 * dictionary. master_data resolves and caches the master voice pack by voice_pack_id.
 * getCombinationData joins the three fields into one string.
 */
using System.Collections.Generic;
using System.Text;

[System.Serializable]
public class NR_parts_user_voice_pack : NR_Base_parts
{
    private NR_parts_mst_voice_pack m_master_data;
    [Common.Encryption.EncryptedField()]
    private long m_user_voice_pack_id;
    [Common.Encryption.EncryptedField()]
    private long m_user_id;
    [Common.Encryption.EncryptedField()]
    private string m_voice_pack_id;

    public NR_parts_mst_voice_pack master_data
    {
        get
        {
            // Only a non-null record is cached. The lookup needs initialize to have set
            // voice_pack_id first.
            if( m_master_data == null )
            {
                m_master_data = Global.param.master.GetMstVoicePackData( voice_pack_id, true );
            }
            return m_master_data;
        }
    }

    public long user_voice_pack_id
    {
        get { return m_user_voice_pack_id; }
    }

    public long user_id
    {
        get { return m_user_id; }
    }

    public string voice_pack_id
    {
        get { return m_voice_pack_id; }
    }

    public override bool initialize( Dictionary<object,object> i_Data)
    {
        // Returns false at the first key that fails to parse, skipping the rest.
        if (i_Data == null)
        {
            return false;
        }

        if (_parse(ref m_user_voice_pack_id, i_Data, "user_voice_pack_id") == false)
        {
            return false;
        }

        if (_parse(ref m_user_id, i_Data, "user_id") == false)
        {
            return false;
        }

        if (_parse(ref m_voice_pack_id, i_Data, "voice_pack_id") == false)
        {
            return false;
        }
        
        return true;
    }

    //! El 要素の文字列を返す.
    public string getCombinationData()
    {
        // For example, 7, 5, "vp1" gives "7,5,vp1;".
        StringBuilder data = new StringBuilder();
        return data.Append(m_user_voice_pack_id).Append(",").Append(m_user_id).Append(",").Append(m_voice_pack_id).Append(";").ToString();
    }
}
