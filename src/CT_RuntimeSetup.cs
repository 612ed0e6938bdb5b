/*
 * Starts the cut-tool runtime in a scene. On the first Start or OnEnable it registers itself in V,
 * clears CT_Targets and runs a small state machine. The first state adds CT_Runtime and hands the
 * CT_SaveData on m_importData to CT_DataManager. The next state copies m_importData's animation
 * clips into CT_Runtime's Animation. OnGUI then shows a stop button and one button per entry that
 * plays the entry on m_cam.
 */
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// CT Runtime Setup.
/// </summary>
public class CT_RuntimeSetup : MonoBehaviour
{
    // ===============================
    //    inspector class
    // ===============================

    //debug
    public GameObject m_importData = null;
    public Camera m_cam = null;

    SimpleStateMachineWaitCnt m_sm;


    public static CT_RuntimeSetup V;

    public static bool IsDebugging()
    {
        // True only while an instance exists and has a camera assigned.
        return V != null && V.m_cam != null;
    }

    void Start()
    {
        __init();
    }

    void OnEnable()
    {
        __init();
    }

    void Update()
    {
        m_sm.Update();
    }

    void __init()
    {
        // Start and OnEnable both call this. The guard makes setup happen once per component.
        if (m_sm != null)
        {
            return;
        }
        V = this;
        m_sm = new SimpleStateMachineWaitCnt();
        CT_Targets.Clear();
        m_sm.Goto(S_INIT, 0);
    }

    void S_INIT(bool bFirst)
    {
        if (bFirst)
        {
            gameObject.AddComponent<CT_Runtime>();

            CT_SaveData dat = m_importData.GetComponent<CT_SaveData>();
            // The imported data replaces CT_DataManager's data only when the component and its
            // data exist.
            if (dat != null && dat.data != null)
            {
                CT_DataManager.m_fileData = dat.data;
            }
            m_sm.Goto(S_LOADDATA, 1);
        }
    }

    void S_LOADDATA(bool bFirst)
    {
        if (bFirst)
        {
            if (m_importData.animation != null)
            {
                AnimationUtil.CopyAllClips(m_importData.animation, CT_Runtime.GetAnimation());
            }
        }
    }

    void OnDestroy()
    {
        try
        {
            CT_Targets.Clear();
        }
        catch
        { }
        V = null;
    }


    void OnGUI()
    {
        if (!CT_ToolSetup.IsUsing())
        {
            return;
        }

        // Buttons appear only when the tool is in use, a camera is set and the list is not empty.
        if (m_cam == null || CT_DataManager.m_list == null || CT_DataManager.m_list.Count == 0)
        {
            return;
        }

        GUILayout.BeginArea(new Rect(0, 100, Screen.width, Screen.height - 100));
        {
            if (GUILayout.Button("STOP", GUILayout.Width(80)))
            {
                CT_Util.RUNTIME_STOP(m_cam);
            }

            foreach (var a in CT_DataManager.m_list)
            {
                if (GUILayout.Button(a.name, GUILayout.Width(80)))
                {
                    CT_Util.RUNTIME_PLAY(a.name, m_cam, false, null, null);
                }
            }
        }
        GUILayout.EndArea();
    }
}
