/*
 * Equipment screen for the non-weapon slots of one tank: the wheel slot plus control unit, engine,
 * accessory and other slots. A state machine runs the panel lifecycle. On show, m_ExData is
 * checked: TankEquipData means a fresh entry and leads to Init, while ItemBase means a return from
 * the change panel and leads to ChangeEnd. Init finds the tank, and ResetViewArea returns the slot
 * objects to the itemStok pool. MakeEquipList then rebuilds them through MakeEquip, keying
 * usedItems by type times ten plus slot index. ItemClick records the selection and sets the
 * buttons, and ViewChange hands the selection to panel 16 through tankEquipData. ChangeEnd writes
 * the returned choice into tankEquipData, the slot display and the equip lists kept by
 * TankDataUtil.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 戦車装備変更画面
/// </summary>
public class TankOtherPartSetUi : EquipMainUiBase
{
    /// <summary>
    /// Used to reach panel index 16, the screen where equipment is changed.
    /// </summary>
    public ML_PanelManager MainPanelManager;
    /// <summary>
    /// Prefab copied whenever the itemStok pool has no spare slot.
    /// </summary>
    public GameObject itemBase;            //基本パーツイメージ
    public StatusViewUi myStatusView; // 装備したらどう変わるかを見れる
    public EquipBasePartItemData WheelSlotIcon;  //履帯
    public GameObject changeButtonObj;           //変更
    /// <summary>
    /// Looked up from changeButtonObj in every Init call.
    /// </summary>
    private UIButton changeButton;
    public UIButton dateilButton;         //詳細　
    public UIScrollView scroll;           //パーツ表示スクロールビュー
    public Transform partViewArea;        //パーツ表示エリア
    /// <summary>
    /// Grid on partViewArea, repositioned after the slots are rebuilt.
    /// </summary>
    private UIGrid partViewAreaGrid;

    private TankDataUtil    tankUtil    = null;
    private TankDataIndex   tankIndex   = null;
    private BasePartsDataIndex partIndex =null;
    private BasePartsDataIndex baseIndex =null;
    /// <summary>
    /// Arrives through m_ExData, is changed here and is then sent on to the change panel.
    /// </summary>
    private TankEquipData   tankEquipData= null;
    private TankModelData myTank = null;
    private ItemBase selectItem = null;                      //一覧から選択したアイテム
    private TankEquipChangeUi       equipChangeUi     = null;

    /// <summary>
    /// usedItems holds the visible slots under the key type times ten plus index; itemStok holds
    /// hidden slots waiting to be reused.
    /// </summary>
    private Dictionary<long, EquipOtherSlotItemData> usedItems = null;
    private List<EquipOtherSlotItemData> itemStok     = null;

    //*------------------------------------------------------------------------*
    //* Unity関連メソッド
    //*------------------------------------------------------------------------*
    /// <summary>
    /// [Behaviour] このコンポーネントが読み込まれた時処理
    /// </summary>
    private void Awake()
    {
        // The state machine is made here only if none exists yet, and the panel starts in the wait
        // state.
        if (m_StateMachine == null)
        {
            m_StateMachine = new SimpleStateMachine();
        }
        m_StateMachine.Goto(_wait);
    }

    /// <summary>
    /// [MonoBehaviour] 更新
    /// </summary>
    private void Update()
    {
        if (m_StateMachine != null)
        {
            m_StateMachine.Update();
        }
    }

    //*------------------------------------------------------------------------*
    //* ML_UIPanelBase実装
    //*------------------------------------------------------------------------*
    /// <summary>
    /// パネル表示時
    /// </summary>
    [HideInInspector]
    public override void StartPanel()
    {
        // The state changes before base.StartPanel runs.
        m_StateMachine.Goto(_beforeShowPanel);

        base.StartPanel();
    }

    /// <summary>
    /// パネル非表示時
    /// </summary>
    [HideInInspector]
    public override void ShutPanel()
    {
        m_StateMachine.Goto(_beforeShutPanel);

        base.ShutPanel();
    }

    /// <summary>
    /// パネル表示前
    /// </summary>
    /// <param name="i_bFirst"></param>
    protected void _beforeShowPanel(bool i_bFirst)
    {
        // 遷移元の判定
        if (m_ExData != null && m_ExData is TankEquipData)
        {   // 初回から戻ってきたとき
            tankEquipData = m_ExData as TankEquipData;
            // While the dungeon flag is set, the change button is hidden and ItemClick keeps it
            // disabled.
            dungionNowFlg = this.tankEquipData.dungionNow;
            Init();
        }
        else if (m_ExData != null && m_ExData is ItemBase)
        {
            // Returning from the change panel, m_ExData holds the item chosen there.
            ChangeEnd(m_ExData as ItemBase);
        }


        // 待機に移行する
        _endRady();
        m_StateMachine.Goto(_wait);
    }

    /// <summary>
    /// パネル非表示前
    /// </summary>
    /// <param name="i_bFirst"></param>
    protected void _beforeShutPanel(bool i_bFirst)
    {
        // 待機に移行する
        _endRady();
        m_StateMachine.Goto(_wait);
    }

    /// <summary>
    /// 初期設定
    /// </summary>
    public void Init()
    {
        //ビュー領域のクリア
        if (tankUtil == null)
        {
            // One-time setup, guarded by tankUtil being null; the pool and the dictionary are made
            // only once.
            tankUtil = TankDataUtil.Instance;
            tankIndex= TankAssemblerAPI.TankDatas;
            partIndex= tankUtil.partDataIndex;
            baseIndex= tankUtil.baseDataIndex;
            partViewAreaGrid = this.partViewArea.GetComponent<UIGrid>();

            this.usedItems = new Dictionary<long, EquipOtherSlotItemData>();
            this.itemStok  = new List<EquipOtherSlotItemData>()           ;
        }

        if (null == myModal)
        {
            myModal = tankUtil.ModalInstance;
        }

        string id = this.tankEquipData.user_tank_id.ToString();
        // myTank is replaced only when the id is in the index; otherwise the tank held before is
        // kept.
        if (!string.IsNullOrEmpty(id) && tankIndex.tanks.ContainsKey(id))
        {
            this.myTank = tankIndex.tanks[id];
        }
        changeButton = this.changeButtonObj.GetComponent<UIButton>();
        // Both buttons stay disabled until ItemClick picks a slot.
        changeButton.isEnabled = false;
        changeButtonObj.SetActive(!dungionNowFlg);
        dateilButton.isEnabled = false;

        ResetViewArea();

        MakeEquipList();        //保持装備一覧表示
    }

    /// <summary>
    ///ビュー領域の初期化
    /// </summary>
    private void ResetViewArea()
    {
        dummyToggle.value  = true;
        selectItem = null;

        if (this.usedItems != null && 0 < usedItems.Count)
        {
            // The keys are copied first because removing entries from a dictionary while
            // enumerating it would throw.
            List<long> keys = new List<long>(usedItems.Keys);
            int n = keys.Count;
            for (int i = 0; i < n; i++)
            {
                // Each slot is hidden and put back in the pool for MakeEquip to reuse.
                this.itemStok.Add(this.usedItems[keys[i]]);
                this.usedItems[keys[i]].VisibleItem(false);
            usedItems.Remove(keys[i]);
        }
    }
        this.dateilButton.isEnabled = false;
        // The change button is only touched when not in a dungeon; in a dungeon it is already
        // hidden.
        if (!dungionNowFlg) this.changeButton.isEnabled = false;
    }

    /// <summary>
    /// 所持装備一覧表示
    /// </summary>
    private void MakeEquipList()
    {
        TankModelStatus status = myTank.modelData;
        PartData part;
        if (status.bodyPartList.ContainsKey(tankUtil.PART_WHEEL))
        {
            part = status.bodyPartList[tankUtil.PART_WHEEL];
            // The wheel slot shows its part when the body list has one; otherwise it shows as
            // empty, but ItemClick is still wired.
            WheelSlotIcon.SetData_BasePart(part, ItemClick);
        }
        else
        {
            WheelSlotIcon.SetDataEmpty(ItemClick);
        }

        PartData baseInfo = status.bodyPartList[tankUtil.PART_CHASSIS];
        NR_parts_user_tank_base tankBase = baseInfo.param as NR_parts_user_tank_base;
        // attach_wheel becomes fixedCode, and ItemClick allows a wheel change only when it equals
        // 1. A value of 2 dims the icon; the item is enabled in both cases.
        WheelSlotIcon.fixedCode = tankBase.master_data.attach_wheel;
        if (tankBase.master_data.attach_wheel.Equals(2))
        {
            WheelSlotIcon.EnableItem(true);
            WheelSlotIcon.LightUpIcon(false);
        }
        else
        {
            WheelSlotIcon.EnableItem(true);
            WheelSlotIcon.LightUpIcon(true);
        }
        // Slot limits come from master data looked up with 10 as the enhance number; when that
        // returns null, the tank's own slot data is used.
        NR_parts_mst_tank_slot slotInfo = Global.param.master.GetMstTankSlotDataByEnhanceNum(tankBase.tank_base_id, 10, false);
        if (null == slotInfo)
        {
            slotInfo = myTank.tankParam.GetSlotData;
        }
        // For each type, futureMax from slotInfo sets how many slots are drawn and max from
        // joinVariations sets how many are usable; the rest are drawn locked.
        MakeEquip(myTank.tankParam.GetCunitEquip, baseInfo.joinVariations.cunit_max, slotInfo.cunit_max, MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT.CUNIT);
        MakeEquip(myTank.tankParam.GetEngineEquip, baseInfo.joinVariations.engine_max, slotInfo.engine_max, MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT.ENGINE);
        MakeEquip(myTank.tankParam.GetAccEquip, baseInfo.joinVariations.accessory_max, slotInfo.accessory_max, MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT.ACCESSORY);
        MakeEquip(myTank.tankParam.GetOtherEquip, baseInfo.joinVariations.other_max, slotInfo.other_max, MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT.ETC);
    }

    /// <summary>
    /// 表示領域に装着装備情報を表示
    /// </summary>
    private void MakeEquip(Dictionary<int, string> equipedHath, int max, int futureMax, MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT type)
    {
        // Key offset per type. For example, a type value of 2 and a slot index of 3 give the key
        // 23, so keys stay distinct while a type has fewer than ten slots.
        int start = (int)type * 10;
        Battle2AI.AIFightEngine.CHARADATA_AI status = myTank.tankParam.userDataCache;

        for (int i = 0; i < futureMax; i++)
        {
            EquipOtherSlotItemData slot = null;
            if(0 < this.itemStok.Count)
            {
                // Pooled slots are taken from the front and shown again before any new copy is
                // made.
                slot = this.itemStok[0];
                slot.VisibleItem(true);
                this.itemStok.RemoveAt(0);
            }
            else
            {
                GameObject slotObj = (GameObject)Instantiate(itemBase, tankUtil.POINT_ZEOR, tankUtil.ROTATE_IDENTITY);
                slot = slotObj.GetComponent<EquipOtherSlotItemData>();

            }
            slot.transform.parent = partViewArea;
            slot.transform.localScale = tankUtil.BASE_SIZE;
            // An entry with the same key is overwritten; ResetViewArea will have emptied the
            // dictionary beforehand.
            this.usedItems[start + i] = slot;
           
            long userId = 0;
            // The icon name is the EQUIP_OTHER_ICON member with the same integer value as the
            // equipment type.
            string slotIcon = ((TankDataUtil.EQUIP_OTHER_ICON)type).ToString();
            if (i < max)
            {
                // The equipped value is a user id stored as text; ETC slots read user "other"
                // data, and every other type reads user parts data.
                if (equipedHath.ContainsKey(i) && long.TryParse(equipedHath[i], out userId))
                {
                    if (type.Equals(MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT.ETC))
                    {
                        NR_parts_user_tank_other otherInfo = Global.param.user.GetUserTankOtherData(userId, false);
                        slot.SetData(otherInfo, i, type, slotIcon, ItemClick);
                    }
                    else
                    {
                        NR_parts_user_tank_parts partsInfo = Global.param.user.GetUserTankPartsData(userId, false);
                        slot.SetData(partsInfo, i, type, slotIcon, ItemClick);
                    }
                }
                else
                {
                    slot.SetDataEmpty(i, type, slotIcon, ItemClick);
                }
                // The icon lights up only when the tank exists and is not a rental.
                slot.LightUpIcon((tankEquipData.tank != null && string.IsNullOrEmpty(tankEquipData.tank.rental_tank_id)));
                slot.LockItem(false);
            }
            else
            {
                // Slots beyond the usable count are locked and get no click handler.
                slot.SetDataEmpty(i, type, slotIcon, null);
                slot.LockItem(true);
            }

            slot.slotNo = i;
        }

        // Layout and status refresh run at the end of each MakeEquip call, so four times per
        // MakeEquipList.
        partViewAreaGrid.Reposition();
        scroll.ResetPosition();
        myStatusView.Init(status, StatusViewUi.ViewType.Tank);
        myStatusView.SetAllActives(true);
    }

    /// <summary>
    /// 一覧アイテム選択時処理
    /// </summary>
    /// <param name="inData">選択したアイテム</param>
    public void ItemClick(ItemBase inData)
    {
        this.selectItem = inData;
        bool canChange = false;
        if (this.selectItem is EquipBasePartItemData)
        {
            EquipBasePartItemData baseItem = (EquipBasePartItemData)this.selectItem;
            dateilButton.isEnabled = null != baseItem.myData;
            // A wheel slot can change only when fixedCode is 1; the detail button needs data to be
            // present.
            canChange = baseItem.fixedCode.Equals(1);
        }
        else if (this.selectItem is EquipOtherSlotItemData)
        {
            canChange = true;
            dateilButton.isEnabled = null != ((EquipOtherSlotItemData)this.selectItem).myData;
        }

        // A change also needs no dungeon flag and an owned tank that is not a rental; otherwise
        // the button is disabled.
        if (canChange && !dungionNowFlg && tankEquipData.tank != null && string.IsNullOrEmpty(tankEquipData.tank.rental_tank_id))
        {
            changeButton.isEnabled = true;
        }
        else
        {
            changeButton.isEnabled = false;
        }
    }

    //===============================================
    //    詳細表示
    //===============================================
    public void ViewItemStatus()
    {
        // Stays null when nothing of a known type is selected; either way it goes to ViewDeteile.
        object param = null;
        if (this.selectItem is EquipBasePartItemData)
        {
            NR_Base masterParam = ((EquipBasePartItemData)this.selectItem).myData.param;
            param = masterParam;
        }
        else if (this.selectItem is EquipOtherSlotItemData)
        {
            NR_Base baseParam = ((EquipOtherSlotItemData)this.selectItem).myData;
            param = baseParam;
        }
            
        ViewDeteile(param, false);
    }

    /// <summary>
    /// 変更ボタン押下処理
    /// </summary>
    public void ViewChange()
    {
        // Nothing happens without a selection, or when TGSManager.IsTGS() is true.
        if (null == this.selectItem || TGSManager.IsTGS()) return;
        // The change panel receives tankEquipData as its m_ExData before the switch.
        ML_UIPanelBase next = this.MainPanelManager.GetPanel(16);
        tankEquipData.item = this.selectItem;
        if (this.selectItem is EquipBasePartItemData)
        {
            // A wheel selection is marked with the wh name and slot 0; other slots use an empty
            // part type and their own slot number.
            tankEquipData.partType = TankDataUtil.BASE_TYPE.wh.ToString();
            tankEquipData.slots = null;
            tankEquipData.slotNo = 0;
        }
        else if (this.selectItem is EquipOtherSlotItemData)
        {
            EquipOtherSlotItemData equip = (EquipOtherSlotItemData)this.selectItem;
            tankEquipData.partType = string.Empty;
            tankEquipData.slots = null;
            tankEquipData.slotNo = equip.slotNo;
        }
        next.m_ExData = tankEquipData;

        this.MainPanelManager.PanelChangeByIndex(16, false);
        //親を非表示
        this.m_PanelManager.HidePanel(this.gameObject);
    }

    private void ChangeEnd(ItemBase chengeItem = null)
    {
        if(null != chengeItem && chengeItem is EquipChangeGeneralItemData)
        {
            EquipChangeGeneralItemData info = (EquipChangeGeneralItemData)chengeItem;
            long userId = 0;

            // The wheel branch is taken when the returned data is a tank base or the selection is
            // a base item. The old part is added back through AddEquipData before the new one is
            // removed further down.
            if(info.myData is NR_parts_user_tank_base ||  this.selectItem is EquipBasePartItemData)
            {
                EquipBasePartItemData baseObj = (EquipBasePartItemData)this.selectItem;
                if (null != baseObj && baseObj.myData != null) tankUtil.AddEquipData(baseObj.myData.param);

                PartData setData = null;
                if (!string.IsNullOrEmpty(info.myId) && long.TryParse(info.myId, out userId))
                {
                    setData = baseIndex.GetData(info.myId);
                }
                // The wheel id is parsed from the new part's id; with no part or an id that cannot
                // be parsed, 0 is recorded.
                if (setData == null || !long.TryParse(setData.id, out tankEquipData.user_wheel_id))
                {
                    tankEquipData.user_wheel_id = 0;
                }
                baseObj.SetData_BasePart(setData, null);
            }
            else if (this.selectItem is EquipOtherSlotItemData)
            {
                EquipOtherSlotItemData otherObj = (EquipOtherSlotItemData)this.selectItem;

                // The branch follows the type of the returned data. Parts and other items record
                // their user id, or 0 if not found, and data of any other type clears the slot
                // with 0.
                if (info.myData is NR_parts_user_tank_parts)
                {
                    if (null != otherObj && otherObj.myData != null) tankUtil.AddEquipData(otherObj.myData);
                    NR_parts_user_tank_parts parts = null;
                    if (!string.IsNullOrEmpty(info.myId) && long.TryParse(info.myId, out userId))
                    {
                        parts = Global.param.user.GetUserTankPartsData(userId, true);
                    }

                    if (null == parts)
                    {
                        tankEquipData.SetOtherData(0, otherObj.slotNo, otherObj.type);
                    }
                    else
                    {
                        tankEquipData.SetOtherData(parts.user_tank_parts_id, otherObj.slotNo, otherObj.type);
                    }
                    otherObj.SetData(parts);
                }
                else if (info.myData is NR_parts_user_tank_other)
                {
                    if (null != otherObj && otherObj.myData != null) tankUtil.AddEquipData(otherObj.myData);
                    NR_parts_user_tank_other other = null;
                    if (!string.IsNullOrEmpty(info.myId) && long.TryParse(info.myId, out userId))
                    {
                        other = Global.param.user.GetUserTankOtherData(userId, true);
                    }

                    if (null == other)
                    {
                        tankEquipData.SetOtherData(0, otherObj.slotNo, otherObj.type);
                    }
                    else
                    {
                        tankEquipData.SetOtherData(other.user_tank_other_id, otherObj.slotNo, otherObj.type);
                    }
                    otherObj.SetData(other);
                }
                else
                {
                    if (null != otherObj && otherObj.myData != null) tankUtil.AddEquipData(otherObj.myData);
                    tankEquipData.SetOtherData(0, otherObj.slotNo, otherObj.type);
                    otherObj.SetData((NR_Base)null);
                }
            }

            // The newly chosen item is taken out of the list kept by TankDataUtil, balancing the
            // AddEquipData for the item it replaces.
            tankUtil.RemoveEquipData(info.myData);

        }
            
        // The status view is rebuilt from the tank cache and both buttons are disabled, so a new
        // click is needed before another change.
        this.myStatusView.Init(myTank.tankParam.userDataCache, StatusViewUi.ViewType.Tank);
        this.dateilButton.isEnabled = false;
        this.changeButton.isEnabled = false;
    }

    /// <summary>
    /// 表示装着装備情報更新
    /// </summary>
    /// <param name="data">更新データ</param>
    /// <param name="slotNo">変更スロットNo</param>
    private void SetEquipData(PartData data, int slotNo)
    {
        // For parts data, the switch on kind takes no action in any of its cases; only tank-base
        // data changes state, with its base id written as the wheel id.
        if (data.param is NR_parts_user_tank_parts)
        {
            NR_parts_user_tank_parts parts = data.param as NR_parts_user_tank_parts;
            MLConstantEnum.TANK_EQUIPMENT_KIND kind = (MLConstantEnum.TANK_EQUIPMENT_KIND)parts.kind;
            switch (kind)
            {
                case MLConstantEnum.TANK_EQUIPMENT_KIND.CUNIT:
                    
                    break;
                case MLConstantEnum.TANK_EQUIPMENT_KIND.ENGINE:
                    
                    break;
                case MLConstantEnum.TANK_EQUIPMENT_KIND.ACCESSORY:
                   
                    break;
            }
        }
        else if (data.param is NR_parts_user_tank_base)
        {
            NR_parts_user_tank_base parts =  data.param as NR_parts_user_tank_base;
            this.tankEquipData.user_wheel_id = parts.user_tank_base_id;
        }
    }
}
