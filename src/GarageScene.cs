/*
 * Runs the garage scene's start-up as a chain of states on a frame-driven state machine, then
 * leaves the scene idle while the panels take over. Each update calls the current state, which
 * gets true on its first call after a Goto and false on later calls. Start-up waits for user data,
 * builds the guide character, and opens the start panel chosen by any pending shortcut. It then
 * waits for that panel to finish, starts music and a fade-in, and waits for the fade to end. The
 * panel manager, background manager and modals are exposed for other code to use.
 */
using UnityEngine;

/// @file GarageScene.cs
/// @brief ガレージシーン


//====================================================================
//====================================================================
/** @class GarageScene
@brief ガレージシーン
*/
public class GarageScene : MLSceneBase
{
    /// パネルマネージャ
    [SerializeField]
    MLGaragePanelManager    m_PanelManager;
    public MLGaragePanelManager panelManager {
        get { return m_PanelManager; }
    }

    /// 背景マネージャ
    [SerializeField]
    public UIBgManager		m_BgManager;
    public UIBgManager bgManager {
        get { return m_BgManager; }
    }

    //========================================================================
    //========================================================================
    /// ステートマシン
    SimpleStateMachineWaitCnt   m_StateMachine;
    /// <summary>
    /// Character builder used once during start-up; ShowChara and HideChara also toggle its
    /// character object.
    /// </summary>
    public MLAdvManager m_AdvChara;

    /// ステート引継ぎuse
    MLGaragePanelManager.Panel_Kind m_start_panel;

    [Header("Modal")]
    /// クルーチケットチェックモーダル
    public GarageModalTicket    m_mo_ticket_check;

    /// クルーチケットの持ち数表示モーダル
    public GarageModalItemNum   m_mo_item_num;

    /// パーツ開発成功失敗モーダル
    public GarageModalDevelopCheck  m_mo_develop_check;

    /// 装備強化チェックモーダル
    public GarageModalEnhanceEquipCheck m_mo_item_check;

    /// スキル強化チェックモーダル
    public GarageModalEnhanceSkillCheck m_mo_skill_check;

    /// 装備強化成功失敗モーダル
    public GarageModalEnhanceResult m_mo_enhance_result;

    /// DNA強化チェックモーダル
    public GarageModalPortingCheck m_mo_porting_check;

    /// 装備解体チェックモーダル
    public GarageModalDismantleCheck m_mo_dismantle_check;

    // 引数受け取り用
    public GarageParam  m_param;
    
    //========================================================================
    //========================================================================
    /// 初期化
    protected override void _awake()
    {
    }
    /// <summary>
    /// The fade is reset before the state machine starts, and m_param is replaced with a fresh
    /// GarageParam on every start.
    /// </summary>
    protected override void _start()
    {
        // フェードやめろ
        FadeObject.FadeReset( false );

        // ステート初期化
        m_param = new GarageParam();
        m_StateMachine = new SimpleStateMachineWaitCnt();
        m_StateMachine.Goto( _sceneInit, 0 );
    }

    //========================================================================
    //========================================================================
    /// 更新
    protected override void _update( float i_DeltaTime )
    {
        m_StateMachine.Update();
    }

    //========================================================================
    //========================================================================
    /// 終了時
    protected override void _destroy()
    {

    }

    //========================================================================
    //========================================================================
    /// 処理完了待ち
    private void _wait( bool i_IsFirst ) 
    {
    }

    //========================================================================
    //========================================================================
    /// シーン初期化
    private void _sceneInit( bool i_IsFirst ) 
    {
        // Returns without changing state while user data is missing, so this check repeats on each
        // update until the data is loaded.
        if( Global.param.user.user == null ) {
            return;
        }
        // ステート変更
        m_StateMachine.Goto( _sceneinitWait, 0 );
    }
    private void _sceneinitWait( bool i_IsFirst ) 
    {
        // The work runs only on this state's first call. The state moves on from inside the
        // character-creation callback, not by polling.
        if( i_IsFirst == true ) {
            m_PanelManager.SetFotterSceneState( Panel_Footer.SCENE.ControlRoom );
            m_AdvChara.CreateChara (MLConstantEnum.SERIF.GARAGE_INTO_TOP, "", () => {
                // ステート変更
                m_StateMachine.Goto( _scenePanelWait, 0 );
            });//キャラ作成
        }
    }

    //========================================================================
    //========================================================================
    /// パネル初期化
    private void _scenePanelWait( bool i_IsFirst ) 
    {
        if( i_IsFirst == true ) {
            // 背景のせったぁ
            m_BgManager.DisplayBg( UIBgManager.BgKind.bg10_garage01, null );
            //--------------------------------------------
            // ショートカット指定確認
            switch ( Global.commParam.ShotCutOrder ) {
                // The development and strengthening shortcuts open their panels directly; any
                // other order, including None, opens the top panel.
                case ShotCutKind.Garage_Development: m_start_panel = MLGaragePanelManager.Panel_Kind.DevelopLine; break;
                case ShotCutKind.Garage_Strengthening: m_start_panel = MLGaragePanelManager.Panel_Kind.EnhanceTop; break;
                default: m_start_panel = MLGaragePanelManager.Panel_Kind.Top; break;
            }
            //--------------------------------------------
            m_PanelManager.PanelChangeByIndex( (int)m_start_panel );
            // Clearing the order stops the same shortcut from applying again the next time this
            // state's setup runs.
            Global.commParam.ShotCutOrder = ShotCutKind.None;
        }else if( m_PanelManager.IsOderCompByIndex( (int)m_start_panel ) ) {
            // ステート変更
            m_StateMachine.Goto( _sceneBegin, 0 );
        }
    }

    //========================================================================
    //========================================================================
    /// 開始
    private void _sceneBegin( bool i_IsFirst ) 
    {
        if( i_IsFirst == true ) {
            // Music and the fade-in start only once. Later calls wait for the fade to end before
            // moving to the idle update state.
            AudioManager.PlayMusic("bgm_010", "");

            // フェード開始
            FadeObject.FadeInStart( null );
            m_StateMachine.SetWantCnt( 1 );
        } else if( FadeObject.IsFading() == false ) {
            // ステート変更
            m_StateMachine.Goto( _sceneUpdate, 0 );
        }
    }

    //========================================================================
    //========================================================================
    /// 更新
    private void _sceneUpdate( bool i_IsFirst ) 
    {
    }

    //========================================================================
    //========================================================================
    /// 終了
    private void _sceneEndBefore( bool i_IsFirst ) 
    {
        // ステート変更
        m_StateMachine.Goto( _sceneChange, 0 );
    }

    //========================================================================
    //========================================================================
    /// 終了
    private void _sceneChange( bool i_IsFirst ) 
    {
        // ステート変更
        m_StateMachine.Goto( _wait, 0 );
    }

    /// ＧＵＩ表示
    private void OnGUI()
    {
    }

    public void ShowChara()
    {
        // ShowChara and HideChara only switch the character object's active flag; the character
        // itself stays built.
        m_AdvChara.m_CharaMc.gameObject.SetActive (true);
    }

    public void HideChara()
    {
        m_AdvChara.m_CharaMc.gameObject.SetActive (false);
    }

}
