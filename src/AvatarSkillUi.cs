/*
 * Shows an avatar's learned and not-yet-learned skills for one category (active or passive) at a
 * time, and drives learning and levelling them up. Learned skills come from the user's character
 * skill list; unlearned ones come from the master skill table, filtered by class and category.
 * Both lists are drawn as pooled SkillItemData widgets that move between usedItems and itemsStok.
 * Clicking an item fills the detail area and enables the level-up button only when every
 * requirement passes. Skills still shown as new are collected and reported to the server before
 * leaving, and any level-up makes the exit step push fresh avatar data.
 */
using UnityEngine;
using System.Collections.Generic;
using Battle2AI;

public class AvatarSkillUi : SkillUiBase
{

	public UILabel nameLabel;
	public UISprite classSprite;
	public UISprite classNameSprite;
	public UILabel levelLabel;
	public UILabel genderLabel;

	public UIToggle activeToggle;

	public UIScrollView scroll;

    /// <summary>
    /// Parent of the skill widgets; its UIGrid lays them out after each rebuild.
    /// </summary>
    public Transform itemViewArea;
    private UIGrid grid;

	public UILabel userSkillPt;
	public UILabel needSkillPt;
	public UILabel skillNameLabel;
	public UILabel skillDetailLabel;
	public UILabel skillLevelLabel;
    public GameObject skillDetailLockMark;
	public UILabel skillPremiseLabel;
	public GameObject levelUpButtonObj;
	private UISprite levelUpSprite;
	private UIButton levelUpButton;

	public UIModal levelUpModal;
	public UIModal learnModal;

    public GameObject noSkillLabel;

	public UIButton statusButton;
	public UIButton equipButton;

	private AvatarDataUtil util;
	private AvatarDataIndex index;

	private string myId;
	private Battle2AI.AIFightEngine.CHARADATA_AI myAI;
	private NR_parts_user_character myCharacter;
	private NR_parts_user_character_param myParam;

	/// <summary>
	/// Keys of learned skills whose is_check is 0 or less; SkillCheck sends them to the server
	/// before leaving, and it stays null until such a skill is shown.
	/// </summary>
	private List<string> checkedSkillList = null;
	/// <summary>
	/// Pool of hidden widgets ready for reuse; usedItems holds the visible ones, keyed by user
	/// skill id for learned skills or by master skill_id for unlearned ones.
	/// </summary>
	private List<SkillItemData> itemsStok;
    private Dictionary<string, SkillItemData> usedItems;
    /// <summary>
    /// Master skill ids the character has learned, filled by MakeSkillList and read by
    /// MakeNoLearnSkillList to leave those skills out.
    /// </summary>
    private Dictionary<string, SkillItemData.SkillData> viewSkill; 

    private SkillItemData selectItem;

    private MLConstantEnum.SKILL_CATEGORY_KIND viewMode;

	/// <summary>
	/// Exit step chosen by Back, ViewStatus or ViewEquip; SkillCheck runs it either at once or
	/// after the server replies.
	/// </summary>
	private System.Action _Action;

	/// <summary>
	/// Cached copies of the master skill table for each category; CleanSkillDeteil sets them to
	/// null so the next build reads the table again.
	/// </summary>
	private List<NR_parts_mst_skill> noLearnActiveSkills = null;
	private List<NR_parts_mst_skill> noLearnPassiveSkills= null;
	/// <summary>
	/// Set by LevelUpEnd; the next exit step pushes the character into AvatarDataUtil once and then
	/// clears it.
	/// </summary>
	private bool updateFlg = false;

	private string ST_LV = "Lv";

	private void Awake()
    {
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
        this.m_StateMachine.Goto(this._beforeShowPanel);
        base.StartPanel();
	}

	[HideInInspector]
	public override void ShutPanel()
    {
        this.m_StateMachine.Goto(this._beforeShutPanel);
        base.ShutPanel();
	}

	/// <summary>
	/// Only party view data starts a load: the server skill check finishes before Init runs, and
	/// Init then calls _endRady. Any other data leaves the panel as it was.
	/// </summary>
	protected void _beforeShowPanel(bool i_bFirst)
	{
        if (this.m_ExData != null && this.m_ExData is PartyPanalViewData)
		{
			this.myViewData = (PartyPanalViewData)this.m_ExData;

			NReqWRAP.organizechar_check_character_skill(() =>
			{
				this.Init();
			});
        }

		this.m_StateMachine.Goto(this._wait);
	}

	protected void _beforeShutPanel(bool i_bFirst)
	{
		this._endRady();


		this.m_StateMachine.Goto(this._wait);
	}

	public void Init()
	{
		// The first call acquires the singletons, collections and button components; later calls
		// only clear viewSkill.
		if(null == index)
		{
            this.index = AvatarAssemblerAPI.AvatarsDatas;
            this.util = AvatarDataUtil.Instance;
			this.itemsStok = new List<SkillItemData>();
			this.usedItems = new Dictionary<string, SkillItemData>();
            this.viewSkill = new Dictionary<string, SkillItemData.SkillData>();

            this.grid = this.itemViewArea.gameObject.GetComponent<UIGrid>();
			levelUpButton = levelUpButtonObj.GetComponent<UIButton>();
			levelUpSprite = levelUpButtonObj.GetComponentInChildren<UISprite>();
		}
		else
		{
            this.viewSkill.Clear();
		}


		if(null == myModal)
		{
			myModal = util.ModalInstance;
		}

        myId = myViewData.id;

        viewMode = MLConstantEnum.SKILL_CATEGORY_KIND.ACTIVE;
		activeToggle.value = true;

        // The id must be a key in the avatar index here, because this indexer throws for an
        // unknown key.
        AvatarModelData hitAvatar = this.index.avatars[myId];

		myAI = hitAvatar.avatarParam.userDataCache;
		myCharacter = Global.param.user.GetUserCharacterData(myAI.id, true);
		myParam = Global.param.user.GetUserCharacterParamData(myAI.id, true);

		nameLabel.text = myCharacter.name;
        levelLabel.text = myParam.level.ToString ();

		classSprite.spriteName = ((AvatarDataUtil.CLASS_MARK_ICONS)myCharacter.character_class).ToString();
		classNameSprite.spriteName = ((AvatarDataUtil.CLASS_NAME_ICONS)myCharacter.character_class).ToString();

		// Classes below 210 show a gender and the btnIh button sprites; all others get a blank
		// gender and the btnIa sprites. ViewEquip uses the same threshold.
		if (myCharacter.character_class < 210)
		{
			genderLabel.text = ((AvatarDataUtil.GENDER)myCharacter.gender).ToString();

			statusButton.normalSprite = "btnIhStatus";
			statusButton.hoverSprite = "btnIhStatusOn";

			equipButton.normalSprite = "btnIhEquip";
			equipButton.hoverSprite = "btnIhEquipOn";
		}
		else
		{
			genderLabel.text = string.Empty;
			statusButton.normalSprite = "btnIaStatus";
			statusButton.hoverSprite = "btnIaStatusOn";

			equipButton.normalSprite = "btnIaEquip";
			equipButton.hoverSprite = "btnIaEquipOn";

		}

		dungionNowFlg = myViewData.dunginNow;

		userSkillPt.text = myParam.skill_point.ToString();

		// The order matters: widgets go back to the pool first, then learned skills are built so
		// that viewSkill is filled before the unlearned list is filtered against it.
		ResetViewArea();
		CleanSkillDeteil();
		MakeEquipList(MakeSkillList()
			, false
			);
		MakeEquipList(MakeNoLearnSkillList()
			, true
			);

		this._endRady();
	}

	/// <summary>
	/// Resets the detail area to its "not selected" state with the level-up button disabled, and
	/// drops the cached master lists.
	/// </summary>
	private void CleanSkillDeteil()
	{
		needSkillPt.text = string.Empty;
		skillNameLabel.text = string.Empty;
		skillDetailLabel.text = TextGet.GetText(StringTableKeys.KEY.skill_not_selected);
        skillLevelLabel.text = string.Empty;
		skillPremiseLabel.text = string.Empty;
		skillDetailLockMark.SetActive(false);
		levelUpButton.isEnabled = false;

		noLearnActiveSkills = null;
		noLearnPassiveSkills = null;
    }

	/// <summary>
	/// Returns the learned skills whose detail timing matches viewMode; an id that does not parse
	/// as a long gives an empty list.
	/// </summary>
	private List<SkillItemData.SkillData> MakeSkillList()
	{
		List<SkillItemData.SkillData> skills = new List<SkillItemData.SkillData>();

		long id = 0;
		if (!long.TryParse(myId, out id))
		{
			return skills;
		}

		int count = 0;
        
        switch(this.viewMode)
        {
            case MLConstantEnum.SKILL_CATEGORY_KIND.ACTIVE:
                List<NR_parts_user_character_skill> caSkills = Global.param.user.GetUserCharacterSkillListByCharacterId(id, true);
                count = caSkills.Count;

                // The label depends on how many skills the character has in total, counted before
                // the category filter.
                this.noSkillLabel.SetActive(0 >= count);

                for (int i = 0; i < count; i++)
                {
                    // A stored level of 0 or less is looked up as level 1. For example,
                    // skill_level 0 reads the level-1 detail, and skill_level 3 reads level 3.
                    int level = 1;
                    if (0 < caSkills[i].skill_level)
                    {
                        level = caSkills[i].skill_level;
                    }

                    NR_parts_mst_skill_detail deteil = Global.param.master.GetMstSkillDetailDataByLevel(caSkills[i].skill_id, level);

                    if (MLConstantEnum.SKILL_CATEGORY_KIND.ACTIVE.Equals((MLConstantEnum.SKILL_CATEGORY_KIND)deteil.timing_1))
                    {
                        SkillItemData.SkillData item = new SkillItemData.SkillData();
                        item.Init(caSkills[i].user_character_skill_id);
                        skills.Add(item);
                        this.viewSkill[deteil.skill_id] = item;
                    }
                }
                break;
            case MLConstantEnum.SKILL_CATEGORY_KIND.PASSIVE:
                List<NR_parts_user_character_skill> paSkills = Global.param.user.GetUserCharacterSkillListByCharacterId(id, true);
                count = paSkills.Count;
                this.noSkillLabel.SetActive(0 >= count);

                for (int i = 0; i < count; i++)
                {
                    int level = 1;
                    if (0 < paSkills[i].skill_level)
                    {
                        level = paSkills[i].skill_level;
                    }

                    NR_parts_mst_skill_detail deteil = Global.param.master.GetMstSkillDetailDataByLevel(paSkills[i].skill_id, level);

                    if (MLConstantEnum.SKILL_CATEGORY_KIND.PASSIVE.Equals((MLConstantEnum.SKILL_CATEGORY_KIND)deteil.timing_1))
                    {
                        SkillItemData.SkillData item = new SkillItemData.SkillData();
                        item.Init(paSkills[i].user_character_skill_id);
                        skills.Add(item);
                        this.viewSkill[deteil.skill_id] = item;
                    }
                }
                break;
        }
		return skills;
	}

	/// <summary>
	/// Builds locked entries from the master table: a skill is kept only if its master row and
	/// level-1 detail both exist, its timing matches viewMode, its class equals the character's,
	/// and viewSkill does not already list it.
	/// </summary>
	private List<SkillItemData.SkillData> MakeNoLearnSkillList()
	{
		List<SkillItemData.SkillData> skills = new List<SkillItemData.SkillData>();

		long id = 0;
		if (!long.TryParse(myId, out id))
		{
			return skills;
		}

		int count = 0;

        switch (this.viewMode)
        {
            case MLConstantEnum.SKILL_CATEGORY_KIND.ACTIVE:

				if(null == this.noLearnActiveSkills)
				{
					this.noLearnActiveSkills = new List<NR_parts_mst_skill>(Global.param.master.mst_skill_list.Values);
				}

				count = this.noLearnActiveSkills.Count;
				for (int i = 0; i < count; i++)
				{
					NR_parts_mst_skill mstSkill = Global.param.master.GetMstSkillData(noLearnActiveSkills[i].skill_id);
					NR_parts_mst_skill_detail deteil = Global.param.master.GetMstSkillDetailDataByLevel(noLearnActiveSkills[i].skill_id, 1);


					if(null == mstSkill || null == deteil)
					{
						continue;
					}


					if (MLConstantEnum.SKILL_CATEGORY_KIND.ACTIVE.Equals((MLConstantEnum.SKILL_CATEGORY_KIND)deteil.timing_1))
					{
						if (myCharacter.character_class.Equals(mstSkill.character_class) && !viewSkill.ContainsKey(deteil.skill_id))
						{
							SkillItemData.SkillData item = new SkillItemData.SkillData();
							item.Init(deteil.skill_id, 1);
							skills.Add(item);
						}
							
					}
				}
				
                break;
            case MLConstantEnum.SKILL_CATEGORY_KIND.PASSIVE:
				if (null == this.noLearnPassiveSkills)
				{
					this.noLearnPassiveSkills = new List<NR_parts_mst_skill>(Global.param.master.mst_skill_list.Values);
				}

				count = this.noLearnPassiveSkills.Count;
				for (int i = 0; i < count; i++)
				{
					NR_parts_mst_skill mstSkill = Global.param.master.GetMstSkillData(noLearnPassiveSkills[i].skill_id);
					NR_parts_mst_skill_detail deteil = Global.param.master.GetMstSkillDetailDataByLevel(noLearnPassiveSkills[i].skill_id, 1);


					if (null == mstSkill || null == deteil)
					{
						continue;
					}

					if (MLConstantEnum.SKILL_CATEGORY_KIND.PASSIVE.Equals((MLConstantEnum.SKILL_CATEGORY_KIND)deteil.timing_1))
					{
						if (myCharacter.character_class.Equals(mstSkill.character_class) && !viewSkill.ContainsKey(deteil.skill_id))
						{
							SkillItemData.SkillData item = new SkillItemData.SkillData();
							item.Init(deteil.skill_id, 1);
							skills.Add(item);
						}
							
					}
				}
				break;
        }
		return skills;
	}

	/// <summary>
	/// Places one widget per skill, taking the first pooled widget when there is one and
	/// instantiating the prefab otherwise. lockFlg marks the whole batch as unlearned: locked and
	/// unlit, with no new mark.
	/// </summary>
	private void MakeEquipList(List<SkillItemData.SkillData> skills, bool lockFlg = false)
	{
		int count = skills.Count;
		for (int i = 0; i < count; i++)
		{
			SkillItemData itemBase;
			string skillKey = string.Empty;
            long userSkillId = 0;
			// Unlearned entries have no user data, so they are keyed by master skill_id; learned
			// entries are keyed by their user skill id as a string.
			if (skills[i].user_data == null)
			{
				skillKey = skills[i].master.skill_id;
			}
			else
			{
                userSkillId = skills[i].user_data.user_character_skill_id;
				skillKey = userSkillId.ToString();
			}

			if (0 < itemsStok.Count)
			{
				itemBase = itemsStok[0];
				usedItems[skillKey] = itemBase;
				itemBase.VisibleItem(true);
                itemsStok.RemoveAt(0);
			}
			else
			{
				GameObject itemPrefab = (GameObject)Instantiate(util.GetSkillItemResource, util.POINT_ZEOR, util.ROTATE_IDENTITY);
				itemBase = itemPrefab.GetComponent<SkillItemData>();
				usedItems[skillKey] = itemBase;
			}


            itemBase.SetData(skills[i], ItemClick);

			if(lockFlg)
			{
				itemBase.LockMark(true);
				itemBase.LightUp(false);
				itemBase.NewMark(false);
			}
			else
			{
                string skillType = skills[i].master.skill_id;


                itemBase.LockMark(false);
				itemBase.LightUp(true);
				// A learned skill with is_check of 0 or less shows as new, and its key is queued
				// once for the server check.
				if(null != skills[i].user_data && 0 >= skills[i].user_data.is_check )
				{
					itemBase.NewMark(true);

					if (null == this.checkedSkillList)
					{
						this.checkedSkillList = new List<string>();
					}

					if (!this.checkedSkillList.Contains(skillKey))
					{
						this.checkedSkillList.Add(skillKey);
					}

				}
				else
				{
					itemBase.NewMark(false);
				}

			}

            // The widget is re-parented to the list area at the base size; the grid and scroll
            // view are reset once, after the loop.
            itemBase.transform.parent = itemViewArea;
			itemBase.transform.position = itemViewArea.position;
			itemBase.transform.localScale = util.BASE_SIZE;

			
		}
		grid.Reposition();
		scroll.ResetPosition();
	}

	/// <summary>
	/// Ticks the dummy toggle, then hides every visible widget and moves it back into the pool. The
	/// keys are copied first because entries are removed while iterating.
	/// </summary>
	private void ResetViewArea()
	{
        dummyToggle.value = true;
		if (null != usedItems && 0 < usedItems.Count)
		{
			List<string> hitKeys = new List<string>(usedItems.Keys);
            int count = hitKeys.Count;
            for (int i = 0; i < count; i++)
			{
				itemsStok.Add(  usedItems[hitKeys[i]]  );
				usedItems[hitKeys[i]].VisibleItem(false);
                usedItems.Remove(hitKeys[i]);
            }

		}
	}

	/// <summary>
	/// Sets the exit step (return widgets to the pool, push the avatar if it was levelled, then the
	/// base Back) and lets SkillCheck decide when it runs.
	/// </summary>
	public override void Back()
    {
		this._Action = () =>
		{
			ResetViewArea();

			if (updateFlg)
			{
				updateFlg = false;
				AvatarDataUtil.Instance.UpdateAvatarData(myCharacter);
			}

			base.Back();
		};

        this.SkillCheck();
    }

    public void ViewPassiveSkills()
	{
        // Each category switch rebuilds only when the mode actually changes, in the same order
        // Init uses.
        if (this.viewMode.Equals(MLConstantEnum.SKILL_CATEGORY_KIND.ACTIVE))
		{
            this.viewMode = MLConstantEnum.SKILL_CATEGORY_KIND.PASSIVE;
            CleanSkillDeteil();

            this.ResetViewArea();
            this.MakeEquipList(MakeSkillList(), false);
			this.MakeEquipList(MakeNoLearnSkillList(), true);
        }
	}

    public void ViewActiveSkills()
	{
        if (this.viewMode.Equals(MLConstantEnum.SKILL_CATEGORY_KIND.PASSIVE))
		{
            this.viewMode = MLConstantEnum.SKILL_CATEGORY_KIND.ACTIVE;
            CleanSkillDeteil();

            this.ResetViewArea();
            this.MakeEquipList(this.MakeSkillList(), false);
			this.MakeEquipList(this.MakeNoLearnSkillList(), true);
        }
	}

	/// <summary>
	/// With nothing queued, the exit step runs immediately. Otherwise the keys are joined with
	/// commas (for example "101,205") into one check request. The returned skill list is stored
	/// before the exit step runs.
	/// </summary>
	private void SkillCheck()
	{
		if (null == this.checkedSkillList || 0 >= this.checkedSkillList.Count)
		{
			this._Action();
			return;
		}

		string ids = string.Join(",", this.checkedSkillList.ToArray());
        NReq_user_check reqCheck = new NReq_user_check();
		InteractionBlocker.Start();
		MLLoading.Show(false);

        reqCheck.start(
            string.Empty,
            string.Empty,
            string.Empty,
            ids,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            (e) =>
            {
				InteractionBlocker.End();
				MLLoading.Hide(false);

				Global.param.user.SetUserCharacterSkillList(e.user_character_skill, true);
				this._Action();
			}
			);
	}

	/// <summary>
	/// Fills the detail area for the clicked widget. The widget's own lock and level-max marks, the
	/// skill points, the dungeon flag and helper_user_id together decide whether the level-up
	/// button is enabled.
	/// </summary>
	public void ItemClick(SkillItemData inData)
	{
		selectItem = inData;
        NR_parts_mst_skill_detail deteil = inData.myDeteil;

        // A missing detail or a level of 0 or less means the skill is not learned yet, so the
        // next-level detail is displayed and the button later reads as a learn button.
        bool needJp = (null == deteil || !(0 < deteil.level));

        if (needJp)
		{
			deteil = inData.nextDeteil;
		}

		skillNameLabel.text = deteil.name;
		skillDetailLabel.text = deteil.description;
		skillLevelLabel.text = ST_LV + deteil.level.ToString();

        if (!inData.levelMax.activeSelf && null != inData.nextDeteil)
		{
			needSkillPt.text = inData.nextDeteil.skill_point.ToString();
		}
		else
		{
			needSkillPt.text = string.Empty;
		}

       
		if (inData.lockMark.activeSelf)
		{
		    skillDetailLockMark.SetActive(true);

			skillPremiseLabel.text = inData.myData.category.unlock_description;
			levelUpButton.isEnabled = false;

			return;
		}
	    skillDetailLockMark.SetActive(false);
		skillPremiseLabel.text = string.Empty;



		// For example, with 5 points held and a next level costing 8, the button stays disabled;
		// at max level it is disabled regardless of points.
		if (inData.levelMax.activeSelf || inData.nextDeteil.skill_point > myParam.skill_point)
		{
			levelUpButton.isEnabled = false;
			return;
		}

        // The button is enabled only outside a dungeon and when helper_user_id is 0; otherwise it
        // keeps the disabled state set by CleanSkillDeteil.
        if (!dungionNowFlg && null != myCharacter)
		{
			if (myCharacter.helper_user_id.Equals(0L))
			{
				levelUpButton.isEnabled = true;

				if (needJp)
				{
					levelUpSprite.spriteName = "btnMaster";
				}
				else
				{
					levelUpSprite.spriteName = "btnLevelUp";
				}
			}
		}
	}



	/// <summary>
	/// A current level above 0 opens the level-up modal and anything else opens the learn modal;
	/// both receive the skill's user data and report back to LevelUpEnd.
	/// </summary>
	public void LevelUp()
	{
		if (0 < selectItem.myDeteil.level)
		{
			myModal.Open<UiSkillLevelUpModal>(levelUpModal).Args(selectItem.myData.user_data).Callback(LevelUpEnd);
		}
		else
		{
			myModal.Open<UiSkillLevelUpModal>(learnModal).Args(selectItem.myData.user_data).Callback(LevelUpEnd);
		}
	}

	/// <summary>
	/// Rebuilds the list so it shows the new level, marks the avatar for a refresh on exit, and
	/// re-reads the parameters so the shown skill points reflect the amount spent.
	/// </summary>
	public void LevelUpEnd(NR_parts_user_character_skill nextLevelSkill)
	{
		CleanSkillDeteil();
		ResetViewArea();
		updateFlg = true;
		MakeEquipList(MakeSkillList(), false);
        MakeEquipList(MakeNoLearnSkillList(), true);
        myParam = Global.param.user.GetUserCharacterParamData(myAI.id, true);
        userSkillPt.text = myParam.skill_point.ToString();
    }


	/// <summary>
	/// Exit to the Status panel, passing the view data; this goes through SkillCheck like Back.
	/// </summary>
	public override void ViewStatus()
    {
        this._Action = () =>
        {
			if(updateFlg)
			{
				updateFlg = false;
				AvatarDataUtil.Instance.UpdateAvatarData(myCharacter);
			}

			ResetViewArea();

            ML_UIPanelBase _panel = this.m_PanelManager.GetPanel((int)EquipMainUiBase.ButtonsOrder.Status);
            _panel.m_ExData = this.myViewData;

            this.m_PanelManager.PanelChangeByIndex((int)EquipMainUiBase.ButtonsOrder.Status, false);

			base.ViewStatus();
        };

        this.SkillCheck();
    }

    /// <summary>
    /// Exit to equipment: classes 210 and above go to the Weapon panel and all others to the Armor
    /// panel, each given the view data.
    /// </summary>
    public override void ViewEquip()
    {
        this._Action = () =>
        {
			if (updateFlg)
			{
				updateFlg = false;
				AvatarDataUtil.Instance.UpdateAvatarData(myCharacter);
			}

			ResetViewArea();

			if(myCharacter.character_class >= 210)
			{
				ML_UIPanelBase weaponPanel = this.m_PanelManager.GetPanel((int)EquipMainUiBase.ButtonsOrder.Weapon);
                weaponPanel.m_ExData = this.myViewData;
                this.m_PanelManager.PanelChangeByIndex((int)EquipMainUiBase.ButtonsOrder.Weapon, false);
			}
			else
			{
				ML_UIPanelBase armorPanel = this.m_PanelManager.GetPanel((int)EquipMainUiBase.ButtonsOrder.Armor);
                armorPanel.m_ExData = this.myViewData;
                this.m_PanelManager.PanelChangeByIndex((int)EquipMainUiBase.ButtonsOrder.Armor, false);
			}

            base.ViewEquip();
        };

        this.SkillCheck();

    }
}
