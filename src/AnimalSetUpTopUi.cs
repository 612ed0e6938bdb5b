/*
 * Runs the top screen of an avatar's equipment setup, which holds a Weapon tab and a Voice tab
 * inside tabManager. When it is opened with a PartyPanalViewData, Init builds a working
 * AvatarEquipData for the avatar, registers a snapshot (tmpData) with util, and hands the working
 * data to the tab panels through m_ExData. StartPanel and ShutPanel only switch the state machine
 * to a one-shot handler, which afterwards goes back to _wait. Back, ViewStatus and ViewSkils each
 * store a leave callback on avatarEquipData. If CheckTempData reports no change, the callback runs
 * at once; otherwise UpdateDB is called and the callback is left in place.
 */
using System.Collections.Generic;

using UnityEngine;

using static Battle2AI.AIFightEngine;

/*===============================================================
* Summary	:AnimalSetUpTop画面のUI（動物装備設定-ファイングループホーム）
================================================================*/
public class AnimalSetUpTopUi : EquipMainUiBase
{
    /// <summary>
    /// The values double as panel indexes in tabManager through an int cast: Weapon is 0 and Voice
    /// is 1.
    /// </summary>
    enum TabPanel
    {
        Weapon, Voice
    }

    /// <summary>
    /// Holds the tab panels, indexed by the TabPanel values.
    /// </summary>
    public ML_PanelManager tabManager;

    //表示オブジェクト//
    public UILabel nameLabel;
    public UISprite classSprite;
    public UISprite classNameSprite;
    public UILabel levelLabel;
    /// <summary>
    /// Init sets this to true so the weapon tab toggle shows as selected whenever the screen is
    /// initialised.
    /// </summary>
    public UIToggle weaponUiViewToggle;

    /// <summary>
    /// The null check on util in Init serves as the first-time flag, so util and avatarIndex are
    /// fetched together only once.
    /// </summary>
    private AvatarDataUtil util;
    private AvatarDataIndex avatarIndex;

    /// <summary>
    /// Created only while null, then kept across later Init calls and passed to the tabs through
    /// avatarEquipData.animalSetUp.
    /// </summary>
    private AnimalSetUp setUp;

    /// <summary>
    /// The working data that the tabs edit; the same instance is reused by Init so that panels
    /// already holding it see the refreshed values.
    /// </summary>
    private AvatarEquipData avatarEquipData;
    /// <summary>
    /// Built from the same avatarParam as avatarEquipData and registered through util.TempData.
    /// CheckTempData later overwrites it with the current data before util.CheckData is asked about
    /// it.
    /// </summary>
    private AvatarEquipData tmpData;
    private AvatarModelData myAvatar;

    private ItemBase selectItem;

    private AvatarLoad loader;

    /// <summary>
    /// Remembers which tab is showing, so returns from other screens reopen that tab instead of
    /// always opening Weapon.
    /// </summary>
    private TabPanel nowViewTab;
    /// <summary>
    /// Filled lazily with every TabPanel value and reused by TabsHide.
    /// </summary>
    private List<int> panels;
    //############################################################
    // 定数・列挙（Enum）定義                                    #
    //############################################################

    //############################################################
    // コンポーネントから参照するパブリック変数宣言              #
    //############################################################


    //############################################################
    // プライベート変数宣言                                      #
    //############################################################

    //############################################################
    // クラス定義                                                #
    //############################################################

    //############################################################
    // 継承メソッド                                              #
    //############################################################
    //------------------------------------------------------------
    // UI初期化
    //------------------------------------------------------------
    void Awake()
    {
        // The machine is created only if none exists yet, then parked on _wait so Update has a
        // valid state before any panel start.
        if (m_StateMachine == null) 
        {
            m_StateMachine = new SimpleStateMachine();
        }

        m_StateMachine.Goto(_wait);
    }

    //------------------------------------------------------------
    // UI開放
    //------------------------------------------------------------
    private void Update()
    {
        //ステートマシン更新
        if (m_StateMachine != null) 
        {
            // Each frame runs whichever handler the last Goto selected.
            m_StateMachine.Update();
        }
    }

    //------------------------------------------------------------
    // UIスタート
    //------------------------------------------------------------
    [HideInInspector()]
    public override void StartPanel()
    {
        // The show handler is selected before the base start logic runs; the handler itself
        // decides what to load from m_ExData.
        m_StateMachine.Goto(_beforeShowPanel);
        base.StartPanel();
    }
    //------------------------------------------------------------
    // UIシャット
    //------------------------------------------------------------
    [HideInInspector()]
    public override void ShutPanel()
    {
        m_StateMachine.Goto(_beforeShutPanel);
        base.ShutPanel();
    }
    //############################################################
    // コールバック関数                                          #
    //############################################################
    //------------------------------------------------------------
    // 始まる前準備
    //------------------------------------------------------------
    protected void _beforeShowPanel(bool i_bFirst)
    {
        // m_ExData identifies the caller. A PartyPanalViewData triggers a full Init. An ItemBase
        // is an item returned from a part-selection screen and is forwarded to the current tab.
        // Anything else, including null, reshows the current tab with the existing
        // avatarEquipData, which therefore relies on an earlier Init having filled it.
        if (null != m_ExData && m_ExData is PartyPanalViewData)
        {
            //装備設定画面からの遷移//
            myViewData = (PartyPanalViewData)m_ExData;
            // Kept here so Init can copy it into avatarEquipData.dungionNow for the child panels.
            dungionNowFlg = myViewData.dunginNow;
            Init();
        }
        else if (null != m_ExData && m_ExData is ItemBase)
        {
            //武器、衣装など装備部位選択画面からの遷移//
            ReViewTab((ItemBase)m_ExData);
            _endRady();
        }
        else
        {
            //その他（ステータス画面など）からの遷移//
            ML_UIPanelBase tabPanel = tabManager.GetPanel((int)nowViewTab);
            // The tab receives the same working data it had before, so it rebuilds from the
            // current edits rather than from stored data.
            tabPanel.m_ExData = avatarEquipData;
            tabManager.PanelChangeByIndex((int)nowViewTab);
            _endRady();
        }

        // The handler is one-shot: after one pass the machine returns to _wait.
        m_StateMachine.Goto(_wait);
    }

    //------------------------------------------------------------
    // 終る前準備
    //------------------------------------------------------------
    protected void _beforeShutPanel(bool i_bFirst)
    {
        _endRady();

        m_StateMachine.Goto(_wait);
    }

    #region 専用メソッド
    //############################################################
    // 専用メソッド                                              #
    //############################################################
    //------------------------------------------------------------
    // 初期化
    //------------------------------------------------------------
    public void Init()
    {
        // avatarIndex is fetched in the same block, so both are read only on the first Init.
        if (null == util)
        {
            util = AvatarDataUtil.Instance;
            avatarIndex = AvatarAssemblerAPI.AvatarsDatas;
        }

        if (null == myModal)
        {
            myModal = util.ModalInstance;
        }

        // The avatar is replaced only for a non-empty id found in the index; otherwise myAvatar
        // keeps its earlier value, and the lines below require it to be set.
        if (!string.IsNullOrEmpty(myViewData.id) && avatarIndex.avatars.ContainsKey(myViewData.id))
            myAvatar = avatarIndex.avatars[myViewData.id];

        if (null == setUp)
        {
            setUp = new AnimalSetUp();
            setUp.Init(string.Empty);
        }

        // Reinitialising the existing object, instead of replacing it, keeps the references held
        // by tab panels valid.
        if (null == avatarEquipData)
            avatarEquipData = new AvatarEquipData(myAvatar.avatarParam);
        else
            avatarEquipData.Init(myAvatar.avatarParam);
        
        // The snapshot must be taken right after avatarEquipData is reset from the same
        // avatarParam and before any tab edits it, or CheckTempData would compare against edited
        // data.
        MakeTempData();

        // AnimalWeaponSetUpUi reads animalSetUp and dungionNow from this object when it receives
        // it, so both must be set before any tab is shown.
        avatarEquipData.animalSetUp = setUp;
        avatarEquipData.dungionNow = myViewData.dunginNow;

        CHARADATA_AI userData = myAvatar.avatarParam.userDataCache;
        nameLabel.text = myAvatar.name;
        levelLabel.text = userData.level.ToString();

        // Every tab panel is hidden first, so only the weapon panel opened below is visible.
        TabsHide();

        weaponUiViewToggle.value = true;

        nowViewTab = TabPanel.Weapon;

        // The panel gets the data before ShowPanel because its show handler branches on an
        // AvatarEquipData in m_ExData.
        ML_UIPanelBase panel = tabManager.GetPanel((int)TabPanel.Weapon);
        panel.m_ExData = avatarEquipData;
        tabManager.ShowPanel((int)TabPanel.Weapon);
        _endRady();
    }

    /// <summary>
    /// アバターキャラクターを一時保存
    /// </summary>
    private void MakeTempData()
    {
        if (null == tmpData)
            tmpData = new AvatarEquipData(myAvatar.avatarParam);
        else
            tmpData.Init(myAvatar.avatarParam);

        // Registers the snapshot with util; CheckTempData compares against it later.
        util.TempData(tmpData);
    }

    /// <summary>
    /// 一時保存データを使用するときの試合または登録の判定
    /// </summary>
    /// <param name="param"></param>
    /// <returns></returns>
    private bool CheckTempData(AvatarEquipData param)
    {
        //一時保存データが無いなら保存してほしい//
        if (null == tmpData)
            return false;

        //試合と登録の判定にしようするのでコピーする//
        tmpData.Copy(param);

        // True means nothing changed, and callers then leave without saving. With no snapshot the
        // method returns false, so callers take the save path.
        return util.CheckData(tmpData);
    }

    #region 画面遷移用メソッド
    //############################################################
    // 画面遷移用メソッド                                        #
    //############################################################
    //------------------------------------------------------------
    // 戻る
    //------------------------------------------------------------
    public void Back()
    {
        // Input stays blocked and the loading indicator stays shown until endCollback ends both.
        InteractionBlocker.Start();
        MLLoading.Show();

        // The callback is assigned before the change check, so the unchanged path and the save
        // path share the same exit steps.
        avatarEquipData.endCollback = () =>
        {
            InteractionBlocker.End();
            MLLoading.Hide();

            // Of the three leave paths, only Back calls AssemblerDestroy; ViewStatus and ViewSkils
            // call only AvatarDestroy.
            setUp.AssemblerDestroy();

            dummyToggle.value = true;
            // Returns to the panel named in the view data and passes the view data on, so that
            // screen can rebuild for the same avatar.
            ML_UIPanelBase panel = m_PanelManager.PanelChangeByGameObject(myViewData.endViewPanel);
            panel.m_ExData = myViewData;

            util.DeleteEquipChath();
            setUp.AvatarDestroy();

            // Resets the tab choice to Weapon so the next entry does not reopen on Voice.
            ViewWeaponSetButton();
        };

        //データ変更がない場合は保存しないのでそのまま進める//
        if(CheckTempData(avatarEquipData))
        {
            // No change: the exit steps run at once without a database update.
            avatarEquipData.endCollback();
            return;
        }
        //画像が配置されていないので//
        avatarEquipData.thumbnail = myAvatar.modelData.photoBytes;
        avatarEquipData.UpdateDB(myAvatar.modelData.photoBytes);
    }

    /// <summary>
    /// 左上武器装備設定変更
    /// </summary>
    public void ViewWeaponSetButton()
    {
        // Reselecting the visible tab does nothing, so its panel is not reloaded.
        if (nowViewTab.Equals(TabPanel.Weapon)) return;

        nowViewTab = TabPanel.Weapon;
        ML_UIPanelBase tapPanel = tabManager.GetPanel((int)nowViewTab);
        tapPanel.m_ExData = avatarEquipData;
        tabManager.PanelChangeByIndex((int)nowViewTab);
    }

    /// <summary>
    /// 左下ボイス装備設定変更
    /// </summary>
    public void ViewVoiceSetButton()
    {
        if (nowViewTab.Equals(TabPanel.Voice)) return;

        nowViewTab = TabPanel.Voice;
        ML_UIPanelBase tapPanel = tabManager.GetPanel((int)nowViewTab);
        tapPanel.m_ExData = avatarEquipData;
        tabManager.PanelChangeByIndex((int)nowViewTab);
    }

    /// <summary>
    /// 選択部位振り分け画面から装備設定TOP画面に戻ってくる
    /// </summary>
    /// <param name="item"></param>
    public void ReViewTab(ItemBase item)
    {
        // The returned item goes to the visible tab. AnimalWeaponSetUpUi treats an ItemBase in
        // m_ExData as the result of a change and applies it in ChangeEnd.
        ML_UIPanelBase tapPanel = tabManager.GetPanel((int)nowViewTab);
        tapPanel.m_ExData = item;
        tabManager.ShowPanel((int)nowViewTab);
    }

    /// <summary>
    /// ステータス
    /// </summary>
    public override void ViewStatus()
    {
        // Follows the same leave pattern as Back, but targets the avatar info panel and keeps the
        // assembler.
        InteractionBlocker.Start();
        MLLoading.Show();

        avatarEquipData.endCollback = () =>
        {
            InteractionBlocker.End();
            MLLoading.Hide();

            ML_UIPanelBase panel = m_PanelManager.GetPanel((int)GameComponentEnum.COMP_ID.PARTY_AVATAR_INFO);
            panel.m_ExData = myViewData;
            m_PanelManager.PanelChangeByIndex((int)GameComponentEnum.COMP_ID.PARTY_AVATAR_INFO);

            util.DeleteEquipChath();
            setUp.AvatarDestroy();

            // The base status call runs only after the panel switch and cleanup.
            base.ViewStatus();
            ViewWeaponSetButton();
        };

        //データ変更がない場合は保存しないのでそのまま進める//
        if (CheckTempData(avatarEquipData))
        {
            avatarEquipData.endCollback();
            return;
        }
        avatarEquipData.UpdateDB(myAvatar.modelData.photoBytes);
    }

    /// <summary>
    /// スキル
    /// </summary>
    public override void ViewSkils()
    {
        // Follows the same leave pattern as ViewStatus, but targets the avatar skill panel.
        InteractionBlocker.Start();
        MLLoading.Show();

        avatarEquipData.endCollback = () =>
        {
            InteractionBlocker.End();
            MLLoading.Hide();

            ML_UIPanelBase panel = m_PanelManager.GetPanel((int)GameComponentEnum.COMP_ID.PARTY_AVATAR_SKILL);
            panel.m_ExData = myViewData;
            m_PanelManager.PanelChangeByIndex((int)GameComponentEnum.COMP_ID.PARTY_AVATAR_SKILL);

            util.DeleteEquipChath();
            setUp.AvatarDestroy();

            base.ViewSkils();
            ViewWeaponSetButton();
        };

        //データ変更がない場合は保存しないのでそのまま進める//
        if (CheckTempData(avatarEquipData))
        {
            avatarEquipData.endCollback();
            return;
        }
        avatarEquipData.UpdateDB(myAvatar.modelData.photoBytes);
    }
    /// <summary>
    /// 初期化時のタブオブジェクトの非表示
    /// </summary>
    private void TabsHide()
    {
        // Because the list is built only once, later calls pass the same values, for example [0,
        // 1] for Weapon and Voice.
        if (null == panels)
        {
            panels = new List<int>();
            var values = System.Enum.GetValues(typeof(TabPanel));
            // The foreach loop can use int because the enum's underlying type is int.
            foreach (int panel in values)
            {
                panels.Add(panel);
            }
        }
        tabManager.HideQuickPanels(panels);
    }
    #endregion
    #endregion
}
