/*
 * Loads the models one tank needs and then builds it. Init gets the shared indexes once, clears
 * the five completion flags and stores a coroutine in assetBundleLoader; nothing in this class
 * starts that coroutine. When the coroutine runs, DownloadOne sends the load requests through
 * DownLoadOneCharacter. Each loader callback puts its objects into a shared cache and sets its
 * flag. The coroutine checks the flags each frame, then calls TankSetUp.Init, exposes myTank and
 * passes the tank id to loadEndFunc. A part that is already cached or marked as no model skips its
 * request and gets its flag set at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class TankOneSetUp  {

    /// <summary>
    /// Loader taken from TankDataUtil in GetIndex; every model and file request goes through it.
    /// </summary>
    private MakesBundleLoader             myLoder       = null;
    private TankDataIndex                 tankDataIndex = null;
    /// <summary>
    /// Weapons and accessory models are cached in partDataIndex.loadedStrage, while chassis, turret
    /// and wheel models go into baseDataIndex.loadedStrage.
    /// </summary>
    public  BasePartsDataIndex            partDataIndex = null;
    public  BasePartsDataIndex            baseDataIndex = null;
    public  GameObject                    myTank        = null;
    /// <summary>
    /// Decal materials, keyed by the name of the loaded object.
    /// </summary>
    public  Dictionary<string, Material>  decalDataIndex= null;

    private TankSetUp                     setUp  = null;
    private TankDataUtil                  tankUtil      = null;
    private bool                          weaponLoadEnd = false;

    private TankModelData                 myData        = null;
    /// <summary>
    /// These flags and weaponLoadEnd are cleared by CleanSetUp and set by the load callbacks or by
    /// the skip branches; DownloadOne waits until all of them are true.
    /// </summary>
    private bool                          oneChassisLoadEnd  = false;
    private bool                          oneTurretLoadEnd   = false;
    private bool                          oneWheelLoadEnd    = false;
    private bool                          oneDecalLoadEnd    = false;
    /// <summary>
    /// Decal master key; when it is null or empty, no decal request is made and the decal flag is
    /// set at once.
    /// </summary>
    private string                        myDecal            = null;

    /// <summary>
    /// Coroutine made by Init; the caller must step it, for example as a Unity coroutine, to get
    /// any load done.
    /// </summary>
    public IEnumerator assetBundleLoader = null;

    /// <summary>
    /// True once GetIndex has run; AssemblerDestroy resets it, so the next Init gets the indexes
    /// again.
    /// </summary>
    private bool initFlg = false;

    /// <summary>
    /// Called with the tank id once the tank is assembled.
    /// </summary>
    private Action<string> loadEndFunc = null;

    public SummaryStatusParam summaryUserParam = null;
    /// <summary>
    /// ロード＆戦車アセンブル
    /// </summary>
    /// <param name="id">戦車ID</param>
    public void Init(string id)
    {
        if(initFlg == false)
        {
            GetIndex();
        }
        // Flags are cleared before the new coroutine is made, so true values left over from an
        // earlier load cannot let it finish before its own parts arrive.
        CleanSetUp();

        // For an id missing from the index, LoadUserData is called first; the indexer below throws
        // KeyNotFoundException if the id is still missing after that.
        if (!tankDataIndex.tanks.ContainsKey(id))
        {
            //ユーザー所有外のパーツ情報が存在しない場合
            tankUtil.LoadUserData(id, true);
        }
        // The tank-id overload finishes by handing the id to TankSetUp.SaveTankData.
        loadEndFunc = setUp.SaveTankData;
        assetBundleLoader = DownloadOne(tankDataIndex.tanks[id]);
    }

    /// <summary>
    /// 外部からの参照のみで構成される場合はこちらを使用する
    /// </summary>
    /// <param name="tank">戦車データ構造体</param>
    /// <param name="onFinish">ロード完了時処理</param>
    public void Init(TankModelData tank, Action<string> onFinish)
    {
        if (initFlg == false)
        {
            GetIndex();
        }
        CleanSetUp();
        loadEndFunc = onFinish;
        assetBundleLoader = DownloadOne(tank);
        // The summary parameter is replaced only when the tank carries one; otherwise the previous
        // value stays.
        if (tank.summaryStatusParam != null)
            summaryUserParam = tank.summaryStatusParam;
    }

    /// <summary>
    /// 戦車のアセンブルエリア呼び出し
    /// </summary>
    public void AssemblerDestroy()
    {
        if (myTank != null || setUp.myTank != null)
        {
            // The assembled tank is torn down first. The references are then dropped, so the next
            // Init must call GetIndex again.
            setUp.AssemblerDestroy();
        }
        setUp         = null      ;
        tankDataIndex = null      ;
        partDataIndex = null      ;
        baseDataIndex = null      ;
        decalDataIndex= null      ;
        myLoder       = null      ;
        tankUtil      = null      ;
        initFlg       = false     ;
    }

    /// <summary>
    /// 各種インデックスデータ取得
    /// </summary>
    private void GetIndex()
    {
        tankUtil = TankDataUtil.Instance;
        // IndexInit is called before the index fields are read from tankUtil.
        tankUtil.IndexInit();

        tankDataIndex = TankAssemblerAPI.TankDatas;
        partDataIndex = tankUtil.partDataIndex ;
        baseDataIndex = tankUtil.baseDataIndex ;
        decalDataIndex= tankUtil.decalDataIndex;
        myLoder       = tankUtil.LoderInstance ;
        // A new TankSetUp is made each time the indexes are fetched.
        setUp         = new TankSetUp(); 
        
        initFlg = true;
    }

    /// <summary>
    /// プレイヤー戦車の読み込み
    /// </summary>
    /// <param name="data">戦車データ</param>
    /// <returns>読み込みルート</returns>
    private IEnumerator DownloadOne(TankModelData data)
    {
        this.myData = data;
        // Requests are sent first; the waits below only check flags, so it does not matter in
        // which order the callbacks arrive.
        DownLoadOneCharacter(this.myData);
        while (!oneChassisLoadEnd) yield return null;
        while (!oneTurretLoadEnd ) yield return null;
        while (!oneWheelLoadEnd  ) yield return null;
        while (!weaponLoadEnd    ) yield return null;
        while (!oneDecalLoadEnd  ) yield return null;
        // Assembly runs only after all five flags are true, that is after every needed model has
        // reached its cache.
        setUp.Init(this.myData);

        myTank = setUp.myTank;
        loadEndFunc(myData.id);

        yield return null;
    }

    /// <summary>
    /// 個別読み込み
    /// </summary>
    private void DownLoadOneCharacter(TankModelData loadData)
    {
        Dictionary<string, PartData> bodyPartList = myData.modelData.bodyPartList;
        string id = string.Empty;
        // The id stays empty when the slot is missing or null, which leads to the branch that sets
        // the flag at once.
        if (bodyPartList.ContainsKey(tankUtil.PART_CHASSIS) && bodyPartList[tankUtil.PART_CHASSIS] != null) id = bodyPartList[tankUtil.PART_CHASSIS].modelName;
        // The model is requested only if the id is non-empty, not yet cached and not the
        // NONE_MODEL marker. For example, a chassis already in loadedStrage sets oneChassisLoadEnd
        // without a request.
        if (!string.IsNullOrEmpty(id) && !baseDataIndex.loadedStrage.ContainsKey(id) && !tankUtil.NONE_MODEL.Equals(id))
        {
            //車体ロード
            myLoder.RequestOneModel(SysDef.ModelType.TANK_CHASSIS, id, OneCharacterChassisLoadend);
        }
        else
        {
            oneChassisLoadEnd = true;
        }

        id = string.Empty;
        if (bodyPartList.ContainsKey(tankUtil.PART_TURRET) && bodyPartList[tankUtil.PART_TURRET] != null) id = bodyPartList[tankUtil.PART_TURRET].modelName;
        if (!string.IsNullOrEmpty(id) && !baseDataIndex.loadedStrage.ContainsKey(id) && !tankUtil.NONE_MODEL.Equals(id))
        {
            //砲塔ロード
            myLoder.RequestOneModel(SysDef.ModelType.TANK_TURRET, id, OneCharacterTurretLoadend);
        }
        else
        {
            oneTurretLoadEnd = true;
        }
        
        id = string.Empty;
        if (bodyPartList.ContainsKey(tankUtil.PART_WHEEL) && bodyPartList[tankUtil.PART_WHEEL] != null) id = bodyPartList[tankUtil.PART_WHEEL].modelName;
        if (!string.IsNullOrEmpty(id) && !baseDataIndex.loadedStrage.ContainsKey(id) && !tankUtil.NONE_MODEL.Equals(id))
        {
            //足回りロード
            myLoder.RequestOneModel(SysDef.ModelType.TANK_WHEEL, id, OneCharacterWheeltLoadend);
        }
        else
        {
            oneWheelLoadEnd = true;
        }

        //武器ロード
        List<PartData> myWeapons = myData.modelData.weaponDataList;
        // Duplicates are removed. For example, weapons A, A, NONE and B, with B already cached,
        // give a load list of just [A].
        List<string> loadWeaponList = new List<string>();
        int n = myWeapons.Count;
        for(int i = 0; i < n; i++)
        {
            id = myWeapons[i].modelName;
            if (tankUtil.NONE_MODEL.Equals(id)) continue;
            if (loadWeaponList.Contains(id)) continue;
            if (partDataIndex.loadedStrage.ContainsKey(id)) continue;
            loadWeaponList.Add(id);
        }
        // Accessory slot values are part ids. Each one is resolved through partDataIndex, and its
        // model name joins the same batch as the weapons.
        List<string> accs = new List<string>(myData.tankParam.GetAccEquip.Values);
        n = accs.Count;
        for (int i = 0; i < n; i++)
        {
            if (string.IsNullOrEmpty(accs[i])) continue;
            PartData acc = partDataIndex.GetData(accs[i]);
            if (acc == null) continue;
            id = acc.modelName;
            if (tankUtil.NONE_MODEL.Equals(id)) continue;
            if (loadWeaponList.Contains(id)) continue;
            if (partDataIndex.loadedStrage.ContainsKey(id)) continue;
            loadWeaponList.Add(id);
        }

        if (0 < loadWeaponList.Count)
        {
            // One batched request covers every weapon and accessory model; with an empty list the
            // flag is set directly.
            myLoder.RequestSomeModels(SysDef.ModelType.TANK_WEAPON, loadWeaponList, OneCharacterWeaponLoadend);
        }
        else
        {
            weaponLoadEnd = true;
        }

        // デカール読み込み
        if (string.IsNullOrEmpty(myDecal))
        {
            // nullならデカール指定なし
            oneDecalLoadEnd = true;
            return;
        }

        List<string> decalList = new List<string>();
        List<string> decalIds  = new List<string>();
        List<PartData> playerParts = new List<PartData>(bodyPartList.Values);
        // ユーザーの装備しているデカールをロードする
        // タンクだけではなく、武器も装備しているのならば、それもロード
        string decalSerialId = Global.param.master.GetMstTankDecalData(myDecal, true).decal_code;
        for (int i = 0; i < n; i++)
        {
            // キー：武器名_デカールコード
            string key = myWeapons[i].modelName + "_" + decalSerialId;
            if (decalList.Contains(key)) continue;
            if (decalDataIndex.ContainsKey(key)) continue;

            decalList.Add(key);
            // decalIds is filled in step with decalList, so every entry holds the same code.
            decalIds.Add(decalSerialId);
        }

        if(0 < decalList.Count)
        {
            myLoder.RequestSomeFiles(decalIds, loadWeaponList, OneCharacterDecalLoadend);
        }
        else
        {
            weaponLoadEnd = true;
        }
    }

    /// <summary>
    /// 一機体ロード完了時処理
    /// </summary>
    /// <param name="obj">一機体の車体パーツ</param>
    private void OneCharacterChassisLoadend(UnityEngine.Object obj)
    {
        // The cache key is the name of the loaded object, not the requested id; a later load under
        // the same name overwrites it.
        baseDataIndex.loadedStrage[obj.name] = obj;
        oneChassisLoadEnd = true;
    }

    /// <summary>
    /// 一機体ロード完了時処理
    /// </summary>
    /// <param name="obj">一機体の砲塔パーツ</param>
    private void OneCharacterTurretLoadend(UnityEngine.Object obj)
    {
        baseDataIndex.loadedStrage[obj.name] = obj;
        oneTurretLoadEnd = true;
    }

    /// <summary>
    /// 一機体ロード完了時処理
    /// </summary>
    /// <param name="obj">一機体の足回りパーツ</param>
    private void OneCharacterWheeltLoadend(UnityEngine.Object obj)
    {
        baseDataIndex.loadedStrage[obj.name] = obj;
        oneWheelLoadEnd = true;
    }

    /// <summary>
    /// 一機体ロード完了時処理
    /// </summary>
    /// <param name="objs">選択した一体の武器</param>
    private void OneCharacterWeaponLoadend(List<UnityEngine.Object> objs)
    {
        int n = objs.Count;
        string key = string.Empty;
        for (int i = 0; i < n; i++)
        {
            key = objs[i].name;
            // Each returned object is stored under its own name, and one flag covers the whole
            // batch.
            partDataIndex.loadedStrage[key] = objs[i];
        }

        weaponLoadEnd = true;
    }

    private void OneCharacterDecalLoadend(List<UnityEngine.Object> objs)
    {
        int n = objs.Count;
        string key = string.Empty;
        for (int i = 0; i < n; i++)
        {
            key = objs[i].name;
            // The "as" cast stores null for any object that is not a Material.
            decalDataIndex[key] = objs[i] as Material;
        }

        oneDecalLoadEnd = true;
    }
    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="staticObject">更新位置</param>
    public void SetStaticPoint(Transform staticObject)
    {
        // Writes through setUp, so it needs a prior Init and throws NullReferenceException after
        // AssemblerDestroy.
        setUp.staticObject = staticObject;
    }

    private void CleanSetUp()
    {
        weaponLoadEnd       = false;
        oneChassisLoadEnd   = false;
        oneTurretLoadEnd    = false;
        oneWheelLoadEnd     = false;
        oneDecalLoadEnd     = false;
    }
}
