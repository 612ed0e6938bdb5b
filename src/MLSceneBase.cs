/*
 * Base component for a scene's root object. Awake applies shared frame-rate, lighting and camera
 * settings before the subclass hook runs. Start initializes UniSwf unless a subclass turned that
 * off, then puts the state machine in S_WAIT. Update drives the state machine and _update only
 * while no scene change is in progress. The static ErrorProcess overloads store error details in
 * Global, keep only the first error through Global.bCreateError, and switch to "ErrorScene".
 */
using UnityEngine;
using System;
using UnityObject = UnityEngine.Object;
using UniLinq;

[RequireComponent(typeof(Boot))]
public class MLSceneBase : MonoBehaviour {
    private SimpleStateMachineExtend m_base_sm = new SimpleStateMachineExtend();
    /// <summary>
    /// Awake resets this to false, so a subclass has to set it in _awake, after the reset and
    /// before Start reads it.
    /// </summary>
    [NonSerialized]
    public bool m_disableUniSWF;

    /// <summary>
    /// Static, so the value is shared by every scene and lasts across scene loads.
    /// </summary>
    private static bool mst_executeBootScence = false;
    public static bool bExecuteBootScene
    {
        get { return mst_executeBootScence; }
        set { mst_executeBootScence = value; }
    }
    
	#region overriable_metohd
	/// <summary>
	/// Awakeの最後に通る
	/// </summary>
	protected virtual void _awake()
	{
	}
	/// <summary>
	/// StateMachineの開始
	/// </summary>
	protected virtual void _start()
	{
	}
	
	/// <summary>
	/// StateMachineが起動して通たて
	/// </summary>
	/// <param name="i_DeltaTime">I_ delta time.</param>
	protected virtual void _update(float i_DeltaTime)
	{
	}

	/// <summary>
	/// OnDestroyの時に通る
	/// </summary>
	protected virtual void _destroy()
	{
    }

    protected virtual void _post_render()
    {
    }

    public virtual bool CallbackPreDestroy(bool bFirst)
    {
        return true;
    }
    #endregion
    
    public void Awake()
    {
        MLForceTitleReturn.m_bEnable = true;
        m_disableUniSWF = false;
        _awake_common();
        // Common settings are applied first, so a subclass's _awake can override them.
        _awake();
    }

    private void _awake_common()
    {
        // vSync has to be off, or Unity ignores targetFrameRate.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 30;
        RenderSettings.ambientLight = new Color32(51,51,51,255);
        GameObject camera = GameObject.Find("Main Camera");
        if (camera != null)
        {
            camera.GetComponent<Camera>().backgroundColor = new Color(0,0,0);
        }
        // Only UICameras that exist at Awake lose multi-touch; any created later keep their own
        // setting.
        UICamera[] uiCameras = UnityObject.FindObjectsOfType<UICamera>();
        (uiCameras).Do(uiCamera =>
        {
            if (uiCamera != null)
            {
                uiCamera.allowMultiTouch = false;
            }
        });
    }

	
    public void Start()
    {
        if (!m_disableUniSWF)
        {
            UniSwf.Initialize();
        }
        AdvAssetBundleController.GetInstance().WorkForStartScene();
        
        // S_WAIT does nothing, so the base state machine stays idle until something moves it to
        // another state.
        m_base_sm.Goto(S_WAIT, 0, 0);
        _start();
    }
    
    protected virtual void OnLevelWasLoaded()
    {
        // Runs after each level load to free assets that are no longer referenced.
        Resources.UnloadUnusedAssets();
    }
    
    public void Update()
    {
        // Scene logic is frozen while a change is in progress.
        if (MLSceneManager.isChangingScene() == false)
        {
            m_base_sm.Update();
            _update(Time.deltaTime);
        }
    }

    private void S_WAIT(bool bFirst)
    {
    }

    private void S_BACKSCENE_START(bool bFirst)
    {
        // The change to DebugMenuScene waits until CallbackPreDestroy returns true; the base
        // version returns true immediately, and a subclass can return false while it still has
        // work to finish.
        if (CallbackPreDestroy(bFirst))
        {
            MLSceneManager.ChangeScene("DebugMenuScene", null);
        }
    }

    public void OnDestroy()
    {
        _destroy();
    }
    
    public void OnPostRender()
    {
        _post_render();
    }
    
    public static void ErrorProcess(Exception i_err,ERROR i_Errorcode = ERROR.SYSTEM_UNKNOWN_EXCEPION)
    {
        // Only the first error is recorded, and every later call returns here; the error code is
        // derived from the current scene.
        if (Global.bCreateError == true) return;
        Global.bCreateError    = true;
        Global.exception       = i_err;
        MLERROR.SETERROR(i_Errorcode);
        
        string _log = string.Empty;
        if (i_err.Message != null)
        {
            _log += " ERR = "+i_err.Message;
        }
        if (i_err.StackTrace != null)
        {
            _log += "\n StackTrace = "+i_err.StackTrace.ToString();
        }
		if (!string.IsNullOrEmpty(_log))
		{
        }

        ChangeErrorScene();
    }

    // Exceptionは細かいElseで捨てたくなかったので別途で
    public static void ErrorProcess(string i_Condition,string i_StackTrace,string i_SystemStackTrace)
    {
        // Shares the same first-error guard as the other overloads and stores the three strings in
        // Global for the error scene.
        if (Global.bCreateError == true) return;
        Global.bCreateError    = true;
        
        // 未設定になってるならコード残して死なす
        if (MLERROR.ERRORCODE == 0)
        {
            // A code left by an earlier SETERROR call is kept; a fallback code is set only when
            // none exists.
            MLERROR.SETERROR(ERROR.SYSTEM_UNEXPECTED_EXCEPTION);
        }
        
        Global.exception_conditon = i_Condition;
        Global.exception_stacktrace = i_StackTrace;
        Global.exception_systemstacktrace = i_SystemStackTrace;
        
        string _log = string.Empty;
        if (i_Condition != null)
        {
            _log += " ERR = "+i_Condition;
        }
        if (i_StackTrace != null)
        {
            _log += "\n StackTrace = "+i_StackTrace;
        }
        if (i_SystemStackTrace != null)
        {
            _log += "\n SystemStackTrace = "+i_SystemStackTrace;
        }
		if (!string.IsNullOrEmpty(_log))
		{
        }
        ChangeErrorScene();
    }
    
    public static void ErrorProcess(ERROR i_ErrorCode)
    {
        if (Global.bCreateError == true) return;
        Global.bCreateError	= true;
        
        MLERROR.SETERROR(i_ErrorCode);
        ChangeErrorScene();
    }
    
    /// <summary>
    /// Stores only the response header and leaves ERRORCODE as it is.
    /// </summary>
    public static void ErrorProcess(NR_parts_header i_Header)
    {
        if (Global.bCreateError == true)
        {
            return;
        }
        Global.bCreateError			= true;
        Global.response_header		= i_Header;
        ChangeErrorScene();
    }

    public static void ChangeErrorScene(){
        // Returns early when already in ErrorScene, so an error raised there does not reload it;
        // otherwise the input blocker and loading overlay close before the switch.
        if (Application.loadedLevelName == "ErrorScene"){
            return;
        }

        InteractionBlocker.Quit();
        MLExLoading.Quit();
        
        MLSceneManager.ChangeScene("ErrorScene", null);
    }
    
    public static string LoadScene(string i_scene_name)
    {
        // The MLSceneBase is looked up by the loaded level's name, and one must exist; the name of
        // the found object is returned.
        var _instance = AppUtility.FindComponent<MLSceneBase>(Application.loadedLevelName);// 名前決め打ちだと汎用性ないからな
        _instance._LoadScene(i_scene_name);
        return _instance.name;
    }
    
    private void _LoadScene(string i_scene_name)
    {
        // The callback is registered before the change starts, so all 3D effects stop as soon as
        // the change begins.
        MLSceneManager.SetSceneChangeStartCallback(_ChangeScene);
        MLSceneManager.StartSceneChange(i_scene_name);
    }

    private void _ChangeScene()
    {
        Effect3DAPI.m_manager.StopAllEffect();
    }
    
    public string GetPreviousScene()
    {
        return MLSceneManager.GetPreviousScene();
    }

}
