using System;
using UnityEngine;

/// <summary>
/// サロンシーン.
/// </summary>
public class SalonScene : MLSceneBase
{
    /// <summary>
    /// パネルの宣言をしています.
    /// PanelType enum と index順序を合わせています.
    /// </summary>
    public enum Panel_Kind
    {
        /// <summary>
        /// The values must follow the panel order in the panel manager, because they are used
        /// directly as panel indexes.
        /// </summary>
        SalonTop = 0,       //サロン　トップ
        HeplerEmploy,       //雇用依頼
        EmployRanking,      //雇用ランキング
        History,            //雇用履歴
        HumanStatus,        //キャラクターステータス
        TankStatus,         //戦車ステータス
        Exchange,           //講演順変更
        Ranking,            //ランキング
        HumanModel,         //キャラクターモデル
        TankModel,          //戦車モデル
    }

    /// <summary>UIの親(UIRoot)をいれる.</summary>
    public MLPanelManagerWithHF m_PanelManger;

    private SimpleStateMachine m_StateMachine;

    private int m_ShownBootNo;

    #region モノビヘイビア関数

    //サロンシーンのスタート
    protected override void _awake()
    {

    }

    /// <summary>
    /// 開始.
    /// </summary>
    protected override void _start()
    {
        m_StateMachine = new SimpleStateMachine();
        m_StateMachine.Goto(_sceneInit);
    }

    //サロンシーンの更新
    protected override void _update(float i_DeltaTime)
    {
        m_StateMachine.Update();
    }

    //サロンシーンの破棄
    protected override void _destroy()
    {

    }

    //サロンシーンの全レイヤー描画終了後.
    protected override void _post_render()
    {

    }

    #endregion

    #region ステートマシン関数

    /// <summary>
    /// _sceneInit.
    /// </summary>
    private void _sceneInit(bool i_IsFirst)
    {
        //ロード表示開始
        MLLoading.Show(false);

        #region 初期化が間に合ってない場合のコード
        // If the user data is not ready, the state returns early and is run again on the next
        // update while the loading screen stays up.
        if (Global.param == null || Global.param.user == null || Global.param.user.user_param == null)
        {
            return;
        }
        #endregion

        MLLoading.Hide(false);

        m_StateMachine.Goto(_getFriend);


        AudioManager.PlayMusic("bgm_012", string.Empty);
    }

    /// <summary>
    /// 友達情報を取得するAPIを呼ぶ.
    /// </summary>
    /// <param name="i_IsFirst"></param>
    private void _getFriend(bool i_IsFirst)
    {
        // The request is sent only on the state's first frame; later frames wait for the callback.
        if (!i_IsFirst)
        {
            return;
        }

        MLLoading.ShowForNested(MLLoading.Type.Default, false);
        InteractionBlocker.StartForNested(InteractionBlocker.Type.Default);

        NReq_friend_get_friend request = new NReq_friend_get_friend();
        request.start((NReq_friend_get_friend.ResponseData res) =>
        {
            MLLoading.HideForNested(MLLoading.Type.Default, false);
            InteractionBlocker.EndForNested(InteractionBlocker.Type.Default);

            // The scene moves on even when the friend list is missing, keeping the earlier list.
            if (res.user_friend != null)
            {
                Global.param.user.SetUserFriendList(res.user_friend);
            }
            m_StateMachine.Goto(_startBootPanel);
        });
    }

    /// <summary>
    /// ブートパネルの開始
    /// </summary>
    /// <param name="i_IsFirst">True if is first.</param>
    private void _startBootPanel(bool i_IsFirst)
    {
        if (i_IsFirst)
        {
            //前回の画面に依って開始するパネル変更する

            //初期パネル
            int bootNo = m_PanelManger.m_BootNumber;

            //ジャンプが用意されていたら遷移する
            if(Global.commParam.ShotCutOrder == ShotCutKind.Salon_Employ)
            {
                bootNo = (int)Panel_Kind.HeplerEmploy;

                // The shortcut is cleared after use so that the next visit starts at the normal
                // boot panel.
                Global.commParam.ShotCutOrder = ShotCutKind.None;
            }

            m_ShownBootNo = bootNo;

            m_PanelManger.SetFotterSceneState(Panel_Footer.SCENE.ControlRoom);

            // Only the top panel shows the header and footer; other boot panels open without them.
            if(bootNo == (int)Panel_Kind.SalonTop)
            {
                m_PanelManger.ShowQuickHeader();
                m_PanelManger.ShowQuickFooter();
                m_PanelManger.ShowQuickPanel(bootNo, false);
            }
            else
            {
                m_PanelManger.ShowQuickPanel(bootNo, true);
            }  
        }
        else
        {
            //パネルの初期化完了が発坑された＆ヘッダーの初期化が発行された＆フッターの初期化が発行された
            //   ここは連続関数なので ExistPanelOrderはつけれない
            if (m_PanelManger.IsOderCompByIndex(m_ShownBootNo)
                && m_PanelManger.IsHeaderOderComp()
                && m_PanelManger.IsFooterOderComp())
            {
                m_StateMachine.Goto(_sceneinitWait);
            }
        }
    }

    /// <summary>
    /// ブートパネルの初期化完了まち
    /// </summary>
    /// <param name="IsFirst">If set to <c>true</c> is first.</param>
    private void _sceneinitWait(bool i_IsFirst)
    {
        m_StateMachine.Goto(_sceneBegin);
    }

    /// <summary>
    /// シーン開始.
    /// </summary>
    /// <param name="IsFirst">True if is first.</param>
    private void _sceneBegin(bool i_IsFirst)
    {
        m_StateMachine.Goto(_sceneUpdate);
    }

    /// <summary>
    /// シーン中のアップデート.
    /// </summary>
    /// <param name="IsFirst">True if is first.</param>
    private void _sceneUpdate(bool i_IsFirst)
    {
    }

    /// <summary>
    /// シーン終了前.
    /// </summary>
    /// <param name="IsFirst">True if is first.</param>
    private void _sceneEndBefore(bool i_IsFirst)
    {
    }

    /// <summary>
    /// シーン終了後のシーン切り替え.
    /// </summary>
    /// <param name="IsFirst">True if is first.</param>
    private void _sceneChange(bool i_IsFirst)
    {
    }
    #endregion
}
