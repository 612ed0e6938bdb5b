/*
 * Drives the visible battle camera from a hidden reference copy that the camera tool animates. On
 * Start, a state machine goes INIT, CAMERATOOL_SETUP, READY, IDLE: it clones the child camera with
 * its cameras disabled, starts the tool on the clone, and sets m_bReady. The play and lerp methods
 * store shared state (mirror flag, X/Z offsets, done callback) and install a follow function.
 * LateUpdate runs that function each frame to copy the reference pose onto m_3dCam. Vibration,
 * transparency and win/lose calls go to child components that are looked up on first use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Battle2CameraManager : MonoBehaviour
{
    public Camera m_curCam
    {
        get { return m_3dCam; }
    }
    public bool m_bReady {get;private set;}

    public Camera m_3dCam;
    /// <summary>
    /// The copy made in S_INIT; clips and tweens move this camera, and because its cameras are
    /// disabled it only supplies a transform.
    /// </summary>
    public Camera m_3dPlayRefCam;
    SimpleStateMachine m_sm = new SimpleStateMachine();

    Battle2CameraScenarioSetting setting
    {
        get { return Battle2Util.Get_CameraScenarioSetting(); }
    }

    /// <summary>
    /// Backing field for m_transObs, filled by GetComponent on first access and then reused.
    /// </summary>
    Battle2CameraTranparentObs __transObs;
    Battle2CameraTranparentObs m_transObs
    {
        get {
            if(__transObs==null){
                __transObs = this.GetComponent<Battle2CameraTranparentObs>();
            }
            return __transObs;
        }
    }
    Battle2CameraWinLose __win;
    Battle2CameraWinLose m_win
    {
        get {
            if(__win==null){
                __win = this.GetComponentInChildren<Battle2CameraWinLose>();
            }
            return __win;
        }
    }

    /// <summary>
    /// Set by _setFllowAnimationCamera or _setFollowCamera and cleared when a clip or tween
    /// finishes; while it is null, m_3dCam stays where it was left.
    /// </summary>
    Action m_followFunc;

    void    Start()
    {
        m_sm = new SimpleStateMachine();

        m_sm.Goto( S_INIT );
    }

    void Update()
    {
        m_sm.Update();
    }

    /// <summary>
    /// Following in LateUpdate reads the reference camera after this frame's Update and animation
    /// have moved it.
    /// </summary>
    void    LateUpdate()
    {
        if(this.m_followFunc!=null){
            this.m_followFunc();
        }
    }

    void    S_IDLE(bool bFirst)
    {
    }
    void	S_INIT ( bool bFirst ) {

        if ( bFirst ) {
            m_3dCam = GetComponentInChildren<Camera>();
            // Instantiate copies the camera object together with its children, so the reference
            // copy has the same hierarchy as the visible camera.
            m_3dPlayRefCam = (Instantiate(m_3dCam.gameObject) as GameObject).camera;
            m_3dPlayRefCam.gameObject.AddComponent<Battle2CameraAnimationEvent>();
            m_3dPlayRefCam.gameObject.name = m_3dCam.gameObject.name + "- 動き参照用 - ※カメラOFF";
            var subcams = m_3dPlayRefCam.GetComponentsInChildren<Camera>();
            // Turning off every camera in the copy keeps it from rendering a second view.
            Array.ForEach(subcams, c=>c.enabled=false);
            m_3dPlayRefCam.gameObject.SetActive(true);

            // Each state does its work only on its first frame and then moves on, so setup takes a
            // few frames before m_bReady is set.
            m_sm.Goto(S_CAMERATOOL_SETUP);
        }
    }
    void    S_CAMERATOOL_SETUP (bool bFirst)
    {
        if ( bFirst ) {
            var pref = Resources.Load("CTD_BATTLETEST") as GameObject;
            CT_Util.RUNTIME_START( pref, m_3dPlayRefCam );
            m_sm.Goto(S_READY);
        }
    }
    /// <summary>
    /// m_bReady is one of the five flags Battle2Coordinator waits for before the battle starts.
    /// </summary>
    void S_READY(bool bFirst){
        if(bFirst){
            m_bReady = true;
            m_sm.Goto(S_IDLE);
        }
    }


    /// <summary>
    /// バトルで利用するカメラと、参照カメラを合唱し、リターンする
    /// </summary>
    /// <returns></returns>
    public Camera Change_to_PlayCamera()
    {
        // Moves the reference camera to the visible camera's pose, so the next tween or clip
        // starts from what is on screen, and returns the reference camera.
        m_3dPlayRefCam.transform.position = m_3dCam.transform.position;
        m_3dPlayRefCam.transform.rotation = m_3dCam.transform.rotation;
        return m_3dPlayRefCam;
    }

    /// <summary>
    /// カメラツール作成・再生
    /// </summary>
    public void RESETUP_CAMERA()
    {
        // Re-enters setup, which reloads CTD_BATTLETEST, runs RUNTIME_START on the reference
        // camera again, and passes through READY back to IDLE.
        m_sm.Goto(S_CAMERATOOL_SETUP);
    }

    void __follow_animcationCamera()
    {
        // For right-side shots the pose is flipped with Minus_X on the position and Minus_YZ on
        // the Euler angles before it is copied.
        if ( m_bRight == true )
        {
            m_3dCam.transform.position = m_3dPlayRefCam.transform.position.Minus_X();
            m_3dCam.transform.eulerAngles = m_3dPlayRefCam.transform.eulerAngles.Minus_YZ();
        }
        else
        {
            m_3dCam.transform.position = m_3dPlayRefCam.transform.position;
            m_3dCam.transform.rotation = m_3dPlayRefCam.transform.rotation;
        }

        // Offsets are added after the flip and along world axes, so they are not mirrored; for
        // example, diff_x 2 moves the camera +2 on X on either side.
        m_3dCam.transform.position += m_diffX * Vector3.right;
        m_3dCam.transform.position += m_diffZ * Vector3.forward;

        // As soon as the tool reports the clip stopped, the done callback fires and following
        // stops, leaving m_3dCam at the clip's last pose.
        var b = CT_Util.RUNTIME_IS_PLAYING(m_3dPlayRefCam);
        if ( b == false )
        {
            if ( m_doneFunc != null ) m_doneFunc( );
            m_followFunc = null;
        }
    }
    void _setFllowAnimationCamera(  )
    {
        m_followFunc = __follow_animcationCamera;
    }
    /// <summary>
    /// A plain copy with no flip or offsets, used during tweens because the tween goal already
    /// includes both.
    /// </summary>
    void __follow_camera( )
    {
        m_3dCam.transform.position = m_3dPlayRefCam.transform.position;
        m_3dCam.transform.rotation = m_3dPlayRefCam.transform.rotation;
    }
    void _setFollowCamera( )
    {
        m_followFunc = __follow_camera;
    }

    /// <summary>
    /// m_bRight, m_diffX, m_diffZ and m_doneFunc are shared by every play method, so a new call
    /// replaces the previous callback and offsets.
    /// </summary>
    bool m_bRight;
    float m_diffX;
    float m_diffZ;

    Action m_doneFunc;

    /// <summary>
    /// プレイ
    /// </summary>
    /// <param name="camclip"></param>
    public void PLAYCAMERA(string camclip,Action func,bool isRight=false , float diff_x=0f,float diff_z=0f )
    {
        MLDebug.Action(()=>{
            Battle2DbgGUI.V.LogCam(camclip,"プレイ");
        });
        m_bRight = isRight;
        m_diffX = diff_x;
        m_diffZ = diff_z;
        m_doneFunc = func;
        _setFllowAnimationCamera();
        CT_Util.RUNTIME_SETUP( m_3dPlayRefCam );
        CT_Util.RUNTIME_PLAY( camclip , m_3dPlayRefCam, false, null, null );
    }

    /// <summary>
    /// 補間後でプレイ
    /// </summary>
    /// <param name="t"></param>
    public void PLAYCAMERA_LERP(float t,string camclip,Action func,bool isRight=false , float diff_x=0f,float diff_z=0f )
    {
        MLDebug.Action(()=>{
            Battle2DbgGUI.V.LogCam(camclip,"補間後プレイ");
        });
        m_bRight = isRight;
        m_diffX = diff_x;
        m_diffZ = diff_z;
        m_doneFunc = func;
        _setFollowCamera();

        Battle2Info.UpdateCurrentTeamMemberPos(false,isRight);
        Battle2ControlMonster.setReservedMonstersLookAtPlayers();
        this.StartCoroutine( _playcamera_leap(t,camclip) );
    }
    /// <summary>
    /// Reads the clip's start pose, applies the same flip and offsets used during playback, starts
    /// CameraUtil.Move, waits a fixed t seconds, and then switches to the animation follower and
    /// plays the clip.
    /// </summary>
    IEnumerator _playcamera_leap(float t,string camclip )
    {
        CT_Util.RUNTIME_SETUP( m_3dPlayRefCam );

        Vector3 startpos = m_3dPlayRefCam.transform.position;
        Quaternion startrot = m_3dPlayRefCam.transform.rotation;
        Vector3 goalpos;
        Quaternion goalrot;
        CT_Util.RUNTIME_GET_ANIMATION_STARTPOS( m_3dPlayRefCam, camclip,out goalpos,out goalrot );

        if ( m_bRight == true )
        {
            goalpos = goalpos.Minus_X();
            Vector3 eula = goalrot.eulerAngles;
            goalrot = Quaternion.Euler( eula.Minus_YZ() );
        }

        // For example, diff_x 1.5 and diff_z 0 move the goal 1.5 along world X, which matches
        // where the animation follower will put the camera.
        if ( m_diffX != 0 || m_diffZ != 0 )
        {
            goalpos += Vector3.right * m_diffX;
            goalpos += Vector3.forward * m_diffZ;
        }

       CameraUtil.Move( startpos, startrot, goalpos, goalrot ,t,m_3dPlayRefCam,this);

        yield return new WaitForSeconds( t );

        _setFllowAnimationCamera();
        CT_Util.RUNTIME_PLAY( camclip , m_3dPlayRefCam, false, null, null );
    }
    /// <summary>
    /// カメラ制御盤クリップの先頭データに現在カメラ位置を補完する
    /// </summary>
    public void LEARPCAMERA_HEADOFCLIP( float t, string camclip,Action func,bool isRight=false , float diff_x=0f,float diff_z=0f  )
    {
 
        MLDebug.Action(()=>{
            Battle2DbgGUI.V.LogCam(camclip,"クリップ先頭へ補間");
        });
        m_bRight = isRight;
        m_diffX = diff_x;
        m_diffZ = diff_z;
        m_doneFunc = func;
        Battle2ControlMonster.setReservedMonstersLookAtCamera();
        this.StartCoroutine( _learpcamera_headofclip(t,camclip,true) );
    }
    /// <summary>
    /// カメラ制御盤クリップの後尾データに現在カメラ位置を補完する
    /// </summary>
    public void LEARPCAMERA_ENDOFCLIP( float t, string camclip,Action func,bool isRight=false , float diff_x=0f,float diff_z=0f  )
    {
        MLDebug.Action(()=>{
            Battle2DbgGUI.V.LogCam(camclip,"クリップ後尾へ補間");
        });
        m_bRight = isRight;
        m_diffX = diff_x;
        m_diffZ = diff_z;
        m_doneFunc = func;
        this.StartCoroutine( _learpcamera_headofclip(t,camclip,false) );
    }
    /// <summary>
    /// headOrEnd picks the start or end pose as the goal. The done callback runs once
    /// CameraUtil.Move_isDone reports completion, not after a fixed time, and following is then
    /// cleared.
    /// </summary>
    IEnumerator _learpcamera_headofclip( float t, string camclip,bool headOrEnd  )
    {
        CT_Util.RUNTIME_SETUP( m_3dPlayRefCam );

        Vector3 startpos = m_3dPlayRefCam.transform.position;
        Quaternion startrot = m_3dPlayRefCam.transform.rotation;
        Vector3 goalpos;
        Quaternion goalrot;
        if ( headOrEnd == true )
        {
            CT_Util.RUNTIME_GET_ANIMATION_STARTPOS( m_3dPlayRefCam, camclip,out goalpos,out goalrot );
        }
        else
        {
            CT_Util.RUNTIME_GET_ANIMATION_ENDPOS( m_3dPlayRefCam, camclip,out goalpos,out goalrot );
        }
        if ( m_bRight == true )
        {
            goalpos = goalpos.Minus_X();
            Vector3 eula = goalrot.eulerAngles;
            // Y and Z are negated here, matching the Minus_YZ used during playback.
            goalrot = Quaternion.Euler( eula.Minus_YZ() );
        }

        if ( m_diffX != 0 || m_diffZ != 0 )
        {
            goalpos += Vector3.right * m_diffX;
            goalpos += Vector3.forward * m_diffZ;
        }

        // The follower is installed before the tween starts, so m_3dCam tracks every frame of the
        // move.
        this._setFollowCamera();

        CameraUtil.Move( startpos, startrot, goalpos, goalrot ,t,m_3dPlayRefCam,this);

        while ( CameraUtil.Move_isDone() == false )
        {
            yield return  null;
        }
        if ( m_doneFunc != null ) m_doneFunc( );
        m_followFunc = null;
    }
    /// <summary>
    /// Found on first use by any vibration method; each method assumes a Battle2CameraVibration
    /// exists among the children.
    /// </summary>
    Battle2CameraVibration m_vib;
    /// <summary>
    /// カメラの振動開始
    /// </summary>
    public void VibrateNormal()
    {
        if ( m_vib == null ) {
            m_vib = this.GetComponentInChildren<Battle2CameraVibration>();
        }
        m_vib.Vibrate_normal();
    }

    /// <summary>
    /// クリティカルカメラの振動開始
    /// </summary>
    public void VibrateCritical()
    {
        if ( m_vib == null ) {
            m_vib = this.GetComponentInChildren<Battle2CameraVibration>();
        }
        m_vib.Vibrate_critical();
    }

    /// <summary>
    /// 敵の大爆発カメラの振動開始
    /// </summary>
    public void VibrateEnemyExprosion_LOW()
    {
        // The LOW explosion reuses the normal vibration, and HIGH reuses the critical one.
        if ( m_vib == null ) {
            m_vib = this.GetComponentInChildren<Battle2CameraVibration>();
        }
        m_vib.Vibrate_normal();
    }
    public void VibrateEnemyExposion_HIGH()
    {
        if ( m_vib == null ) {
            m_vib = this.GetComponentInChildren<Battle2CameraVibration>();
        }
        m_vib.Vibrate_critical();
    }

    /// <summary>
    /// カメラ振動が終わったか？
    /// </summary>
    /// <returns><c>true</c> if this instance is done vibrating; otherwise, <c>false</c>.</returns>
    public bool IsDoneVibrating()
    {
        if ( m_vib == null ) {
            m_vib = this.GetComponentInChildren<Battle2CameraVibration>();
        }
        // Done means the vibration component reports it is no longer playing.
        return m_vib.IsPlaying() == false;
    }
    /// <summary>
    /// すべての地上モンスターの透過イベントスクリプトを発動する
    /// </summary>
    public void TranparentAllGrMonsters()
    {
        // Forwards to the Battle2CameraTranparentObs on this object, which is looked up on first
        // use.
        m_transObs.TranparentAllGroundMonsters();
    }
    public void OpaqueAllGrMonsters()
    {
        m_transObs.OpaqueAllGroundMonsters();
    }

    /// <summary>
    /// 勝利カメラ再生
    /// </summary>
    public void WinCamera()
    {
        // Forwards to the Battle2CameraWinLose found among the children on first use.
        m_win.START_WIN();
    }

    /// <summary>
    ///  敗北カメラ再生
    /// </summary>
    public void LoseCamera()
    {
        m_win.START_LOSE();
    }
}
