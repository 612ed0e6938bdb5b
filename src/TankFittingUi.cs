/*
 * Shows a try-on screen for a shop item on the player's tank and compares the tank's stats before
 * and after the item is fitted. When the panel opens, the FittingData passed in picks the tank,
 * loads its model, and routes the item to one of the Init_Base, Init_Weapon or Init_Inside setups.
 * Each setup fills the list of what the tank has fitted now and computes the shared beforeParam
 * and afterParam. ItemClick later recomputes the comparison from those two values when a list
 * entry is picked. List entries are pooled: ResetViewArea moves shown entries into itemsStok, and
 * MakeEquipData takes them back out before it creates new ones.
 */
using UnityEngine;
using System.Collections.Generic;

public class TankFittingUi : EquipChengeUiBase
{
    public GameObject listViewObject;
    public GameObject body;
    public UILabel nameLabel;
    public UILabel tankTypeLabel;
    public UILabel itemNumber;
    public EquipChangeGeneralItemData equipdDataItem;
    public EquipChangeGeneralItemData selectDataItem;
    public EquipChangeGeneralItemData equipdDataItem_modelView;
    public GameObject attackTypeObj;
    public UILabel beforeAttackType;
    public UILabel afterAttackType;
    public StatusViewUi beforeStatusView;
    public StatusViewUi afterStatusView;
    public EquipChangeGeneralItemData removeIcon;
    public UIScrollView scroll;
    public Transform itemViewArea;
    UIGrid grid;
    public UIButton goldButton;
    public UIButton pointButton;
    public UIButton mtButton;
    UIButton buyButton;
    public ShopModalBuyChkW buyChkW;

    /// <summary>
    /// Tank assembler used for the 3D preview; it is created once on first Init, re-initialised for
    /// each tank, and destroyed in Back.
    /// </summary>
    TankSetUp setUp;
    TankDataUtil util;
    TankDataIndex tankIndex;
    BasePartsDataIndex baseIndex;
    BasePartsDataIndex partIndex;

    /// <summary>
    /// Pool of hidden list entries that MakeEquipData reuses before instantiating new ones.
    /// </summary>
    List<EquipChangeGeneralItemData> itemsStok;
    /// <summary>
    /// Entries now shown in the list, keyed by the key MakeEquipData was given; a repeated key
    /// replaces the earlier entry in the map.
    /// </summary>
    Dictionary<string, EquipChangeGeneralItemData> usedItems;
    FittingData fittingData;

    TankModelData myTank;
    Battle2AI.AIFightEngine.CHARADATA_AI myParam;
    /// <summary>
    /// Tank stats with the tried-on slot at its starting state; ItemClick copies from it and never
    /// changes it.
    /// </summary>
    Battle2AI.AIFightEngine.CHARADATA_AI beforeParam
    {
        // Created on first read, but each Init_* setup replaces the backing field directly with a
        // fresh status.
        get{
            if(_beforeParam == null){
                _beforeParam = new Battle2AI.AIFightEngine.CHARADATA_AI();
            }
            return _beforeParam;
        }
    }
    /// <summary>
    /// Tank stats with the tried-on item added; these are the numbers the after view shows.
    /// </summary>
    Battle2AI.AIFightEngine.CHARADATA_AI afterParam{
        get{
            if(_afterParam == null){
                _afterParam = new Battle2AI.AIFightEngine.CHARADATA_AI();
            }
            return _afterParam;
        }
    }
    Battle2AI.AIFightEngine.CHARADATA_AI _beforeParam;
    Battle2AI.AIFightEngine.CHARADATA_AI _afterParam;

    /// <summary>
    /// Set by whichever Init_* setup ran; ItemClick and ViewModel branch on it.
    /// </summary>
    ViewType viewType;
    //----------Ui本体----------
    void Awake()
    {
        // The machine is kept across Awake calls and reset to the wait state; Update only drives
        // it while it exists.
        if(m_StateMachine == null){ m_StateMachine = new SimpleStateMachine(); }
        m_StateMachine.Goto(_wait);
    }
    //毎フレーム
    void Update() 
    { 
        if( null != m_StateMachine ){ m_StateMachine.Update(); }
    }

    [HideInInspector]
    public override void StartPanel() {
        // The state is switched before the base class runs, so the next Update runs
        // _beforeShowPanel.
        m_StateMachine.Goto(_beforeShowPanel);
        base.StartPanel();
    }
    //_/_/_/_/_/_/_/_/_/_/
    // 終了通知
    [HideInInspector]
    public override void ShutPanel() {
        // The close state is queued before the base class handles the shutdown.
        m_StateMachine.Goto(_beforeShutPanel);
        base.ShutPanel();
    }

    //-----------面倒はここまで-----------
    protected void _beforeShowPanel(bool i_bFirst)
    {
        // The rest of the setup depends on the FittingData; any other payload only ends the ready
        // step.
        if(m_ExData != null && m_ExData is FittingData){
            fittingData = (FittingData)m_ExData;
            // Init has to run first, because it sets myTank, util and setUp, which all the later
            // steps use.
            Init(fittingData.characterID);
            //視点表示
            NR_Base itemMaster = fittingData.GetMaster();
            equipdDataItem.SetData(itemMaster);
            equipdDataItem.ViewData();
            equipdDataItem_modelView.SetData(itemMaster, null, modalManagerForItemDetail);
            equipdDataItem_modelView.ViewData();

            // Input stays blocked and the loading display stays up until the tank data is loaded
            // and the try-on's step has run.
            InteractionBlocker.Start();
            MLLoading.Show(false);
            // The stat setup runs only after the party and tank data have loaded, so it happens a
            // few frames later than the state change below.
            PartyLoadAPI.Procession(() =>
            {
                TankAssemblerAPI.LoadData(fittingData.characterID, (renderGameObj) =>
                {
                    // The rendered model is handed back at once; only the loaded data is used
                    // here.
                    TankAssemblerAPI.ReturnModel(renderGameObj);
                    if(itemMaster != null && itemMaster is NR_parts_mst_tank_base){
                        //ベースパーツ
                        Init_Base((NR_parts_mst_tank_base)itemMaster);
                    }else if(itemMaster != null && itemMaster is NR_parts_mst_tank_parts){
                        //パーツ
                        NR_parts_mst_tank_parts master = (NR_parts_mst_tank_parts)itemMaster;
                        // A part whose type is 1 goes to the weapon setup; every other part type
                        // goes to the inside-equipment setup.
                        if(master.type.Equals(1)){
                            //武器
                            Init_Weapon(master);
                        }else{
                            //その他
                            Init_Inside(master);
                        }
                    }else{
                        //その他
                        Init_Inside((NR_parts_mst_tank_other)itemMaster);
                    }
                    // Loading and input blocking end before _endRady, so the panel is ready only
                    // once the stats are shown.
                    MLLoading.Hide(false);
                    InteractionBlocker.End();
                    _endRady();
                }, true);
            },this);
        }else{
            _endRady();
        }
        //BGの表示
        if(fittingData.shopItem.shopType.Equals(MLConstantEnum.SHOP_TYPE.G)){
            ShopScene.instance.bgManager.DisplayBg(UIBgManager.BgKind.bg00_statusTank01);
        }else{
            modelViewUi.BgView(UIBgManager.BgKind.bg00_statusTank01);
        }
        // The machine goes back to waiting straight away; the async load above finishes on its own
        // callback.
        m_StateMachine.Goto(_wait);
    }
    protected void _beforeShutPanel(bool i_bFirst)
    {
        // Ends the ready step in case closing happens before the load callback has run.
        _endRady();
        m_StateMachine.Goto(_wait);
    }

    //ベース
    private void Init_Base(NR_parts_mst_tank_base itemMaster){
        // Base parts are looked up in the base index, which MakeEquipList uses to get the tried-on
        // base's model.
        partIndex = setUp.baseDataIndex;
        viewType = ViewType.Base;
        // Both sides start from the tank with the tried-on base's slot emptied; after adds the
        // tried-on base.
        TankEquipData tankParam = new TankEquipData();
        tankParam.Init(myTank.tankParam);
        tankParam.SetParts(0, (MLConstantEnum.ITEM_TYPE_TANK_BASE)itemMaster.type);
        // The before and after stats are two separate results from the same equip data, so adding
        // the item to after leaves before as it was.
        _beforeParam = util.GetWorkStatus(tankParam);
        _afterParam = util.GetWorkStatus(tankParam);
        util.AddStatus(afterParam, itemMaster, 0, false);
        // The values the views show (cparam, hp_max) follow param, as SelectWeapon does.
        afterParam.cparam.copy(afterParam.param);
        // Skill bonuses are applied after cparam is copied, then the max HP is taken from the
        // param's e_hp.
        util.AddSkillParam(afterParam, true);
        afterParam.hp_max = afterParam.param.e_hp;
        beforeStatusView.Init(beforeParam, StatusViewUi.ViewType.Tank);
        afterStatusView.Init(afterParam, StatusViewUi.ViewType.Tank);
        // The after view is coloured by comparing it with before, so each changed value shows
        // which way it moved.
        afterStatusView.SetColors(beforeParam, StatusViewUi.ViewType.Tank);
        //需要アイテムの生成
        MakeEquipList((MLConstantEnum.ITEM_TYPE_TANK_BASE)itemMaster.type);
    }
    //武器
    private void Init_Weapon(NR_parts_mst_tank_parts itemMaster){
        viewType = ViewType.Weapon;
        // Both indexes are needed later by ViewModel: the base one finds the chassis or turret,
        // and the part one finds the weapon model and the slot's join path.
        baseIndex = setUp.baseDataIndex;
        partIndex = setUp.partDataIndex;
        //需要アイテムの生成
        MakeEquipList((MLConstantEnum.TANK_WEAPON_KIND)itemMaster.kind);
        //ステータス情報の計算と表示
        TankEquipData tankParam = new TankEquipData();
        tankParam.Init(myTank.tankParam);
        // The keys are copied into a list first, so SetOtherData can change the hash while this
        // loop walks it.
        List<int> keys = new List<int>(tankParam.user_other_id_hash.Keys);
        foreach(int key in keys){
            tankParam.SetOtherData(0, key, 6);
        }
        _beforeParam = util.GetWorkStatus(tankParam);
        _afterParam = util.GetWorkStatus(tankParam);
        //After計算
        util.AddStatus(afterParam, itemMaster, 0, false);
        // SelectWeapon runs after AddStatus, so after holds the weapon's stats and also has it as
        // the selected weapon.
        util.SelectWeapon(afterParam, itemMaster, 0, false);
        //描画
        NR_parts_mst_tank_parts nullMaster = null;
        // The typed null picks the overload that takes a part master, so before shows no weapon.
        beforeStatusView.Init(beforeParam, nullMaster);
        afterStatusView.Init(afterParam, itemMaster);
        afterStatusView.SetColors(beforeParam, StatusViewUi.ViewType.Tank);
        // A second colour pass compares after with the weapon the before view holds.
        afterStatusView.SetColors(beforeStatusView.myWeapon, StatusViewUi.ViewType.Tank);
        // Weapon try-ons hide windows 2 and 3 and show the offense window; inside equipment does
        // the opposite.
        beforeStatusView.SetActives(false, new int[]{2,3});
        afterStatusView.SetActives(false, new int[]{2,3});
        beforeStatusView.SetActives(true, StatusViewUi.Windows.OffenseAttr);
        afterStatusView.SetActives(true, StatusViewUi.Windows.OffenseAttr);
        //特殊表示
        attackTypeObj.SetActive(true);
        // Only the tried-on weapon's range is known here; the before label stays blank until a
        // fitted weapon is picked.
        afterAttackType.text = MLTextUtility.GetTargetRangeText(itemMaster.attack_target_type);
        beforeAttackType.text = string.Empty;
    }
    //体の内側
    private void Init_Inside(NR_parts_mst_tank_parts itemMaster){
        // Inside equipment has no model of its own, so ViewModel adds nothing to the preview for
        // it.
        viewType = ViewType.NoModel;
        //需要アイテムの生成
        MakeEquipList((MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT)itemMaster.type);
        //ステータス情報の計算と表示
        TankEquipData tankParam = new TankEquipData();
        tankParam.Init(myTank.tankParam);
        // The keys are copied first because SetOtherData writes to the hash being looped over.
        List<int> keys = new List<int>(tankParam.user_other_id_hash.Keys);
        foreach(int key in keys){
            tankParam.SetOtherData(0, key, itemMaster.type);
        }
        _beforeParam = util.GetWorkStatus(tankParam);
        _afterParam = util.GetWorkStatus(tankParam);
        //After計算
        util.AddStatus(afterParam, itemMaster, 0, false);
        //描画
        beforeStatusView.Init(beforeParam, StatusViewUi.ViewType.Tank);
        afterStatusView.Init(afterParam, StatusViewUi.ViewType.Tank);
        afterStatusView.SetColors(beforeParam, StatusViewUi.ViewType.Tank);
        // Windows 2 and 3 are shown and the offense window is hidden, which is the reverse of the
        // weapon setup.
        beforeStatusView.SetActives(true, new int[]{2,3});
        afterStatusView.SetActives(true, new int[]{2,3});
        beforeStatusView.SetActives(false, StatusViewUi.Windows.OffenseAttr);
        afterStatusView.SetActives(false, StatusViewUi.Windows.OffenseAttr);
        //特殊表示
        attackTypeObj.SetActive(false);
    }
    //体の内側（その他）
    private void Init_Inside(NR_parts_mst_tank_other itemMaster){
        viewType = ViewType.NoModel;
        //需要アイテムの生成
        MakeEquipList((MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT)itemMaster.type);
        //ステータス情報の計算と表示
        TankEquipData tankParam = new TankEquipData();
        // The list is already filled here, so the checks below compare against the entries
        // MakeEquipData just made.
        tankParam.Init(myTank.tankParam);
        //セットできないものを除去するーーそんな事できないはずですが
        for(int i = 0; i < 3; i ++){
            long cWeaponId = tankParam.user_chassis_weapons[i];
            if(cWeaponId == 0)continue;
            foreach(EquipChangeGeneralItemData eItem in usedItems.Values){
                string keyId = cWeaponId.ToString();;
                if(keyId.Equals(eItem.myId)){
                    tankParam.user_chassis_weapons[i] = 0L;
                    break;
                }
            }
        }
        // The same check runs for the three turret weapon slots.
        for(int i = 0; i < 3; i ++){
            long tWeaponId = tankParam.user_turret_weapons[i];
            if(tWeaponId == 0)continue;
            foreach(EquipChangeGeneralItemData eItem in usedItems.Values){
                string keyId = tWeaponId.ToString();;
                if(keyId.Equals(eItem.myId)){
                    tankParam.user_turret_weapons[i] = 0L;
                    break;
                }
            }
        }
        _beforeParam = util.GetWorkStatus(tankParam);
        _afterParam = util.GetWorkStatus(tankParam);
        //After計算
        util.AddStatus(afterParam, itemMaster, false);
        //描画
        beforeStatusView.Init(beforeParam, StatusViewUi.ViewType.Tank);
        afterStatusView.Init(afterParam, StatusViewUi.ViewType.Tank);
        afterStatusView.SetColors(beforeParam, StatusViewUi.ViewType.Tank);
        beforeStatusView.SetActives(true, new int[]{2,3});
        afterStatusView.SetActives(true, new int[]{2,3});
        beforeStatusView.SetActives(false, StatusViewUi.Windows.OffenseAttr);
        afterStatusView.SetActives(false, StatusViewUi.Windows.OffenseAttr);
    }
    //初期化
    private void Init(string tankId){
        //初期データの取得
        if(util == null){
            // This runs only on the first Init; later calls reuse the same util, pools and grid.
            util = TankDataUtil.Instance;
            tankIndex = TankAssemblerAPI.TankDatas;
            itemsStok = new List<EquipChangeGeneralItemData>();
            usedItems = new Dictionary<string, EquipChangeGeneralItemData>();
            grid = itemViewArea.gameObject.GetComponent<UIGrid>();
        }
        // An empty or unknown id leaves myTank as it was from the last opening.
        if(!string.IsNullOrEmpty(tankId) && tankIndex.tanks.ContainsKey(tankId)){
            myTank = tankIndex.tanks[tankId];
        }
        //外すボタンの初期化
        if(null != removeIcon){
            // The remove entry sends its clicks to ItemClick like any other entry; ItemClick
            // treats it as having no item.
            removeIcon.SetDataRemove(ItemClick);
            removeIcon.SetDetaileButtonActive(false);
        }
        //セットアップの初期化
        if(setUp == null){
            setUp = new TankSetUp();
        }
        // setUp is created only once, but it is re-initialised for the current tank each time.
        setUp.Init(tankId);
        //購入ボタンの初期化
        AppUtility.SettingBuyButton(ref buyButton, goldButton, mtButton, pointButton, fittingData.shopItem.shopType);
        // myParam comes from the tank's cached user data; its id is used for the user tank lookups
        // in later methods.
        myParam = myTank.tankParam.userDataCache;
        nameLabel.text = myTank.name;
        //タンクの機体表示
        PartData partData = myTank.modelData.bodyPartList[util.PART_CHASSIS];
        NR_parts_user_tank_base userBase = (NR_parts_user_tank_base)partData.param;
        tankTypeLabel.text = userBase.name;
        selectDataItem.SetDataNoSelect();
        selectDataItem.SetEquipMarkActive(false);

        buyButton.isEnabled = AppUtility.IsBuyItem(fittingData.shopItem, fittingData.shopItem.shopType);
        // The price is written with its money unit straight after it, with no separator.
        itemNumber.text = string.Format("{0}{1}", fittingData.shopItem.mst_shop_item.price, fittingData.shopItem.mst_shop_item.GetMoneyUnit());
        modalManagerForItemDetail.m_fit_button = false;
        modalManagerForItemDetail.m_kind = ModalItemDetailBase.KIND.OK;
        // Runs last, so any entries from the last opening go back to the pool before an Init_*
        // setup refills the list.
        ResetViewArea();
    }

    //アイテムリストの生成
    private void MakeEquipList(MLConstantEnum.ITEM_TYPE_TANK_BASE slotType){
        // The second argument of the tank lookups here and below is true, while the part and
        // other-item lookups pass false.
        NR_parts_user_tank tankData = Global.param.user.GetUserTankData(myParam.id, true);
        NR_parts_user_tank_base userBase = null;
        // Fitting a turret lists the tank's turret, and fitting anything else lists its chassis:
        // the base the tried-on one would replace.
        if(slotType.Equals(MLConstantEnum.ITEM_TYPE_TANK_BASE.TURRET)){
            //砲塔がアタッチ可能
            userBase = Global.param.user.GetUserTankBaseData(tankData.user_turret_id, true);
        }else{
            //シャーシがアタッチ可能
            userBase = Global.param.user.GetUserTankBaseData(tankData.user_chassis_id, true);
        }
        // A single entry is added, keyed by the slot type's name and using the same name as its
        // slot.
        if(userBase != null){
            string slotKey = slotType.ToString();
            MakeEquipData(userBase, slotKey, slotKey);
        }
        //現在の装備
        PartData basePart = partIndex.GetPartData((NR_parts_mst_tank_base)fittingData.GetMaster(), 0);
        setUp.SetBasePart(basePart, string.Empty);
    }
    private void MakeEquipList(MLConstantEnum.TANK_WEAPON_KIND weaponType){
        NR_parts_user_tank tankData = Global.param.user.GetUserTankData(myParam.id, true);
        // Chassis slots are read first; when the tank has a turret (id above 0), its slots are
        // merged into the same map.
        Dictionary<string, long> slotHash = GetSlotHash(MLConstantEnum.ITEM_TYPE_TANK_BASE.CHASSIS, weaponType);
        if(0 < tankData.user_turret_id)slotHash = GetSlotHash(MLConstantEnum.ITEM_TYPE_TANK_BASE.TURRET, weaponType, slotHash);
        if(slotHash != null && 0 < slotHash.Count){
            List<string> keys = new List<string>(slotHash.Keys);
            //最初の要素でアクティブをしておく
            selectDataItem.mySlot = keys[0];
            for(int i = 0, max = keys.Count; i < max; i ++){
                // Entries are keyed by their list position ("0", "1", ...), while their slot holds
                // the slot code from the map.
                string key = i.ToString();
                //装備しているアイテムの取得
                NR_parts_user_tank_parts equipedWeapon = Global.param.user.GetUserTankPartsData(slotHash[keys[i]], false);
                MakeEquipData(equipedWeapon, key, keys[i]);
            }
            Reposition();
        }
    }
    private void MakeEquipList(MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT slotType){
        Dictionary<int,string> equipMaster = null;
        // The default key is only used as the enum name; the ETC branch replaces it for each
        // entry.
        string key = ((TankDataUtil.EQUIP_OTHER_ICON)slotType).ToString();
        switch (slotType)
        {
            case MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT.ETC://エクストラ専用なんだがな
                // The accessory map's values are id strings; an empty or non-numeric value gives a
                // null item and no entry.
                equipMaster = myTank.tankParam.GetAccEquip;
                if (equipMaster != null && 0 < equipMaster.Count)
                {
                    List<string> keys = new List<string>(equipMaster.Values);
                    //最初の要素でアクティブをしておく
                    selectDataItem.mySlot = "0";
                    for (int i = 0, max = keys.Count; i < max; i++)
                    {
                        key = i.ToString();
                        //装備しているアイテムの取得
                        long equipId = 0;
                        NR_parts_user_tank_other equipedData = null;
                        if (!string.IsNullOrEmpty(keys[i]) && long.TryParse(keys[i], out equipId))
                        {
                            equipedData = Global.param.user.GetUserTankOtherData(equipId, false);
                        }
                        // The list position is used for both the key and the slot.
                        MakeEquipData(equipedData, key, key);
                    }
                    Reposition();
                }
                // ETC returns here, so the check below runs only for the other three types.
                return;
            case MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT.ACCESSORY:
                equipMaster = myTank.tankParam.GetAccEquip;
                break;
            case MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT.CUNIT:
                equipMaster = myTank.tankParam.GetAccEquip;
                break;
            case MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT.ENGINE:
                equipMaster = myTank.tankParam.GetAccEquip;
                break;
        }
        // For ACCESSORY, CUNIT and ENGINE no entries are made in this method; the grid is only
        // re-laid out when the map has entries.
        if (equipMaster != null && 0 < equipMaster.Count)
        {
            Reposition();
        }
    }
    private void MakeEquipData(NR_Base equipedData, string key, string slot){
        // Null items are skipped before any pooled entry is taken, so the pool doesn't lose one.
        if(equipedData == null)return;
        EquipChangeGeneralItemData myData;
        // Pooled entries are used first, taken from the front and made visible again; new ones are
        // instantiated only when the pool is empty.
        if(0 < itemsStok.Count){
            myData = itemsStok[0];
            myData.VisibleItem(true);
            itemsStok.RemoveAt(0);
        }else{
            GameObject itemResource = (GameObject)Instantiate(util.GetEquipItemResource, util.POINT_ZEOR, util.ROTATE_IDENTITY);
            myData = itemResource.GetComponent<EquipChangeGeneralItemData>();
            // Only new entries get their toggle group set; pooled ones already have it.
            myData.SetToggleGroup(2);
        }
        myData.SetData(equipedData, ItemClick, modalManagerForItemDetail);
        myData.ViewData();
        myData.SetDetaileButtonActive(true);
        // The entry is recorded before being placed under the grid, so Reposition and
        // ResetViewArea can find it.
        usedItems[key] = myData;
        myData.transform.parent = itemViewArea;
        // The scale is set again after reparenting, because changing the parent can change the
        // entry's local scale.
        myData.transform.localScale = util.BASE_SIZE;
        myData.mySlot = slot;
    }
    //スロットの装備状態
    private Dictionary<string, long> GetSlotHash(MLConstantEnum.ITEM_TYPE_TANK_BASE baseType, MLConstantEnum.TANK_WEAPON_KIND weaponType, Dictionary<string, long> userHash = null){
        NR_parts_user_tank tankData = Global.param.user.GetUserTankData(myParam.id, true);
        Dictionary<string, long> equipHash = null;
        if(userHash == null){
            equipHash = new Dictionary<string, long>();
        }else{
            equipHash = userHash;
        }
        // The three fitted weapon ids, in slot order, for the chosen base.
        long[] weaponIds = new long[3];
        PartData data = null;
        NR_parts_user_tank_base userBase = null;
        NR_parts_mst_tank_slot slots = null;
        if(baseType.Equals(MLConstantEnum.ITEM_TYPE_TANK_BASE.CHASSIS)){
            data = myTank.modelData.bodyPartList[TankDataUtil.BASE_PARTS.Anm_chassis.ToString()];
            weaponIds[0] = tankData.user_chassis_weapon_id_1;
            weaponIds[1] = tankData.user_chassis_weapon_id_2;
            weaponIds[2] = tankData.user_chassis_weapon_id_3;
        }else{
            data = myTank.modelData.bodyPartList[TankDataUtil.BASE_PARTS.Anm_turret.ToString()];
            weaponIds[0] = tankData.user_turret_weapon_id_1;
            weaponIds[1] = tankData.user_turret_weapon_id_2;
            weaponIds[2] = tankData.user_turret_weapon_id_3;
        }
        userBase = (NR_parts_user_tank_base)data.param;
        slots = data.joinVariations;
        // A slot counts only when its attach flag is 1; other values skip that slot.
        int[] attachBools = new int[3]{
            userBase.master_data.attach_weapon_1,
            userBase.master_data.attach_weapon_2,
            userBase.master_data.attach_weapon_3
        };
        string[] stringKeys = new string[3];
        // Weapon kinds other than MAIN, SUB and SE leave all three slot names null.
        switch (weaponType)
        {
            case MLConstantEnum.TANK_WEAPON_KIND.MAIN: 
                stringKeys[0] = slots.main_slot_1;
                stringKeys[1] = slots.main_slot_2;
                stringKeys[2] = slots.main_slot_3;
                break;
            case MLConstantEnum.TANK_WEAPON_KIND.SUB:
                stringKeys[0] = slots.sub_slot_1;
                stringKeys[1] = slots.sub_slot_2;
                stringKeys[2] = slots.sub_slot_3;
                break;
            case MLConstantEnum.TANK_WEAPON_KIND.SE:
                stringKeys[0] = slots.se_slot_1;
                stringKeys[1] = slots.se_slot_2;
                stringKeys[2] = slots.se_slot_3;
                break;
        }
        // For example, with attach flags {1,0,1} only slots 1 and 3 are looked up; if both give
        // codes, the map gets two entries, which may hold id 0 for empty slots.
        for(int i = 0; i < 3; i ++){
            if(attachBools[i].Equals(1)){
                string slotKey = util.GetSlotCode(stringKeys[i], baseType);
                // Slots whose code can't be resolved are left out of the map.
                if(!string.IsNullOrEmpty(slotKey)){
                    // A code already in the map, for example from the chassis pass, is replaced by
                    // this base's id.
                    equipHash[slotKey] = weaponIds[i];
                }
            }
        }
        return equipHash;
    }

    //再描画
    private void Reposition(){
        // The values are copied so the loop doesn't walk the dictionary itself.
        List<EquipChangeGeneralItemData> keys = new List<EquipChangeGeneralItemData>(usedItems.Values);
        for(int i = keys.Count, j = 0; j < i; j ++){
            keys[j].transform.parent = itemViewArea;
            keys[j].transform.localScale = util.BASE_SIZE;
        }
        // The grid is laid out and the scroll view reset only after every entry is parented and
        // scaled.
        grid.Reposition();
        scroll.ResetPosition();
    }
    //データの全解放
    private void ResetViewArea(){
        // Setting the dummy toggle on first moves the toggle group's selection off the list
        // entries before they are pooled.
        dummyToggle.value = true;
        if(usedItems != null && 0 < usedItems.Count){
            //余ったものを格納する
            List<string> keys = new List<string>(usedItems.Keys);
            for(int i = keys.Count, j = 0; j < i; j ++){
                itemsStok.Add(usedItems[keys[j]]);
                // Each entry is deselected and hidden before it waits in the pool, so a reused
                // entry starts unselected.
                usedItems[keys[j]].SetToggleSelection(false);
                usedItems[keys[j]].VisibleItem(false);
                usedItems.Remove(keys[j]);
            }
        }
    }
    //_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/
    //_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/
    //終了時処理--解放してからだな
    public void Back(){
        // The assembler is destroyed first, then HideModel closes the model viewer.
        setUp.AssemblerDestroy();
        HideModel();
        // Clearing the view data makes the next ViewModel build a new one for the new tank.
        modelViewData = null;
        // Only the G shop changed the scene background, so only it needs to restore the shop's own
        // background.
        if(fittingData.shopItem.shopType.Equals(MLConstantEnum.SHOP_TYPE.G)){
            ShopScene.instance.bgManager.DisplayBg(ShopScene.bgKind);
        }
        m_PanelManager.ShowPanel(listViewObject, false);
        fittingPanelManager.HidePanel(this.gameObject);
    }

    //選んだとき
    public void ItemClick(ItemBase inData){
        // myItem stays null for a non-entry click or an entry with no item, and then the base
        // comparison below is shown again.
        NR_Base myItem = null;
        // This is read before the click updates selectDataItem, so the branches below test the
        // type of the item that was shown before this click.
        NR_Base selectItem = selectDataItem.myData;
        if(inData != null && inData is EquipChangeGeneralItemData){
            EquipChangeGeneralItemData cData = (EquipChangeGeneralItemData)inData;
            myItem = cData.myData;
            if(cData.myData != null){
                selectDataItem.SetData(cData.myData);
                selectDataItem.SetEquipMarkActive(true);
                selectDataItem.ViewData();
            }else{
                selectDataItem.SetDataEmpty();
                selectDataItem.SetEquipMarkActive(false);
            }
            // The slot is copied even for empty entries, so ViewModel uses the last clicked slot.
            selectDataItem.mySlot = cData.mySlot;
        }
        //ステータス情報の再計算と表示
        if(myItem == null){
            // With nothing picked, the views go back to the starting comparison and the before
            // range label is cleared.
            beforeStatusView.Init(beforeParam, StatusViewUi.ViewType.Tank);
            afterStatusView.Init(afterParam, StatusViewUi.ViewType.Tank);
            afterStatusView.SetColors(beforeParam, StatusViewUi.ViewType.Tank);
            beforeAttackType.text = string.Empty;
            return;
        }
        // A fresh copy is used so beforeParam stays unchanged for later clicks.
        Battle2AI.AIFightEngine.CHARADATA_AI beforeChara = new Battle2AI.AIFightEngine.CHARADATA_AI();
        Battle2AI.AIFightEngine.CHARADATA_AI afterChara = null;
        if(viewType.Equals(ViewType.Base)){
            NR_parts_user_tank_base cBase = (NR_parts_user_tank_base)myItem;
            beforeChara.copy(beforeParam);
            // The clicked base is added with its own enhance level, then the shown values and HP
            // are rebuilt the same way as in Init_Base.
            util.AddStatus(beforeChara, cBase.master_data, cBase.enhance_num, false);
            // The shown values (cparam, hp_max) follow param, as in Init_Base.
            beforeChara.cparam.copy(beforeChara.param);
            util.AddSkillParam(beforeChara, true);
            beforeChara.hp_max = beforeChara.param.e_hp;
            // after is shared rather than copied here, because nothing in this branch changes it.
            afterChara = afterParam;
        }else if(viewType.Equals(ViewType.Weapon)){
            NR_parts_user_tank_parts cWeapon = (NR_parts_user_tank_parts)myItem;
            beforeChara.copy(beforeParam);
            //他のパーツをOldには足す
            util.AddStatus(beforeChara, cWeapon.master_data, cWeapon.enhance_num, false);
            // The clicked weapon becomes before's selected weapon, so before shows what the tank
            // fires now.
            util.SelectWeapon(beforeChara, cWeapon.master_data, cWeapon.enhance_num, false);

            afterChara = new Battle2AI.AIFightEngine.CHARADATA_AI();
            afterChara.copy(afterParam);
            //他の装備アイテムを足す
            foreach(EquipChangeGeneralItemData usedItem in usedItems.Values){
                // An entry counts only when its id is null or empty and also differs from the
                // clicked weapon's id.
                if(string.IsNullOrEmpty(usedItem.myId) && !usedItem.myId.Equals(cWeapon.master_data.tank_parts_id)){
                    util.AddStatus(beforeChara, (NR_parts_mst_tank_parts)usedItem.myData, 0, false);
                    util.AddStatus(afterChara, (NR_parts_mst_tank_parts)usedItem.myData, 0, false);
                }
            }
            //特殊表示
            beforeStatusView.Init(beforeChara, cWeapon.master_data);
            afterStatusView.Init(afterChara, StatusViewUi.ViewType.Tank);
            afterStatusView.SetColors(beforeChara, StatusViewUi.ViewType.Tank);
            beforeAttackType.text = MLTextUtility.GetTargetRangeText(cWeapon.master_data.attack_target_type);
            return;
            
        }else if(selectItem is NR_parts_mst_tank_parts){
            NR_parts_mst_tank_parts master = (NR_parts_mst_tank_parts)myItem;
            beforeChara.copy(beforeParam);
            util.AddStatus(beforeChara, master, 0, false);
            afterChara = new Battle2AI.AIFightEngine.CHARADATA_AI();
            afterChara.copy(afterParam);
            //他の装備アイテムを足す
            foreach(EquipChangeGeneralItemData usedItem in usedItems.Values){
                if(string.IsNullOrEmpty(usedItem.myId) && !usedItem.myId.Equals(master.tank_parts_id)){
                    util.AddStatus(beforeChara, (NR_parts_mst_tank_parts)usedItem.myData, 0, false);
                    util.AddStatus(afterChara, (NR_parts_mst_tank_parts)usedItem.myData, 0, false);
                }
            }
        }else if(selectItem is NR_parts_mst_tank_other){
            NR_parts_mst_tank_other master = (NR_parts_mst_tank_other)myItem;
            beforeChara.copy(beforeParam);
            util.AddStatus(beforeChara, master, false);
            afterChara = new Battle2AI.AIFightEngine.CHARADATA_AI();
            afterChara.copy(afterParam);
            //他の装備アイテムを足す
            foreach(EquipChangeGeneralItemData usedItem in usedItems.Values){
                // Same rule as the weapon branch, checked against the other-item master's id.
                if(string.IsNullOrEmpty(usedItem.myId) && !usedItem.myId.Equals(master.tank_other_id)){
                    util.AddStatus(beforeChara, (NR_parts_mst_tank_other)usedItem.myData, false);
                    util.AddStatus(afterChara, (NR_parts_mst_tank_other)usedItem.myData, false);
                }
            }
        }
        // Base and inside equipment reach here; the after view is coloured against the updated
        // before.
        beforeStatusView.Init(beforeChara, StatusViewUi.ViewType.Tank);
        afterStatusView.Init(afterChara, StatusViewUi.ViewType.Tank);
        afterStatusView.SetColors(beforeChara, StatusViewUi.ViewType.Tank);
    }
    //購入待機処理
    public void BuyItem(){
        // Opens the purchase check for quantity 1; Back runs only when the callback reports
        // success.
        myModal.Open<ShopModalBuyChkW>(buyChkW).Args(fittingData.shopItem, 1).Callback(e=>{
            if(e){
                Back();
            }
        });
    }
    //詳細
    public void Detaile()
    {
        // The buy state is read once and passed to the detail modal.
        bool isBuy = AppUtility.IsBuyItem(fittingData.shopItem, fittingData.shopItem.shopType);
        // The modal kind follows the shop type; other shop types keep the kind as it was, which is
        // OK after Init or after an earlier callback.
        if(((MLConstantEnum.SHOP_TYPE)fittingData.shopItem.shopType).Equals(MLConstantEnum.SHOP_TYPE.G)){
            modalManagerForItemDetail.m_kind = ModalItemDetailBase.KIND.BUY;
        }else if(((MLConstantEnum.SHOP_TYPE)fittingData.shopItem.shopType).Equals(MLConstantEnum.SHOP_TYPE.MT)){
            modalManagerForItemDetail.m_kind = ModalItemDetailBase.KIND.BUY_MT;
        }else if(((MLConstantEnum.SHOP_TYPE)fittingData.shopItem.shopType).Equals(MLConstantEnum.SHOP_TYPE.HELPER_POINT))
        {
            modalManagerForItemDetail.m_kind = ModalItemDetailBase.KIND.EXCHANGE;
        }
        // The callback always sets the kind back to OK afterwards, so the next detail view starts
        // in OK mode.
        modalManagerForItemDetail.SetItemId(fittingData.shopItem.itemProperty.item_id, isBuy, e=>{
            // 1＝「装備変更」ボタン
            // 2＝「戻る」ボタン
            // 3＝「買う」ボタン
            // 5=「戻る」ボタン_拡張バージョン
            // 6=「買う」ボタン_拡張バージョン
            if (e == 3 || e == 6)
            {
                BuyItem();
            }
            modalManagerForItemDetail.m_kind = ModalItemDetailBase.KIND.OK;
        });
    }

    //モデルの表示承認ボタン
    public override void ViewModel(){
        //3D表示用の管理
        if(modelViewData == null){
            // The view data is built once per tank and centred on the assembled model; Back clears
            // it.
            modelViewData = new ModelViewData(setUp.myTank.transform, true, ModelViewData.VIEW_POINT.TANK_CENTER);
        }
        // The model view gets the view data through m_ExData, the same way this panel gets its
        // FittingData.
        modelView = fittingPanelManager.ShowPanel(modelViewersObject, false);
        modelView.m_ExData = modelViewData;
        body.SetActive(false);
        modelViewButton.SetActive(false);
        deteileViewButton.SetActive(true);
        // Only weapons are added to the preview; bases were set in MakeEquipList, and inside
        // equipment has no model.
        if(viewType.Equals(ViewType.Weapon)){
            NR_parts_mst_tank_parts master = (NR_parts_mst_tank_parts)fittingData.GetMaster();
            PartData data = partIndex.GetPartData(master);
            PartData baseData = null;
            int slotKey = 0;
            //武器パーツでの試着
            NR_parts_user_tank tankData = Global.param.user.GetUserTankData(myParam.id, true);
            //試着部品の判定
            MLConstantEnum.ITEM_TYPE_TANK_BASE baseKey = MLConstantEnum.ITEM_TYPE_TANK_BASE.CHASSIS;
            // The selected slot is matched by enum name, turret names first and then chassis; if
            // neither matches, baseData stays null and no weapon is attached.
            if(System.Enum.IsDefined(typeof(TankDataUtil.SLOT_NO_TURRET), selectDataItem.mySlot)){
                slotKey = (int)System.Enum.Parse(typeof(TankDataUtil.SLOT_NO_TURRET), selectDataItem.mySlot);
                baseData = baseIndex.GetData(tankData.user_turret_id);
                baseKey = MLConstantEnum.ITEM_TYPE_TANK_BASE.TURRET;
            }else if(System.Enum.IsDefined(typeof(TankDataUtil.SLOT_NO_CHASSIS), selectDataItem.mySlot)){
                slotKey = (int)System.Enum.Parse(typeof(TankDataUtil.SLOT_NO_CHASSIS), selectDataItem.mySlot);
                baseData = baseIndex.GetData(tankData.user_chassis_id);
                baseKey = MLConstantEnum.ITEM_TYPE_TANK_BASE.CHASSIS;
            }
            if(baseData != null){
                // The slot data for this base model, slot number, base type and weapon kind gives
                // the path the weapon model is joined at.
                PartSlotData partSlotData = partIndex.partSlotDataIndex.GetData(baseData.modelName, slotKey, baseKey, (MLConstantEnum.TANK_WEAPON_KIND)master.kind);
                setUp.SetWeapons(data, partSlotData.joinPath, baseData.partType);
            }
        }
        equipdDataItem_modelView.VisibleItem(true);
        modelViewUi.ZoomSilderPointDown();
    }
    //試着室表示終了
    public override void HideModel(){
        // Reverses the show and hide toggles ViewModel set, and hides the item slot in the model
        // view.
        fittingPanelManager.HidePanel(modelViewersObject);
        body.SetActive(true);
        modelViewButton.SetActive(true);
        deteileViewButton.SetActive(false);
        equipdDataItem_modelView.VisibleItem(false);
    }
    /// <summary>
    /// How the tried-on item is handled: as a base part, as a weapon, or as inside equipment with
    /// no model of its own.
    /// </summary>
    private enum ViewType{
        Base,
        Weapon,
        NoModel,
    }
}
