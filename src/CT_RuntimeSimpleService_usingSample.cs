/*
 * Loads the CTD_BATTLETEST resource as the data source at Start. The TEST context-menu command
 * gathers the clips chained from m_camId and joins their names into a string.
 */
using UnityEngine;


public class CT_RuntimeSimpleService_usingSample : MonoBehaviour
{
    CT_RuntimeSimpleServce m_cts;

    public string m_camId = "EN_CLOSEUP_L";

    void Start()
    {
        m_cts = new CT_RuntimeSimpleServce();
        m_cts.Init((GameObject)Resources.Load("CTD_BATTLETEST"));
    }

    [ContextMenu("TEST")]
    void TEST()
    {
        AnimationClip[] clips = m_cts.GetClips(m_camId);

        string msg = "Clips = ";
        foreach (var a in clips)
        {
            msg += a.name + ",";
        }
    }
}
