/*
 * Runs the boot scene as a per-frame state machine in _update and then hands off to the first real
 * scene. _awake sets a static flag on MLSceneBase, _start picks the target scene from the debug
 * settings, and each _update call moves m_state forward one step. The CRI states form a loop over
 * m_load_list that copies each file from streaming assets into LocalFileManager storage unless it
 * is already there, retrying a failed read. SCENE_CHANGE_START requests the scene change, and
 * SCENE_CHANGING then idles.
 */
using UnityEngine;

////--------------------------------------------------------------------------------
/// <summary>
/// ブートページ
/// </summary>
////--------------------------------------------------------------------------------
public class BootScene : MLSceneBase
{
    /// <summary>
    /// SCENE_OBB_INIT is the first member, so it is the value m_state holds before any update.
    /// </summary>
    enum STATE
    {
        SCENE_OBB_INIT, //obb読み込み 初期処理
        SCENE_OBB_LOAD, //obb読み込み 中

        SCENE_CRI_LOAD, //CRIファイル読み込み 中
        SCENE_CRI_LOAD_WAIT, //CRIファイル読み込み 中
        SCENE_CRI_LOAD_NEXT, // CRIファイル次へ
        SCENE_CRI_INIT, //CRIファイル読み込み 完了
        SCENE_CHANGE_START, //遷移開始
        SCENE_CHANGING //遷移中
    };
    private STATE m_state;
    private WWW m_loader;
    /// <summary>
    /// Index into m_load_list. Only SCENE_CRI_LOAD_NEXT advances it, and that state also ends the
    /// loop once the index reaches the list length.
    /// </summary>
    private int m_load_index;
    /// <summary>
    /// Counts failed reads of the current file. It is reset to 0 whenever a file is saved or
    /// skipped.
    /// </summary>
    private int m_load_try;
    /// <summary>
    /// _start overwrites this on every path, so this initial value does not decide the target
    /// scene.
    /// </summary>
    private string m_start_scene_name = "LogoScene";
    private string[] m_load_list =
    {
        "FearTheOldBlood",
        "Metal_Akaman.acf",
        "BuildIn.acb",
        "BuildIn.awb"
    };

    protected override void _awake()
    {
        MLSceneBase.bExecuteBootScene = true;
    }
	
	// Use this for initialization
    protected override void _start()
    {

        // The target becomes TestMenuScene only when Global.isMetalDebug is true and
        // IsON_TITLE_LOGIN() returns false. Every other combination goes to LogoScene.
        if (!Global.isMetalDebug)
        {
            m_start_scene_name = "LogoScene";
        }
        else
        {
            if (!Global.dc.IsON_TITLE_LOGIN())
            {
                m_start_scene_name = "TestMenuScene";
            }
            else
            {
                m_start_scene_name = "LogoScene";
            }
        }
    }
	
	// Update is called once per frame
    protected override void _update(float i_DeltaTime)
    {
        switch (m_state)
        {
            // From the starting state the machine goes straight to SCENE_CHANGE_START on the first
            // update.
            case STATE.SCENE_OBB_INIT:
                m_state = STATE.SCENE_CHANGE_START;
                break;
            case STATE.SCENE_OBB_LOAD:
                break;
            case STATE.SCENE_CRI_LOAD:
                // A file already at LocalFileManager.getPath() plus its name is not fetched again.
                // The name is appended directly, so getPath() must supply any separator.
                if (System.IO.File.Exists(LocalFileManager.getPath() + m_load_list[m_load_index]))
                {
                    //すでにCRIファイルを格納している
                    m_state = STATE.SCENE_CRI_LOAD_NEXT;
                }
                else
                {
                    m_loader = new WWW(Application.streamingAssetsPath + "/" + m_load_list[m_load_index]);
                    m_state = STATE.SCENE_CRI_LOAD_WAIT;
                }
                break;
            case STATE.SCENE_CRI_LOAD_WAIT:
                // isDone is polled once per frame until the request finishes. A null bytes result
                // counts as a failed read.
                if (m_loader.isDone)
                {
                    if (m_loader.bytes == null)
                    {
                        // Each file gets at most three reads. Failures 1 and 2 retry; on the
                        // third, m_load_try reaches 3, the counter is reset and the file is
                        // skipped unsaved.
                        m_load_try++;
                        if (m_load_try < 3)
                        {
                            m_state = STATE.SCENE_CRI_LOAD;
                        }
                        else
                        {
                            m_load_try = 0;
                            m_state = STATE.SCENE_CRI_LOAD_NEXT;
                        }
                    }
                    else
                    {
                        //CRIファイルを格納
                        LocalFileManager.SaveBytes(m_load_list[m_load_index], m_loader.bytes, false, true);
                        // After saving, control returns to SCENE_CRI_LOAD for the same index, so
                        // the existence check runs again. The index moves on only through
                        // SCENE_CRI_LOAD_NEXT.
                        m_load_try = 0;
                        m_state = STATE.SCENE_CRI_LOAD;
                    }
                }
                break;
            case STATE.SCENE_CRI_LOAD_NEXT:
                // With four entries, indexes 0 to 3 are processed. The increment to 4 fails the
                // bound check and leads to SCENE_CRI_INIT.
                m_load_index++;
                if (m_load_index < m_load_list.Length)
                {
                    m_state = STATE.SCENE_CRI_LOAD;
                }
                else
                {
                    m_state = STATE.SCENE_CRI_INIT;
                }
                break;
            case STATE.SCENE_CRI_INIT:
                m_state = STATE.SCENE_CHANGE_START;
                break;
            case STATE.SCENE_CHANGE_START:
                // MLLoading.Quit() is called only on the way to LogoScene.
                if (m_start_scene_name == "LogoScene")
                {
                    MLLoading.Quit();
                }   
                MLSceneManager.ChangeScene(m_start_scene_name, null);
                // Switching to SCENE_CHANGING straight after the request keeps later frames from
                // calling ChangeScene again.
                m_state = STATE.SCENE_CHANGING;
                break;
            case STATE.SCENE_CHANGING:
                //何もしない
                break;
        }
    }

    protected override void _destroy()
    {
    }

    protected override void _post_render()
    {
    }

    void OnGUI()
    {
    }
}
