/*
 * Runs the armor tab of an avatar's equipment setup, with nine clothing cells. Each cell is tied
 * to one ITEM_TYPE_ARMOR value through a fixed mapping. It receives the shared AvatarEquipData,
 * fills the cells from its id fields and shows defense and stats. After a slot click, ViewChange
 * records the slot's armor type in selectEquipNo and opens the AVATAR_ARMOR panel. When an
 * ItemBase comes back, ArmaorCnageEnd stores the new id through SetArmorData, rebuilds every cell
 * and updates util's available list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static Battle2AI.AIFightEngine;

/*===============================================================
* Summary	:AvatarArmorSetUp画面のUI（動物装備設定-ファイングループホーム）
================================================================*/
public class AvatarArmorSetUpUi : EquipMainUiBase
{
    public ML_PanelManager MainPanelManager;

    /// <summary>
    /// Needs at least nine cells; they are indexed by the view position that ClothesSlotItemSet
    /// derives from the armor type.
    /// </summary>
    public List<EquipArmorSlotItemData> armorEquipItems;
    public UILabel defenseLabel;
    public StatusViewUi myStatusView;
    public GameObject changeButtonObj;
    /// <summary>
    /// Fetched from changeButtonObj only inside the first-time block of Init.
    /// </summary>
    private UIButton changeButton;
    public UIButton dateilButton;

    private AvatarDataUtil util;
    private AvatarDataIndex avatarIndex;
    private AvatarEquipData avatarEquipData;
    private AvatarModelData myAvatar;

    /// <summary>
    /// Loaded only while null, so it keeps the first character looked up.
    /// </summary>
    private NR_parts_user_character myCharacter;

    private ItemBase selectItem;
    private AvatarLoad loader;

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
        // An AvatarEquipData means a fresh entry. An ItemBase means a return from the AVATAR_ARMOR
        // panel carrying the chosen item.
        if (null != m_ExData && m_ExData is AvatarEquipData)
        {
            avatarEquipData = (AvatarEquipData)m_ExData;
            dungionNowFlg = avatarEquipData.dungionNow;

            Init();
        }
        else if (null != m_ExData && m_ExData is ItemBase)
        {
            ChangeEnd((ItemBase)m_ExData);
        }
        _endRady();

        m_StateMachine.Goto(_wait);
    }

    //------------------------------------------------------------
    // 終る前準備
    //------------------------------------------------------------
    protected void _beforeShutPanel(bool i_bFirst)
    {
        //ダミートグルいれる
        dummyToggle.value = true;
        // The ready step runs after the dummy toggle has been selected.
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
            // Resolved only on the first Init, together with util and avatarIndex.
            changeButton = changeButtonObj.GetComponent<UIButton>();
        }

        if (null == myModal)
        {
            myModal = util.ModalInstance;
        }

        // The avatar is replaced only when the id is found; otherwise the earlier myAvatar stays,
        // and MakeEquipList needs it set.
        if (!string.IsNullOrEmpty(avatarId) && avatarIndex.avatars.ContainsKey(avatarId))
            myAvatar = avatarIndex.avatars[avatarId];

        if (null == myCharacter) myCharacter = Global.param.user.GetUserCharacterData(avatarEquipData.user_character_id, true);

        // The change button stays disabled until ItemClick permits it, and the button object is
        // hidden in a dungeon.
        changeButton.isEnabled = false;
        changeButtonObj.SetActive(!dungionNowFlg);

        dateilButton.isEnabled = false;

        // Each Init rebuilds every cell from avatarEquipData rather than keeping earlier cell
        // contents.
        MakeEquipList();
    }
    /// <summary>
    /// 装備欄設定
    /// </summary>
    private void MakeEquipList()
    {
        //クライアントステータスの装備欄//
        CHARADATA_AI userData = myAvatar.avatarParam.userDataCache;
        // Each call fills its own cell, so the order of the nine calls does not matter.
        ClothesSlotItemSet(avatarEquipData.user_head_id, MLConstantEnum.ITEM_TYPE_ARMOR.HEAD);
        ClothesSlotItemSet(avatarEquipData.user_upper_body_id, MLConstantEnum.ITEM_TYPE_ARMOR.UPPER);
        ClothesSlotItemSet(avatarEquipData.user_hand_id, MLConstantEnum.ITEM_TYPE_ARMOR.ARM);
        ClothesSlotItemSet(avatarEquipData.user_lower_body_id, MLConstantEnum.ITEM_TYPE_ARMOR.LOWER);
        ClothesSlotItemSet(avatarEquipData.user_foot_id, MLConstantEnum.ITEM_TYPE_ARMOR.LEG);
        ClothesSlotItemSet(avatarEquipData.user_face_accessory_id, MLConstantEnum.ITEM_TYPE_ARMOR.F_ACCESSORY);
        ClothesSlotItemSet(avatarEquipData.user_upper_accessory_id, MLConstantEnum.ITEM_TYPE_ARMOR.U_ACCESSORY);
        ClothesSlotItemSet(avatarEquipData.user_lower_accessory_id, MLConstantEnum.ITEM_TYPE_ARMOR.L_ACCESSORY);
        ClothesSlotItemSet(avatarEquipData.user_other_id, MLConstantEnum.ITEM_TYPE_ARMOR.ETC);

        // After the rebuild, the dummy toggle is selected and every cell's own selection is
        // cleared, so no slot looks selected.
        dummyToggle.value = true;
        foreach (EquipArmorSlotItemData aItem in armorEquipItems)
        {
            aItem.SetToggleSelection(false);
        }
        // Defense and stats come from the cached user data, not from the cells.
        defenseLabel.text = myAvatar.avatarParam.userDataCache.param.defense.ToString();

        myStatusView.Init(userData, StatusViewUi.ViewType.Avatar);
        myStatusView.SetAllActives(true);
    }
    /// <summary>
    /// 部位ごとの番号を変換
    /// </summary>
    /// <param name="equipId"></param>
    /// <param name="slot"></param>
    private void ClothesSlotItemSet(long equipId, MLConstantEnum.ITEM_TYPE_ARMOR slot)
    {

        // Two numbers are kept apart here. itemSlot is the armor type's numeric value and is
        // stored in the cell as its slot. viewSlot is only the cell's position in armorEquipItems.
        int itemSlot = (int)slot;
        int viewSlot = 0;
        // For example, LEG gives viewSlot 4 and keeps (int)LEG as the slot number. A value not
        // listed leaves viewSlot at 0, which is the HEAD cell.
        switch (slot)
        {
            case MLConstantEnum.ITEM_TYPE_ARMOR.HEAD:
                viewSlot = 0;
                break;
            case MLConstantEnum.ITEM_TYPE_ARMOR.UPPER:
                viewSlot = 1;
                break;
            case MLConstantEnum.ITEM_TYPE_ARMOR.ARM:
                viewSlot = 2;
                break;
            case MLConstantEnum.ITEM_TYPE_ARMOR.LOWER:
                viewSlot = 3;
                break;
            case MLConstantEnum.ITEM_TYPE_ARMOR.LEG:
                viewSlot = 4;
                break;
            case MLConstantEnum.ITEM_TYPE_ARMOR.F_ACCESSORY:
                viewSlot = 5;
                break;
            case MLConstantEnum.ITEM_TYPE_ARMOR.U_ACCESSORY:
                viewSlot = 6;
                break;
            case MLConstantEnum.ITEM_TYPE_ARMOR.L_ACCESSORY:
                viewSlot = 7;
                break;
            case MLConstantEnum.ITEM_TYPE_ARMOR.ETC:
                viewSlot = 8;
                break;
        }

        // An id above 0 loads that armor from the user's data; otherwise the cell is shown empty
        // but still reports clicks.
        if (0 < equipId)
        {
            NR_parts_user_character_armor userArmorData = Global.param.user.GetUserCharacterArmorData(equipId);
            armorEquipItems[viewSlot].SetData_ArmorPart(userArmorData, itemSlot, ItemClick);
        }
        else
        {
            armorEquipItems[viewSlot].SetDataEmpty(itemSlot, ItemClick);
        }
    }
    /// <summary>
    /// 装備欄アイテムクリック時処理
    /// </summary>
    /// <param name="inData"></param>
    public void ItemClick(ItemBase inData)
    {
        selectItem = inData;

        //ステータス閲覧ボタン活性化
        dateilButton.isEnabled = !(null == ((EquipArmorSlotItemData)selectItem).myData);
        //変更ボタン活性化
        if (!dungionNowFlg && avatarEquipData.character != null)
        {
            if (avatarEquipData.character.helper_user_id.Equals(0))
            {
                changeButton.isEnabled = true;
            }
        }
    }
    //------------------------------------------------------------
    //装備部位ステータス確認
    //------------------------------------------------------------
    public void ViewItemStatus()
    {
        object equipData = null;
        if (selectItem is EquipArmorSlotItemData)
        {
            NR_parts_user_character_armor armor = ((EquipArmorSlotItemData)selectItem).myData;
            equipData = armor;
            // Records the armor's type in selectEquipNo before the detail view opens.
            avatarEquipData.selectEquipNo = armor.type;
        }
        ViewDeteile(equipData);
    }

    #region 画面遷移用メソッド
    //############################################################
    // 画面遷移用メソッド                                        #
    //############################################################
    //------------------------------------------------------------
    // 変更　装備部位選択/総武器一覧
    //------------------------------------------------------------
    public void ViewChange()
    {
        // Without a clicked cell there is nothing to change.
        if (null == selectItem) return;
        ML_UIPanelBase panel = MainPanelManager.GetPanel((int)GameComponentEnum.COMP_ID.AVATAR_ARMOR);
        avatarEquipData.item = selectItem;
        // The slot stored in the cell is the armor type value set in ClothesSlotItemSet.
        // ArmaorCnageEnd uses it to clear the right field when nothing is chosen.
        avatarEquipData.selectEquipNo = ((EquipArmorSlotItemData)selectItem).slot;
        panel.m_ExData = avatarEquipData;
        MainPanelManager.PanelChangeByIndex((int)GameComponentEnum.COMP_ID.AVATAR_ARMOR);

        /*セットアップトップに戻と@ステークホルダ表示が更新されないので処理復活*/
        m_PanelManager.HidePanel(gameObject);
    }
    /// <summary>
    /// 衣装部位から戻ってきた時
    /// </summary>
    /// <param name="chengeItem"></param>
    private void ChangeEnd(ItemBase chengeItem)
    {
        EquipChangeGeneralItemData changeGenerItem = null;
        // Uses a direct cast, so a null item stays null and leads to the clearing path below.
        changeGenerItem = (EquipChangeGeneralItemData)chengeItem;

        // Applies the result to the cell that was selected before ViewChange left this panel.
        ArmaorCnageEnd((EquipArmorSlotItemData)selectItem, changeGenerItem);
    }
    /// <summary>
    /// 衣装部位
    /// </summary>
    /// <param name="selectSlot"></param>
    /// <param name="changeItem"></param>
    private void ArmaorCnageEnd(EquipArmorSlotItemData selectSlot, EquipChangeGeneralItemData changeItem = null)
    {
        //チェンジする前にもとの装備と入れ替える
        if (null != selectSlot.myData)
        {
            // The armor leaving the cell returns to util's available list first.
            util.AddEquipData(selectSlot.myData);
        }

        if (null == changeItem || null == changeItem.myData)
        {
            //設定してあったデータ削除
            selectSlot.SetDataEmpty(selectSlot.slot, null);
            // Clears the field for the type recorded in selectEquipNo. The rebuild that follows
            // recreates the emptied cell with the ItemClick handler.
            avatarEquipData.SetArmorData(0, avatarEquipData.selectEquipNo);
            MakeEquipList();
            return;
        }
        NR_parts_user_character_armor data = (NR_parts_user_character_armor)changeItem.myData;
        // The field to set is chosen by the new armor's own type, not by the selected cell; the
        // full rebuild then puts it in the matching cell.
        avatarEquipData.SetArmorData(data.user_character_armor_id, data.type);
        MakeEquipList();
        //用変したので装備リストから削除
        util.RemoveEquipData(data);
    }
    #endregion
    #endregion 専用メソッド
}
