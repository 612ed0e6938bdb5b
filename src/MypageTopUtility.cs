/*
 * Loads the my-page top data and wires the footer buttons. ExecMyPageTop blocks input, shows
 * loading and sends the top request. When the response arrives it releases both, copies every
 * non-null section into the global user and master data, and picks the panel index to open from
 * the login bonus history. SettingFotterOnClickForCharaVoice swaps in footer actions that either
 * rerun ExecMyPageTop and change panel, or play an operator line and then change scene.
 */
using System;
using UniLinq;

/// <summary>
/// マイページのユーティリティ
/// 他のPanelから飛ばした場合にも利用
/// </summary>
public class MypageTopUtility
{

    /// <summary>
    /// Selects whether SettingFotterOnClickForCharaVoice also replaces the ControlRoom button.
    /// </summary>
    public enum PanelKind
    {
        Top = 0,
        Facility,
    };

    /// <summary>
    /// マイページトップの処理を実行
    /// </summary>
    /// <param name="i_EndCB"></param>
    public static void ExecMyPageTop(Action<NReq_mypage_top.ResponseData, int> i_EndCB)
    {
        // 操作ブロック開始
        InteractionBlocker.StartForNested(InteractionBlocker.Type.Default);

        // ローディング開始
        MLLoading.ShowForNested(MLLoading.Type.Default);
        // The nested blocker and loading calls here pair with the EndForNested and HideForNested
        // calls at the top of the response callback.
        NReq_mypage_top top = new NReq_mypage_top();

        // The blocker and loading are released before the error check, so they end on both the
        // success path and the error path.
        top.start(delegate (NReq_mypage_top.ResponseData res)
        {
            // 操作ブロック解除
            InteractionBlocker.EndForNested(InteractionBlocker.Type.Default);

            // ローディング終了
            MLLoading.HideForNested(MLLoading.Type.Default);

            // ResponceErrorCheck returning true means an error; that path reports -1 and stores
            // nothing.
            if (!ErrorCheck.ResponceErrorCheck(res.header, true))
            {
                // Each section is applied only when present, so a response that leaves a section
                // out keeps the previously stored values.
                if (res.sys_information != null)
                {
                    Global.commParam.systemInformations = res.sys_information;
                }

                if (res.user_doping != null)
                {
                    Global.param.user.SetUserDoping(res.user_doping);
                }

                // User Param
                if (res.user_param != null)
                {
                    Global.param.user.SetUserParam(res.user_param);
                }
                if (res.user_tank != null)
                {
                    Global.param.user.SetUserTankListAllData(res.user_tank);
                }
                if (res.user_team != null)
                {
                    Global.param.user.SetUserTeamList(res.user_team, false);
                }
                if (res.user_tank_base != null)
                {
                    Global.param.user.SetUserTankBaseList(res.user_tank_base, false);
                }
                if (res.user_tank_other != null)
                {
                    Global.param.user.SetUserTankOtherList(res.user_tank_other, false);
                }
                if (res.user_tank_parts != null)
                {
                    Global.param.user.SetUserTankPartsList(res.user_tank_parts, false);
                }

                // next is the panel index handed to the caller: 6 for a continuous login bonus, 5
                // for another unclaimed bonus, 0 for the plain top, -1 on error.
                int next;

                // ログインボーナスマスタ
                if (res.login_bonus != null)
                {
                    Global.param.master.SetMstLoginBonusList(res.login_bonus);
                }

                // Reset runs after the user data is stored and before the bonus history is
                // examined.
                MLLocalCharaData.Reset();

                // 本日のボーナスを受取り済みかどうかチェック
                if (res.user_login_bonus_history != null)
                {
                    bool bCountinue = false;
                    bool bBonus = false;

                    // A history entry counts as unclaimed when is_check is 0 or less. For example,
                    // entries (is_check 1, continuous) and (is_check 0, another type) give bBonus
                    // true and bCountinue false, so next becomes 5.
                    res.user_login_bonus_history.Do((history) =>
                    {
                        if (history.is_check <= 0)
                        {
                            bBonus = true;

                            if (history.login_bonus_type == (int)MLConstantEnum.LOGIN_BONUS_TYPE.CONTINUOUS)
                            {
                                bCountinue = true;
                            }
                        }
                    });

                    // The continuous case is tested first, so a mix of unclaimed continuous and
                    // other bonuses resolves to 6.
                    if (bBonus == true && bCountinue != false)
                    {
                        // ログインボーナス・連続 を獲得
                        next = 6;
                    }
                    else if (bBonus == true)
                    {
                        // ログインボーナスと通常を獲得
                        next = 5;
                    }
                    else
                    {
                        next = 0;
                    }
                }
                else
                {
                    // A missing history is treated like no unclaimed bonus.
                    next = 0;
                }

                // The callback receives the full response so the caller can hand it to the chosen
                // panel.
                i_EndCB(res, next);
            }
            else
            {
                // レスポンスエラー
                i_EndCB(res, -1);
            }
        });
    }

    /// <summary>
    /// Replaces the footer button actions. i_PanelManager is dereferenced only inside the Facility
    /// branch, so callers passing PanelKind.Facility must supply it.
    /// </summary>
    public static void SettingFotterOnClickForCharaVoice(Panel_Footer i_Footer,
        MLAdvManager i_AdvManager, PanelKind i_PanelKind, MLPanelManagerWithHF i_PanelManager = null)
    {
        if (i_PanelKind == PanelKind.Facility)
        {
            i_Footer.BtnReplaceOperation(Panel_Footer.SCENE.ControlRoom,
                () =>
                {
                    ExecMyPageTop(delegate (NReq_mypage_top.ResponseData res, int next)
                    {
                        // On -1 the panel stays as it is, so the error path leaves the user where
                        // they were.
                        if (next != -1)
                        {
                            var nextPanel = i_PanelManager.GetPanel(next);
                            nextPanel.m_ExData = res;

                            // Index 0 is the top panel, which needs the header and footer shown
                            // before the switch; the bonus panels 5 and 6 do not get them.
                            if (next == 0)
                            {
                                i_PanelManager.ShowHeader();
                                i_PanelManager.ShowFooter();
                            }

                            i_PanelManager.PanelChangeByIndex(next, false);
                        }
                    });
                });
        }

        i_Footer.BtnReplaceOperation(Panel_Footer.SCENE.Organization,
        () =>
        {
            // The scene change is passed to SendLines as a callback, together with the current
            // operator id.
            i_AdvManager.SendLines(MLConstantEnum.SERIF.MYPAGE_GO_ORGANIZE_BTN,
                Global.param.user.user_detail.operator_id,
                () => { MLSceneManager.ChangeScene("Atavar_Tank_Make"); },
                true, false, true, true);
        });


        i_Footer.BtnReplaceOperation(Panel_Footer.SCENE.Warehouse,
        () =>
        {
            i_AdvManager.SendLines(MLConstantEnum.SERIF.MYPAGE_GO_WAREHOUSE_BTN,
                Global.param.user.user_detail.operator_id,
                () => { MLSceneManager.ChangeScene("WarehouseScene"); },
                true, false, true, true);
        });

        i_Footer.BtnReplaceOperation(Panel_Footer.SCENE.MetalShop,
        () =>
        {
            i_AdvManager.SendLines(MLConstantEnum.SERIF.MYPAGE_GO_METALSHOP_BTN,
                Global.param.user.user_detail.operator_id,
                () => { MLSceneManager.ChangeScene("MetalShopScene"); },
                true, false, true, true);
        });

        i_Footer.BtnReplaceOperation(Panel_Footer.SCENE.Menu,
        () =>
        {
            i_AdvManager.SendLines(MLConstantEnum.SERIF.MYPAGE_GO_MENU_BTN,
                Global.param.user.user_detail.operator_id,
                () => { MLSceneManager.ChangeScene("MenuScene"); },
                true, false, true, true);
        });
    }
}
