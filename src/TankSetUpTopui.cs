/*
 * Drives a tank's equipment screen. It loads the chosen tank, builds a TankEquipData with the
 * working assembly plus a separate temporary copy, and hands the working data to one of three tab
 * panels through each panel's m_ExData. The panel lifecycle runs through a SimpleStateMachine:
 * StartPanel and ShutPanel switch to a one-shot step that does setup or teardown, and that step
 * then returns to _wait. Back, ViewStatus and ViewSkils share one exit flow. CheckIsWheel handles
 * team membership first, then the end callback either runs at once or is left to UpdateDB, and
 * finally the assembler is destroyed and the panel switches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Bundles a part, the slot it goes in and a base type string; the constructor stores all three as
/// given.
/// </summary>
public class SetWeaponData
{
    public PartData myData;
    public PartSlotData mySlotData;
    public string myBaseType;

    public SetWeaponData(PartData inPart,PartSlotData inSlot,string baseType)
    {
        this.myData = inPart;
        this.mySlotData = inSlot;
        this.myBaseType = baseType;
    }
}

public class TankSetUpTopUi : EquipMainUiBase
{
    /// <summary>
    /// Used by CheckIsWheel for the team-removal confirmation and for the notice shown after
    /// removal.
    /// </summary>
    public UIModalGeneralPurpose generalModal = null;//Modal表示Obj
    public ML_PanelManager tabManager;

    public UIToggle EquipBaseButtonToggle;
    public UILabel nameLabel;
    public UILabel tankTypeLabel;

    /// <summary>
    /// The values double as tab-manager panel indexes: Base is 0, Other is 1 and Shell is 2. They
    /// are cast with (int) in _beforeShowPanel, ReViewTab and TabsHide.
    /// </summary>
    private enum TabPanel
    {
        Base,
        Other,
        Shell
    }

    #region UnityMonoMethod

    /// <summary>
    /// 初期化関数
    /// </summary>
    void Awake()
    {

        // The machine is created only if none exists yet, and the panel idles in _wait until
        // StartPanel switches it.
        if (m_StateMachine == null)
        {
            m_StateMachine = new SimpleStateMachine();
        }
        m_StateMachine.Goto(_wait);
    }

    /// <summary>
    /// 更新関数
    /// </summary>
    void Update()
    {
        
        if (m_StateMachine != null)
        {
            m_StateMachine.Update();
        }
    }
    #endregion

    #region UIManager
    [HideInInspector]
    public override void StartPanel()
    {
        // Switches to the show step before the base class handles the panel start; that step moves
        // itself back to _wait.
        m_StateMachine.Goto(_beforeShowPanel);
        base.StartPanel();
    }

    [HideInInspector]
    public override void ShutPanel()
    {
        m_StateMachine.Goto(_beforeShutPanel);
        base.ShutPanel();
    }
    protected void _beforeShowPanel(bool i_bFirst)
    {
        // There are three entry cases. A PartyPanalViewData is a fresh open, so Init rebuilds
        // everything and calls _endRady after loading. An ItemBase is passed back to the current
        // tab. Anything else, null included, reshows the current tab with the existing
        // tankEquipData.
        if (m_ExData != null && m_ExData is PartyPanalViewData)
        {
            myViewData = ((PartyPanalViewData)m_ExData);
            this.dungionNowFlg = myViewData.dunginNow;
            this.Init(myViewData.id);
        }
        else if (m_ExData != null && m_ExData is ItemBase)
        {
            this.ReViewTab((ItemBase)m_ExData);
            this._endRady();
        }
        else
        {
            var panel = tabManager.GetPanel((int)this.nowViewTab);

            panel.m_ExData = this.tankEquipData;
            tabManager.PanelChangeByIndex((int)this.nowViewTab);
            this._endRady();

        }

        // Each show step runs once, then parks the machine in _wait.
        m_StateMachine.Goto(_wait);
    }

    protected void _beforeShutPanel(bool i_bFirst)
    {
        this._endRady();

        m_StateMachine.Goto(_wait);
    }
    #endregion

    private TankDataUtil util;
    private TankDataIndex tankIndex;
    private TankSetUp setUp;

    private TankModelData myTank;
    private TankEquipData tankEquipData; //外部出力用データ（アセンブル最新情報保持）
    private TankEquipData tmpData = null; //一時データ保存用変数
    private TankLoad loader;
    /// <summary>
    /// The tab currently shown; the View*SetButton methods return early when asked for this tab
    /// again.
    /// </summary>
    private TabPanel nowViewTab;

    /// <summary>
    /// Cached list of every TabPanel value as an int, built once by TabsHide.
    /// </summary>
    private List<int> panels = null;


    /// <summary>
    /// 対象データをもとに再初期化
    /// </summary>
    /// <param name="id">執着タンクのモデルキー</param>
    public void Init(string id)
    {
        if (null == util)
        {
            util = TankDataUtil.Instance;
        }

        if (null == this.myModal)
        {
            myModal = util.ModalInstance;
        }

        if (null == tankIndex)
        {
            this.tankIndex = TankAssemblerAPI.TankDatas;
        }

        // If id is empty or unknown, myTank keeps the tank from the previous call.
        if (!String.IsNullOrEmpty(id) && tankIndex.tanks.ContainsKey(id))
        {
            this.myTank = tankIndex.tanks[id];
        }
        // Input stays blocked and the loading indicator stays up until the load callback below
        // ends both, just before it shows the base tab.
        InteractionBlocker.Start();
        MLLoading.Show();
        PartyLoadAPI.Procession(() => 
        {
            TankAssemblerAPI.LoadData(myTank.id, (go) =>
            {
                // When IsUse reports false, the loaded model is given straight back to the API.
                if (!TankAssemblerAPI.IsUse(go))
                {
                    TankAssemblerAPI.ReturnModel(go);

                }

                // TankSetUp is created once per visit. Back, ViewStatus and ViewSkils destroy its
                // assembler and null the field, so the next Init builds a new one.
                if (setUp == null)
                {
                    setUp = new TankSetUp();
                    setUp.Init(myTank.id);
                }


                // The existing object is reused when present and reinitialized from
                // myTank.tankParam.
                if (tankEquipData == null)
                {
                    tankEquipData = new TankEquipData(myTank.tankParam);
                    

                }
                else
                {
                    tankEquipData.Init(myTank.tankParam);
                }
                // The temporary copy is rebuilt from the same tank parameters. CheckTempData later
                // copies the working data into it and passes it to util.CheckData.
                this.MakeTempData();
                tankEquipData.setUp = setUp;
                tankEquipData.dungionNow = this.myViewData.dunginNow;


                EquipBaseButtonToggle.value = true;

                NR_parts_user_tank tankData = Global.param.user.GetUserTankData(myTank.tankParam.userDataCache.id);
                nameLabel.text = tankData.name;

                NR_parts_user_tank_base tankBase = Global.param.user.GetUserTankBaseData(tankData.user_chassis_id);
                tankTypeLabel.text = tankBase.master_data.name;

                // Hides all three tab panels before index 0 is shown below.
                TabsHide();

                EquipBaseButtonToggle.value = true;
                this.nowViewTab = TabPanel.Base;
                var panel = tabManager.GetPanel(0);

                panel.m_ExData = this.tankEquipData;

                MLLoading.Hide();
                InteractionBlocker.End();
                tabManager.ShowPanel(0);

                // The panel is marked ready only after the asynchronous load has finished.
                _endRady();
                }, false);
        }, this);
    }

    /// <summary>
    /// 一時データメイク
    /// </summary>
    private void MakeTempData()
    {
        if (this.tmpData == null)
        {
            this.tmpData = new TankEquipData(this.myTank.tankParam);
        }
        else
        {
            this.tmpData.Init(this.myTank.tankParam);
        }
        // Registers the temporary copy with TankDataUtil as well.
        util.TempData(this.tmpData);
    }

    /// <summary>
    /// 一時データ検査
    /// </summary>
    /// <returns></returns>
    private bool CheckTempData(TankEquipData param)
    {

        // Returns false if MakeTempData never ran, which sends callers down the UpdateDB branch.
        if (this.tmpData == null)
        {
            return false;
        }

        // Overwrites the temporary copy with param before checking; the copy is not restored
        // afterwards.
        this.tmpData.Copy(param);
        return util.CheckData(this.tmpData);
    }

    public void Back()
    {
        // The whole exit runs only when CheckIsWheel calls back, so declining the team-removal
        // prompt leaves this screen open.
        this.CheckIsWheel(() =>
        {
            InteractionBlocker.Start();
            MLLoading.Show();
            // Assigned before the branch below. When invoked, it unblocks input, drops the
            // equipment cache, destroys and releases the assembler, and returns to the panel
            // recorded in myViewData.endViewPanel.
            tankEquipData.endCollback = () =>
            {
                InteractionBlocker.End();
                MLLoading.Hide();

                util.DeleteEquipChath();
                setUp.AssemblerDestroy();
                setUp = null;
                this.dummyToggle.value = true;

                var panel = m_PanelManager.PanelChangeByGameObject(this.myViewData.endViewPanel);
                panel.m_ExData = this.myViewData;
                // Resets the tab state to Base, so the next open starts on the base parts tab.
                this.ViewBasePartSetButton();
            };
            if (CheckTempData(tankEquipData))//パーツアセン情報でアセンブルする
            {
                tankEquipData.endCollback();
            }
            else
            {
                tankEquipData.UpdateDB();
            }
        });

    }

    /// <summary>
    /// Runs collback right away unless the tank has wheel id 0 and IsRide returns a team number
    /// above 0. In that case the player must confirm, the tank's slot in that team is set to 0, the
    /// team is saved, and collback runs from the team's end callback.
    /// </summary>
    private void CheckIsWheel(Action collback)
    {
        if (tankEquipData.user_wheel_id == 0)
        {
            var team_no = PartyDataUtil.Instance.IsRide(tankEquipData.user_tank_id.ToString());
            if (team_no > 0)
            {
                generalModal.Confirm("所属チームから外れますがよろしいですか？", (bool e) =>
                {
                    // Declining does nothing further, so collback is not run.
                    if (e)
                    {
                        TeamingData teamData = new TeamingData();
                        teamData.Init(team_no);
                        int max = teamData.teamTanks.Count;

                        // Only the first matching slot is cleared, because the loop breaks after
                        // it.
                        for (int index = 0; index < max; index += 1)
                        {
                            if (teamData.teamTanks[index].Equals(tankEquipData.user_tank_id))
                            {
                                teamData.teamTanks[index] = 0;
                                break;
                            }
                        }
                        InteractionBlocker.Start();
                        MLLoading.Show();
                        teamData.endCollback = () =>
                        {
                            InteractionBlocker.End();
                            MLLoading.Hide();
                            generalModal.Alert("所属チームから外しました");

                            collback();
                        };
                        teamData.UpdateDB();

                    }

                });
            }
            else
            {
                collback();
            }
        }
        else
        {
            collback();
        }
    }

    /// <summary>
    /// Gives the tab the current tankEquipData before switching, so every tab works on the same
    /// object.
    /// </summary>
    public void ViewBasePartSetButton()
    {
        if (nowViewTab.Equals(TabPanel.Base))
        {
            return;
        }
        this.nowViewTab = TabPanel.Base;
        var panel = tabManager.GetPanel(0);
        panel.m_ExData = this.tankEquipData;
        tabManager.PanelChangeByIndex(0, false);
    }

    public void ViewOtherPartSetButton()
    {
        if (nowViewTab.Equals(TabPanel.Other))
        {
            return;
        }
        this.nowViewTab = TabPanel.Other;
        var panel = tabManager.GetPanel(1);
        panel.m_ExData = this.tankEquipData;
        tabManager.PanelChangeByIndex(1, false);

    }

    public void ViewShellSetButton()
    {
        if (nowViewTab.Equals(TabPanel.Shell))
        {
            return;
        }
        this.nowViewTab = TabPanel.Shell;
        var panel = tabManager.GetPanel(2);
        panel.m_ExData = this.tankEquipData;
        // Unlike the other two tabs, this switch uses PanelChangeByIndex's default second
        // argument.
        tabManager.PanelChangeByIndex(2);

    }

    /// <summary>
    /// タブを初期タブ以外非表示に
    /// </summary>
    private void TabsHide()
    {
        if (this.panels == null)
        {
            this.panels = new List<int>();
            // Enum.GetValues returns boxed values, which the foreach casts back to int, giving 0,
            // 1 and 2.
            Array arr = Enum.GetValues(typeof(TabPanel));
            foreach(int value in arr)
            {
                this.panels.Add(value);
            }
        }

        tabManager.HideQuickPanels(this.panels);
    }

    /// <summary>
    /// 装備画面に遷移。元データ保存
    /// </summary>
    /// <param name="item"></param>
    public void ReViewTab(ItemBase item)
    {
        // The item goes to whichever tab is current, not always the base tab.
        var panel = tabManager.GetPanel((int)this.nowViewTab);
        panel.m_ExData = item;
        tabManager.ShowPanel((int)this.nowViewTab, false);
    }






    /// <summary>
    /// ステータス　画面
    /// </summary>
    public override void ViewStatus()
    {
        // Same save-then-leave flow as Back, except the end callback switches to panel 4 and
        // passes it myViewData.
        this.CheckIsWheel(() =>
        {
            InteractionBlocker.Start();
            MLLoading.Show();
            tankEquipData.endCollback = () =>
            {
                InteractionBlocker.End();
                MLLoading.Hide();

                var panel = this.m_PanelManager.GetPanel(4);
                panel.m_ExData = this.myViewData;
                this.m_PanelManager.PanelChangeByIndex(4);

                // The assembler is torn down after the panel switch; then the base class runs and
                // the tab state resets to Base.
                setUp.AssemblerDestroy();
                setUp = null;
                base.ViewStatus();

                this.ViewBasePartSetButton();
            };
            if (CheckTempData(tankEquipData))//パーツアセン情報でアセンブルする
            {
                tankEquipData.endCollback();
            }
            else
            {
                tankEquipData.UpdateDB();
            }
        });
    }

    /// <summary>
    /// スキル装備 画面
    /// </summary>
    public override void ViewSkils()
    {
        // Like ViewStatus but opens panel 6, and it resets the tab state before the base class
        // runs.
        this.CheckIsWheel(() =>
        {
            InteractionBlocker.Start();
            MLLoading.Show();
            tankEquipData.endCollback = () =>
            {
                InteractionBlocker.End();
                MLLoading.Hide();

                var panel = this.m_PanelManager.GetPanel(6);
                panel.m_ExData = this.myViewData;
                this.m_PanelManager.PanelChangeByIndex(6);

                setUp.AssemblerDestroy();
                setUp = null;
                this.ViewBasePartSetButton();
                base.ViewSkils();
            };

            if (CheckTempData(tankEquipData))//パーツアセン情報でアセンブルする
            {
                tankEquipData.endCollback();
            }
            else
            {
                tankEquipData.UpdateDB();
            }
        });
    }
}
