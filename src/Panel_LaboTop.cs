/*
 * Drives the lab top panel. It shows the header and footer, builds the guide character with its
 * greeting, and routes menu toggles to other lab panels after a spoken line. StartPanel switches
 * the state machine to _beforeShowPanel, which reports ready only when character creation calls
 * back; ShutPanel reports ready at once. Each menu handler sends a dialogue line and changes the
 * panel or scene in that line's callback, so the switch waits for the line to finish. Start
 * initializes the AdvManager, which every other method here uses.
 */
using UnityEngine;

/// @file Panel_LaboTop.cs
/// @brief ラボトップ

//====================================================================
//====================================================================
/** @class Panel_LaboTop
@brief ラボトップ
*/
public class Panel_LaboTop : ML_UIPanelBase
{
    /// シーン
    public LaboScene m_scene;

    /// トークマネージャ
    public MLAdvManager mlAdvManager;

    //=========================================================
    /// ステートマシン
    SimpleStateMachine m_StateMachine;

    //========================================================================
    //========================================================================
    private void Start() 
    {
        // ステートマシン初期化
        m_StateMachine = new SimpleStateMachine();
        // Stays idle until StartPanel or ShutPanel switches the state.
        m_StateMachine.Goto( _wait );

        mlAdvManager.Initialize ();
    }

    //========================================================================
    //========================================================================
    private void Update() 
    {
        m_StateMachine.Update();
    }

    //------------------------------------------------------------------------
    //------------------------------------------------------------------------
    private void OnDestroy()
    {

    }


    //------------------------------------------------------------------------
    /// @brief	画面表示前の初期化　ステート用
    /// @param	i_bFirst	初回かどうか
    //------------------------------------------------------------------------
    protected void _beforeShowPanel( bool i_bFirst )
    {
        // Setup runs once per show; later calls do nothing while waiting for the creation
        // callback.
        if ( i_bFirst == true ) {
            // フッター表示
            m_scene.ShowHeaderFooder();

            // The message window is cleared before the greeting character is built, so earlier
            // text isn't left on screen.
            mlAdvManager.m_AdvWindowController.ClearMessage ();
            // _endRady and the return to _wait happen only inside the creation callback, so the
            // panel stays not ready until the character exists.
            mlAdvManager.CreateChara(MLConstantEnum.SERIF.LABO_INTO_TOP, "", () => {
                // 終了
                _endRady();

                // ステート変更
                m_StateMachine.Goto( _wait );
            });// キャラ作成
        }
    }

    //========================================================================
    //========================================================================
    protected void _beforeShutPanel( bool i_bFirst )
    {
        _endRady();

        // ステート変更
        m_StateMachine.Goto( _wait );
    }

    //========================================================================
    //========================================================================
    [HideInInspector]
    public override void StartPanel()
    {
        // ステート変更
        m_StateMachine.Goto(_beforeShowPanel);

        base.StartPanel();
    }

    //========================================================================
    //========================================================================
    [HideInInspector]
    public override void ShutPanel()
    {
        // ステート変更
        m_StateMachine.Goto( _beforeShutPanel );

        base.ShutPanel();
    }

    //========================================================================
    //========================================================================
    /// 表示後
    public void AfterShow()
    {
        // Sends the same greeting line that is used when the character is created.
        mlAdvManager.SendLines(MLConstantEnum.SERIF.LABO_INTO_TOP, "", null, true, false, false, true);
    }

    //========================================================================
    //========================================================================
    /// ボタンの値を調査
    bool _chackBtnValue()
    {
        // Returns true only when the pressed button has a UIToggle that is switched on; a button
        // with no toggle gives false.
        UIToggle toggle = UIButton.current.GetComponent<UIToggle>();
        if ( null != toggle ) {
            if ( toggle.value == true ) {
                return true;
            }
            return false;
        }
        return false;
    }

    //========================================================================
    //========================================================================
    /// 戻る
    public void onBack()
    {
        mlAdvManager.SendLines(MLConstantEnum.SERIF.LABO_GO_MYPAGE_BTN, "", () => {
            // ステート変更
            MLSceneManager.ChangeScene("MyPageScene", null);
            // The flag is set after ChangeScene is called, inside the same callback.
            Global.commParam.bGoFacilities = true;
        }, true, false, true, true);
    }
    //========================================================================
    //========================================================================
    /// 会話
    public void OnClickTalk(UIToggle toggle)
    {
        // Acts only when the toggle switches on; switching it off does nothing. The talk line has
        // no callback, so the panel stays where it is.
        if (toggle.value) {
            mlAdvManager.SendLines(MLConstantEnum.SERIF.LABO_MENU_TALKING, "", null, true, false, false, true);
        }
    }
    //========================================================================
    //========================================================================
    /// LP回復
    public void OnClickRecovery(UIToggle toggle)
    {
        // Same on-only rule; the Recovery panel opens from the line's callback.
        if ( toggle.value == true ) {
            mlAdvManager.SendLines(MLConstantEnum.SERIF.LABO_MENU_LP_RECOVERY_BTN, "", () => {
                // ステート変更
                m_scene.panelManager.PanelChangeByIndex( (int)MLLaboPanelManager.Panel_Kind.Recovery, false );
            }, true, false, true, true);
        }
    }
    //========================================================================
    //========================================================================
    /// キャラ復活
    public void OnClickRevive(UIToggle toggle)
    {
        // Same on-only rule; the Revive panel opens once the line's callback runs.
        if ( toggle.value == true ) {
            
            mlAdvManager.SendLines(MLConstantEnum.SERIF.LABO_MENU_RESURRECTION_BTN, "", () => {
                // ステート変更
                m_scene.panelManager.PanelChangeByIndex( (int)MLLaboPanelManager.Panel_Kind.Revive, false );
            }, true, false, true, true);
        }
    }
    //========================================================================
    //========================================================================
    /// 装備修復
    public void OnClickRepair(UIToggle toggle)
    {
        // Same on-only rule; the Repair panel opens once the line's callback runs.
        if ( toggle.value == true ) {
            mlAdvManager.SendLines(MLConstantEnum.SERIF.LABO_MENU_REPAIR_BTN, "", () => {
                // ステート変更
                m_scene.panelManager.PanelChangeByIndex( (int)MLLaboPanelManager.Panel_Kind.Repair, false );

            }, true, false, true, true);
        }
    }
}
