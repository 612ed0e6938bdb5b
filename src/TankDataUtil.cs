/*
 * Keeps one shared store of the player's tanks and turns server user data and master tables into
 * the forms that the tank screens and the battle AI use. Loading runs from LoadAllUserData or
 * LoadUserData into LoadData and CheckAndLoadTankData. Those fill each TankModelData in tankIndex
 * with its chassis, turret and wheel parts, its weapons keyed by join path, its colour and a
 * cached photo. The NoEquiped list methods build candidate lists for equipping from lazily cached
 * dictionaries of unequipped items, which AddEquipData, RemoveEquipData and DeleteEquipChath keep
 * in step. The GetWorkStatus overloads sum base, part, other and avatar stats into a
 * CHARADATA_AI's param, copy param into cparam, apply passive skills to cparam, and may then
 * choose a first weapon whose stats and weapon skills are laid on top. IndexInit must run before
 * the slot and weapon helpers, and a Load method must set tankIndex before the model, photo and
 * slot-match methods read it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System;
/// <summary>
/// 戦車データユーティリティ
/// </summary>
public class TankDataUtil : AssembleyUtil
{
    /// <summary>
    /// シングルトン
    /// </summary>
    private static TankDataUtil instace;

    /// <summary>
    /// 戦車ヘッダ
    /// </summary>
    private TankDataIndex tankIndex;

    /// <summary>
    /// 戦車パーツインデックス
    /// </summary>
    public BasePartsDataIndex partDataIndex;

    /// <summary>
    /// 戦車ボディパーツインデックス
    /// </summary>
    public BasePartsDataIndex baseDataIndex;

    /// <summary>
    /// デカールインデックス
    /// </summary>
    public Dictionary<string, Material> decalDataIndex;

    /// <summary>
    /// 初期化済みフラグ
    /// </summary>
    private bool initFlg;

    /// <summary>
    /// 未装着ベースのキャッシュ
    /// </summary>
    private Dictionary<long, NR_parts_user_tank_base> noEquipBaseChath;

    /// <summary>
    /// 未装着パーツのキャッシュ
    /// </summary>
    private Dictionary<long, NR_parts_user_tank_parts> noEquipPartsnChath;

    /// <summary>
    /// 未装着その他のキャッシュ
    /// </summary>
    private Dictionary<long, NR_parts_user_tank_other> noEquipOtherChath;

    /// <summary>
    /// スロットマスターのキャッシュ
    /// </summary>
    private List<NR_parts_mst_tank_slot> slotMastarChath;

    /// <summary>
    /// 戦車がまだない場合に表示するメッセージ
    /// </summary>
    public string NONE_TANK_MSG = "戦車を所持していません";
    /// <summary>
    /// シャーシオブジェクト名
    /// </summary>
    public string PART_CHASSIS = "Anm_chassis";
    /// <summary>
    /// 砲塔オブジェクト名
    /// </summary>
    public string PART_TURRET = "Anm_turret";
    /// <summary>
    /// 足回りオブジェクト名
    /// </summary>
    public string PART_WHEEL = "Anm_tank_root";

    /// <summary>
    /// Short code for the chassis; it is the same text as the PART_ICON key "ch" and the
    /// BASE_TYPE.ch member name.
    /// </summary>
    public string PART_CH = "ch";
    /// <summary>
    /// Short code for the turret; GetSlotHash compares a part's partType with the name of
    /// BASE_TYPE.tu, which is this same text, to decide whether turret slot codes are used.
    /// </summary>
    public string PART_TU = "tu";

    /// <summary>
    /// 戦車未設定枠
    /// </summary>
    public string NON_SLOT = "0";

    /// <summary>
    /// 戦車パーツアイコン
    /// </summary>
    public Dictionary<string, string> PART_ICON = new Dictionary<string, string>(){
        {"ch", "iEquipT00"},
        {"tu", "iEquipT01"},
        {"ct", "iEquipT02"},
        {"tc", "iArms00"},
        {"td", "iArms01"},
        {"te", "iArms02"},
        {"th", string.Empty}
    };
    /// <summary>
    /// ボディパスフォルダ
    /// </summary>
    private string BODY_PATH = "Tank/";
    /// <summary>
    /// アニメパスフォルダ
    /// </summary>
    public string ANIM_PATH = "Data/Model/TankMotion/";
    /// <summary>
    /// アニメファイル名
    /// </summary>
    /// タンクオール
    public string ANIM_WHEEL = "Tank_all";
    /// <summary>
    /// アニメファイル名
    /// </summary>
    /// タンクシャーシ
    public string ANIM_CHASSIS = "Tank_chassis";
    /// <summary>
    /// アニメファイル名
    /// </summary>
    /// タンク砲塔
    public string ANIM_TURRET = "Tank_turret";
    /// <summary>
    /// アイコン拡張子
    /// </summary>
    public string ICON_PATH = "_icn";
    /// <summary>
    /// 戦車データパス
    /// </summary>
    public string folderPath = string.Empty;
    /// <summary>
    /// 戦車写真保存フォルダ
    /// </summary>
    private string PHOTO_PATH = "PhotoTank";

    /// <summary>
    /// コンストラクタ
    /// </summary>
    private TankDataUtil()
    {

    }

    /// <summary>
    /// シングルトン
    /// </summary>
    public static TankDataUtil Instance
    {
        get
        {
            // The single instance is created on first access, and the constructor is private, so
            // this getter is the only way to reach it; every caller therefore shares the caches,
            // indexes and tankIndex held by this one object.
            if (instace == null)
            {
                instace = new TankDataUtil();
            }

            return instace;
        }
    }

    /// <summary>
    /// パーツ指示書の初期化
    /// </summary>
    public void IndexInit()
    {
        // Runs its body only once: after the first call initFlg stays true, and neither IndexClean
        // nor IndexDataClean resets it, so later calls keep the index objects built here even
        // after those methods have emptied them.
        if (initFlg)
        {
            return;
        }

        partDataIndex = new BasePartsDataIndex();
        baseDataIndex = new BasePartsDataIndex();

        //パーツの部位を参照する指示書はここでロードしておく。
        Entity_partSlotData indexData = Resources.Load<Entity_partSlotData>(RESOCES_DATA_PATH + "PartData/partSlotData");

        // The part index receives the rows of the slot sheet; the base index is not given the rows
        // here and instead shares the part index's partSlotDataIndex two lines below, so both
        // indexes resolve slots through the same table.
        partDataIndex.SetType(1);
        partDataIndex.SetEntity(indexData.param);

        baseDataIndex.SetType(0);
        baseDataIndex.partSlotDataIndex = partDataIndex.partSlotDataIndex;

        // The sheet asset is released right after its rows are handed to SetEntity, so nothing
        // after this point should read indexData.
        Resources.UnloadAsset(indexData);

        // The decal material map starts empty on initialisation.
        decalDataIndex = new Dictionary<string, Material>();

        initFlg = true;

    }

    /// <summary>
    /// パーツ指示書のクリーン
    /// </summary>
    public void IndexClean()
    {
        // Empties only the loadedStrage of each index and keeps the index objects, their slot
        // tables and initFlg, so IndexInit does not rebuild anything afterwards; the null checks
        // let this run even before IndexInit has ever been called.
        if (partDataIndex != null)
        {
            partDataIndex.loadedStrage.Clear();
        }

        if (baseDataIndex != null)
        {
            baseDataIndex.loadedStrage.Clear();
        }
    }
    public void IndexDataClean()
    {
        // Calls each index's own Clean instead of clearing loadedStrage; like IndexClean it leaves
        // initFlg set, so a later IndexInit returns at once and reuses these cleaned objects.
        if (partDataIndex != null)
        {
            partDataIndex.Clean();
        }

        if (baseDataIndex != null)
        {
            baseDataIndex.Clean();
        }
    }
    /// <summary>
    /// アセンブラデストロイ
    /// </summary>
    public void DestroyAssembler()
    {
        // loadr belongs to the base class; it is destroyed and then set to null, so a second call
        // does nothing.
        if (null != loadr)
        {
            loadr.Destroy();
            loadr = null;
        }
    }

    /// <summary>
    /// デカールファイル名の取得
    /// </summary>
    /// <returns>デカールファイル名</returns>
    /// <param name="decalId">デカールコード</param>
    public string GetDecalFileName(string decalId)
    {
        // Appends ICON_PATH to the code, so decal code "d01" gives "d01_icn".
        return decalId + ICON_PATH;
    }

    /// <summary>
    /// デカールのパスデータ
    /// </summary>
    /// <returns>The decal path.</returns>
    public string GetDecalPath
    {
        get
        {
            // Joined from two base-class constants and BODY_PATH, so the path always ends in
            // "Tank/".
            return LOAD_BUNDLE_PATH_DATA + TYPE_MATERIAL + BODY_PATH;
        }
    }

    /// <summary>
    /// デカールマスターを取得
    /// </summary>
    /// <param name="partData">ユーザーベース/パーツ</param>
    /// <param name="decalCode">デカールコード</param>
    public NR_parts_mst_tank_decal GetDecalMaster(NR_Base partData, string decalCode)
    {

        // The master id comes from tank_base_id for a user base or tank_parts_id for a user part;
        // any other NR_Base subtype leaves partsId empty, and the search then matches only master
        // rows whose tank_base_id is empty.
        string partsId = string.Empty;

        if (partData is NR_parts_user_tank_base)
        {
            NR_parts_user_tank_base uPartData = (NR_parts_user_tank_base)partData;
            partsId = uPartData.tank_base_id;
        }
        else if (partData is NR_parts_user_tank_parts)
        {
            NR_parts_user_tank_parts uPartData = (NR_parts_user_tank_parts)partData;
            partsId = uPartData.tank_parts_id;
        }

        // The whole master decal table is copied to a list and scanned in order; the first row
        // whose tank_base_id equals the id and whose decal_code equals decalCode is returned, and
        // null when none match. Part ids are compared against the tank_base_id column as well.
        List<NR_parts_mst_tank_decal> dataChath = new List<NR_parts_mst_tank_decal>(Global.param.master.mst_tank_decal_list.Values);

        NR_parts_mst_tank_decal retData = null;
        int count = dataChath.Count;
        for (int i = 0; i < count; i++)
        {
            if (dataChath[i].tank_base_id.Equals(partsId) && dataChath[i].decal_code.Equals(decalCode))
            {
                retData = dataChath[i];
                break;
            }
        }
        return retData;

    }

    /// <summary>
    /// 全ユーザー戦車を読む
    /// </summary>
    public void LoadAllUserData(System.Action collback = null)
    {

        // tankIndex is taken from TankAssemblerAPI on first use; this method and LoadUserData are
        // the only places that assign it, so one of them must run before UpdateTankData, the photo
        // methods or IsSlotMatch.
        if (null == tankIndex)
        {
            tankIndex = TankAssemblerAPI.TankDatas;
        }

        // First pass over the server's user tanks: an id not yet in tankIndex gets a new
        // TankModelData with parts and photo loaded, while a known id is refreshed through
        // UpdateTankData, which keeps its model and photo.
        Dictionary<long, NR_parts_user_tank> userData = Global.param.user.user_tank_list;
        List<long> userDataKeys = new List<long>(userData.Keys);
        int max = userDataKeys.Count;
        for (int i = 0; i < max; i++)
        {

            // tankIndex is keyed by the id's decimal text while the server list is keyed by long,
            // so tank 42 is stored under "42".
            string id = userDataKeys[i].ToString();

            //リストにIDがなかったら入れる
            if (!tankIndex.tanks.ContainsKey(id))
            {
                TankModelData data = new TankModelData();
                tankIndex.tanks[id] = data;
                data.id = id;
                data.name = userData[userDataKeys[i]].name;
                data.tankParam = new AssembleTankParam();
                data.tankParam.SetData(userDataKeys[i]);
                CheckAndLoadTankData(data.id);
                LoadPhoto(data.id);
            }
            else
            {
                UpdateTankData(userData[userDataKeys[i]]);
            }

        }

        // Second pass drops every tankIndex entry whose key is not numeric or is no longer in the
        // server list. The keys are copied to a list first so entries can be deleted while looping
        // over them.
        List<string> tankIds = new List<string>(tankIndex.tanks.Keys);
        max = tankIds.Count;
        for (int i = 0; i < max; i++)
        {
            long keys = 0;
            if (long.TryParse(tankIds[i], out keys) && userData.ContainsKey(keys))
            {
                continue;
            }
            tankIndex.DeleteData(tankIds[i]);
        }

    }


    /// <summary>
    /// 特定のユーザー戦車を読む
    /// </summary>
    /// <param name="s_key">ユーザー戦車ID</param>
    public void LoadUserData(string s_key, bool modelTakeover = true)
    {
        // Returns without change when the id text is not a number or the server has no tank with
        // that id.
        long l_key = 0;

        if (!long.TryParse(s_key, out l_key))
        {
            return;
        }

        NR_parts_user_tank data = Global.param.user.GetUserTankData(l_key, false);

        if (data == null)
        {
            return;
        }

        if (null == tankIndex)
        {
            tankIndex = TankAssemblerAPI.TankDatas;
        }


        // With modelTakeover the GameObject already held for this id survives: LoadData replaces
        // the whole TankModelData, so the model is read beforehand and written back afterwards.
        // Without it the old entry's model is dropped along with the entry.
        if (modelTakeover)
        {
            GameObject model = null;
            if (tankIndex.tanks.ContainsKey(s_key))
            {
                model = tankIndex.tanks[s_key].model;
            }
            LoadData(s_key, l_key, data.name);
            tankIndex.tanks[s_key].model = model;
        }
        else
        {
            LoadData(s_key, l_key, data.name);
        }

    }

    /// <summary>
    /// 戦車情報を読み込み
    /// </summary>
    /// <param name="s_key">戦車ID</param>
    /// <param name="l_key">戦車ID</param>
    /// <param name="name">名称</param>
    private void LoadData(string s_key, long l_key, string name)
    {
        // Always replaces any entry for s_key with a new TankModelData. tankParam.SetData must
        // come before CheckAndLoadTankData because that method finds the user tank through
        // tankParam's cached id; the photo is loaded last.
        TankModelData data = new TankModelData();
        tankIndex.tanks[s_key] = data;
        data.id = s_key;
        data.name = name;
        data.tankParam = new AssembleTankParam();
        data.tankParam.SetData(l_key);
        CheckAndLoadTankData(data.id);
        LoadPhoto(data.id);
    }

    /// <summary>
    /// 戦車パーツ情報を再読込
    /// </summary>
    /// <param name="tank">ユーザー戦車の情報</param>
    public void UpdateTankData(NR_parts_user_tank tank)
    {
        // Does nothing for a tank that is not yet in tankIndex, so it never adds entries; that is
        // left to the Load methods. tankIndex itself must already be set, since only its tanks
        // field is checked for null.
        string id = tank.user_tank_id.ToString();

        if (null == tankIndex.tanks || !tankIndex.tanks.ContainsKey(id))
        {
            return;
        }

        // Name, tankParam and parts are refreshed in place; the model, the photo and the existing
        // modelData object are kept, which is why no photo reload happens here.
        TankModelData data = tankIndex.tanks[id];
        data.name = tank.name;
        data.tankParam = new AssembleTankParam();
        data.tankParam.SetData(tank.user_tank_id);
        CheckAndLoadTankData(id);

    }

    /// <summary>
    /// 戦車パーツ情報の読み込み
    /// </summary>
    /// <param name="tankId">戦車ID</param>
    private void CheckAndLoadTankData(string tankId)
    {

        // Any exception, for example a tank id missing from tankIndex, is logged and swallowed, so
        // modelData can end up partly updated: fields written before the failing step hold new
        // values and the rest keep their old ones.
        try
        {
            // Called first because baseDataIndex and partDataIndex are read below; after the first
            // call it returns at once.
            IndexInit();

            TankModelData tankModelData = tankIndex.tanks[tankId];

            if (tankModelData.modelData == null)
            {
                tankModelData.modelData = new TankModelStatus();
            }

            TankModelStatus data = tankIndex.tanks[tankId].modelData;
            // The user tank is found by the id cached in tankParam, so tankParam.SetData must
            // already have run for this tank.
            NR_parts_user_tank userData = Global.param.user.GetUserTankData(tankIndex.tanks[tankId].tankParam.userDataCache.id, true);

            Dictionary<string, PartData> partList = data.bodyPartList;

            // An existing bodyPartList is reused and overwritten key by key, so any other keys it
            // already held stay in it.
            if (null == partList)
            {
                partList = new Dictionary<string, PartData>();
                data.bodyPartList = partList;
            }

            //シャーシ取得
            partList[PART_CHASSIS] = baseDataIndex.GetData(userData.user_chassis_id);
            //砲塔取得
            partList[PART_TURRET] = baseDataIndex.GetData(userData.user_turret_id);
            //足回り取得
            partList[PART_WHEEL] = baseDataIndex.GetData(userData.user_wheel_id);

            //やっぱり戦車情報に書き込む
            tankIndex.tanks[tankId].modelData.bodyPartList = partList;

            //ここからは武器リスト
            PartSlotDataIndex partSlots = partDataIndex.partSlotDataIndex;

            Dictionary<string, PartData> sloWapons = new Dictionary<string, PartData>();

            // The chassis entry's param is cast to a user base to reach its master model, so a
            // missing chassis throws here and ends the load through the catch below. defaultSlots
            // maps weapon slot index 0 to 2 to that chassis's slot codes.
            string modelId = ((NR_parts_user_tank_base)partList[PART_CHASSIS].param).master_data.model;
            Dictionary<int, List<string>> defaultSlots = GetSlotHash(partList[PART_CHASSIS], partList[PART_CHASSIS].joinVariations);

            List<long> chassisWeapons = new List<long>();
            chassisWeapons.Add(userData.user_chassis_weapon_id_1);
            chassisWeapons.Add(userData.user_chassis_weapon_id_2);
            chassisWeapons.Add(userData.user_chassis_weapon_id_3);

            // Each GetWeaponList call returns a fresh map that replaces sloWapons; weaponDataList
            // starts as a new list of the chassis weapons and the turret weapons are appended to
            // it.
            sloWapons = GetWeaponList(modelId, chassisWeapons, defaultSlots);

            tankIndex.tanks[tankId].modelData.chassisWeaponList = sloWapons;

            tankIndex.tanks[tankId].modelData.weaponDataList = new List<PartData>(sloWapons.Values);

            // Turret weapons are read only when a turret part is set; otherwise turretWeaponList
            // becomes a new empty map, so no turret weapons from an earlier load remain.
            if (partList.ContainsKey(PART_TURRET) && partList[PART_TURRET] != null)
            {
                modelId = ((NR_parts_user_tank_base)partList[PART_TURRET].param).master_data.model;
                defaultSlots = GetSlotHash(partList[PART_TURRET], partList[PART_TURRET].joinVariations);

                List<long> turretWeapons = new List<long>();
                turretWeapons.Add(userData.user_turret_weapon_id_1);
                turretWeapons.Add(userData.user_turret_weapon_id_2);
                turretWeapons.Add(userData.user_turret_weapon_id_3);

                sloWapons = GetWeaponList(modelId, turretWeapons, defaultSlots);

                tankIndex.tanks[tankId].modelData.turretWeaponList = sloWapons;

                tankIndex.tanks[tankId].modelData.weaponDataList.AddRange(sloWapons.Values);
            }
            else
            {
                tankIndex.tanks[tankId].modelData.turretWeaponList = new Dictionary<string, PartData>();
            }

            if (partList.ContainsKey(PART_TURRET) && partList[PART_TURRET] != null)
            {
                tankIndex.tanks[tankId].modelData.otherWeaponList = new Dictionary<string, PartData>();
            }

            // The colour is converted from the user tank's color field by the base class's
            // ColorConvarter.
            data.myColor = ColorConvarter(userData.color);
        }
        catch (Exception e)
        {
            Debug.Log(e);
        }

    }

    /// <summary>
    /// BaseのSlot情報を元にハッシュリストを作る
    /// </summary>
    /// <returns>The slot hash.</returns>
    /// <param name="partData">パーツデータ</param>
    /// <param name="slot">スロット情報</param>
    public Dictionary<int, List<string>> GetSlotHash(PartData partData, NR_parts_mst_tank_slot slot)
    {
        // Builds a map from slot index 0 to 2 to that slot's codes in the order main, sub,
        // special. A chassis whose main_slot_1 is "2", sub_slot_1 is "0" and se_slot_1 is empty
        // gives entry 0 = ["b", "", ""].
        Dictionary<int, List<string>> slotList = new Dictionary<int, List<string>>();

        // Any partType other than the turret code, including the chassis, is treated as a chassis
        // for code lookup.
        MLConstantEnum.ITEM_TYPE_TANK_BASE type = MLConstantEnum.ITEM_TYPE_TANK_BASE.CHASSIS;

        if (partData.partType.Equals(BASE_TYPE.tu.ToString()))
        {
            type = MLConstantEnum.ITEM_TYPE_TANK_BASE.TURRET;
        }

        List<string> mainSlots = new List<string>();
        mainSlots.Add(slot.main_slot_1);
        mainSlots.Add(slot.main_slot_2);
        mainSlots.Add(slot.main_slot_3);

        List<string> subSlots = new List<string>();
        subSlots.Add(slot.sub_slot_1);
        subSlots.Add(slot.sub_slot_2);
        subSlots.Add(slot.sub_slot_3);

        List<string> seSlots = new List<string>();
        seSlots.Add(slot.se_slot_1);
        seSlots.Add(slot.se_slot_2);
        seSlots.Add(slot.se_slot_3);

        for (int i = 0; i < 3; i++)
        {
            List<string> si = new List<string>();
            si.Add(GetSlotCode(mainSlots[i], type));
            si.Add(GetSlotCode(subSlots[i], type));
            si.Add(GetSlotCode(seSlots[i], type));
            slotList[i] = si;

        }
        return slotList;
    }

    /// <summary>
    /// パーツ武器からスロットデータリストを取得
    /// </summary>
    /// <returns>The weapon list.</returns>
    /// <param name="partId">部位.</param>
    /// <param name="servarWeapons">サーバー上の搭載武器</param>
    /// <param name="slotListHash">指定部位に装備できるパーツかどうかのハッシュ(メイン、サブ、特殊攻撃ごとに、空文字でなければ装着可能)</param>
    public Dictionary<string, PartData> GetWeaponList(string partId, List<long> servarWeapons, Dictionary<int, List<string>> slotListHash)
    {
        // For each of the three server weapon ids, the slot's main, sub and special codes are
        // stored under the names "tc", "td" and "te"; GetDataOfSlotNoAndSlotType then maps those
        // to join paths for the model, and the weapon is kept under a path only if its partType
        // appears in the result. servarWeapons needs at least three entries and slotListHash keys
        // 0, 1 and 2.
        PartSlotDataIndex partSlots = partDataIndex.partSlotDataIndex;

        Dictionary<string, PartData> sloWapons = new Dictionary<string, PartData>();

        Dictionary<string, string> slotList = new Dictionary<string, string>();

        // tc is the base for building WEAPON_TYPE names: tc + 0, + 1 and + 2 give tc, td and te,
        // so those three members must stay consecutive.
        int count = (int)WEAPON_TYPE.tc; //キャスト用int

        for (int i = 0; i < 3; i++)
        {
            //空ならスキップ
            if (servarWeapons[i] == 0)
            {
                continue;
            }

            //パーツ取得
            PartData partData = partDataIndex.GetData(servarWeapons[i]);

            //スロット参照リスト
            List<string> slotNoList = slotListHash[i];

            for (int j = 0; j < 3; j++)
            {

                // Empty codes are not written, so a slot without a sub mount contributes no "td"
                // entry in this pass.
                if (!string.IsNullOrEmpty(slotNoList[j]))
                {
                    int key = count + j;
                    slotList[((WEAPON_TYPE)key).ToString()] = slotNoList[j];
                }

            }

            //指定のパスより識別IDが近い位置にの武器に搭載パーツをセット
            Dictionary<string, PartSlotData> indexData = partSlots.GetDataOfSlotNoAndSlotType(partId, slotList);

            // A weapon whose part data is missing, or whose partType the lookup does not return,
            // is left out; two weapons that land on the same join path leave only the later one.
            if (partData != null && indexData.ContainsKey(partData.partType))
            {
                sloWapons[indexData[partData.partType].joinPath] = partData;
            }
        }

        return sloWapons;

    }

    /// <summary>
    /// ローカル戦車の全パスを取得
    /// </summary>
    /// <returns>The local tank paths.</returns>
    public List<string> GetLocalTankDataPaths(bool nameOnly = false)
    {

        // The folder defaults to persistentDataPath with a trailing slash on first call and is
        // kept in folderPath afterwards; a caller may set folderPath beforehand to search
        // elsewhere.
        if (string.IsNullOrEmpty(folderPath))
        {
            folderPath = Application.persistentDataPath + "/";
        }

        // Lists only files directly in the folder whose names start with "Tank"; subfolders are
        // not searched.
        string[] array = System.IO.Directory.GetFiles(folderPath, "Tank*", System.IO.SearchOption.TopDirectoryOnly);

        List<string> retList = new List<string>(array);

        if (nameOnly)
        {
            int count = retList.Count;
            // With nameOnly the folder path and the four characters of "Tank" are cut off:
            // folderPath "/data/" and file "/data/Tank123" give 6 + 4 = 10 and the name "123".
            int length = folderPath.Length + 4;
            for (int i = 0; i < count; i++)
            {
                retList[i] = retList[i].Substring(length);
            }
        }

        return retList;
    }

    /// <summary>
    /// 写真を取得 時間がかかるので注意.
    /// </summary>
    /// <param name="id">ID.</param>
    /// <param name="collback">パイプクラス</param>
    public void GetPhoto(string id, System.Action collback)
    {
        //画像取得
        TankAssemblerAPI.LoadData(id, (GameObject obj) =>
        {
            // Loads the model through TankAssemblerAPI, detaches it, moves it to the world origin
            // raised by PHOT_STUDIO_POINT and clears its rotation before asking SSController for a
            // capture. When the texture arrives it is stored and saved, the model is handed back
            // with ReturnModel, and collback runs last; the work finishes only when collback runs,
            // not when this method returns.
            SSController s_controller = GetSSController;
            //ポイントに張り付ける
            obj.transform.parent = null;
            obj.transform.position = POINT_ZEOR;
            obj.transform.Translate(0f, s_controller.PHOT_STUDIO_POINT, 0f);
            obj.transform.rotation = ROTATE_IDENTITY;

            s_controller.GetTankSS((Texture2D tex) =>
            {
                //コレクションデータ入れる
                tankIndex.tanks[id].photo = tex;
                tankIndex.tanks[id].modelData.photoBytes = TextureToString(tex);
                SavePhoto(id, tex);
                TankAssemblerAPI.ReturnModel(id);
                collback();
            });
        }, true);

    }

    /// <summary>
    /// 写真を取得 GameObject指定
    /// </summary>
    /// <param name="id">ID.</param>
    /// <param name="obj">GameObject.</param>
    /// <param name="collback">パイプクラス</param>
    public void GetPhoto(string id, GameObject obj, System.Action collback)
    {
        // Same placement and capture as the other overload, but for a caller-supplied object that
        // is not detached from its parent and is not handed back to TankAssemblerAPI afterwards.
        SSController s_controller = GetSSController;
        //ポイントに張り付ける
        obj.transform.position = POINT_ZEOR;
        obj.transform.Translate(0f, s_controller.PHOT_STUDIO_POINT, 0f);
        obj.transform.rotation = ROTATE_IDENTITY;

        s_controller.GetTankSS((Texture2D tex) =>
        {
            //コレクションデータ入れる
            tankIndex.tanks[id].photo = tex;
            tankIndex.tanks[id].modelData.photoBytes = TextureToString(tex);
            SavePhoto(id, tex);

            collback();
        });

    }
    /// <summary>
    /// 画像の保存
    /// </summary>
    /// <param name="id">ID</param>
    /// <param name="photo">Photo.</param>
    public void SavePhoto(string id, Texture2D photo)
    {
        // Stores the texture and its string form on the tank, then writes the string through
        // LocalFileManager under PHOTO_PATH plus the id, e.g. "PhotoTank42" for tank 42, which is
        // the key LoadPhoto reads.
        tankIndex.tanks[id].photo = photo;
        tankIndex.tanks[id].modelData.photoBytes = TextureToString(photo);
        string key = PHOTO_PATH + id;
        LocalFileManager.SaveBF<string>(key, tankIndex.tanks[id].modelData.photoBytes);
    }

    /// <summary>
    /// 画像の読込
    /// </summary>
    /// <param name="id">ID.</param>
    public void LoadPhoto(string id)
    {
        // Reads the string saved under the key SavePhoto writes; a non-empty value is turned back
        // into a texture, otherwise the tank's starter image is used.
        string key = PHOTO_PATH + id;
        string hashData = LocalFileManager.LoadBF<string>(key);

        //キャッシュに画像データがあったら
        if (!string.IsNullOrEmpty(hashData))
        {
            tankIndex.tanks[id].modelData.photoBytes = hashData;
            tankIndex.tanks[id].photo = StringToTexture(hashData);
        }
        else
        {
            // When nothing is saved and the server no longer has the tank, the current photo is
            // left as it is.
            NR_parts_user_tank userData = Global.param.user.GetUserTankData(tankIndex.tanks[id].tankParam.l_id, false);

            if (userData == null)
            {
                return;
            }

            //無かったら初期の画像で差し替える
            tankIndex.tanks[id].photo = GetInitPhoto(userData.init_tank_id);
        }

    }

    /// <summary>
    /// 初期画像の取得
    /// </summary>
    /// <returns>The init photo.</returns>
    /// <param name="id">初期戦車ID</param>
    public Texture2D GetInitPhoto(string id)
    {
        // Looks up the starter tank id under the Resources folder "Data/Image/TankImage/" and
        // falls back to "iconBlank" in the same folder; the result can still be null if that
        // fallback is absent too.
        Texture2D tex = Resources.Load<Texture2D>("Data/Image/TankImage/" + id);

        if (null == tex)
        {
            tex = Resources.Load<Texture2D>("Data/Image/TankImage/iconBlank");
        }

        return tex;
    }

    /// <summary>
    /// そのIDの戦車に乗組できるか
    /// </summary>
    /// <returns><c>true</c>, if ride was ised, <c>false</c> otherwise.</returns>
    /// <param name="id">Identifier.</param>
    public bool IsRideRady(long id)
    {
        // A tank counts as ready to board only when it exists on the server and user_wheel_id is
        // not 0; chassis and turret are not checked.
        NR_parts_user_tank userData = Global.param.user.GetUserTankData(id, false);
        return userData != null && !(0 == userData.user_wheel_id);
    }


    #region データ取得メソッド

    /// <summary>
    /// 未装着リストを参照して、指定の部位リストを取得
    /// </summary>
    /// <returns>指定部位リスト.</returns>
    /// <param name="myTankEquip">My tank equip.</param>
    /// <param name="inType">指定部位</param>
    public List<NR_parts_user_tank_base> GetNoEquipedDatasOfBaseType(TankEquipData myTankEquip, int inType)
    {
        // Returns unequipped bases of the requested type in the order NaturalSort gives their
        // keys, with turret and wheel candidates filtered by the fitted chassis, and the part now
        // fitted in that position placed first.
        List<NR_parts_user_tank_base> retList = new List<NR_parts_user_tank_base>();

        MLConstantEnum.ITEM_TYPE_TANK_BASE partType = (MLConstantEnum.ITEM_TYPE_TANK_BASE)inType;
        long myEqquipID = 0;

        // Picks the id currently fitted in the requested position; for any other type value
        // myEqquipID stays 0.
        switch (partType)
        {
            case MLConstantEnum.ITEM_TYPE_TANK_BASE.CHASSIS:
                myEqquipID = myTankEquip.user_chassis_id;
                break;
            case MLConstantEnum.ITEM_TYPE_TANK_BASE.TURRET:
                myEqquipID = myTankEquip.user_turret_id;
                break;
            case MLConstantEnum.ITEM_TYPE_TANK_BASE.WHEEL:
                myEqquipID = myTankEquip.user_wheel_id;
                break;
        }

        // The unequipped cache is filled from Global on first use and kept; later changes reach it
        // only through AddEquipData and RemoveEquipData, or by dropping it with DeleteEquipChath.
        if (null == noEquipBaseChath)
        {
            noEquipBaseChath = Global.param.user.GetNotEquipUserTankBaseList();
        }
        List<NR_parts_user_tank_base> dataChath = new List<NR_parts_user_tank_base>(noEquipBaseChath.Values);

        // Sorting by rarity only fixes the order in which keys are added below; the order of the
        // returned list comes from NaturalSort.
        dataChath.Sort((NR_parts_user_tank_base a, NR_parts_user_tank_base b) =>
        {
            return a.rarity - b.rarity;
        });

        Dictionary<string, long> keys = new Dictionary<string, long>();

        int count = dataChath.Count;
        for (int i = 0; i < count; i++)
        {
            //レアリティ順に並び替え用のキー
            string key = dataChath[i].name + (99 - dataChath[i].enhance_num) + dataChath[i].user_tank_base_id;
            // Key example: name "Cannon", enhance_num 3 and id 42 give "Cannon9642". Subtracting
            // from 99 puts higher enhancement at a lower number, and the id at the end keeps keys
            // distinct for items sharing a name and level.
            keys[key] = dataChath[i].user_tank_base_id;
        }

        List<long> sorted = NaturalSort(keys);
        foreach (long sortedData in sorted)
        {

            // Items of any other type are skipped.
            if (!inType.Equals(noEquipBaseChath[sortedData].type))
            {
                continue;
            }

            //砲塔に取り付けようとしてる場合
            if (!((MLConstantEnum.ITEM_TYPE_TANK_BASE)inType).Equals(MLConstantEnum.ITEM_TYPE_TANK_BASE.CHASSIS))
            {

                // For turret and wheel, the chassis on myTankEquip decides compatibility: a
                // candidate with a non-empty allowed_tank_id_list is kept only if that text
                // contains the chassis's tank_base_id, which is a substring test, and an empty
                // list accepts any chassis.
                NR_parts_user_tank_base setedData = Global.param.user.GetUserTankBaseData(myTankEquip.user_chassis_id, true);

                string tankId = setedData.tank_base_id;

                if (!string.IsNullOrEmpty(noEquipBaseChath[sortedData].master_data.allowed_tank_id_list)
                    && !noEquipBaseChath[sortedData].master_data.allowed_tank_id_list.Contains(tankId))
                {
                    continue;
                }
            }

            retList.Add(noEquipBaseChath[sortedData]);

        }

        // The fitted part goes to index 0 unless it is already in the list; when the lookup
        // returns null nothing is added.
        NR_parts_user_tank_base curData = Global.param.user.GetUserTankBaseData(myEqquipID, false);

        if (curData != null && !retList.Contains(curData))
        {
            retList.Insert(0, curData);
        }

        return retList;
    }

    /// <summary>
    /// 未装着リストを参照して、指定の武器リストを取得
    /// </summary>
    /// <returns>指定部位リスト.</returns>
    /// <param name="inType">指定部位</param>
    /// <param name="InKind">種類</param>
	public List<NR_parts_user_tank_parts> GetNoEquipedDatasOfWeaponPartType( int inType, int InKind) 
	{

		// Passes straight through to the private filter; unlike the base and built-in variants it
		// does not put the currently fitted item first.
		List<NR_parts_user_tank_parts> retList = GetNoEquipedDatasOfPartType(inType, InKind);

		return retList;
	}

    /// <summary>
    /// 未装着リストを参照して、指定の武器中アタッチリストを取得
    /// </summary>
    /// <returns>指定部位リスト.</returns>
    /// <param name="myTankEquip">My tank equip.</param>
    /// <param name="slotNo">想定する装着枠</param>
    /// <param name="inType">指定部位</param>
    public List<NR_parts_user_tank_parts> GetNoEquipedDatasOfBuiltinPartType(TankEquipData myTankEquip, int slotNo, int inType)
    {
        // Starts from every unequipped part of inType, of all kinds, then narrows accessories and
        // puts the item currently in slotNo first.
        NR_parts_user_tank_parts curData = null;

        List<NR_parts_user_tank_parts> retList = GetNoEquipedDatasOfPartType(inType);

        string user_id = string.Empty;
        long myEqquipID = 0;

        switch (inType)
        {
            case (int)MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT.ACCESSORY:
                Arg arg = new Arg();
                // cmpKind is the kind of the accessory now in slotNo, or 0 when that slot is
                // empty, holds the NONE_EQUIP text or is not numeric.
                user_id = myTankEquip.user_accessory_id_hash[slotNo];
                int cmpKind = 0;

                long parts_id = 0;
                if (!string.IsNullOrEmpty(user_id) && !NONE_EQUIP.ToString().Equals(user_id) && long.TryParse(user_id, out parts_id))
                {

                    NR_parts_user_tank_parts insdData = Global.param.user.GetUserTankPartsData(parts_id, true);
                    cmpKind = insdData.kind;
                }

                //武器判定用
                if (0 < myTankEquip.user_accessory_id_hash.Count)
                {

                    // Collects the kinds fitted in all slots except those sharing cmpKind, then
                    // removes candidates of those kinds. With kind 3 in slot 0 and kind 5 in slot
                    // 1, slotNo 0 gives the set {5}: kind-5 candidates go and kind-3 ones stay, so
                    // the slot can switch to another kind-3 accessory but cannot take a second
                    // kind 5.
                    List<string> sloniArray = new List<string>(myTankEquip.user_accessory_id_hash.Values);

                    arg.equipedKinds = new Dictionary<int, bool>();

                    int count = sloniArray.Count;
                    for (int i = 0; i < count; i++)
                    {

                        if (!string.IsNullOrEmpty(sloniArray[i]) && !NONE_EQUIP.ToString().Equals(sloniArray[i]) && long.TryParse(sloniArray[i], out parts_id))
                        {

                            NR_parts_user_tank_parts insdData = Global.param.user.GetUserTankPartsData(parts_id, true);

                            if (cmpKind.Equals(insdData.kind))
                            {
                                continue;
                            }
                            arg.equipedKinds[insdData.kind] = true;
                        }
                        else
                        {
                            continue;
                        }

                    }


                    // Arg.Pradica is the RemoveAll predicate and reads the equipedKinds filled
                    // just above.
                    retList.RemoveAll(arg.Pradica);


                }

                break;
            case (int)MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT.CUNIT:
                user_id = myTankEquip.user_cunit_id_hash[slotNo];
                break;
            case (int)MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT.ENGINE:
                user_id = myTankEquip.user_engine_id_hash[slotNo];
                break;
            case (int)MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT.ETC:
                user_id = myTankEquip.user_other_id_hash[slotNo];
                break;
            // Any other type keeps user_id empty, so the parse below fails and no current item is
            // added.
            default:
                break;
        }


        // For every handled type the slot's id is parsed; a numeric id whose part data is found is
        // inserted at index 0, after any accessory filtering.
        if (long.TryParse(user_id, out myEqquipID))
        {

            curData = Global.param.user.GetUserTankPartsData(myEqquipID, false);

            if (curData != null)
            {
                retList.Insert(0, curData);
            }

        }

        return retList;
    }

    /// <summary>
    /// 未装着リストを参照して、指定部位のパーツリストを取得
    /// </summary>
    /// <returns>指定部位リスト.</returns>
    /// <param name="inType">指定部位</param>
    /// <param name="inKind">種類 0以下なら全て</param>
    private List<NR_parts_user_tank_parts> GetNoEquipedDatasOfPartType(int inType, int inKind = 0)
    {
        // Same key building and NaturalSort order as the base list; an inKind of 0 or less keeps
        // every kind, a positive value keeps only that kind.
        List<NR_parts_user_tank_parts> retList = new List<NR_parts_user_tank_parts>();

        if (null == noEquipPartsnChath)
        {
            noEquipPartsnChath = Global.param.user.GetNotEquipUserTankPartsList();
        }
        List<NR_parts_user_tank_parts> dataChath = new List<NR_parts_user_tank_parts>(noEquipPartsnChath.Values);

        dataChath.Sort((NR_parts_user_tank_parts a, NR_parts_user_tank_parts b) =>
        {
            return a.rarity - b.rarity;
        });

        Dictionary<string, long> keys = new Dictionary<string, long>();

        int count = dataChath.Count;
        for (int i = 0; i < count; i++)
        {
            //レアリティ順に並び替え用のキー
            string key = dataChath[i].name + (99 - dataChath[i].enhance_num) + dataChath[i].user_tank_parts_id;
            keys[key] = dataChath[i].user_tank_parts_id;
        }

        List<long> sorted = NaturalSort(keys);
        foreach (long sortedData in sorted)
        {

            if (!inType.Equals(noEquipPartsnChath[sortedData].type))
            {
                continue;
            }

            if (inKind <= 0 || inKind.Equals(noEquipPartsnChath[sortedData].kind))
            {
                retList.Add(noEquipPartsnChath[sortedData]);
            }

        }

        return retList;
    }

    /// <summary>
    /// 未装着リストを参照して、その他リストを取る
    /// </summary>
    /// <returns>指定部位リスト.</returns>
    /// <param name="myTankEquip">My tank equip.</param>
    /// <param name="slotNo">想定する装着枠</param>
    public List<NR_parts_user_tank_other> GetNoEquipedDatasOfOtherType(TankEquipData myTankEquip, int slotNo)
    {
        // Lists every unequipped other item with no type filter; the key is just name plus id, so
        // "Amulet" with id 8 gives "Amulet8".
        List<NR_parts_user_tank_other> retList = new List<NR_parts_user_tank_other>();

        if (null == noEquipOtherChath)
        {
            noEquipOtherChath = Global.param.user.GetNotEquipUserTankOtherList();
        }
        List<NR_parts_user_tank_other> dataChath = new List<NR_parts_user_tank_other>(noEquipOtherChath.Values);

        dataChath.Sort((NR_parts_user_tank_other a, NR_parts_user_tank_other b) =>
        {
            return a.rarity - b.rarity;
        });

        Dictionary<string, long> keys = new Dictionary<string, long>();

        int count = dataChath.Count;
        for (int i = 0; i < count; i++)
        {
            //レアリティ順に並び替え用のキー
            string key = dataChath[i].name + dataChath[i].user_tank_other_id;
            keys[key] = dataChath[i].user_tank_other_id;
        }

        List<long> sorted = NaturalSort(keys);
        foreach (long sortedData in sorted)
        {
            retList.Add(noEquipOtherChath[sortedData]);
        }

        // The item in slotNo goes first when its id parses and the lookup returns data.
        string user_id = myTankEquip.user_other_id_hash[slotNo];
        long myEqquipID = 0;

        if (long.TryParse(user_id, out myEqquipID))
        {
            NR_parts_user_tank_other curData = Global.param.user.GetUserTankOtherData(myEqquipID, false);
            if (curData != null)
            {
                retList.Insert(0, curData);
            }
        }


        return retList;
    }


    /// <summary>
    /// 外した装備の追加
    /// </summary>
    /// <param name="data">データ</param>
    public void AddEquipData(NR_Base data)
    {
        // Dispatches on the runtime type to the matching overload; null and any other NR_Base
        // subtype are ignored.
        if (data == null)
        {
            return;
        }

        if (data is NR_parts_user_tank_base)
        {
            NR_parts_user_tank_base base_data = (NR_parts_user_tank_base)data;
            AddEquipData(base_data);
        }
        else if (data is NR_parts_user_tank_parts)
        {
            NR_parts_user_tank_parts parts_data = (NR_parts_user_tank_parts)data;
            AddEquipData(parts_data);
        }
        else if (data is NR_parts_user_tank_other)
        {
            NR_parts_user_tank_other other_data = (NR_parts_user_tank_other)data;
            AddEquipData(other_data);
        }
    }

    /// <summary>
    /// 外した装備の追加 ベース用
    /// </summary>
    /// <param name="data">データ</param>
    public void AddEquipData(NR_parts_user_tank_base data)
    {
        // Patches only a cache that already exists; when it is null the next list call rebuilds it
        // from Global instead. Adding an id already present replaces that entry.
        if (null != noEquipBaseChath)
        {
            noEquipBaseChath[data.user_tank_base_id] = data;
        }
    }

    /// <summary>
    /// 外した装備の追加　パーツ用
    /// </summary>
    /// <param name="data">データ</param>
    public void AddEquipData(NR_parts_user_tank_parts data)
    {
        // Keyed by user_tank_parts_id, so adding an item already in the cache replaces it; a null
        // cache is left for the next list call to build.
        if (null != noEquipPartsnChath)
        {
            noEquipPartsnChath[data.user_tank_parts_id] = data;
        }
    }

    /// <summary>
    /// 外した装備の追加　その他用
    /// </summary>
    /// <param name="data">データ</param>
    public void AddEquipData(NR_parts_user_tank_other data)
    {
        // Keyed by user_tank_other_id; a null cache is left untouched.
        if (null != noEquipOtherChath)
        {
            noEquipOtherChath[data.user_tank_other_id] = data;
        }
    }

    /// <summary>
    /// データの削除
    /// </summary>
    /// <param name="data">データ</param>
    public void RemoveEquipData(NR_Base data)
    {
        // Mirror of AddEquipData: null and unknown subtypes are ignored.
        if (data == null)
        {
            return;
        }

        if (data is NR_parts_user_tank_base)
        {
            NR_parts_user_tank_base base_data = (NR_parts_user_tank_base)data;
            RemoveEquipData(base_data);
        }
        else if (data is NR_parts_user_tank_parts)
        {
            NR_parts_user_tank_parts parts_data = (NR_parts_user_tank_parts)data;
            RemoveEquipData(parts_data);
        }
        else if (data is NR_parts_user_tank_other)
        {
            NR_parts_user_tank_other other_data = (NR_parts_user_tank_other)data;
            RemoveEquipData(other_data);
        }
    }

    /// <summary>
    /// データの削除　ボディ用
    /// </summary>
    /// <param name="data">修正するデータ</param>
    public void RemoveEquipData(NR_parts_user_tank_base data)
    {
        // Removing an id the cache does not hold, or removing while the cache is null, changes
        // nothing.
        if (null != noEquipBaseChath && noEquipBaseChath.ContainsKey(data.user_tank_base_id))
        {
            noEquipBaseChath.Remove(data.user_tank_base_id);
        }
    }

    /// <summary>
    /// データの削除　パーツ用
    /// </summary>
    /// <param name="data">修正するデータ</param>
    public void RemoveEquipData(NR_parts_user_tank_parts data)
    {
        if (null != noEquipPartsnChath && noEquipPartsnChath.ContainsKey(data.user_tank_parts_id))
        {
            noEquipPartsnChath.Remove(data.user_tank_parts_id);
        }
    }
    /// <summary>
    /// データの削除　 その他用
    /// </summary>
    /// <param name="data">修正するデータ</param>
    public void RemoveEquipData(NR_parts_user_tank_other data)
    {
        if (null != noEquipOtherChath && noEquipOtherChath.ContainsKey(data.user_tank_other_id))
        {
            noEquipOtherChath.Remove(data.user_tank_other_id);
        }
    }

    /// <summary>
    /// 装備情報をデストロイ
    /// </summary>
    public void DeleteEquipChath()
    {
        // Clears and drops all three unequipped caches so the next list call reloads them from
        // Global; slotMastarChath and the tank indexes are not affected.
        if (null != noEquipBaseChath)
        {
            noEquipBaseChath.Clear();
            noEquipBaseChath = null;
        }

        if (null != noEquipOtherChath)
        {
            noEquipOtherChath.Clear();
            noEquipOtherChath = null;
        }

        if (null != noEquipPartsnChath)
        {
            noEquipPartsnChath.Clear();
            noEquipPartsnChath = null;
        }
    }


    /// <summary>
    /// ベースのIDが対象身と一致しているか
    /// </summary>
    /// <returns><c>true</c>, if base match was ised, <c>false</c> otherwise.</returns>
    /// <param name="id">識別ID</param>
    /// <param name="type">タイプ</param>
    public bool IsBaseMatch(long id, int type)
    {
        // Answers whether the tank's current chassis accepts a turret or wheel: the chassis
        // master's attach_turret or attach_wheel must equal FIXED_SLOT_CODE.EQUIP. Any other type,
        // chassis included, gives false.
        bool ret = false;

        NR_parts_user_tank userData = Global.param.user.GetUserTankData(id, true);

        NR_parts_user_tank_base chassisData = Global.param.user.GetUserTankBaseData(userData.user_chassis_id, true);

        if (type.Equals((int)MLConstantEnum.ITEM_TYPE_TANK_BASE.TURRET))
        {
            ret = FIXED_SLOT_CODE.EQUIP.Equals((FIXED_SLOT_CODE)chassisData.master_data.attach_turret);
            return ret;
        }

        if (type.Equals((int)MLConstantEnum.ITEM_TYPE_TANK_BASE.WHEEL))
        {
            ret = FIXED_SLOT_CODE.EQUIP.Equals((FIXED_SLOT_CODE)chassisData.master_data.attach_wheel);
            return ret;
        }

        return ret;
    }

    /// <summary>
    /// スロットの月し合わせが合ってるか
    /// </summary>
    /// <returns><c>true</c>, if parts match was ised, <c>false</c> otherwise.</returns>
    /// <param name="id">戦車ID</param>
    /// <param name="typeOrKind">部位または武器種類</param>
    public bool IsSlotMatch(long id, int typeOrKind)
    {
        bool ret = false;

        // tankIndex must already hold this tank, or the indexer throws.
        TankModelData modelData = tankIndex.tanks[id.ToString()];

        //過去の湧き対策でリフレッシュ処理
        NR_parts_user_tank userData = Global.param.user.GetUserTankData(id, true);
        NR_parts_user_tank_base chassisData = Global.param.user.GetUserTankBaseData(userData.user_chassis_id, true);

        switch (typeOrKind)
        {
            case (int)MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT.CUNIT:
                // For the equipment types the answer is whether tankParam exposes a non-empty
                // collection for that type; a null or empty one gives false.
                ret = modelData.tankParam.GetCunitEquip != null && 0 < modelData.tankParam.GetCunitEquip.Count;

                return ret;

            case (int)MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT.ENGINE:
                ret = modelData.tankParam.GetEngineEquip != null && 0 < modelData.tankParam.GetEngineEquip.Count;

                return ret;

            case (int)MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT.ETC:

                ret = modelData.tankParam.GetOtherEquip != null && 0 < modelData.tankParam.GetOtherEquip.Count;

                return ret;

            case (int)MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT.ACCESSORY:

                ret = modelData.tankParam.GetAccEquip != null && 0 < modelData.tankParam.GetAccEquip.Count;
                return ret;

            case (int)WEAPON_TYPE.tc:

                // A main weapon fits when any chassis main slot is set, meaning not empty and not
                // NON_SLOT "0", and the chassis master's attach_weapon flag for that slot is 1;
                // failing that, a fitted turret is checked the same way at its current enhance
                // level. For example main_slot_2 = "3" with attach_weapon_2 = 1 gives true even
                // when slots 1 and 3 are "0".
                NR_parts_mst_tank_slot chassis_slot_data = modelData.tankParam.GetSlotData;

                if ((!string.IsNullOrEmpty(chassis_slot_data.main_slot_1) && !NON_SLOT.Equals(chassis_slot_data.main_slot_1)
                    && chassisData.master_data.attach_weapon_1.Equals(1))
                    || (!string.IsNullOrEmpty(chassis_slot_data.main_slot_2) && !NON_SLOT.Equals(chassis_slot_data.main_slot_2)
                    && chassisData.master_data.attach_weapon_2.Equals(1))
                    || (!string.IsNullOrEmpty(chassis_slot_data.main_slot_3) && !NON_SLOT.Equals(chassis_slot_data.main_slot_3)
                    && chassisData.master_data.attach_weapon_3.Equals(1)))
                {
                    ret = true;
                    return ret;
                }
                else
                {
                    //砲塔が合った場合、そっちもみる
                    if (userData.user_turret_id != 0)
                    {
                        NR_parts_user_tank_base turretData = Global.param.user.GetUserTankBaseData(userData.user_turret_id, true);

                        // The turret's slot row is looked up for its base id at its current
                        // enhance level; GetTankNowSlot returns null when no master row matches
                        // both.
                        NR_parts_mst_tank_slot slot = GetTankNowSlot(turretData.tank_base_id, turretData.enhance_num);

                        if ((!string.IsNullOrEmpty(slot.main_slot_1) && !NON_SLOT.Equals(slot.main_slot_1)
                            && turretData.master_data.attach_weapon_1.Equals(1))
                            || (!string.IsNullOrEmpty(slot.main_slot_2) && !NON_SLOT.Equals(slot.main_slot_2)
                            && turretData.master_data.attach_weapon_2.Equals(1))
                            || (!string.IsNullOrEmpty(slot.main_slot_3) && !NON_SLOT.Equals(slot.main_slot_3)
                            && turretData.master_data.attach_weapon_3.Equals(1)))
                        {
                            ret = true;
                            return ret;
                        }
                    }

                }

                return ret;

            case (int)WEAPON_TYPE.td:

                // Sub weapons use the sub_slot fields with the chassis attach flags; in the turret
                // branch below only the slot fields themselves are tested.
                chassis_slot_data = modelData.tankParam.GetSlotData;

                if ((!string.IsNullOrEmpty(chassis_slot_data.sub_slot_1) && !NON_SLOT.Equals(chassis_slot_data.sub_slot_1)
                    && chassisData.master_data.attach_weapon_1.Equals(1))
                || (!string.IsNullOrEmpty(chassis_slot_data.sub_slot_2) && !NON_SLOT.Equals(chassis_slot_data.sub_slot_2)
                    && chassisData.master_data.attach_weapon_2.Equals(1))
                || (!string.IsNullOrEmpty(chassis_slot_data.sub_slot_3) && !NON_SLOT.Equals(chassis_slot_data.sub_slot_3)
                    && chassisData.master_data.attach_weapon_3.Equals(1)))
                {
                    ret = true;
                    return ret;
                }
                else
                {
                    if (userData.user_turret_id != 0)
                    {

                        NR_parts_user_tank_base turretData = Global.param.user.GetUserTankBaseData(userData.user_turret_id, true);

                        NR_parts_mst_tank_slot slot = GetTankNowSlot(turretData.tank_base_id, turretData.enhance_num);

                        if ((!string.IsNullOrEmpty(slot.sub_slot_1) && !NON_SLOT.Equals(slot.sub_slot_1))
                        || (!string.IsNullOrEmpty(slot.sub_slot_2) && !NON_SLOT.Equals(slot.sub_slot_2))
                        || (!string.IsNullOrEmpty(slot.sub_slot_3) && !NON_SLOT.Equals(slot.sub_slot_3)))
                        {
                            ret = true;
                            return ret;
                        }
                    }
                }

                return ret;

            case (int)WEAPON_TYPE.te:

                // Special weapons follow the main-weapon rule with the se_slot fields, for chassis
                // and turret alike.
                chassis_slot_data = modelData.tankParam.GetSlotData;

                if ((!string.IsNullOrEmpty(chassis_slot_data.se_slot_1) && !NON_SLOT.Equals(chassis_slot_data.se_slot_1)
                    && chassisData.master_data.attach_weapon_1.Equals(1))
                || (!string.IsNullOrEmpty(chassis_slot_data.se_slot_2) && !NON_SLOT.Equals(chassis_slot_data.se_slot_2)
                    && chassisData.master_data.attach_weapon_2.Equals(1))
                || (!string.IsNullOrEmpty(chassis_slot_data.se_slot_3) && !NON_SLOT.Equals(chassis_slot_data.se_slot_3)
                    && chassisData.master_data.attach_weapon_3.Equals(1)))
                {
                    ret = true;
                    return ret;
                }
                else
                {
                    if (userData.user_turret_id != 0)
                    {

                        NR_parts_user_tank_base turretData = Global.param.user.GetUserTankBaseData(userData.user_turret_id, true);

                        NR_parts_mst_tank_slot slot = GetTankNowSlot(turretData.tank_base_id, turretData.enhance_num);

                        if ((!string.IsNullOrEmpty(slot.se_slot_1) && !NON_SLOT.Equals(slot.se_slot_1)
                            && turretData.master_data.attach_weapon_1.Equals(1))
                            || (!string.IsNullOrEmpty(slot.se_slot_2) && !NON_SLOT.Equals(slot.se_slot_2)
                            && turretData.master_data.attach_weapon_2.Equals(1))
                            || (!string.IsNullOrEmpty(slot.se_slot_3) && !NON_SLOT.Equals(slot.se_slot_3)
                            && turretData.master_data.attach_weapon_3.Equals(1)))
                        {
                            ret = true;
                            return ret;
                        }
                    }
                }

                return ret;
        }



        // Type or kind values not listed above give false.
        return ret;
    }

    /// <summary>
    /// 戦車の最大強化数時のスロットの情報を取得
    /// </summary>
    /// <returns>戦車の場合はスロット情報</returns>
    /// <param name="partsId">ID.</param>
    public NR_parts_mst_tank_slot GetTankMaxSlot(string partsId)
    {
        // Scans every master slot row for the base id and keeps the one with the highest
        // enhance_num; because of the <= test, ties go to the later row. Rows at 0, 3 and 5 return
        // the row at 5; no match returns null, and a missing master table returns a new empty row.
        Dictionary<int, NR_parts_mst_tank_slot> slotChath = Global.param.master.mst_tank_slot_list;

        if (null == slotChath)
        {
            return new NR_parts_mst_tank_slot();
        }

        List<NR_parts_mst_tank_slot> dataChath = new List<NR_parts_mst_tank_slot>(slotChath.Values);

        NR_parts_mst_tank_slot retData = null;
        int count = dataChath.Count;
        int max = 0;
        for (int i = 0; i < count; i++)
        {
            if (partsId.Equals(dataChath[i].tank_base_id))
            {
                if (max <= dataChath[i].enhance_num)
                {
                    max = dataChath[i].enhance_num;
                    retData = dataChath[i];
                }
            }
        }
        return retData;
    }

    /// <summary>
    /// 戦車の任意強化数時のスロットの情報を取得
    /// </summary>
    /// <returns>戦車の場合はスロット情報</returns>
    /// <param name="partsId">ID.</param>
    /// <param name="nowEnhance">現在の強化数</param>
    public NR_parts_mst_tank_slot GetTankNowSlot(string partsId, int nowEnhance)
    {
        // The master slot table is copied into slotMastarChath on first call and reused later;
        // DeleteEquipChath does not clear it. Returns the first row matching both the base id and
        // exactly nowEnhance, or null.
        if (null == slotMastarChath)
        {
            slotMastarChath = new List<NR_parts_mst_tank_slot>(Global.param.master.mst_tank_slot_list.Values);
        }

        NR_parts_mst_tank_slot retData = null;
        int count = slotMastarChath.Count;
        int max = 0;
        for (int i = 0; i < count; i++)
        {
            if (partsId.Equals(slotMastarChath[i].tank_base_id) && nowEnhance.Equals(slotMastarChath[i].enhance_num))
            {
                retData = slotMastarChath[i];
                break;
            }
        }
        return retData;
    }

    /// <summary>
    /// アタッチしている番号のコードを取得
    /// </summary>
    /// <returns>The slot code.</returns>
    /// <param name="no">目安の番号.</param>
    /// <param name="type">部位</param>
    public string GetSlotCode(string no, MLConstantEnum.ITEM_TYPE_TANK_BASE type)
    {
        // Turns a one-based slot number text into a code: "1" becomes index 0 and so "a" for a
        // chassis or "n" for a turret. "0", negatives, empty or non-numeric text give an empty
        // string.
        int num = 0;
        string ret = string.Empty;

        if (int.TryParse(no, out num))
        {
            num--;
            ret = GetSlotCode(num, type);
        }

        return ret;
    }


    /// <summary>
    /// アタッチしている番号のコードを取得 num与える前に(-1)しておくこと.
    /// </summary>
    /// <returns>The slot code.</returns>
    /// <param name="no">目安の番号.</param>
    /// <param name="type">部位</param>
    public string GetSlotCode(int no, MLConstantEnum.ITEM_TYPE_TANK_BASE type)
    {
        string ret = string.Empty;

        // Negative indexes give an empty string, as do WHEEL and any other base type. An index
        // past the enum's last member still converts, as the number's own text, so 7 gives "7".
        if (0 > no)
        {
            return ret;
        }

        switch (type)
        {
            case MLConstantEnum.ITEM_TYPE_TANK_BASE.CHASSIS:
                ret = (SLOT_NO_CHASSIS)no + "";
                break;
            case MLConstantEnum.ITEM_TYPE_TANK_BASE.TURRET:
                ret = (SLOT_NO_TURRET)no + "";
                break;
        }

        return ret;
    }


    #endregion

    /// <summary>
    /// TankOtherをいれるデータの変換
    /// </summary>
    /// <returns>The other equip data.</returns>
    /// <param name="inData">変換するデータ</param>
    public string ConvartOtherEquipData(Dictionary<int, string> inData)
    {
        // Joins the values with commas in the order Values enumerates them, writing NONE_EQUIP's
        // text for empty entries. {0:"12", 1:"", 2:"7"} gives "12," plus that text plus ",7"; an
        // empty map gives an empty string and a single entry gives just its value.
        string retValue = string.Empty;

        List<string> diGoods = new List<string>(inData.Values);

        int count = diGoods.Count;

        if (0 >= count)
        {
            return retValue;
        }

        for (int i = 0; i < count; i++)
        {
            if (string.IsNullOrEmpty(diGoods[i]))
            {
                diGoods[i] = NONE_EQUIP.ToString();
            }
        }

        if (2 > count)
        {
            return diGoods[0];
        }

        // The first value is prefixed after the loop so the result has no leading comma.
        for (int i = 1; i < count; i++)
        {
            retValue = retValue + "," + diGoods[i];
        }

        retValue = diGoods[0] + retValue;

        return retValue;
    }
    #region cモデルシェルステータス取得周り

    /// <summary>
    /// Cモデルシェルのステータス取得
    /// </summary>
    /// <returns>The shell json.</returns>
    /// <param name="self">取得Hash</param>
    public string GetShellJson(Dictionary<string, int> self)
    {
        // Copies the pairs into a Hashtable and renders them with SerializeObject; EncodeObject
        // reads that form back into a map.
        return SerializeObject(ToHashtable(self));
    }

    /// <summary>
    /// HashTableに変換する
    /// </summary>
    /// <param name="self">変換するデータ</param>
    public Hashtable ToHashtable(Dictionary<string, int> self)
    {
        var hashtable = new Hashtable();
        foreach (var pair in self)
        {
            hashtable[pair.Key] = pair.Value;
        }
        return hashtable;
    }

    /// <summary>
    /// 連想配列をJSONに変換
    /// </summary>
    /// <returns>JSON文字列</returns>
    /// <param name="anObject">変換するHashtable</param>
    public string SerializeObject(Hashtable anObject)
    {

        // Writes a JSON array holding one single-field object per pair, separated by ", ". Values
        // are turned into strings before AddField, and pair order follows the Hashtable, which is
        // not guaranteed to match the source dictionary's order.
        var sb = new StringBuilder(2000);
        sb.Append("[");
        var enu = anObject.GetEnumerator();
        bool first = true;
        while (enu.MoveNext())
        {
            string key = enu.Key.ToString();
            string value = enu.Value.ToString();
            if (!first)
            {
                sb.Append(", ");
            }
            //子ボーンの情報　数値のみでやりくりしきれなかったので仕方なく
            JSONObject d = new JSONObject(JSONObject.Type.OBJECT);

            d.AddField(key, value);

            sb.Append(d.ToString());

            first = false;
        }
        sb.Append("]");
        return sb.ToString();
    }

    /// <summary>
    /// JSONを解析
    /// </summary>
    /// <returns>変換データ</returns>
    /// <param name="json">対象JSON</param>
    public Dictionary<string, int> EncodeObject(string json)
    {

        // Does not parse JSON structurally: it deletes every bracket, brace and double quote,
        // splits on commas and then on colons, so [{"a":1},{"b":2}] becomes a:1,b:2 and then a =
        // 1, b = 2. Pieces without a colon, with an empty side or with a non-integer value are
        // skipped, a later duplicate key overwrites, and a key holding a comma or colon cannot be
        // read back.
        string getJson = json.Replace(@"[", string.Empty);
        string getJson2 = getJson.Replace(@"]", string.Empty);
        string getJson3 = getJson2.Replace(@"}", string.Empty);
        string getJson4 = getJson3.Replace(@"{", string.Empty);
        string getJson5 = getJson4.Replace(@"""", string.Empty);

        string[] dataBase = getJson5.Split(',');

        int count = dataBase.Length;
        Dictionary<string, int> retValue = new Dictionary<string, int>();
        for (int i = 0; i < count; i++)
        {

            string[] nametxt = dataBase[i].Split(':');

            if (1 < nametxt.Length)
            {
                int num = 0;
                if (!string.IsNullOrEmpty(nametxt[0])
                    && !string.IsNullOrEmpty(nametxt[1])
                    && int.TryParse(nametxt[1], out num))
                {
                    retValue[nametxt[0]] = num;
                }
            }

        }

        return retValue;

    }
    #endregion
    /// <summary>
    /// 戦車のデータをAIに合わせてデータを返す
    /// </summary>
    /// <returns>The work status.</returns>
    /// <param name="t_id">ユーザー戦車ID</param>
    public global::Battle2AI.AIFightEngine.CHARADATA_AI GetWorkStatus(long t_id)
    {

        // Resolves the server tank's ids into user records: chassis, turret and wheel as bases,
        // the six weapon ids plus the accessory, engine and cunit comma lists as parts, and the
        // other list. Ids with no record and list entries that are not numbers are dropped, and
        // this path does not choose a first weapon.
        NR_parts_user_tank m_data = Global.param.user.GetUserTankData(t_id, true);


        List<long> m_tank_base_id_list = new List<long>();

        m_tank_base_id_list.Add(m_data.user_chassis_id);
        m_tank_base_id_list.Add(m_data.user_turret_id);
        m_tank_base_id_list.Add(m_data.user_wheel_id);

        List<NR_parts_user_tank_base> m_tank_base_data_list_list = new List<NR_parts_user_tank_base>();

        //ベースデータ取得
        foreach (long id in m_tank_base_id_list)
        {

            NR_parts_user_tank_base tmdata = Global.param.user.GetUserTankBaseData(id, false);

            if (null != tmdata)
            {
                m_tank_base_data_list_list.Add(tmdata);
            }

        }


        // The id list is reused for each group, so it is cleared between groups.
        m_tank_base_id_list.Clear();


        m_tank_base_id_list.Add(m_data.user_chassis_weapon_id_1);
        m_tank_base_id_list.Add(m_data.user_chassis_weapon_id_2);
        m_tank_base_id_list.Add(m_data.user_chassis_weapon_id_3);
        m_tank_base_id_list.Add(m_data.user_turret_weapon_id_1);
        m_tank_base_id_list.Add(m_data.user_turret_weapon_id_2);
        m_tank_base_id_list.Add(m_data.user_turret_weapon_id_3);

        if (!string.IsNullOrEmpty(m_data.user_accessory_id_list))
        {
            m_tank_base_id_list.AddRange(StringList_to_longList(new List<string>(m_data.user_accessory_id_list.Split(','))));
        }

        if (!string.IsNullOrEmpty(m_data.user_engine_id_list))
        {
            m_tank_base_id_list.AddRange(StringList_to_longList(new List<string>(m_data.user_engine_id_list.Split(','))));
        }

        if (!string.IsNullOrEmpty(m_data.user_cunit_id_list))
        {
            m_tank_base_id_list.AddRange(StringList_to_longList(new List<string>(m_data.user_cunit_id_list.Split(','))));
        }

        List<NR_parts_user_tank_parts> m_tank_parts_data_list_list = new List<NR_parts_user_tank_parts>();

        //パーツデータ取得
        foreach (long id in m_tank_base_id_list)
        {

            NR_parts_user_tank_parts tmdata = Global.param.user.GetUserTankPartsData(id, false);

            if (null != tmdata)
            {
                m_tank_parts_data_list_list.Add(tmdata);
            }

        }

        m_tank_base_id_list.Clear();

        if (!string.IsNullOrEmpty(m_data.user_other_id_list))
        {
            m_tank_base_id_list.AddRange(StringList_to_longList(new List<string>(m_data.user_other_id_list.Split(','))));
        }

        List<NR_parts_user_tank_other> m_tank_other_data_list_list = new List<NR_parts_user_tank_other>();

        //その他データ取得
        foreach (long id in m_tank_base_id_list)
        {

            NR_parts_user_tank_other tmdata = Global.param.user.GetUserTankOtherData(id, false);

            if (null != tmdata)
            {
                m_tank_other_data_list_list.Add(tmdata);
            }

        }

        NR_parts_user_tank_base[] m_tank_base_data_list = m_tank_base_data_list_list.ToArray();
        NR_parts_user_tank_parts[] m_tank_parts_data_list = m_tank_parts_data_list_list.ToArray();
        NR_parts_user_tank_other[] m_tank_other_data_list = m_tank_other_data_list_list.ToArray();

        //並べたデータを考慮して参照配列を作る
        WorkStatusData arg = new WorkStatusData(m_data, m_tank_base_data_list, m_tank_parts_data_list, m_tank_other_data_list);

        return GetWorkStatus(arg);
    }

    /// <summary>
    /// 戦車のデータをAIに合わせてデータを返す
    /// </summary>
    /// <returns>The work status.</returns>
    /// <param name="data">戦車装備情報</param>
    public global::Battle2AI.AIFightEngine.CHARADATA_AI GetWorkStatus(TankEquipData data)
    {

        // Same collection as the id-based overload, but ids are read from the TankEquipData fields
        // and slot maps instead of the server tank; the tank record itself comes from data.tank.
        NR_parts_user_tank m_data = data.tank;


        List<long> m_tank_base_id_list = new List<long>();

        m_tank_base_id_list.Add(data.user_chassis_id);
        m_tank_base_id_list.Add(data.user_turret_id);
        m_tank_base_id_list.Add(data.user_wheel_id);

        List<NR_parts_user_tank_base> m_tank_base_data_list_list = new List<NR_parts_user_tank_base>();

        //ベースデータ取得
        foreach (long id in m_tank_base_id_list)
        {

            NR_parts_user_tank_base tmdata = Global.param.user.GetUserTankBaseData(id, false);

            if (null != tmdata)
            {
                m_tank_base_data_list_list.Add(tmdata);
            }

        }


        m_tank_base_id_list.Clear();

        // Weapon lists are added whole, while slot map values are parsed as longs and entries that
        // are not numbers are dropped.
        m_tank_base_id_list.AddRange(data.user_chassis_weapons);
        m_tank_base_id_list.AddRange(data.user_turret_weapons);
        m_tank_base_id_list.AddRange(StringList_to_longList(new List<string>(data.user_cunit_id_hash.Values)));
        m_tank_base_id_list.AddRange(StringList_to_longList(new List<string>(data.user_engine_id_hash.Values)));
        m_tank_base_id_list.AddRange(StringList_to_longList(new List<string>(data.user_accessory_id_hash.Values)));

        List<NR_parts_user_tank_parts> m_tank_parts_data_list_list = new List<NR_parts_user_tank_parts>();

        //パーツデータ取得
        foreach (long id in m_tank_base_id_list)
        {

            NR_parts_user_tank_parts tmdata = Global.param.user.GetUserTankPartsData(id, false);

            if (null != tmdata)
            {
                m_tank_parts_data_list_list.Add(tmdata);
            }

        }

        m_tank_base_id_list.Clear();

        m_tank_base_id_list.AddRange(StringList_to_longList(new List<string>(data.user_other_id_hash.Values)));

        List<NR_parts_user_tank_other> m_tank_other_data_list_list = new List<NR_parts_user_tank_other>();

        //その他データ取得
        foreach (long id in m_tank_base_id_list)
        {

            NR_parts_user_tank_other tmdata = Global.param.user.GetUserTankOtherData(id, false);

            if (null != tmdata)
            {
                m_tank_other_data_list_list.Add(tmdata);
            }

        }

        NR_parts_user_tank_base[] m_tank_base_data_list = m_tank_base_data_list_list.ToArray();
        NR_parts_user_tank_parts[] m_tank_parts_data_list = m_tank_parts_data_list_list.ToArray();
        NR_parts_user_tank_other[] m_tank_other_data_list = m_tank_other_data_list_list.ToArray();

        //並べたデータを考慮して参照配列を作る
        WorkStatusData arg = new WorkStatusData(m_data, m_tank_base_data_list, m_tank_parts_data_list, m_tank_other_data_list);

        return GetWorkStatus(arg);
    }
    /// <summary>
    /// マスターからステータスを作る
    /// </summary>
    /// <returns>The work status.</returns>
    /// <param name="init">NR_parts_mst_init_tank テーブルのデータ</param>
    public global::Battle2AI.AIFightEngine.CHARADATA_AI GetWorkStatus(NR_parts_mst_init_tank init)
    {

        // Builds AI data for a starter tank from master rows alone: id 0, lp 0 of 5, every skill
        // at init.skill_level and every item at enhance level 0.
        global::Battle2AI.AIFightEngine.CHARADATA_AI i_ai = new global::Battle2AI.AIFightEngine.CHARADATA_AI();

        i_ai.id = 0;
        i_ai.name = init.name;
        i_ai.param = new Battle2AI.AIFightEngine.PARAM_AI();
        i_ai.hp = 0;
        i_ai.hp_max = 0;
        i_ai.lp = 0;
        i_ai.lp_max = 5;
        i_ai.skillEntry = new List<global::Battle2AI.AIFightEngine.SKILL>();

        List<string> m_tank_base_id_list = new List<string>();

        m_tank_base_id_list.Add(init.chassis_id);
        m_tank_base_id_list.Add(init.turret_id);
        m_tank_base_id_list.Add(init.wheel_id);

        List<NR_parts_mst_tank_base> m_tank_base_data_list_list = new List<NR_parts_mst_tank_base>();

        //ベースデータ取得
        foreach (string id in m_tank_base_id_list)
        {

            // Empty master ids are skipped, as are ids with no master row.
            if (string.IsNullOrEmpty(id))
                continue;

            NR_parts_mst_tank_base tmdata = Global.param.master.GetMstTankBaseData(id, false);

            if (null != tmdata)
            {
                m_tank_base_data_list_list.Add(tmdata);
            }
        }


        //いったんスキルの積み込み
        foreach (NR_parts_mst_tank_base tm in m_tank_base_data_list_list)
        {

            if (!string.IsNullOrEmpty(tm.skill_id_1))
            {
                i_ai.skillEntry.Add(GetSkill(tm.skill_id_1, init.skill_level));
            }

            if (!string.IsNullOrEmpty(tm.skill_id_2))
            {
                i_ai.skillEntry.Add(GetSkill(tm.skill_id_2, init.skill_level));
            }

            if (!string.IsNullOrEmpty(tm.skill_id_3))
            {
                i_ai.skillEntry.Add(GetSkill(tm.skill_id_3, init.skill_level));
            }

        }



        // Parts are gathered as turret weapons, then chassis weapons, then the cunit, engine and
        // accessory lists; SelectFastweapon below takes the first weapon of a kind in this order,
        // so turret weapons win.
        m_tank_base_id_list.Clear();

        m_tank_base_id_list.Add(init.turret_weapon_id_1);
        m_tank_base_id_list.Add(init.turret_weapon_id_2);
        m_tank_base_id_list.Add(init.turret_weapon_id_3);
        m_tank_base_id_list.Add(init.chassis_weapon_id_1);
        m_tank_base_id_list.Add(init.chassis_weapon_id_2);
        m_tank_base_id_list.Add(init.chassis_weapon_id_3);


        if (!string.IsNullOrEmpty(init.cunit_id_list))
        {
            m_tank_base_id_list.AddRange(new List<string>(init.cunit_id_list.Split(',')));
        }

        if (!string.IsNullOrEmpty(init.engine_id_list))
        {
            m_tank_base_id_list.AddRange(new List<string>(init.engine_id_list.Split(',')));
        }

        if (!string.IsNullOrEmpty(init.accessory_id_list))
        {
            m_tank_base_id_list.AddRange(new List<string>(init.accessory_id_list.Split(',')));
        }

        List<NR_parts_mst_tank_parts> m_tank_parts_data_list_list = new List<NR_parts_mst_tank_parts>();

        //パーツデータ取得
        foreach (string id in m_tank_base_id_list)
        {

            if (string.IsNullOrEmpty(id))
                continue;

            NR_parts_mst_tank_parts tmdata = Global.param.master.GetMstTankPartsData(id, false);

            if (null != tmdata)
            {
                m_tank_parts_data_list_list.Add(tmdata);
            }
        }

        //ベース・パーツのスキルを積んであげる
        foreach (NR_parts_mst_tank_parts tp in m_tank_parts_data_list_list)
        {

            if (!string.IsNullOrEmpty(tp.skill_id_1))
            {
                i_ai.skillEntry.Add(GetSkill(tp.skill_id_1, init.skill_level));
            }

            if (!string.IsNullOrEmpty(tp.skill_id_2))
            {
                i_ai.skillEntry.Add(GetSkill(tp.skill_id_2, init.skill_level));
            }

            if (!string.IsNullOrEmpty(tp.skill_id_3))
            {
                i_ai.skillEntry.Add(GetSkill(tp.skill_id_3, init.skill_level));
            }
        }

        //データ加算
        foreach (NR_parts_mst_tank_base tm in m_tank_base_data_list_list)
        {
            AddStatus(i_ai, tm, 0, true, null);
        }

        foreach (NR_parts_mst_tank_parts tp in m_tank_parts_data_list_list)
        {

            // Weapons add no stats here; a weapon's stats are added only when SelectFastweapon
            // picks it.
            if (((int)MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT.WEAPON).Equals(tp.type))
            {
                continue;
            }

            AddStatus(i_ai, tp, 0, true, null);
        }




        m_tank_base_id_list.Clear();

        if (!string.IsNullOrEmpty(init.other_id_list))
        {
            m_tank_base_id_list.AddRange(new List<string>(init.other_id_list.Split(',')));
        }

        List<NR_parts_mst_tank_other> m_tank_other_data_list_list = new List<NR_parts_mst_tank_other>();

        //その他データ取得
        foreach (string id in m_tank_base_id_list)
        {


            // Other entries with no master row are skipped.
            NR_parts_mst_tank_other tmdata = Global.param.master.GetMstTankOtherData(id, false);

            if (null != tmdata)
            {
                m_tank_other_data_list_list.Add(tmdata);
            }
        }


        //複製する
        i_ai.cparam.copy(i_ai.param);
        

        //武器はしばらくここで固定～ベース→パーツ・その他・スキルの順で決め打ち
        foreach (NR_parts_mst_tank_other to in m_tank_other_data_list_list)
        {
            AddStatus(i_ai, to, false, null);
        }

        AddSkillParam(i_ai, true, null);

        //WORKASAPDATA用のデータ　＆　高速武器決定
        // As for a user tank, the weapon comes last: SelectWeapon copies param into cparam again
        // and applies the skills itself, so they are applied once.
        SelectFastweapon(i_ai, m_tank_parts_data_list_list.ToArray());

        //Hpは別処理
        i_ai.hp_max = i_ai.cparam.e_hp;
        // For a starter tank hp_max is read from cparam, so a passive HP skill applied there
        // counts; both values are set after the weapon choice and replace the ones SelectWeapon
        // wrote.
        i_ai.hp = i_ai.hp_max;

        return i_ai;
    }

    /// <summary>
    /// 文字列のリストを数値化できるものだけlongのリストに変換する
    /// </summary>
    /// <returns>long化したList</returns>
    /// <param name="soruce">元になる文字列のリスト</param>
    private List<long> StringList_to_longList(List<string> soruce)
    {
        // Keeps only entries long.TryParse accepts, so "12,,x,7" split on commas yields 12 and 7.
        List<long> retData = new List<long>();

        foreach (string name in soruce)
        {
            long num = 0;
            if (long.TryParse(name, out num))
            {
                retData.Add(num);
            }
        }
        return retData;
    }

    /// <summary>
    /// 戦車のデータをAIに合わせてデータを返す
    /// </summary>
    /// <returns>The work status.</returns>
    /// <param name="i_data">戦車情報</param>
    /// <param name="i_data_array_base">ベース情報</param>
    /// <param name="i_data_array_parts">パーツ情報</param>
    /// <param name="i_data_array_other">その他情報</param>
    public global::Battle2AI.AIFightEngine.CHARADATA_AI GetWorkStatus(NR_parts_user_tank i_data, NR_parts_user_tank_base[] i_data_array_base, NR_parts_user_tank_parts[] i_data_array_parts, NR_parts_user_tank_other[] i_data_array_other)
    {
        //並べたデータを考慮して参照配列を作る
        WorkStatusData arg = new WorkStatusData(i_data, i_data_array_base, i_data_array_parts, i_data_array_other);

        //並べたデータを考慮して参照配列を作る
        global::Battle2AI.AIFightEngine.CHARADATA_AI i_ai = GetWorkStatus(arg);

        // Unlike the id and TankEquipData overloads, this one also picks a first weapon from the
        // parts array in array order: the first main weapon, else sub, else special.
        SelectFastweapon(i_ai, i_data_array_parts);

        return i_ai;
    }




    /// <summary>
    /// 戦車のデータをAIに合わせてデータを返す
    /// </summary>
    /// <returns>The work status.</returns>
    /// <param name="data">戦車情報</param>
    /// <param name="isRide">乗組しているかどうか</param>
    /// <param name="avatar">乗組している場合のアバター情報</param>
    public global::Battle2AI.AIFightEngine.CHARADATA_AI GetWorkStatus(WorkStatusData data, bool isRide = false, global::Battle2AI.AIFightEngine.CHARADATA_AI avatar = null)
    {

        // Works in a fixed order: skills from all bases and parts, weapons included, are listed;
        // stats from bases and non-weapon parts at their enhance levels, other items and, when
        // given, the avatar are summed into param; param is copied to cparam; passive skills then
        // change only cparam.
        global::Battle2AI.AIFightEngine.CHARADATA_AI i_ai = new global::Battle2AI.AIFightEngine.CHARADATA_AI();

        i_ai.id = data.m_data.user_tank_id;
        i_ai.name = data.m_data.name;
        i_ai.param = new Battle2AI.AIFightEngine.PARAM_AI();
        i_ai.hp = 0;
        i_ai.hp_max = 0;
        i_ai.lp = data.m_data.lp;
        i_ai.lp_max = 5;
        // dead is true when the server state equals the STATE member 中破.
        i_ai.dead = data.m_data.state.Equals((int)NR_parts_user_tank.STATE.中破);
        i_ai.skillEntry = new List<global::Battle2AI.AIFightEngine.SKILL>();


        foreach (NR_parts_user_tank_base b_data in data.m_data_array_base)
        {
            //ユーザー戦車シャーシのスキルIDが参照可能だったら
            if (!string.IsNullOrEmpty(b_data.master_data.skill_id_1))
            {
                i_ai.skillEntry.Add(GetSkill(b_data.master_data.skill_id_1, b_data.skill_level));
            }

            if (!string.IsNullOrEmpty(b_data.master_data.skill_id_2))
            {
                i_ai.skillEntry.Add(GetSkill(b_data.master_data.skill_id_2, b_data.skill_level));
            }

            if (!string.IsNullOrEmpty(b_data.master_data.skill_id_3))
            {
                i_ai.skillEntry.Add(GetSkill(b_data.master_data.skill_id_3, b_data.skill_level));
            }
        }

        foreach (NR_parts_user_tank_parts p_data in data.m_data_array_parts)
        {
            if (!string.IsNullOrEmpty(p_data.master_data.skill_id_1))
            {
                i_ai.skillEntry.Add(GetSkill(p_data.master_data.skill_id_1, p_data.skill_level));
            }

            if (!string.IsNullOrEmpty(p_data.master_data.skill_id_2))
            {
                i_ai.skillEntry.Add(GetSkill(p_data.master_data.skill_id_2, p_data.skill_level));
            }

            if (!string.IsNullOrEmpty(p_data.master_data.skill_id_3))
            {
                i_ai.skillEntry.Add(GetSkill(p_data.master_data.skill_id_3, p_data.skill_level));
            }
        }

        foreach (NR_parts_user_tank_base b_data in data.m_data_array_base)
        {
            //ベースのステータスを加算
            AddStatus(i_ai, b_data.master_data, b_data.enhance_num, isRide, avatar);
        }

        foreach (NR_parts_user_tank_parts p_data in data.m_data_array_parts)
        {

            if (((int)MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT.WEAPON).Equals(p_data.type))
            {
                continue;
            }

            //武器以外のパーツのステータスを加算
            AddStatus(i_ai, p_data.master_data, p_data.enhance_num, isRide, avatar);
        }

        foreach (NR_parts_user_tank_other o_data in data.m_data_array_other)
        {
            AddStatus(i_ai, o_data.master_data, isRide, avatar);
        }

        if (avatar != null)
        {

            AddStatus(i_ai, avatar);

        }

        i_ai.cparam.copy(i_ai.param);

        // isRide is passed as true whatever the argument was, so the avatar's boarding skills
        // apply whenever an avatar is given.
        AddSkillParam(i_ai, true, avatar);

        // hp_max is read from param, without skill effects, and hp starts full.
        i_ai.hp_max = i_ai.param.e_hp;
        i_ai.hp = i_ai.hp_max;

        return i_ai;
    }



    #region AIに加算するパラメータ

    /// <summary>
    /// ベース
    /// </summary>
    /// <param name="ai">対象のAI</param>
    /// <param name="e">加算するデータ</param>
    /// <param name="enhance_num">強化数</param>
    public void AddStatus(global::Battle2AI.AIFightEngine.CHARADATA_AI ai, NR_parts_mst_tank_base e, int enhance_num, bool isRide = false, global::Battle2AI.AIFightEngine.CHARADATA_AI avatar = null)
    {

        // Each stat is added after MLCalculateUtil.GetEnhanceParam scales it by enhance_num, and
        // the master's sp column feeds e_hp. hit and offense are added a second time into hit2 and
        // offense2, while attribute and ailment values go through AIFightEngine.paramAdd instead
        // of plain addition.
        ai.param.e_hp += MLCalculateUtil.GetEnhanceParam(e.sp, enhance_num);
        ai.param.perception += MLCalculateUtil.GetEnhanceParam(e.perception, enhance_num);
        ai.param.combat += MLCalculateUtil.GetEnhanceParam(e.combat, enhance_num);
        ai.param.operation += MLCalculateUtil.GetEnhanceParam(e.operation, enhance_num);
        ai.param.lucky += MLCalculateUtil.GetEnhanceParam(e.lucky, enhance_num);

        ai.param.hit += MLCalculateUtil.GetEnhanceParam(e.hit, enhance_num);//命中
        ai.param.offense += MLCalculateUtil.GetEnhanceParam(e.offense, enhance_num);//攻撃
        ai.param.avoidance += MLCalculateUtil.GetEnhanceParam(e.avoidance, enhance_num);//回避
        ai.param.defense += MLCalculateUtil.GetEnhanceParam(e.defense, enhance_num);//防御
        ai.param.speed += MLCalculateUtil.GetEnhanceParam(e.speed, enhance_num);//移動速度
        ai.param.critical += MLCalculateUtil.GetEnhanceParam(e.critical, enhance_num);//必殺

        ai.param.hit2 += MLCalculateUtil.GetEnhanceParam(e.hit, enhance_num);//命中
        ai.param.offense2 += MLCalculateUtil.GetEnhanceParam(e.offense, enhance_num);//攻撃

        ai.param.attr_normal = global::Battle2AI.AIFightEngine.paramAdd(ai.param.attr_normal, e.attr_normal);
        ai.param.attr_fire = global::Battle2AI.AIFightEngine.paramAdd(ai.param.attr_fire, e.attr_fire);
        ai.param.attr_cold = global::Battle2AI.AIFightEngine.paramAdd(ai.param.attr_cold, e.attr_cold);
        ai.param.attr_electric = global::Battle2AI.AIFightEngine.paramAdd(ai.param.attr_electric, e.attr_electric);
        ai.param.attr_lazer = global::Battle2AI.AIFightEngine.paramAdd(ai.param.attr_lazer, e.attr_lazer);
        ai.param.attr_sonic = global::Battle2AI.AIFightEngine.paramAdd(ai.param.attr_sonic, e.attr_sonic);
        ai.param.attr_air = global::Battle2AI.AIFightEngine.paramAdd(ai.param.attr_air, e.attr_air);
        ai.param.attr_water = global::Battle2AI.AIFightEngine.paramAdd(ai.param.attr_water, e.attr_water);
        ai.param.abnr_poison = global::Battle2AI.AIFightEngine.paramAdd(ai.param.abnr_poison, e.abnr_poison);
        ai.param.abnr_acid = global::Battle2AI.AIFightEngine.paramAdd(ai.param.abnr_acid, e.abnr_acid);
        ai.param.abnr_paralysis = global::Battle2AI.AIFightEngine.paramAdd(ai.param.abnr_paralysis, e.abnr_paralysis);
        ai.param.abnr_sleep = global::Battle2AI.AIFightEngine.paramAdd(ai.param.abnr_sleep, e.abnr_sleep);
        ai.param.abnr_chaos = global::Battle2AI.AIFightEngine.paramAdd(ai.param.abnr_chaos, e.abnr_chaos);
        ai.param.abnr_flame = global::Battle2AI.AIFightEngine.paramAdd(ai.param.abnr_flame, e.abnr_flame);
        ai.param.abnr_freeze = global::Battle2AI.AIFightEngine.paramAdd(ai.param.abnr_freeze, e.abnr_freeze);
        ai.param.abnr_exclude = global::Battle2AI.AIFightEngine.paramAdd(ai.param.abnr_exclude, e.abnr_exclude);
        ai.param.abnr_gas = global::Battle2AI.AIFightEngine.paramAdd(ai.param.abnr_gas, e.abnr_gas);
    }


    /// <summary>
    /// パーツ
    /// </summary>
    /// <param name="ai">対象のAI</param>
    /// <param name="e">加算するデータ</param>    
    /// <param name="enhance_num">強化数</param>
    public void AddStatus(global::Battle2AI.AIFightEngine.CHARADATA_AI ai, NR_parts_mst_tank_parts e, int enhance_num, bool isRide = false, global::Battle2AI.AIFightEngine.CHARADATA_AI avatar = null)
    {

        // Same sums as the base overload, for a master part row at its enhance level.
        ai.param.e_hp += MLCalculateUtil.GetEnhanceParam(e.sp, enhance_num);
        ai.param.perception += MLCalculateUtil.GetEnhanceParam(e.perception, enhance_num);
        ai.param.combat += MLCalculateUtil.GetEnhanceParam(e.combat, enhance_num);
        ai.param.operation += MLCalculateUtil.GetEnhanceParam(e.operation, enhance_num);
        ai.param.lucky += MLCalculateUtil.GetEnhanceParam(e.lucky, enhance_num);

        ai.param.hit += MLCalculateUtil.GetEnhanceParam(e.hit, enhance_num);//命中
        ai.param.offense += MLCalculateUtil.GetEnhanceParam(e.offense, enhance_num);//攻撃
        ai.param.avoidance += MLCalculateUtil.GetEnhanceParam(e.avoidance, enhance_num);//回避
        ai.param.defense += MLCalculateUtil.GetEnhanceParam(e.defense, enhance_num);//防御
        ai.param.speed += MLCalculateUtil.GetEnhanceParam(e.speed, enhance_num);//移動速度
        ai.param.critical += MLCalculateUtil.GetEnhanceParam(e.critical, enhance_num);//必殺

        ai.param.hit2 += MLCalculateUtil.GetEnhanceParam(e.hit, enhance_num);//命中
        ai.param.offense2 += MLCalculateUtil.GetEnhanceParam(e.offense, enhance_num);//攻撃

        ai.param.attr_normal = global::Battle2AI.AIFightEngine.paramAdd(ai.param.attr_normal, e.attr_normal);
        ai.param.attr_fire = global::Battle2AI.AIFightEngine.paramAdd(ai.param.attr_fire, e.attr_fire);
        ai.param.attr_cold = global::Battle2AI.AIFightEngine.paramAdd(ai.param.attr_cold, e.attr_cold);
        ai.param.attr_electric = global::Battle2AI.AIFightEngine.paramAdd(ai.param.attr_electric, e.attr_electric);
        ai.param.attr_lazer = global::Battle2AI.AIFightEngine.paramAdd(ai.param.attr_lazer, e.attr_lazer);
        ai.param.attr_sonic = global::Battle2AI.AIFightEngine.paramAdd(ai.param.attr_sonic, e.attr_sonic);
        ai.param.attr_air = global::Battle2AI.AIFightEngine.paramAdd(ai.param.attr_air, e.attr_air);
        ai.param.attr_water = global::Battle2AI.AIFightEngine.paramAdd(ai.param.attr_water, e.attr_water);
        ai.param.abnr_poison = global::Battle2AI.AIFightEngine.paramAdd(ai.param.abnr_poison, e.abnr_poison);
        ai.param.abnr_acid = global::Battle2AI.AIFightEngine.paramAdd(ai.param.abnr_acid, e.abnr_acid);
        ai.param.abnr_paralysis = global::Battle2AI.AIFightEngine.paramAdd(ai.param.abnr_paralysis, e.abnr_paralysis);
        ai.param.abnr_sleep = global::Battle2AI.AIFightEngine.paramAdd(ai.param.abnr_sleep, e.abnr_sleep);
        ai.param.abnr_chaos = global::Battle2AI.AIFightEngine.paramAdd(ai.param.abnr_chaos, e.abnr_chaos);
        ai.param.abnr_flame = global::Battle2AI.AIFightEngine.paramAdd(ai.param.abnr_flame, e.abnr_flame);
        ai.param.abnr_freeze = global::Battle2AI.AIFightEngine.paramAdd(ai.param.abnr_freeze, e.abnr_freeze);
        ai.param.abnr_exclude = global::Battle2AI.AIFightEngine.paramAdd(ai.param.abnr_exclude, e.abnr_exclude);
        ai.param.abnr_gas = global::Battle2AI.AIFightEngine.paramAdd(ai.param.abnr_gas, e.abnr_gas);
    }

    /// <summary>
    /// アバターパラメータを積む
    /// </summary>
    /// <param name="ai">ベースパラメータ</param>
    /// <param name="avatar">載ってくるアバターパラメータ</param>
    public void AddStatus(global::Battle2AI.AIFightEngine.CHARADATA_AI ai, global::Battle2AI.AIFightEngine.CHARADATA_AI avatar)
    {

        // A crew avatar adds its stats by fixed rules: operation to hit, offense and defense,
        // perception plus operation to speed, and operation plus lucky to critical. With operation
        // 10, perception 4 and lucky 3, hit, offense and defense each rise by 10, speed by 14 and
        // critical by 13.
        ai.param.hit += avatar.param.operation;
        ai.param.offense += avatar.param.operation;
        ai.param.defense += avatar.param.operation;
        ai.param.speed += avatar.param.perception + avatar.param.operation;
        ai.param.critical += avatar.param.operation + avatar.param.lucky;

    }



    /// <summary>
    /// その他
    /// </summary>
    /// <param name="ai">対象のAI</param>
    /// <param name="e">加算するデータ</param>    
    public void AddStatus(global::Battle2AI.AIFightEngine.CHARADATA_AI ai, NR_parts_mst_tank_other e, bool isRide = false, global::Battle2AI.AIFightEngine.CHARADATA_AI avatar = null)
    {

        // The effect is matched by enum member name, so "up_regist_fire" gives 8; a name that is
        // not a member keeps 9999.
        int eff = 9999;
        if (Enum.IsDefined(typeof(tank_other_effect_id), e.tank_other_effect_id))
        {
            eff = (int)Enum.Parse(typeof(tank_other_effect_id), e.tank_other_effect_id);
        }

        //抵抗力をステータス化
        int change = 0;
        // The value must be an integer; an empty or non-numeric val leaves the AI unchanged. It is
        // turned into 100 minus val, so "80" adds 20 and "100" adds 0.
        if (string.IsNullOrEmpty(e.val) || !int.TryParse(e.val, out change))
        {
            return;
        }

        change = 100 - change;

        // Effects of 100 and above, including the unknown 9999, change no battle parameter here.
        if (eff >= 100)
        {
            return;
        }

        switch (eff)
        {
            case (int)tank_other_effect_id.up_regist_fire:
                ai.param.attr_fire = global::Battle2AI.AIFightEngine.paramAdd(ai.param.attr_fire, change);
                break;
            case (int)tank_other_effect_id.up_regist_cold:
                ai.param.attr_cold = global::Battle2AI.AIFightEngine.paramAdd(ai.param.attr_cold, change);
                break;
            case (int)tank_other_effect_id.up_regist_electric:
                ai.param.attr_electric = global::Battle2AI.AIFightEngine.paramAdd(ai.param.attr_electric, change);
                break;
            case (int)tank_other_effect_id.up_regist_laser:
                ai.param.attr_lazer = global::Battle2AI.AIFightEngine.paramAdd(ai.param.attr_lazer, change);
                break;
            case (int)tank_other_effect_id.up_regist_sonic:
                ai.param.attr_sonic = global::Battle2AI.AIFightEngine.paramAdd(ai.param.attr_sonic, change);
                break;
            case (int)tank_other_effect_id.up_regist_acid:
                ai.param.abnr_acid = global::Battle2AI.AIFightEngine.paramAdd(ai.param.abnr_acid, change);
                break;
            case (int)tank_other_effect_id.up_regist_burn:
                ai.param.abnr_flame = global::Battle2AI.AIFightEngine.paramAdd(ai.param.abnr_flame, change);
                break;
            case (int)tank_other_effect_id.up_regist_frost:
                ai.param.abnr_freeze = global::Battle2AI.AIFightEngine.paramAdd(ai.param.abnr_freeze, change);
                break;
            // This effect adds the same amount to both flame and freeze.
            case (int)tank_other_effect_id.up_regist_burn_frost:
                ai.param.abnr_flame = global::Battle2AI.AIFightEngine.paramAdd(ai.param.abnr_flame, change);
                ai.param.abnr_freeze = global::Battle2AI.AIFightEngine.paramAdd(ai.param.abnr_freeze, change);
                break;
            case (int)tank_other_effect_id.up_regist_gas:
                ai.param.abnr_gas = global::Battle2AI.AIFightEngine.paramAdd(ai.param.abnr_gas, change);
                break;
        }

    }

    #endregion

    /// <summary>
    /// 武器選定
    /// </summary>
    /// <param name="ai">対象のAI</param>
    /// <param name="e">加算するデータ</param>    
    /// <param name="enhance_num">強化数</param>
    public void SelectWeapon(global::Battle2AI.AIFightEngine.CHARADATA_AI ai, NR_parts_mst_tank_parts e, int enhance_num, bool isRide = false, global::Battle2AI.AIFightEngine.CHARADATA_AI avatar = null)
    {

        // Adds the weapon's stats to param, then rebuilds cparam from param, which drops skill
        // effects already applied to cparam, and applies weapon skills for e.kind before the
        // passive stat skills. Order matters because effects compound: offense 200 with a 10%
        // weapon skill gives 220, and a 10% general skill then gives 242.
        AddStatus(ai, e, enhance_num, isRide, avatar);

        ai.cparam.copy(ai.param);

        AddWeaponSkillParam(ai, true, e.kind, avatar);

        AddSkillParam(ai, true, avatar);

        //Hpは別処理
        ai.hp_max = ai.param.e_hp;
        ai.hp = ai.hp_max;

    }


    /// <summary>
    /// 最初の選択武器の処理
    /// </summary>
    /// <param name="ai">対象のAIデータ</param>
    /// <param name="t">ユーザー戦車データ</param>
    public void SelectFastweapon(global::Battle2AI.AIFightEngine.CHARADATA_AI ai, NR_parts_user_tank t, bool isRide = false, global::Battle2AI.AIFightEngine.CHARADATA_AI avatar = null)
    {

        //武器IDリストを作る
        List<long> wiList = new List<long>();

        // Weapon ids are gathered turret first, then chassis, so a turret weapon wins over a
        // chassis weapon of the same kind; ids of 0 and ids with no user record are left out.
        wiList.Add(t.user_turret_weapon_id_1);
        wiList.Add(t.user_turret_weapon_id_2);
        wiList.Add(t.user_turret_weapon_id_3);
        wiList.Add(t.user_chassis_weapon_id_1);
        wiList.Add(t.user_chassis_weapon_id_2);
        wiList.Add(t.user_chassis_weapon_id_3);

        List<NR_parts_user_tank_parts> p_wiDatas = new List<NR_parts_user_tank_parts>();

        foreach (long wi in wiList)
        {

            //0だったら飛ばす
            if (0L.Equals(wi))
            {
                continue;
            }

            NR_parts_user_tank_parts wh = Global.param.user.GetUserTankPartsData(wi, false);

            if (null != wh)
            {
                p_wiDatas.Add(wh);
            }
        }

        //本来の判定処理
        SelectFastweapon(ai, p_wiDatas.ToArray(), isRide, avatar);
    }

    /// <summary>
    /// 最初の選択武器の処理
    /// </summary>
    /// <param name="ai">対象のAIデータ</param>
    /// <param name="ps">武器にセットされた武器データ</param>
    public void SelectFastweapon(global::Battle2AI.AIFightEngine.CHARADATA_AI ai, NR_parts_mst_tank_parts[] ps, bool isRide = false, global::Battle2AI.AIFightEngine.CHARADATA_AI avatar = null)
    {

        // Three passes choose one weapon: the first main weapon in array order, else the first
        // sub, else the first special. Only that weapon is applied, at enhance level 0; with none
        // of these kinds nothing changes.
        foreach (NR_parts_mst_tank_parts p in ps)
        {

            //メイン武器
            int m_c = (int)WEAPON_TYPE.tc;
            if (m_c.Equals(p.kind))
            {
                SelectWeapon(ai, p, 0, isRide, avatar);
                return;
            }
        }

        foreach (NR_parts_mst_tank_parts p in ps)
        {

            //サブ武器
            int m_c = (int)WEAPON_TYPE.td;
            if (m_c.Equals(p.kind))
            {
                SelectWeapon(ai, p, 0, isRide, avatar);
                return;
            }
        }


        foreach (NR_parts_mst_tank_parts p in ps)
        {
            //特殊
            int m_c = (int)WEAPON_TYPE.te;
            if (m_c.Equals(p.kind))
            {
                SelectWeapon(ai, p, 0, isRide, avatar);
                return;
            }
        }
    }

    /// <summary>
    /// 最初の選択武器の処理
    /// </summary>
    /// <param name="ai">対象のAIデータ</param>
    /// <param name="ps">武器にセットされた武器データ</param>    
    public void SelectFastweapon(global::Battle2AI.AIFightEngine.CHARADATA_AI ai, NR_parts_user_tank_parts[] ps, bool isRide = false, global::Battle2AI.AIFightEngine.CHARADATA_AI avatar = null)
    {


        // Same three-pass choice as the master overload, using each part's master kind and its own
        // enhance_num.
        foreach (NR_parts_user_tank_parts p in ps)
        {

            //メイン武器
            int m_c = (int)WEAPON_TYPE.tc;
            if (m_c.Equals(p.master_data.kind))
            {
                SelectWeapon(ai, p.master_data, p.enhance_num, isRide, avatar);
                return;
            }
        }

        foreach (NR_parts_user_tank_parts p in ps)
        {

            //サブ武器
            int m_c = (int)WEAPON_TYPE.td;
            if (m_c.Equals(p.master_data.kind))
            {
                SelectWeapon(ai, p.master_data, p.enhance_num, isRide, avatar);
                return;
            }
        }


        foreach (NR_parts_user_tank_parts p in ps)
        {
            //特殊
            int m_c = (int)WEAPON_TYPE.te;
            if (m_c.Equals(p.master_data.kind))
            {
                SelectWeapon(ai, p.master_data, p.enhance_num, isRide, avatar);
                return;
            }
        }
    }


    /// <summary>
    /// AIにスキルパラメの反映処理
    /// </summary>
    /// <param name="ai">AI.</param>
    /// <param name="isRide">乗組しているかどうか</param>
    /// <param name="avatar">アバター情報</param>
	public void AddSkillParam(global::Battle2AI.AIFightEngine.CHARADATA_AI ai, bool isRide, global::Battle2AI.AIFightEngine.CHARADATA_AI avatar = null)
    {

        // Applies only passive skills (timing 1) that are not solo skills (condition 2), and only
        // effects whose enum value is below 100; effect names that are not skill_eff members map
        // to 9999 and are skipped. Results go into cparam, not param.
        List<global::Battle2AI.AIFightEngine.SKILL> iskill = ai.skillEntry;

        foreach (global::Battle2AI.AIFightEngine.SKILL ab in iskill)
        {

            //パッシブスキルじゃない場合
            if (!ab.timing.Equals(1))//SkillUtil.SKILL_TYPE.A_passive = 1
            {
                continue;
            }

            //戦車搭乗者がいない場合にノーマルスキル中単騎スキルを覚えてた場合
            if (ab.condition.Equals(2))//SkillUtil.SKILL_TIMING.b_solo = 2
            {
                continue;
            }

            int eff = 9999;
            if (Enum.IsDefined(typeof(skill_eff), ab.effect_id))
            {
                eff = (int)Enum.Parse(typeof(skill_eff), ab.effect_id);
            }

            //効果が特定のもの以下なら
            if (100 > eff)
            {
                SkillEffApply(ai.cparam, ab, eff);
            }

        }

        // Avatar skills are added only when isRide is true and an avatar is given.
        if (isRide && avatar != null)
        {
            AddSkillParam(ai, avatar);
        }
    }

    /// <summary>
    /// AIにスキルパラメの反映処理
    /// </summary>
    /// <param name="ai">AI.</param>
    /// <param name="avatar">アバター情報.</param>
	public void AddSkillParam(global::Battle2AI.AIFightEngine.CHARADATA_AI ai, global::Battle2AI.AIFightEngine.CHARADATA_AI avatar)
    {
        // Takes the avatar's skills with condition 1, whatever their timing, and applies their
        // stat effects below 100 to the tank's cparam.
        if (avatar != null)
        {

            List<global::Battle2AI.AIFightEngine.SKILL> iskill = avatar.skillEntry;

            foreach (global::Battle2AI.AIFightEngine.SKILL ab in iskill)
            {

                //戦車搭乗者いる場合に覚えてた単騎スキル
                if (!ab.condition.Equals(1)) //SkillUtil.SKILL_TIMING.a_boat = 1
                {
                    continue;
                }

                int eff = 9999;
                if (Enum.IsDefined(typeof(skill_eff), ab.effect_id))
                {
                    eff = (int)Enum.Parse(typeof(skill_eff), ab.effect_id);
                }

                //効果が特定のもの以下なら
                if (100 > eff)
                {
                    SkillEffApply(ai.cparam, ab, eff);
                }
            }
        }
    }

    /// <summary>
    /// AIにスキルパラメの反映処理　武器スキル版
    /// </summary>
    /// <param name="ai">AI.</param>
    /// <param name="isRide">乗組しているかどうか</param>
    /// <param name="kind">武器種類</param>
    /// <param name="avatar">アバター情報</param>
    public void AddWeaponSkillParam(global::Battle2AI.AIFightEngine.CHARADATA_AI ai, bool isRide, int kind, global::Battle2AI.AIFightEngine.CHARADATA_AI avatar = null)
    {

        // Same filtering as AddSkillParam but for effects of 100 and above, passed along with the
        // weapon kind so SkillEffApply can match kind-specific boosts. Unknown effect names also
        // reach SkillEffApply as 9999, where no case matches.
        List<global::Battle2AI.AIFightEngine.SKILL> iskill = ai.skillEntry;

        foreach (global::Battle2AI.AIFightEngine.SKILL ab in iskill)
        {

            //パッシブスキルじゃない場合
            if (!ab.timing.Equals(1))//SkillUtil.SKILL_TYPE.A_passive = 1
            {
                continue;
            }

            //戦車搭乗者がいない場合にノーマルスキル中単騎スキルを覚えてた場合
            if (ab.condition.Equals(2))//SkillUtil.SKILL_TIMING.b_solo = 2
            {
                continue;
            }

            int eff = 9999;
            if (Enum.IsDefined(typeof(skill_eff), ab.effect_id))
            {
                eff = (int)Enum.Parse(typeof(skill_eff), ab.effect_id);
            }

            //効果が武器スキルなら
            if (100 <= eff)
            {
                SkillEffApply(ai.cparam, ab, eff, kind);
            }

        }

        if (isRide && avatar != null)
        {
            AddWeaponSkillParam(ai, kind, avatar);
        }
    }

    /// <summary>
    /// AIにスキルパラメの反映処理　武器スキル版
    /// </summary>
    /// <param name="ai">AI.</param>
    /// <param name="kind">武器種類</param>
    /// <param name="avatar">アバター情報.</param>
    public void AddWeaponSkillParam(global::Battle2AI.AIFightEngine.CHARADATA_AI ai, int kind, global::Battle2AI.AIFightEngine.CHARADATA_AI avatar)
    {
        // Avatar counterpart for weapon effects: condition-1 skills with effects of 100 and above,
        // applied to cparam with the weapon kind.
        if (avatar != null)
        {

            List<global::Battle2AI.AIFightEngine.SKILL> iskill = avatar.skillEntry;

            foreach (global::Battle2AI.AIFightEngine.SKILL ab in iskill)
            {

                //戦車搭乗者いる場合に覚えてた単騎スキル
                if (!ab.condition.Equals(1)) //SkillUtil.SKILL_TIMING.a_boat = 1
                {
                    continue;
                }

                int eff = 9999;
                if (Enum.IsDefined(typeof(skill_eff), ab.effect_id))
                {
                    eff = (int)Enum.Parse(typeof(skill_eff), ab.effect_id);
                }

                //効果が武器スキルなら
                if (100 <= eff)
                {
                    SkillEffApply(ai.cparam, ab, eff, kind);
                }
            }
        }
    }
    /// <summary>
    /// 合流しないスキルのデータ加算
    /// </summary>
    /// <param name="param">A_Param.</param>
    /// <param name="skill">スキル</param>
    /// <param name="eff">効果ID</param>
    /// <param name="kind">武器種類 キャラスキルは0.</param>
    protected void SkillEffApply(global::Battle2AI.AIFightEngine.PARAM_AI param, global::Battle2AI.AIFightEngine.SKILL skill, int eff = -1, int kind = 0)
    {


        // When no effect number is given it is parsed from the skill's effect_id name, and an
        // unknown name ends the call.
        if (eff < 0)
        {
            if (Enum.IsDefined(typeof(skill_eff), skill.effect_id))
            {
                eff = (int)Enum.Parse(typeof(skill_eff), skill.effect_id);
            }
            else
            {
                return;
            }
        }

        switch (eff)
        {
            // Each effect raises a stat by val percent of its current value, rounded to the
            // nearest integer: offense 200 with val 15 gives 200 + 30 = 230. Effects apply one
            // after another, so two 10% boosts on 200 give 220 and then 242.
            case (int)skill_eff.up_offense_equip_weapon_sub_all:
                // The three equip_weapon effects apply only when kind equals the selected weapon's
                // kind; character skill calls pass kind 0, which never matches.
                if (kind.Equals((int)WEAPON_TYPE.td))
                {
                    param.offense += Mathf.RoundToInt(param.offense * skill.val * 0.01f);
                }
                break;
            case (int)skill_eff.up_offense_equip_weapon_main_all:
                if (kind.Equals((int)WEAPON_TYPE.tc))
                {
                    param.offense += Mathf.RoundToInt(param.offense * skill.val * 0.01f); ;
                }
                break;
            case (int)skill_eff.up_offense_equip_weapon_se_all:

                if (kind.Equals((int)WEAPON_TYPE.te))
                {
                    param.offense += Mathf.RoundToInt(param.offense * skill.val * 0.01f); ;
                }
                break;
            case (int)skill_eff.up_weapon_all:
                // These all-weapon effects raise offense whatever weapon kind is selected.
                param.offense += Mathf.RoundToInt(param.offense * skill.val * 0.01f); ;
                break;
            case (int)skill_eff.up_offense_weapon_all:
                param.offense += Mathf.RoundToInt(param.offense * skill.val * 0.01f); ;
                break;
            case (int)skill_eff.up_hp:
                param.e_hp += Mathf.RoundToInt((float)param.e_hp * skill.val * 0.01f);
                break;
            case (int)skill_eff.up_defense:
                param.defense += Mathf.RoundToInt(param.defense * skill.val * 0.01f);
                break;
            case (int)skill_eff.up_hit:
                param.hit += Mathf.RoundToInt(param.hit * skill.val * 0.01f);
                break;
            case (int)skill_eff.up_avoidance:
                param.avoidance += Mathf.RoundToInt(param.avoidance * skill.val * 0.01f);
                //加算のみで命中回避の計算は２乗で計算しているため
                param.defense += Mathf.RoundToInt(param.defense * skill.val * 0.01f);
                break;
            case (int)skill_eff.up_speed:
                param.speed += Mathf.RoundToInt(param.speed * skill.val * 0.01f);
                break;
            case (int)skill_eff.up_critical:
                param.critical += Mathf.RoundToInt(param.critical * skill.val * 0.01f);
                break;
            case (int)skill_eff.up_avoid:
                // Raises avoidance alone, without the matching defense increase that up_avoidance
                // also gives.
                param.avoidance += Mathf.RoundToInt(param.avoidance * skill.val * 0.01f);
                break;
        }
    }

    /// <summary>
    /// 戦車のそのほかのステータス効果
    /// </summary>
    /// <param name="ai">AI.</param>
    public void AddOtherParam(global::Battle2AI.AIFightEngine.CHARADATA_AI ai)
    {

    }
    /// <summary>
    /// 戦車ワークステータス取得用パイプクラス
    /// </summary>
    public class WorkStatusData
    {
        /// <summary>
        /// The user tank plus the base, part and other records fitted to it; GetWorkStatus loops
        /// over all three arrays, so none of them may be null, which the parameterless constructor
        /// leaves them as.
        /// </summary>
        public NR_parts_user_tank m_data;
        public NR_parts_user_tank_base[] m_data_array_base;
        public NR_parts_user_tank_parts[] m_data_array_parts;
        public NR_parts_user_tank_other[] m_data_array_other;

        /// <summary>
        /// リスト入力コンストラクタ
        /// </summary>
        public WorkStatusData(NR_parts_user_tank i_data, NR_parts_user_tank_base[] i_data_array_base, NR_parts_user_tank_parts[] i_data_array_parts, NR_parts_user_tank_other[] i_data_array_other)
        {
            m_data = i_data;
            m_data_array_base = i_data_array_base;
            m_data_array_parts = i_data_array_parts;
            m_data_array_other = i_data_array_other;
        }


        /// <summary>
        /// 空白生成用
        /// </summary>
        public WorkStatusData()
        {

        }
    }

    /// <summary>
    /// Holds the accessory kinds already fitted in other slots so that its Pradica method can serve
    /// as a RemoveAll predicate; equipedKinds must be set before the predicate runs.
    /// </summary>
    private sealed class Arg
    {
        internal Dictionary<int, bool> equipedKinds;

        internal bool Pradica(NR_parts_user_tank_parts s)
        {
            // True when the candidate's kind is already in the set, which makes RemoveAll drop it.
            return equipedKinds.ContainsKey(s.kind);
        }
    }

    /// <summary>
    /// Member names match the ANIM_WHEEL, ANIM_TURRET and ANIM_CHASSIS file names, with COUNT equal
    /// to the number of those names.
    /// </summary>
    public enum ANIM_PARTS : int
    {
        Tank_all = 0,
        Tank_turret = 1,
        Tank_chassis = 2,
        COUNT = 3,
    }

    /// <summary>
    /// Member names match PART_CHASSIS, PART_TURRET and PART_WHEEL, the keys of bodyPartList.
    /// </summary>
    public enum BASE_PARTS : int
    {
        Anm_chassis = 0,
        Anm_turret = 1,
        Anm_tank_root = 2,
    }

    /// <summary>
    /// Names are the part type codes; GetSlotHash compares a part's partType with the name of tu.
    /// </summary>
    public enum BASE_TYPE : int
    {
        ch = 0,
        tu = 1,
        wh = 2,
    }

    /// <summary>
    /// Member names have the same form as the PART_ICON icon names.
    /// </summary>
    public enum EQUIP_OTHER_ICON : int
    {
        iEquipT03 = 2,
        iEquipT04 = 3,
        iEquipT05 = 4,
        iEquipT06 = 6,
    }

    /// <summary>
    /// IsBaseMatch casts the chassis master's attach_turret and attach_wheel to this enum and
    /// accepts only EQUIP.
    /// </summary>
    public enum FIXED_SLOT_CODE : int
    {
        NON_SLOT = 0,
        EQUIP = 1,
        NOT_EQUIP = 2,
    }

    /// <summary>
    /// GetSlotCode turns a zero-based index into these names, so index 0 gives "a"; the name text
    /// is the slot code handed on to the slot index.
    /// </summary>
    public enum SLOT_NO_CHASSIS : int
    {
        a = 0,
        b = 1,
        c = 2,
        d = 3,
        e = 4,
    }

    /// <summary>
    /// Turret counterpart of the chassis codes, starting at "n" for index 0.
    /// </summary>
    public enum SLOT_NO_TURRET : int
    {
        n = 0,
        o = 1,
        p = 2,
        q = 3,
        r = 4,
    }

    public enum WEAPON_NAME_BASE_TYPE : int
    {
        WP_CO = 0,
        WP_TO = 1,
        WP_WO = 2,
    }

    /// <summary>
    /// Values are the weapon kinds stored in part data: SelectFastweapon, IsSlotMatch and
    /// SkillEffApply compare kind with tc, td and te, and GetWeaponList relies on those three being
    /// consecutive. The names tc, td and te are also PART_ICON keys.
    /// </summary>
    public enum WEAPON_TYPE : int
    {
        tc = 11,
        td = 12,
        te = 13,
        tm = 14,
    }

    /// <summary>
    /// The name ct is also a PART_ICON key.
    /// </summary>
    public enum WHEEL_TYPE : int
    {
        ct = 0,
        wh = 1,
        hv = 2,
    }

    /// <summary>
    /// Matched by member name from master text in AddStatus; members below 100 are resistance
    /// effects applied there, and those from 100 up are ignored by it.
    /// </summary>
    private enum tank_other_effect_id : int
    {
        up_regist_acid = 0,
        up_regist_laser = 1,
        up_regist_burn = 2,
        up_regist_frost = 3,
        up_regist_burn_frost = 4,
        up_regist_gas = 5,
        up_regist_sonic = 6,
        up_regist_electric = 7,
        up_regist_fire = 8,
        up_regist_cold = 9,
        dogsystem = 100,
        tank_safty_amulet = 101,
        down_encount_per = 102,
        walk_recover_hp = 103,
    }
}
