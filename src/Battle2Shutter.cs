/*
 * Drives a shutter MovieClip animation that closes before a battle or at its end and opens again
 * afterwards. The static CLOSE reuses the existing shutter or creates one from a prefab, and Init
 * plays the closing label. A frame script then moves the state machine from S_CLOSE to
 * S_CLOSE_WAIT when the closing part finishes. OPEN and OpenStart act only in S_CLOSE_WAIT.
 * S_OPEN, driven from Update, destroys the object once the open animation reaches its last frame.
 * Closed and opened are judged only by whether a child named ShutterSwf exists under
 * Global.staticObjectRoot.
 */
using System;
using UnityEngine;
using pumpkin.events;

public class Battle2Shutter : MonoBehaviour
{
    public enum TYPE
    {
        ZAKO_ENCOUNT,       //雑魚敵出現／戦闘準備
        WANTED_ENCOUNT,     //指名手配改出現／戦闘準備
        BATTLE_FIN      //戦闘終了
    }

    //==============================================
    //シャッターの空いてる状態を基準にしてください。

    private const float DEPTH_LOW = 1.0f;

    //==============================================

    private SimpleStateMachineExtend m_sm;

    private TYPE m_type;
    private string m_swf_name;
    private pumpkin.display.MovieClip m_root_mc;
    private bool m_bStop;

    System.Action m_playend_callback;


    public Camera m_camera;
    /// <summary>
    /// Camera depth captured when the shutter is created, so that DepthReset can restore it after
    /// DepthLow.
    /// </summary>
    public float m_depth;

    public static Battle2Shutter CLOSE(TYPE i_type = TYPE.BATTLE_FIN)
    {
        // Looks for an existing shutter first, so repeated CLOSE calls restart the one object
        // instead of creating a second.
        GameObject CashedGameObject = Global.staticObject != null ? Global.staticObject.gameObject : null;
        Battle2Shutter instance = Global.staticObjectRoot != null ? Global.staticObjectRoot.GetComponentInChildren<Battle2Shutter>() : null;

        if (instance == null)
        {
            //プレハブを呼び出す
            GameObject BtlShutterSwfObj = Resources.Load("Prefabs/Common/ShutterSwf") as GameObject;
            AppUtility.Assert(BtlShutterSwfObj != null, "ShutterSwfプレハブ取得失敗", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);

            //生成したバトルの背景に親をつける；
            GameObject BtlShutterSwf = ModelUtility.InstantiateObject(BtlShutterSwfObj) as GameObject;

            if (CashedGameObject != null)
            {
                BtlShutterSwf.transform.parent = CashedGameObject.transform;
            }

            //生成したものに名前を付ける。
            BtlShutterSwf.name = "ShutterSwf";

            //その下にあるMovieClipのビヘイビアを取得する//
            MovieClipBehaviour mcBehaviour = BtlShutterSwf.GetComponent<MovieClipBehaviour>();

            //スクリプト追加
            instance = NGUITools.AddMissingComponent<Battle2Shutter>(BtlShutterSwf);
            instance.m_camera = BtlShutterSwf.GetComponentInChildren<Camera>();
            instance.m_depth = instance.m_camera.depth;

            double w = Screen.width;
            double h = Screen.height;

            // The height-to-width ratio is clamped to 1.5..1.775, and the scale is 1.5 / ratio.
            // For 1080x1920 the ratio is about 1.778, clamps to 1.775 and gives a scale of about
            // 0.845. A screen whose height is at most 1.5 times its width clamps to 1.5 and keeps
            // scale 1.
            double ratio_scale = h / w;
            //2:3
            if (ratio_scale < 1.5)
                ratio_scale = 1.5;

            //1080:1920
            if (ratio_scale > 1.775f)
                ratio_scale = 1.775f;
            double scale = 1.5 / ratio_scale;
            instance.transform.localScale = new Vector3((float)scale, (float)scale, 1f);
        }

        //タスク開始
        instance.Init(i_type);

        return instance;
    }

    public static Battle2Shutter GetInstance()
    {
        if (Global.staticObjectRoot == null)
        {
            return null;
        }

        // FindChild looks only at direct children of the root, by the name given at creation.
        Transform target = Global.staticObjectRoot.transform.FindChild("ShutterSwf");

        if (target != null)
        {
            return target.gameObject.GetComponent<Battle2Shutter>();
        }

        return null;
    }

    /// <summary>
    /// Reports closed as long as the shutter object exists, including while it is still closing or
    /// opening.
    /// </summary>
    public static bool IsClosed() 
    {
        return (GetInstance() != null);
    }

    public static bool OPEN()
    {
        Battle2Shutter instance = GetInstance();

        if (instance == null)
        {
            return false;
        }

        instance.OpenStart();

        return true;
    }

    /// <summary>
    /// The opposite of IsClosed: true before any CLOSE, or after S_OPEN has destroyed the object.
    /// </summary>
    public static bool IsOpened()
    {
        if (GetInstance() == null)
        {
            return true;
        }
        return false;
    }

    public static bool DepthLow()
    {
        Battle2Shutter instance = GetInstance();

        if (instance == null)
        {
            return false;
        }

        // Sets the shutter camera's depth to 1.0 so that cameras with a higher depth draw over it;
        // DepthReset undoes this.
        instance.m_camera.depth = DEPTH_LOW;
        return true;
    }

    public static bool DepthReset()
    {
        Battle2Shutter instance = GetInstance();

        if (instance == null)
        {
            return false;
        }

        instance.m_camera.depth = instance.m_depth;
        return true;
    }

    /// <summary>
    /// Returns false when no shutter exists or when ChangeType rejects the current state.
    /// </summary>
    public static bool CHANGE_TYPE(TYPE i_type)
    {
        Battle2Shutter instance = GetInstance();

        if (instance == null) 
        {
            return false;
        }

        return instance.ChangeType(i_type);

    }

    private void Awake()
    {
        // Created in Awake, which runs during AddMissingComponent in CLOSE, so the state machine
        // exists before Init checks it.
        m_sm = new SimpleStateMachineExtend();
        m_sm.Goto(S_WAIT, 0, 0);
    }

    private void Init(TYPE i_type)
    {
        // A shutter that has already finished closing ignores further CLOSE calls, so the closing
        // animation is not replayed.
        if (m_sm.CheckState(S_CLOSE_WAIT)) 
        {
            return;
        }

        m_type = i_type;
        m_root_mc = GetComponent<MovieClipBehaviour>().movieClip;


        string label_name = string.Empty;
        int last_frame = 0;

        switch (i_type)
        {
            case TYPE.WANTED_ENCOUNT:
                label_name = "close2";
                // The frame script goes on the frame before the next label, so it fires once the
                // closing section has played; for BATTLE_FIN it sits two frames before "open". If
                // "boss" were frame 40, the script would be on frame 39.
                last_frame = m_root_mc.getFrameLabel("boss") - 1;
                break;
            case TYPE.ZAKO_ENCOUNT:
                label_name = "close1";
                last_frame = m_root_mc.getFrameLabel("zako") - 1;
                break;
            case TYPE.BATTLE_FIN:
                label_name = "close3";
                last_frame = m_root_mc.getFrameLabel("open") - 2;
                break;
        }

        m_root_mc.gotoAndPlay(label_name);

        // When playback reaches last_frame, only a shutter still in S_CLOSE advances to
        // S_CLOSE_WAIT, the state that OPEN requires.
        m_root_mc.addFrameScript(last_frame, (e) =>
        {
            if (m_sm.CheckState(S_CLOSE)) 
            {
                m_sm.Goto(S_CLOSE_WAIT);
            }
        });

        AudioManager.PlaySE("se_054");
        m_sm.Goto(S_CLOSE);

    }

    private void S_WAIT(bool bFirst)
    {
    }

    private void S_CLOSE(bool bFirst)
    {
    }

    private void S_CLOSE_WAIT(bool bFirst)
    {
    }

    private void S_OPEN(bool bFirst)
    {
        // The open animation has finished when the current frame reaches the total frame count.
        if (m_root_mc != null && m_root_mc.currentFrame >= m_root_mc.getTotalFrames()) 
        {
            // Leaving S_OPEN first stops this check from firing again. The callback runs before
            // Destroy, which Unity carries out at the end of the frame.
            m_sm.Goto(S_END);

            if (m_playend_callback != null)
            {
                m_playend_callback();
            }
            _Term();
        }
    }

    private void S_END(bool bFirst)
    {
    }

    /*
     *呼び出したものを除去する
     */
    public void _Term()
    {
        //クリア
        UnityEngine.Object.Destroy(this.gameObject);
    }

    public void OpenStart(System.Action i_end_callback = null)
    {
        // Opening is allowed only after closing has reached S_CLOSE_WAIT; earlier calls are
        // ignored and their callback is not stored.
        if (!m_sm.CheckState(S_CLOSE_WAIT))
        { 
            return; 
        }

        m_root_mc.gotoAndPlay("open");
        m_bStop = false;
        m_playend_callback = i_end_callback;

        m_sm.Goto(S_OPEN);
    }

    public void CloseStart(TYPE i_type)
    {
       m_sm.Goto(S_CLOSE);
    }

    public bool ChangeType(TYPE i_type)
    {
        // Accepted while closing or closed. It jumps to the frame where the chosen label begins,
        // or one frame before "open" for BATTLE_FIN, and marks the shutter closed at once,
        // skipping the rest of the closing animation.
        if (m_sm.CheckState(S_CLOSE) == false && m_sm.CheckState(S_CLOSE_WAIT) == false) 
        {
            return false;
        }

        int next_label = 0;
        switch (i_type)
        {
            case TYPE.WANTED_ENCOUNT:
                next_label = m_root_mc.getFrameLabel("boss");
                break;
            case TYPE.ZAKO_ENCOUNT:
                next_label = m_root_mc.getFrameLabel("zako");
                break;
            case TYPE.BATTLE_FIN:
                next_label = m_root_mc.getFrameLabel("open") - 1;
                break;
        }

        m_root_mc.gotoAndPlay(next_label);

        m_sm.Goto(S_CLOSE_WAIT);

        return true;
    }
    // Update is called once per frame
    void Update()
    {
        // Advances the state machine every frame; S_OPEN depends on this to notice the end of the
        // open animation.
        m_sm.Update();
    }
}
