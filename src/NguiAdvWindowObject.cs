/*
 * Holds the parts of three window layouts, standard, large and old, and hands out the ones for a
 * given NguiAdvWindow.Type. Each getter maps Small_Voice to the standard set, Large_NoneVoice to
 * the large set and any other value to the old set; SetActive uses the same mapping to show one
 * layout root and hide the other two. An unassigned field is returned as null.
 */
using UnityEngine;

/// <summary>
/// NGUI仕様ウィンドウ制御コード
/// </summary>
public class NguiAdvWindowObject : MonoBehaviour
{
    

    /// <summary>
    /// Root objects of the three layouts, switched by SetActive.
    /// </summary>
    public GameObject m_Standerd;
    public GameObject m_Large;
    public GameObject m_Old;
    public UILabel m_old_tx_name;
    public UISprite m_old_sp_icon;
    public UISprite m_old_sp_bg;
    /// <summary>
    /// Old layout parts; the standard and large sets below match them field for field.
    /// </summary>
    public TypewriterEffect m_old_Writer;

    public UILabel m_standerd_tx_name;
    public UISprite m_standerd_sp_icon;
    public UISprite m_standerd_sp_bg;
    public TypewriterEffect m_standerd_Writer;

    public UILabel m_large_tx_name;
    public UISprite m_large_sp_icon;
    public UISprite m_large_sp_bg;
    public TypewriterEffect m_large_Writer;

    /// <summary>
    /// The same three-way mapping is repeated in GetSpBg, GetSpIcon, GetTxName and SetActive, so a
    /// new Type needs a case in each.
    /// </summary>
    public TypewriterEffect GetWriter(NguiAdvWindow.Type i_type)
    {
        TypewriterEffect writer = null;
        switch (i_type)
        {
            case NguiAdvWindow.Type.Small_Voice:
                writer = m_standerd_Writer;
                break;
            case NguiAdvWindow.Type.Large_NoneVoice:
                writer = m_large_Writer;
                break;
            default:
                writer = m_old_Writer;
                break;
        }

        return writer;
    }
    public UISprite GetSpBg(NguiAdvWindow.Type i_type)
    {
        UISprite sp_bg = null;
        switch (i_type)
        {
            case NguiAdvWindow.Type.Small_Voice:
                sp_bg = m_standerd_sp_bg;
                break;
            case NguiAdvWindow.Type.Large_NoneVoice:
                sp_bg = m_large_sp_bg;
                break;
            default:
                sp_bg = m_old_sp_bg;
                break;
        }

        return sp_bg;
    }
    public UISprite GetSpIcon(NguiAdvWindow.Type i_type)
    {
        UISprite sp_icon = null;
        switch (i_type)
        {
            case NguiAdvWindow.Type.Small_Voice:
                sp_icon = m_standerd_sp_icon;
                break;
            case NguiAdvWindow.Type.Large_NoneVoice:
                sp_icon = m_large_sp_icon;
                break;
            default:
                sp_icon = m_old_sp_icon;
                break;
        }

        return sp_icon;
    }
    public UILabel GetTxName(NguiAdvWindow.Type i_type)
    {
        UILabel name = null;
        switch (i_type)
        {
            case NguiAdvWindow.Type.Small_Voice:
                name = m_standerd_tx_name;
                break;
            case NguiAdvWindow.Type.Large_NoneVoice:
                name = m_large_tx_name;
                break;
            default:
                name = m_old_tx_name;
                break;
        }

        return name;
    }

    /// <summary>
    /// All three roots are used in every branch, so each must be assigned.
    /// </summary>
    public void SetActive(NguiAdvWindow.Type i_type)
    {
        switch (i_type)
        {
            case NguiAdvWindow.Type.Small_Voice:
                m_Standerd.SetActive(true);
                m_Large.SetActive(false);
                m_Old.SetActive(false);
                break;
            case NguiAdvWindow.Type.Large_NoneVoice:
                m_Standerd.SetActive(false);
                m_Large.SetActive(true);
                m_Old.SetActive(false);
                break;
            default:
                m_Standerd.SetActive(false);
                m_Large.SetActive(false);
                m_Old.SetActive(true);
                break;
        }
    }
}
