/*
 * Holds a record with a single tool effect id, which initialize reads from a dictionary and
 * getCombinationData writes back out as one entry.
 */
using System.Collections.Generic;

[System.Serializable]
public class NR_parts_mst_tool_effect : NR_Base_parts
{
    private string m_tool_effect_id = null;
    public string tool_effect_id
    {
        get { return m_tool_effect_id; }
    }


    /// <summary>
    /// Returns false for a null dictionary or when _parse fails on the key, and true otherwise.
    /// </summary>
    public override bool initialize(Dictionary<object, object> i_Data)
    {
        if (i_Data == null) { return false; }

        //tool_effect_id
        if (!_parse(ref m_tool_effect_id, i_Data, "tool_effect_id", true)) { return false; }

        return true;
    }

    #region ExtensionCombinationDataAccessor
    /// <summary>
    /// Gives the id followed by ';'; a null id yields just ";".
    /// </summary>
    public string getCombinationData()
    {
        System.Text.StringBuilder result = new System.Text.StringBuilder();
        return result.Append(
              m_tool_effect_id + ";"
        ).ToString();
    }
    #endregion ExtensionCombinationDataAccessor
}
