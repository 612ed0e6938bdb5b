/*
 * A MonoBehaviour that turns the running scene into a camera-editing tool. On first enable it
 * registers itself in V, resets CT_Targets and starts a state machine. S_INIT hides the scene's
 * cameras, frame and fade objects and builds a controllable free camera. S_RUNTIMESETUP adds
 * CT_Runtime, and S_WORK moves the camera from mouse and keyboard input on each Update. OnGUI
 * draws the editing toolbar and the saved-camera list only in S_WORK, plus a reference-camera and
 * slot panel in every state. Both panels act on m_freeCam and CT_DataManager. OnDestroy
 * reactivates what S_INIT hid and removes the tool's objects.
 */
using UnityEngine;
using System.Collections.Generic;

using System;


public class CT_ToolSetup : MonoBehaviour
{
    public GameObject m_templateCamera;

    /// <summary>
    /// Set in _init and cleared in OnDestroy, so IsUsing reports whether a tool instance is live.
    /// </summary>
    public static CT_ToolSetup V;

    SimpleStateMachineWaitCnt m_sm;
    Texture m_cameraToolIcon;
    Texture m_monsterTestIcon;
    Texture m_recordingNotice;
    /// <summary>
    /// The reset point (0, 250, 0), used at setup and by the R key.
    /// </summary>
    Vector3 m_freeCamResetPosition{ get{ return Vector3.up * 250.0f; } }
    GameObject m_root;
    GameObject m_camFE;
    /// <summary>
    /// Cameras that S_INIT switches off and OnDestroy switches back on.
    /// </summary>
    List<GameObject> m_otherCameras;
    GameObject m_gesterObj;
    GameObject m_frame;
    GameObject m_fade;
    GameObject m_toolFreeCam;
    GameObject m_refCam;
    public static CT_FreeCam m_freeCam;

    /// <summary>
    /// Toggled by List On/Off; controls whether the saved-camera list is drawn.
    /// </summary>
    bool m_dispCameras;

    /// <summary>
    /// Index into CT_DataManager.m_list of the entry being edited; -1 means none, and
    /// CT_DataManager.IsValid gates the edit buttons on it.
    /// </summary>
    int m_modCameraIndex = -1;

    public static bool IsUsing()
    {
        return V != null;
    }


    void _init()
    {
        // Unity calls OnEnable before Start, so this guard turns the later Start call, and any
        // re-enable, into a no-op once the state machine exists.
        if( m_sm != null )
            return;

        V = this;

        m_sm = new SimpleStateMachineWaitCnt();
        CT_Targets.Clear();
        CT_ActionsListUp.Init();
        m_sm.Goto(S_INIT, 5 );
    }


    private void Start()
    {
        _init();
    }

    private void OnEnable()
    {
        _init();
    }

    private void Update()
    {
        m_sm.Update();
    }

    void S_INIT(bool bFirst)
    {
        // S_INIT acts only when bFirst is true and moves to S_RUNTIMESETUP at the end of that same
        // call.
        if( bFirst )
        {
            {
                var obj = GameObject.Find("AllocMem");
                if( obj != null )
                    obj.SetActive(false);
            }

            m_cameraToolIcon = (Texture2D)Resources.Load("CT/CAMERATOOL");
            m_monsterTestIcon = (Texture2D)Resources.Load("CT/MONSTERTEST");
            m_recordingNotice = (Texture2D)Resources.Load("CT/RECORDING");

            m_camFE = null;
            // Keeps the first camera object that carries MLMovieClipOverlayCameraBehaviour; the
            // early return ignores later matches.
            HierarchyUtility.TraverseGameObject( t => {
                if( m_camFE != null )
                    return;
                if( t.camera == null )
                    return;
                var det = t.gameObject.GetComponent<MLMovieClipOverlayCameraBehaviour>();
                if( det != null )
                    m_camFE = t.gameObject;
            } );
            // It is deactivated before the next traversal, so its activeSelf check keeps it out of
            // m_otherCameras.
            m_camFE.SetActive(false);

            m_otherCameras = new List<GameObject>();

            // Collects every still-active camera object; the tool camera is created later, so it
            // never enters this list.
            HierarchyUtility.TraverseGameObject( t => {
                if( t.gameObject.activeSelf == false )
                    return;
                if( t.camera == null )
                    return;

                m_otherCameras.Add(t.gameObject);
            } );
            m_otherCameras.ForEach(t => { t.SetActive(false); });

            m_gesterObj = null;

            // The frame and fade objects stay hidden while the tool runs, and OnDestroy shows them
            // again.
            m_frame = HierarchyUtility.FindGameObject(null, "MLFRame", false);
            m_frame.SetActive(false);
            m_fade = HierarchyUtility.FindGameObject(null, "FadeObject", false);
            m_fade.SetActive(false);

            m_root = new GameObject("CT_CAMERA");
            // With no template a bare Camera is created; otherwise the template is cloned along
            // with its components.
            if( m_templateCamera == null )
            {
                m_toolFreeCam = new GameObject("FreeCam");
                m_toolFreeCam.AddComponent<Camera>();
            }else{
                m_toolFreeCam = (GameObject)Instantiate(m_templateCamera);
                m_toolFreeCam.name = "FreeCamByTemplate";
            }
            // Adds an Animation only when one is missing, since a cloned template may already have
            // one.
            NGUITools.AddMissingComponent<Animation>(m_toolFreeCam);
            m_toolFreeCam.transform.parent = m_root.transform;
            m_toolFreeCam.transform.position = m_freeCamResetPosition;
            // From (0, 250, 0) this points the camera straight down at the origin, with world
            // forward as its up hint.
            m_toolFreeCam.transform.LookAt(Vector3.zero, Vector3.forward);
            // CT_FreeCam holds the look-at and base-object state that S_WORK and OnGUI read and
            // change.
            m_freeCam = m_toolFreeCam.AddComponent<CT_FreeCam>();
            m_freeCam.m_setup = this;
            m_freeCam.m_lookAtObj = CT_Targets.GetFirstTarget();
            m_freeCam.m_modeLookAt = CT_LOOKATMODE.POSITION;
            // The mesh and marker material make the free camera show up as an object in the scene.
            m_toolFreeCam.AddComponent<MeshFilter>().mesh = ((GameObject)Resources.Load("CT/CameraMesh")).GetComponent<MeshFilter>().mesh;
            m_toolFreeCam.AddComponent<MeshRenderer>().material = (Material)Resources.Load("CT/CameraMark");
            m_toolFreeCam.SetActive(true);

            // Source of the field of view in CopyFromRefGameCamera, which checks it for null.
            m_refCam = HierarchyUtility.FindGameObject(null, "BattleCharaCamera", false);

            _initRefCameraNodes();

            // The data manager is initialised once the free camera exists, before S_WORK's toolbar
            // can call Add with it.
            CT_DataManager.Init();

            m_sm.Goto(S_RUNTIMESETUP, 0);
        }
    }

    void S_RUNTIMESETUP(bool bfirst)
    {
        if( bfirst )
        {
            // On the bFirst call this adds CT_Runtime, and any later call goes to S_WORK, so the
            // component is in place before editing begins.
            var comp = this.gameObject.AddComponent<CT_Runtime>();
        }else{
            m_sm.Goto(S_WORK, 0);
        }
    }

    Vector2 m_scbar;
    void S_WORK(bool bFirst)
    {
        if( bFirst )
        {
            m_checkAW = new CheckAnimationWindow();
        }

        // Only the left-hand modifier keys are checked.
        bool f_shift = Input.GetKey(KeyCode.LeftShift);
        bool f_ctrl = Input.GetKey(KeyCode.LeftControl);
        bool f_alt = Input.GetKey(KeyCode.LeftAlt);

        // While the POSITION focus sphere exists, its position becomes the look-at point every
        // frame, so moving the sphere moves the target.
        if( m_focusObj != null )
        {
        m_freeCam.m_posLookat = m_focusObj.transform.position;
        }

        if (Input.GetMouseButton(1))
        {
            // The first frame of a right-button drag only records the mouse position. Later frames
            // rotate by the change since the previous frame, with vertical motion as the x
            // component and horizontal motion as the y component.
            if( m_savePos == null )
            {
                m_savePos = Input.mousePosition;
            }else{
                Vector3 mousedelta = Input.mousePosition - m_savePos.Value;
                m_savePos = Input.mousePosition;

                // Shift orbits the base object instead of the look-at point.
                if( f_shift )
                {
                    m_freeCam.RotateAroundBaseObj(new Vector3(mousedelta.y, mousedelta.x, 0));
                }else{
                    m_freeCam.RotateAroundLookAt(new Vector3(mousedelta.y, mousedelta.x, 0));
                }
            }
        }

        var d = Input.GetAxis("Mouse ScrollWheel");
        if (d != 0)
        {
            // Each scroll unit is 100 world units, so a scroll of 0.1 moves the camera by 10.
            float mul = 100.0f;
            // Shift moves along the line toward the base object; with no base object it falls
            // through to the other modes.
            if ( f_shift && m_freeCam.m_baseObj != null )
            {
                var diff = m_freeCam.m_baseObj.transform.position - m_freeCam.transform.position;
                m_freeCam.transform.position += diff.normalized * d * mul;

            }else if( f_alt )
            {
                // Alt takes the point one forward step ahead, passes it through VectorUtil.Zero_Y,
                // then through Affect_Y with the current height.
                m_freeCam.transform.position =
                    VectorUtil.Affect_Y(
                        VectorUtil.Zero_Y(m_freeCam.transform.TransformPoint(Vector3.forward * d * mul)),
                        m_freeCam.transform.position.y);
            }else if( f_ctrl )
            {
                // Ctrl passes the current y plus the scroll step (+10 for a scroll of 0.1) to
                // VectorUtil.Affect_Y.
                m_freeCam.transform.position = 
                    VectorUtil.Affect_Y( 
                        m_freeCam.transform.position,
                        m_freeCam.transform.position.y + d * mul);
            }else{
                // With no modifier, the camera moves along its own forward axis by the scroll
                // step.
                m_freeCam.transform.position = m_freeCam.transform.TransformPoint(Vector3.forward * d * mul);
            }
        }

        // Input.anyKey includes mouse buttons, so the drag position clears only once everything is
        // released, and the next drag starts fresh.
        if (!Input.anyKey)
        {
            m_savePos = null;
        }

        // R moves the camera back to the reset point without changing its rotation.
        if( Input.GetKeyDown(KeyCode.R) )
        {
            m_freeCam.transform.position = m_freeCamResetPosition;
        }
    }


    /// <summary>
    /// Last mouse position during a right-button drag; null between drags.
    /// </summary>
    Vector3? m_savePos = null;

    CheckAnimationWindow m_checkAW;


    public GUIStyle m_editLabelStyle;
    public GUIStyle m_focusedButtonStyle;
    public GUIStyle m_toolButtonStyle;
    public GUIStyle m_normalButtonStyle;
    GUIStyle m_playLabelStyle;
    private void OnGUI()
    {
        // Styles are built on the first OnGUI call because GUI.skin can only be used inside OnGUI.
        // This block also changes the shared label skin's alignment for every later label.
        if( m_editLabelStyle == null )
        {
            m_editLabelStyle = new GUIStyle(GUI.skin.label);
            m_editLabelStyle.alignment = TextAnchor.MiddleCenter;
            m_editLabelStyle.normal.background = GUI.skin.button.normal.background;
            m_editLabelStyle.normal.textColor = Color.red;
            GUI.skin.label.alignment = TextAnchor.MiddleLeft;

            m_focusedButtonStyle = new GUIStyle(GUI.skin.button);
            m_focusedButtonStyle.fontStyle = FontStyle.BoldAndItalic;
            m_focusedButtonStyle.normal.textColor = Color.red;
            m_focusedButtonStyle.hover.textColor = Color.red;
            
            m_toolButtonStyle = new GUIStyle(GUI.skin.button);
            m_toolButtonStyle.normal.background = null;

            m_playLabelStyle = new GUIStyle(GUI.skin.label);
            m_playLabelStyle.alignment = TextAnchor.MiddleCenter;
            m_playLabelStyle.normal.background = GUI.skin.button.normal.background;
            m_playLabelStyle.normal.textColor = Color.red;
            m_playLabelStyle.fontSize = 32;

            m_normalButtonStyle = new GUIStyle(GUI.skin.button);
            m_normalButtonStyle.normal.background = (Texture2D)Resources.Load("CT/bluebutton");
        }

        // Layout grid: rows 20 pixels high and units 80 pixels wide, with row r at y = 20r; the
        // List toggle, for example, sits at y = 80.
        int h = 20;
        int w = 80;
        // The toolbar is drawn only while the name of the current state method is S_WORK.
        if( m_sm.GetNowFuncName() == "S_WORK" )
        {
            string relbasename = CT_Targets.FindTargetName( m_freeCam.m_baseObj );
            if( GUI.Button( new Rect( 0, 0 * h, w * 2, h ), "Rel Base:" + ( relbasename != null ? relbasename : "-none-") ) )
            {
                // Cycles the base object through the targets and then none: null, first, ...,
                // last, null.
                m_freeCam.m_baseObj = CT_Targets.GetNextTargetWithNull(relbasename);
            }

            if( GUI.Button( new Rect( 0, 1 * h, w * 2, h ), "LOOK AT:" + m_freeCam.m_modeLookAt.ToString() ) )
            {
                // Cycles the look-at mode. Entering POSITION creates a sphere scaled by 5 at the
                // current look-at point, and any other mode destroys it.
                m_freeCam.m_modeLookAt = EnumUtil.GetNextCyclic(m_freeCam.m_modeLookAt);
                if( m_freeCam.m_modeLookAt == CT_LOOKATMODE.POSITION )
                {
                    if( m_focusObj != null )
                        throw new Exception();
                    m_focusObj = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                    m_focusObj.name = "POSITION FOUCS";
                    m_focusObj.transform.parent = m_root.transform;
                    m_focusObj.transform.position = m_freeCam.m_posLookat;
                    m_focusObj.transform.localScale = Vector3.one * 5;

                    m_focusObj.renderer.material = (Material)Resources.Load("CT/FocusObj");

                }else{
                    if( m_focusObj != null )
                    {
                        GameObject.DestroyImmediate( m_focusObj );
                        m_focusObj = null;
                    }
                }
            }
            // The target picker appears only in OBJ mode, and it wraps from the last target back
            // to the first.
            if( m_freeCam.m_modeLookAt == CT_LOOKATMODE.OBJ )
            {
                if( GUI.Button( new Rect( w*2, 1 * h, w, h ), ">" + CT_Targets.FindTargetName(m_freeCam.m_lookAtObj) ) )
                {
                    m_freeCam.m_lookAtObj = CT_Targets.GetNextTarget(m_freeCam.m_lookAtObj);
                }
            }
            if( GUI.Button( new Rect( 0, 3 * h, w, h ), "Add New" ) )
            {
                // Stores the free camera as a new entry and selects the returned index for
                // editing.
                m_modCameraIndex = CT_DataManager.Add(m_freeCam);
            }

            // The edit row appears only for a valid selection, and its else-if chain performs at
            // most one action per GUI event.
            if( CT_DataManager.IsValid(m_modCameraIndex) )
            {
                string name = CT_DataManager.m_list[m_modCameraIndex].name;
                if( GUI.Button( new Rect( w*0, 2 * h, w, h ), "Update") )
                {
                    CT_DataManager.Change(m_freeCam, m_modCameraIndex);
                }else if( GUI.Button( new Rect( w*1, 2 * h, w*2, h ), "LShft + Delete") && Input.GetKey(KeyCode.LeftShift)  )
                {
                    // Delete acts only if Left Shift is held when the button is clicked.
                    CT_DataManager.Delete(m_modCameraIndex);
                }else if( GUI.Button( new Rect( w*3, 2 * h, w/3, h ), "Up") )
                {
                    // Up, Down and Copy store their returned index as the new selection.
                    m_modCameraIndex = CT_DataManager.ListUpItem(m_modCameraIndex);
                }else if( GUI.Button( new Rect( w*3 + w/3, 2 * h, w*2/3, h ), "Down") )
                {
                    m_modCameraIndex = CT_DataManager.ListDownItem(m_modCameraIndex);
                }else if( GUI.Button( new Rect( w * 1, 3 * h, w, h ), "Copy") )
                {
                    m_modCameraIndex = CT_DataManager.ListCopy(m_modCameraIndex);
                }
            }

            if( GUI.Button( new Rect( 0, 4 * h, w, h ), "List On/Off" ) )
            {
                m_dispCameras = !m_dispCameras;
            }


            if( m_dispCameras == true )
            {
                // The list fills the left 320 pixels from y = 100 down to the screen bottom and
                // scrolls within that height.
                GUILayout.BeginArea(new Rect(0,5*h,w*4,Screen.height - 5*h));

                m_scbar = GUILayout.BeginScrollView(m_scbar,
                        GUILayout.Width(w*4),
                        GUILayout.Height(Screen.height - 5*h));
                int indexselect = -1;
                if( CT_DataManager.m_list != null )
                {
                    for( var i = 0;i < CT_DataManager.m_list.Count;i ++ )
                    {
                        string name = CT_DataManager.m_list[i].name;
                        string name2 = CT_DataManager.m_list[i].Info2();
                        if( GUILayout.Button( name  ,
                                    ( m_modCameraIndex == i ? m_focusedButtonStyle : GUI.skin.button ) ) )
                        {
                            indexselect = i;
                        }
                    }
                }
                // The clicked index is applied after the loop, so the highlight drawn in this pass
                // matches the selection at its start.
                if( indexselect >= 0 )
                {
                    m_modCameraIndex = indexselect;
                }
                GUILayout.EndScrollView();

                GUILayout.EndArea();
            }
        }

        // The camera slot panel is drawn in every state.
        OnGUI_CameraPosition();
    }

    GameObject m_focusObj;

    /// <summary>
    /// Maps display names to scene points whose pose CopyFromRefGameCamera copies; a value may be
    /// null if FindGameObject found nothing.
    /// </summary>
    Dictionary<string,GameObject> m_refCameraNodes;
    string m_curRefCameraNode;

    void _initRefCameraNodes()
    {
        m_refCameraNodes = new Dictionary<string, GameObject>();
        m_refCameraNodes.Add("Chara R", HierarchyUtility.FindGameObject(null, "characampoint_r", false) );
        m_refCameraNodes.Add("Chara L", HierarchyUtility.FindGameObject(null, "characampoint_l", false) );
        m_refCameraNodes.Add("Tank R", HierarchyUtility.FindGameObject(null, "tankcampoint_r", false) );
        m_refCameraNodes.Add("Tank L", HierarchyUtility.FindGameObject(null, "tankcampoint_l", false) );
    }
    void OnGUI_CameraPosition()
    {
        // The panel is 150 by 200 pixels, pinned to the bottom-right corner.
        int h = 200;
        int w = 150;

        // Draws one slot row. Apply clears the reference choice, turns look-at off and loads slot
        // n into the free camera. Sft+Save writes the free camera to slot n only while either
        // Shift key is held.
        Action<int> button = n => {
            GUILayout.BeginHorizontal();
            GUILayout.Label(""+n);
            if( GUILayout.Button("Apply", GUILayout.Width(50) ) )
            {
                m_curRefCameraNode = null;
                m_freeCam.m_modeLookAt = CT_LOOKATMODE.NONE;

                CT_WorkingValues.LoadCameraItem( n, m_freeCam.camera );
            }
            if( GUILayout.Button("Sft+Save") )
            {
                if( Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift) )
                {
                    CT_WorkingValues.SaveCameraItem( n, m_freeCam.camera );
                }
            }
            GUILayout.EndHorizontal();
        };

        GUILayout.BeginArea(new Rect(Screen.width - w, Screen.height - h, w, h));

        // The Camera row appears only after S_INIT has built the node map.
        if( m_refCameraNodes != null )
        {
            GUILayout.BeginHorizontal();
            GUILayout.Label("Camera:");
            string s = ( !string.IsNullOrEmpty(m_curRefCameraNode) ? m_curRefCameraNode : "-none-" );
            if( GUILayout.Button( s ) )
            {
               // Steps to the next node name through DictionaryUtil, then copies that node's pose
               // at once.
               m_curRefCameraNode = DictionaryUtil.GetNextKeyCyclicWithNull(m_refCameraNodes, m_curRefCameraNode); 

               CopyFromRefGameCamera();
            }
            GUILayout.EndHorizontal();
        }

        // Five slots, numbered 0 to 4.
        for( int i = 0;i < 5;i ++ )
        {
            button(i);
        }
        GUILayout.EndArea();
    }

    void CopyFromRefGameCamera()
    {
        // Look-at is turned off even when no node is chosen. For a chosen node with an object, its
        // position and rotation are copied, and the field of view is taken from BattleCharaCamera
        // when that was found.
        m_freeCam.m_modeLookAt = CT_LOOKATMODE.NONE;
    if( m_curRefCameraNode != null )
    {
        if( m_refCameraNodes != null && m_refCameraNodes.ContainsKey(m_curRefCameraNode) && m_refCameraNodes[m_curRefCameraNode] != null)
        {
            var t = m_refCameraNodes[m_curRefCameraNode];
            m_freeCam.transform.position = t.transform.position;
            m_freeCam.transform.rotation = t.transform.rotation;

            if( m_refCam != null )
            {
                m_freeCam.camera.fieldOfView = m_refCam.camera.fieldOfView;
            }
        }
    }
    }

    void OnDestroy()
    {
        // Cleared first, so IsUsing turns false even if a restoring step fails. Each step below
        // has its own try, so one failure does not stop the rest.
        V = null;
        if( m_camFE != null )
        {
            try{
                m_camFE.SetActive(true);
            }catch{
            }
        }

        if( m_gesterObj != null )
        {
            try{
                m_gesterObj.SetActive(true);
            }catch{
            }
        }

        try{
            m_otherCameras.ForEach(t => t.SetActive(true));
        }catch{}

        if( m_frame != null )
        {
            try{
                m_frame.SetActive(true);
            }catch{
            }
        }
        if( m_fade != null )
        {
            try{
                    m_fade.SetActive(true);
            }catch{
            }
        }

        if( m_root != null )
        {
            try{
                // Destroying the root also removes the free camera and the focus sphere, which are
                // its children.
                GameObject.DestroyImmediate(m_root);
            }catch{
            }
        }

        try{
            CT_Targets.Clear();
        }catch( System.Exception )
        {
        }
    }
}
