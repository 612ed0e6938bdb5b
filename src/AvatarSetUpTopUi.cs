/*
 * Drives the avatar equipment top screen, where three tabs (weapon, armor, voice) all edit one
 * shared AvatarEquipData. A simple state machine runs _beforeShowPanel when the panel starts, and
 * m_ExData picks the path: party view data triggers a full Init, an ItemBase is passed to the
 * current tab, and anything else re-shows the current tab. Init builds both the working equip data
 * and a snapshot of it from the same avatar parameters. Back, ViewStatus and ViewSkils block
 * input, compare the working data against the snapshot, and then either finish at once or save
 * through UpdateDB. All three end in the same endCollback.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AvatarSetUpTopUi : EquipMainUiBase
{
	/// <summary>
	/// Holds the tab panels; each one is addressed by a TabPanel value cast to int.
	/// </summary>
	public ML_PanelManager tabManager;

	public UILabel nameLabel;
	public UISprite classSprite;
	public UISprite classNameSprite;
	public UILabel levelLabel;
	public UILabel genderLabel;

	public UIToggle weaponUiViewToggle;

	private AvatarDataUtil util;
	private AvatarDataIndex avatarIndex;
	private ClothesSetUp setUp;
	private AvatarEquipData avatarEquipData;
	/// <summary>
	/// Snapshot registered with the util; on leaving, CheckTempData copies the working data into it
	/// to decide whether a save is needed.
	/// </summary>
	private AvatarEquipData tmpData;
	private AvatarModelData myAvatar;
	private AvatarLoad loader;
	/// <summary>
	/// Tab currently shown; the View*SetButton methods return early when the requested tab already
	/// equals it.
	/// </summary>
	private TabPanel nowViewTab;
	/// <summary>
	/// The declaration order sets the panel indices (Weapon 0, Armor 1, Voice 2), so reordering
	/// changes which tabManager panel each value opens.
	/// </summary>
	enum TabPanel
	{
		Weapon,
		Armor,
		Voice,
	};
	/// <summary>
	/// All tab indices, filled once from the enum by TabsHide and reused afterwards.
	/// </summary>
	private List<int> panels;
    private void Awake()
    {
        // Created here only if none exists, then parked in _wait until StartPanel or ShutPanel
        // changes its state.
        if (this.m_StateMachine == null)
        {
            this.m_StateMachine = new SimpleStateMachine();
        }
        this.m_StateMachine.Goto(this._wait);
	}

    private void Update()
    {
        if (this.m_StateMachine != null)
        {
            this.m_StateMachine.Update();
        }
	}

    [HideInInspector]
    public override void StartPanel()
    {
        // Switches to _beforeShowPanel before the base start runs; that state puts the machine
        // back into _wait when it finishes.
        this.m_StateMachine.Goto(this._beforeShowPanel);
        base.StartPanel();
	}

	[HideInInspector]
	public override void ShutPanel()
    {
        this.m_StateMachine.Goto(this._beforeShutPanel);
        base.ShutPanel();
	}

	protected void _beforeShowPanel(bool i_bFirst)
	{
        // A PartyPanalViewData means a new avatar was opened, so everything is rebuilt; the later
        // branches keep the current avatar and only refresh the tab.
        if (this.m_ExData != null && this.m_ExData is PartyPanalViewData)
		{
			this.myViewData = (PartyPanalViewData)this.m_ExData;

			this.Init();
		}
		else if(this.m_ExData != null && this.m_ExData is ItemBase)
		{
			this.ReViewTab((ItemBase)this.m_ExData);
			this._endRady();
		}
		else
		{
            // Default re-entry: the shared equip data is handed to the current tab again, so edits
            // made before leaving are still visible.
            ML_UIPanelBase _panel = this.tabManager.GetPanel((int)nowViewTab);
            _panel.m_ExData = this.avatarEquipData;
            this.tabManager.PanelChangeByIndex((int)nowViewTab,false);
			this._endRady();
		}


		this.m_StateMachine.Goto(this._wait);
	}

	protected void _beforeShutPanel(bool i_bFirst)
	{
		this._endRady();


		this.m_StateMachine.Goto(this._wait);
	}

	/// <summary>
	/// Fetches the singletons on first use only, rebuilds the equip data and snapshot, fills the
	/// header labels, and always opens on the weapon tab.
	/// </summary>
	public void Init()
	{
		if(null == util)
		{
			util = AvatarDataUtil.Instance;
			avatarIndex = AvatarAssemblerAPI.AvatarsDatas;
		}

		if(null == myModal)
		{
			myModal = util.ModalInstance;
		}

        // myAvatar changes only when the id is non-empty and known to the index; otherwise the
        // previously loaded avatar stays in use.
        if(!string.IsNullOrEmpty(myViewData.id) && avatarIndex.avatars.ContainsKey(myViewData.id))
        {
			myAvatar = avatarIndex.avatars[myViewData.id];
		}

		if(null == setUp)
		{
			setUp = new ClothesSetUp();
			setUp.Init(string.Empty);
		}

		// The equip data object is created once and re-initialised later, so the tab panels that
		// hold a reference to it stay valid.
		if (avatarEquipData == null)
		{
            avatarEquipData = new AvatarEquipData(myAvatar.avatarParam);
		}
		else
		{
            avatarEquipData.Init(myAvatar.avatarParam, null);
		}

		// Runs after avatarEquipData is set up, so the snapshot and the working data start from
		// the same avatarParam.
		MakeTempData();

		avatarEquipData.clothesSetUp = setUp;

		avatarEquipData.dungionNow = myViewData.dunginNow;

        Battle2AI.AIFightEngine.CHARADATA_AI ai = myAvatar.avatarParam.userDataCache;

        nameLabel.text = myAvatar.name;
		levelLabel.text = ai.level.ToString();

		classSprite.spriteName = ((AvatarDataUtil.CLASS_MARK_ICONS)ai.character_class).ToString();
		classNameSprite.spriteName = ((AvatarDataUtil.CLASS_NAME_ICONS)ai.character_class).ToString();

		genderLabel.text = ((AvatarDataUtil.GENDER)ai.gender).ToString();

		// Hides every tab before the weapon tab is shown, so a tab left open by an earlier avatar
		// does not stay visible.
		TabsHide();
		weaponUiViewToggle.value = true;
		nowViewTab = TabPanel.Weapon;

		ML_UIPanelBase _panel = this.tabManager.GetPanel((int)nowViewTab);
        _panel.m_ExData = this.avatarEquipData;
        this.tabManager.ShowPanel((int)nowViewTab, false);


		this._endRady();
	}

    /// <summary>
    /// Creates or re-initialises the snapshot from the current avatar and hands it to
    /// util.TempData.
    /// </summary>
    private void MakeTempData()
    {
		if (this.tmpData == null)
		{
            this.tmpData = new AvatarEquipData(this.myAvatar.avatarParam);
		}
		else
		{
			this.tmpData.Init(this.myAvatar.avatarParam, null);
		}

        this.util.TempData(this.tmpData);
	}

	/// <summary>
	/// Copies param into the snapshot and returns util.CheckData's verdict on it; with no snapshot
	/// yet it returns false, which sends callers down the UpdateDB path.
	/// </summary>
	private bool CheckTempData(AvatarEquipData param)
	{
		if(null == tmpData)
		{
			return false;
		}

		this.tmpData.Copy(param);
		return this.util.CheckData(this.tmpData);
	}

    /// <summary>
    /// Leaves the screen; the blocker and loader started here are closed only inside endCollback.
    /// </summary>
    public void Back()
    {
		InteractionBlocker.Start();
		MLLoading.Show(false);

        // Shared closing step: tears down the assembler, switches to myViewData.endViewPanel,
        // clears the equip cache, refreshes the avatar from user data when the id parses as a
        // long, and resets to the weapon tab for the next visit.
        this.avatarEquipData.endCollback = () =>
        {
			InteractionBlocker.End();
			MLLoading.Hide(false);

            this.setUp.AssemblerDestroy();

            this.dummyToggle.value = true;

            ML_UIPanelBase _panel = this.m_PanelManager.PanelChangeByGameObject(this.myViewData.endViewPanel, false);
            _panel.m_ExData = this.myViewData;

			this.util.DeleteEquipChath();
            long id = 0;
            if (long.TryParse(this.myViewData.id, out id))
            {
                var chara =Global.param.user.GetUserCharacterData(id, false);
                if (null != chara)
                {
                    this.util.UpdateAvatarData(chara);
                }
            }

			this.ViewWeaponSetButton();
		};

        // When CheckData reports true for the copy, the callback runs directly and no UpdateDB
        // call is made.
        if (this.CheckTempData(this.avatarEquipData))
		{
            this.avatarEquipData.endCollback();
            return;
        }

        this.avatarEquipData.UpdateDB(this.myAvatar.modelData.photoBytes);
	}

    /// <summary>
    /// Each tab button hands the shared equip data to its panel before switching, so every tab
    /// edits the same object.
    /// </summary>
    public void ViewWeaponSetButton()
    {
        if (this.nowViewTab.Equals(TabPanel.Weapon))
        {
            return;
        }

        this.nowViewTab = TabPanel.Weapon;

        ML_UIPanelBase _panel = this.tabManager.GetPanel((int)TabPanel.Weapon);
        _panel.m_ExData = this.avatarEquipData;
        this.tabManager.PanelChangeByIndex((int)TabPanel.Weapon, false);
	}

    public void ViewArmorSetButton()
    {
        if (nowViewTab.Equals(TabPanel.Armor))
        {
            return;
        }

        nowViewTab = TabPanel.Armor;

        ML_UIPanelBase _panel = this.tabManager.GetPanel((int)TabPanel.Armor);
        _panel.m_ExData = this.avatarEquipData;
        this.tabManager.PanelChangeByIndex((int)TabPanel.Armor, false);
	}

    public void ViewVoiceSetButton()
    {
        if (nowViewTab.Equals(TabPanel.Voice))
        {
            return;
        }

        nowViewTab = TabPanel.Voice;

        ML_UIPanelBase _panel = this.tabManager.GetPanel((int)TabPanel.Voice);
        _panel.m_ExData = this.avatarEquipData;
        this.tabManager.PanelChangeByIndex((int)TabPanel.Voice, false);
	}

	/// <summary>
	/// Unlike the tab buttons, this passes the item itself as the panel's data and uses ShowPanel,
	/// staying on the current tab.
	/// </summary>
	public void ReViewTab(ItemBase item)
	{
        ML_UIPanelBase _panel = this.tabManager.GetPanel((int)nowViewTab);
        _panel.m_ExData = item;
        this.tabManager.ShowPanel((int)nowViewTab, false);
	}

	/// <summary>
	/// Same check-then-save flow as Back, but the callback destroys the avatar instead of the
	/// assembler, opens the Status panel with the view data, and calls the base ViewStatus.
	/// </summary>
	public override void ViewStatus()
    {
		InteractionBlocker.Start();
		MLLoading.Show(false);

		this.avatarEquipData.endCollback = () =>
		{
			InteractionBlocker.End();
			MLLoading.Hide(false);

			ML_UIPanelBase _panel = this.m_PanelManager.GetPanel((int)EquipMainUiBase.ButtonsOrder.Status);
            _panel.m_ExData = this.myViewData;

            this.m_PanelManager.PanelChangeByIndex((int)EquipMainUiBase.ButtonsOrder.Status, false);

            this.util.DeleteEquipChath();

			this.setUp.AvatarDestroy();
            long id = 0;
            if (long.TryParse(this.myViewData.id, out id))
            {
                var chara = Global.param.user.GetUserCharacterData(id, false);
                if (null != chara)
                {
                    this.util.UpdateAvatarData(chara);
                }
            }
            base.ViewStatus();
			this.ViewWeaponSetButton();
		};

        if (this.CheckTempData(this.avatarEquipData))
        {
            this.avatarEquipData.endCollback();
            return;
		}

        this.avatarEquipData.UpdateDB(this.myAvatar.modelData.photoBytes);
    }

    /// <summary>
    /// Mirrors ViewStatus, with the Skill panel as the destination.
    /// </summary>
    public override void ViewSkils()
    {
		InteractionBlocker.Start();
		MLLoading.Show(false);

        this.avatarEquipData.endCollback = () =>
        {
			InteractionBlocker.End();
			MLLoading.Hide(false);
            ML_UIPanelBase _panel = m_PanelManager.GetPanel((int)EquipMainUiBase.ButtonsOrder.Skill);
            _panel.m_ExData = this.myViewData;

            this.m_PanelManager.PanelChangeByIndex((int)EquipMainUiBase.ButtonsOrder.Skill, false);

            this.util.DeleteEquipChath();
            this.setUp.AvatarDestroy();
            long id = 0;
            if (long.TryParse(this.myViewData.id, out id))
            {
                var chara = Global.param.user.GetUserCharacterData(id, false);
                if (null != chara)
                {
                    this.util.UpdateAvatarData(chara);
                }
            }
            base.ViewSkils();
			this.ViewWeaponSetButton();
		};

        if (this.CheckTempData(this.avatarEquipData))
        {
            this.avatarEquipData.endCollback();
            return;
        }

        this.avatarEquipData.UpdateDB(this.myAvatar.modelData.photoBytes);
    }

    /// <summary>
    /// The index list is built once; on later calls the cached list is passed to HideQuickPanels
    /// again.
    /// </summary>
    private void TabsHide()
    {
        if(null == this.panels)
        {
            this.panels = new List<int>();

            System.Array ary = Enum.GetValues(typeof(TabPanel));
            foreach(int i in ary)
            {
                this.panels.Add(i);
            }
        }

        this.tabManager.HideQuickPanels(this.panels);
    }
}
