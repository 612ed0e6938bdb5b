/*
 * Holds a record with a single title condition type id, which initialize reads from a dictionary
 * and getCombinationData writes back out as one entry.
 */
using System.Collections.Generic;

[System.Serializable]
public class NR_parts_mst_title_condition_type : NR_Base_parts
{
    private string m_title_condition_type_id = null;
    public string title_condition_type_id
    {
        get { return m_title_condition_type_id; }
    }


    /// <summary>
    /// Returns false for a null dictionary or when _parse fails on the key, and true otherwise.
    /// </summary>
    public override bool initialize(Dictionary<object, object> i_Data)
    {
        if (i_Data == null) { return false; }

        //title_condition_type_id
        if (!_parse(ref m_title_condition_type_id, i_Data, "title_condition_type_id", true)) { return false; }

        return true;
    }

    #region ExtensionCombinationDataAccessor
    /// <summary>
    /// Gives the id followed by ';'; a null id concatenates as empty, giving just ";".
    /// </summary>
    public string getCombinationData()
    {
        System.Text.StringBuilder result = new System.Text.StringBuilder();
        return result.Append(
              m_title_condition_type_id + ";"
        ).ToString();
    }
    #endregion ExtensionCombinationDataAccessor
}
