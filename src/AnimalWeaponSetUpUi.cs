/*
 * Runs the weapon tab of the equipment setup for one avatar, with three weapon slots and one extra
 * armor slot. It receives the shared AvatarEquipData (and through it the shared AnimalSetUp) from
 * the top screen. From that data it fills the slots, the defense label and the status view.
 * Clicking a slot records selectItem and may enable the detail and change buttons. ViewChange
 * passes the selection to the WEAPON panel through avatarEquipData.item and hides this panel. When
 * that panel sends back an ItemBase, ChangeEnd swaps the slot content, writes the new id into
 * avatarEquipData, returns the old item to util's equip list and removes the new one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static Battle2AI.AIFightEngine;

/*===============================================================
* Summary	:AnimalWeaponSetUp画面のUI（動物装備設定-ファイングループホーム）
================================================================*/
public class AnimalWeaponSetUpUi : EquipMainUiBase
{
    /// <summary>
    /// Owns the WEAPON panel that ViewChange opens.
    /// </summary>
    public ML_PanelManager MainPanelManager;

    /// <summary>
    /// Elements 0 to 2 line up with user_weapon_id indexes 0 to 2; the slot index is stored in each
    /// cell and used again when a change returns.
    /// </summary>
    public List<EquipWeaponSlotItemData> weaponEquipItems;
    /// <summary>
    /// Only element 0 is used here, for the user_other_id slot.
    /// </summary>
    public List<EquipArmorSlotItemData> armorEquipItems;
    public UILabel defenseLabel;
    public StatusViewUi myStatusView;
    /// <summary>
    /// Hidden while dungionNowFlg is set. Its UIButton is fetched again on every Init.
    /// </summary>
    public GameObject changeButtonObj;
    private UIButton changeButton;
    public UIButton dateilButton;

    private AvatarDataUtil util;
    private AvatarDataIndex avatarIndex;
    /// <summary>
    /// Taken from setUp on the first Init only; later Init calls keep these references.
    /// </summary>
    private WeaponDataIndex weaponIndex;
    private ClothesDataIndex clothesIndex;

    private AnimalSetUp setUp;

    private AvatarEquipData avatarEquipData;
    private AvatarModelData myAvatar;

    /// <summary>
    /// The last clicked slot. Init resets it to null, ViewChange does nothing while it is null, and
    /// ChangeEnd applies the returned item to it.
    /// </summary>
    private ItemBase selectItem;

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
            m_StateMachine.Update();
        }
    }

    //------------------------------------------------------------
    // UIスタート
    //------------------------------------------------------------
    [HideInInspector()]
    public override void StartPanel()
    {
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
        // An AvatarEquipData means a fresh entry from the top screen. An ItemBase means a return
        // from the WEAPON panel carrying the chosen item. Anything else reaches only the ready and
        // toggle steps.
        if (null != m_ExData && m_ExData is AvatarEquipData)
        {
            avatarEquipData = (AvatarEquipData)m_ExData;
            dungionNowFlg = avatarEquipData.dungionNow;
            // setUp must be assigned before Init, because Init reads the weapon index from it.
            setUp = avatarEquipData.animalSetUp;

            Init();
        }
        else if(null != m_ExData && m_ExData is ItemBase)
        {
            ChangeEnd((ItemBase)m_ExData);
        }
        _endRady();

        // Runs on every show, whichever branch was taken.
        dummyToggle.value = true;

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
        // The avatar index is keyed by the character id as a string.
        string avatarId = avatarEquipData.user_character_id.ToString();
        if (null == util)
        {
            util = AvatarDataUtil.Instance;
            avatarIndex = AvatarAssemblerAPI.AvatarsDatas;
            weaponIndex = setUp.weaponDataIndex;
            clothesIndex = setUp.clothesDataIndex;
        }

        if (null == myModal)
        {
            myModal = util.ModalInstance;
        }

        // An id missing from the index leaves myAvatar at its earlier value; the code below needs
        // it set.
        if (avatarIndex.avatars.ContainsKey(avatarId))
            myAvatar = avatarIndex.avatars[avatarId];

        changeButton = changeButtonObj.GetComponent<UIButton>();
        // The change button starts disabled on every Init and is enabled only by ItemClick.
        changeButton.isEnabled = false;
        changeButtonObj.SetActive(!dungionNowFlg);

        // Stays disabled until a slot that holds an item is clicked.
        dateilButton.isEnabled = false;

        CHARADATA_AI userData = myAvatar.avatarParam.userDataCache;

        myStatusView.Init(userData, StatusViewUi.ViewType.Avatar);
        myStatusView.SetAllActives(true);

        MakeEquipList();

        // Cleared so that a selection from an earlier visit cannot drive ViewChange or ChangeEnd.
        selectItem = null;
    }
    //------------------------------------------------------------
    // 装備欄設定
    //------------------------------------------------------------
    private void MakeEquipList()
    {
        // An id above 0 means the slot is filled; 0 or below shows an empty cell. For example,
        // user_weapon_id {12, 0, 0} fills cell 0 from the weapon index and leaves cells 1 and 2
        // empty. Each cell keeps its index as its slot number.
        if (0 < avatarEquipData.user_weapon_id[0])
        {
            NR_parts_user_character_weapon copyUserWeapon0 = weaponIndex.GetData(avatarEquipData.user_weapon_id[0]);
            weaponEquipItems[0].SetData_WeaponPart(copyUserWeapon0, 0, ItemClick);
        }
        else
        {
            weaponEquipItems[0].SetDataEmpty(0, ItemClick);
        }
        weaponEquipItems[0].SetToggleSelection(false);

        if (0 < avatarEquipData.user_weapon_id[1])
        {
            NR_parts_user_character_weapon copyUserWeapon1 = weaponIndex.GetData(avatarEquipData.user_weapon_id[1]);
            weaponEquipItems[1].SetData_WeaponPart(copyUserWeapon1, 1, ItemClick);
        }
        else
        {
            weaponEquipItems[1].SetDataEmpty(1, ItemClick);
        }
        weaponEquipItems[1].SetToggleSelection(false);

        if (0 < avatarEquipData.user_weapon_id[2])
        {
            NR_parts_user_character_weapon copyUserWeapon2 = weaponIndex.GetData(avatarEquipData.user_weapon_id[2]);
            weaponEquipItems[2].SetData_WeaponPart(copyUserWeapon2, 2, ItemClick);
        }
        else
        {
            weaponEquipItems[2].SetDataEmpty(2, ItemClick);
        }
        weaponEquipItems[2].SetToggleSelection(false);

        // The extra armor slot is looked up in the user's armor data rather than the weapon index,
        // and it is given slot number 256 both when filled and when empty.
        if (0 < avatarEquipData.user_other_id)
        {
            NR_parts_user_character_armor copyUserArmor = Global.param.user.GetUserCharacterArmorData(avatarEquipData.user_other_id);
            armorEquipItems[0].SetData_ArmorPart(copyUserArmor, 256, ItemClick);
        }
        else
        {
            armorEquipItems[0].SetDataEmpty(256, ItemClick);
        }
        armorEquipItems[0].SetToggleSelection(false);

        // Defense comes from the cached user data and is not recomputed from the slots.
        defenseLabel.text = myAvatar.avatarParam.userDataCache.param.defense.ToString();
    }

    //------------------------------------------------------------
    // 装備欄アイテムクリック時処理
    //------------------------------------------------------------
    public void ItemClick(ItemBase inData)
    {
        selectItem = inData;

        //ステータス閲覧ボタン活性化
        if (selectItem is EquipWeaponSlotItemData)
        {
            // Detail is enabled only when the clicked slot actually holds data; an empty slot
            // disables it.
            dateilButton.isEnabled = !(null == ((EquipWeaponSlotItemData)selectItem).myData);
        }
        else if (selectItem is EquipArmorSlotItemData)
        {
            dateilButton.isEnabled = !(null == ((EquipArmorSlotItemData)selectItem).myData);
        }
        //変更ボタン活性化
        if (!dungionNowFlg && avatarEquipData.character != null)
        {
            if (avatarEquipData.character.helper_user_id.Equals(0))
            {
                changeButton.isEnabled = true;
            }
        }
    }

    #region 画面遷移用メソッド
    //############################################################
    // 画面遷移用メソッド                                        #
    //############################################################
    //------------------------------------------------------------
    // 変更　装備部位
    //------------------------------------------------------------
    public void ViewChange()
    {
        // Without a clicked slot there is nothing to change.
        if (null == selectItem) return;

        ML_UIPanelBase panel = MainPanelManager.GetPanel((int)GameComponentEnum.COMP_ID.WEAPON);
        // The WEAPON panel learns which slot is being changed from avatarEquipData.item.
        avatarEquipData.item = selectItem;
        panel.m_ExData = avatarEquipData;
        MainPanelManager.PanelChangeByIndex((int)GameComponentEnum.COMP_ID.WEAPON);

        /*セットアップトップに戻と@ステークホルダ表示が更新されないので処理復活*/
        m_PanelManager.HidePanel(gameObject);
    }
    /// <summary>
    /// 武器部位から戻ってきた時
    /// </summary>
    /// <param name="chengeItem"></param>
    private void ChangeEnd(ItemBase chengeItem)
    {
        // A null or other kind of item stays null here, which makes the slot handlers clear the
        // slot.
        EquipChangeGeneralItemData changeGenerItem = null;
        if (null != chengeItem && chengeItem is EquipChangeGeneralItemData)
            changeGenerItem = (EquipChangeGeneralItemData)chengeItem;

        // The returned item is applied to whichever slot was selected before leaving. If nothing
        // was selected, no slot changes, but the status view is still reinitialised.
        if (selectItem is EquipWeaponSlotItemData)
        {
            WeaponChangeEnd((EquipWeaponSlotItemData)selectItem, changeGenerItem);
        }
        else if (selectItem is EquipArmorSlotItemData)
        {
            ArmaorCnageEnd((EquipArmorSlotItemData)selectItem, changeGenerItem);
        }

        // Refreshes the displayed stats from the cached user data after the swap.
        myStatusView.Init(myAvatar.avatarParam.userDataCache, StatusViewUi.ViewType.Avatar);
    }
    /// <summary>
    /// 武器
    /// </summary>
    /// <param name="selectSlot"></param>
    /// <param name="changeItem"></param>
    private void WeaponChangeEnd(EquipWeaponSlotItemData selectSlot, EquipChangeGeneralItemData changeItem = null)
    {
        //チェンジする前にもとの装備と入れ替える
        if (null != selectSlot.myData)
        {
            // The item leaving the slot goes back to util's available list before the slot is
            // overwritten.
            util.AddEquipData(selectSlot.myData);
        }

        if (null == changeItem || null == changeItem.myData)
        {
            // Clearing keeps the slot number and click handler, so the cleared cell still reports
            // clicks.
            selectSlot.SetDataEmpty(selectSlot.slot, ItemClick);
            // An id of 0 marks the slot empty, matching the greater-than-zero test in
            // MakeEquipList.
            avatarEquipData.user_weapon_id[selectSlot.slot] = 0;
            return;
        }
        
        NR_parts_user_character_weapon data = (NR_parts_user_character_weapon)changeItem.myData;

        selectSlot.SetData_WeaponPart(data, selectSlot.slot);
        // Writing the new id into avatarEquipData is what later makes CheckTempData see a change
        // and triggers the save on leave.
        avatarEquipData.user_weapon_id[selectSlot.slot] = data.user_character_weapon_id;

        //用変したので装備リストから削除
        util.RemoveEquipData(data);
    }
    /// <summary>
    /// 衣装
    /// </summary>
    /// <param name="selectSlot"></param>
    /// <param name="changeItem"></param>
    private void ArmaorCnageEnd(EquipArmorSlotItemData selectSlot, EquipChangeGeneralItemData changeItem = null)
    {
        //チェンジする前にもとの装備と入れ替える
        if (null != selectSlot.myData)
        {
            util.AddEquipData(selectSlot.myData);
        }

        if (null == changeItem || null == changeItem.myData)
        {
            //設定してあったデータ削除
            selectSlot.SetDataEmpty(selectSlot.slot, null);
            // The extra armor slot is cleared by setting user_other_id to 0.
            avatarEquipData.user_other_id = 0;
            return;
        }
        NR_parts_user_character_armor data = (NR_parts_user_character_armor)changeItem.myData;
        selectSlot.SetData_ArmorPart(data);
        // Only user_other_id is written; the displayed defense and status values come from the
        // cached user data.
        avatarEquipData.user_other_id = data.user_character_armor_id;

        //用変したので装備リストから削除
        util.RemoveEquipData(data);
    }
    //------------------------------------------------------------
    // 装備ステータス確認
    //------------------------------------------------------------
    public void ViewItemStatus()
    {
        // Passes the selected slot's weapon or armor data, or null when nothing is selected, to
        // ViewDeteile.
        object equipData = null;
        if (selectItem is EquipWeaponSlotItemData)
        {
            NR_parts_user_character_weapon weaponPart = ((EquipWeaponSlotItemData)selectItem).myData;
            equipData = weaponPart;
        }
        else if(selectItem is EquipArmorSlotItemData)
        {
            NR_parts_user_character_armor armor = ((EquipArmorSlotItemData)selectItem).myData;
            equipData = armor;
        }
        ViewDeteile(equipData);
    }
    #endregion
    #endregion 専用メソッド
}
