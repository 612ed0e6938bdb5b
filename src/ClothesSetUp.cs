/*
 * Assembles a layered avatar. It clones a stored or freshly made base model and sorts the base
 * model's mesh children into one render list per part code. It then adds clothing, accessory and
 * weapon parts fetched through myLoder, rebinding each skinned mesh to the avatar's skeleton and
 * requesting its color materials. Init only creates the assetBundleLoader enumerator, which the
 * caller must step; it waits on loader flags and on loadWaitMaterials, places clothes before
 * accessories, and then passes the avatar id to a callback, SaveAvatar by default, which stores
 * the finished model in the avatar index. LoadAvatar and LoadWorkModel rebuild the same state in
 * one call from an avatar already stored. Loaded bundles and materials are kept in the index
 * objects' loadedStrage dictionaries, keyed by asset name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ClothesSetUp
{
    // static object
    public Transform staticObject;
    /// <summary>
    /// Asset loader taken from AvatarDataUtil in GetIndex; every bundle, model and material request
    /// in this class goes through it, and CheckLoding treats its IsLoading as not ready.
    /// </summary>
    public MakesBundleLoader myLoder;

    // index
    private AvatarDataIndex avatarDataIndex;
    /// <summary>
    /// Builds new base models; DownloadOne steps its assetBundleLoader until it ends and then
    /// clones its myModel.
    /// </summary>
    private AvatarMake make;

    /// <summary>
    /// Its loadedStrage caches clothes and accessory bundles by asset name; every request path in
    /// this class checks it first, so a name already present is not requested again.
    /// </summary>
    public ClothesDataIndex clothesDataIndex;
    /// <summary>
    /// Maps material names to loaded color materials and reports which color material names a set
    /// of materials needs.
    /// </summary>
    private SkinDataIndex skinDataIndex;
    public WeaponDataIndex weaponDataIndex;

    // data
    private AvatarModelData myData;
    /// <summary>
    /// The avatar under construction, a clone of the base model; clothes parts are parented
    /// directly under it, which RemoveBasePart relies on when it looks them up by name.
    /// </summary>
    public GameObject myModel;
    private AvatarDataUtil avatarUtil = AvatarDataUtil.Instance;

    /// <summary>
    /// Slot number to the clothes item currently worn. DownloadOne and LoadAvatar fill it with a
    /// copy of the stored list, so changes stay local until SaveAvatar writes it back.
    /// </summary>
    private Dictionary<int, ClothesData> myClothesDataList;
    /// <summary>
    /// Armor type to the accessory currently worn, copied and written back the same way as the
    /// clothes list.
    /// </summary>
    private Dictionary<int, NR_parts_mst_character_armor> myAccDataList;
    /// <summary>
    /// The single weapon clone on the joint; LoadedWeapon destroys the previous one before placing
    /// another.
    /// </summary>
    private GameObject myWeapon;
    /// <summary>
    /// Weapon most recently asked for; a load callback attaches its model only if this still names
    /// that model, so a late answer for an earlier choice is dropped.
    /// </summary>
    private NR_parts_mst_character_weapon myWeaponData;

    /// <summary>
    /// Every transform under the bone root, the root included; SetSelectMesh rebinds clothes meshes
    /// to these by name.
    /// </summary>
    private Transform[] myBoneList;
    private Transform myBoneRoot;
    private Transform myMeshRoot;

    /// <summary>
    /// Weapon attach point, also saved as weaponJoint; LoadedWeapon looks it up again when it is
    /// null.
    /// </summary>
    private Transform myJoint;
    /// <summary>
    /// Chooses which model column GetAccModelName reads; it is parsed from baseModelType before any
    /// accessory is placed.
    /// </summary>
    private MLConstantEnum.AVATAR_BODY_TYPE myBodyType;

    /// <summary>
    /// Enumerator over DownloadOne made by Init; because C# iterators are lazy, nothing in it runs
    /// until the caller steps it, for example with StartCoroutine or repeated MoveNext.
    /// </summary>
    public IEnumerator assetBundleLoader;

    /// <summary>
    /// Receives the avatar id when DownloadOne finishes; the string Init overload sets it to
    /// SaveAvatar, the other overload to the caller's callback.
    /// </summary>
    private System.Action<string> loadEndFunc;


    /// <summary>
    /// One list per MODEL_TYPE_CODE value, indexed by the value's number. Each list is kept in
    /// descending priority, and after every insert or removal only entry 0 has its renderer
    /// enabled. The highest-level part therefore hides the rest, including the base mesh registered
    /// at priority 0.
    /// </summary>
    private List<List<RenderPriority>> modelRenderList = new List<List<RenderPriority>>();

    /// <summary>
    /// Guards GetIndex, so the indexes and the AvatarMake are created on the first Init only.
    /// </summary>
    private bool initFlg = false;
    /// <summary>
    /// Temporary name of the model being built; SaveAvatar renames the model to the avatar id, and
    /// LoadAvatar and AvatarDestroy search for a leftover by this name.
    /// </summary>
    private string BASE_MODEL_NAME = "PlayerModel";

    /// <summary>
    /// Parts outside the slots: clothes parts whose name holds no MODEL_TYPE_CODE, plus each
    /// accessory placed by LoadedAcc. LoadedSkinData colors all of them, and no priority rule hides
    /// them.
    /// </summary>
    private List<RenderPriority> otherRender = new List<RenderPriority>();

    /// <summary>
    /// Part names are read by position. Characters 3 to 6 (START_POINT, POINT_LENGTH) must spell a
    /// MODEL_TYPE_CODE name, and character 9 (START_LEVEL, LEVEL_LENGTH) is a one-digit level. A
    /// name too short for the cut makes Substring throw.
    /// </summary>
    private int START_POINT = 3;
    private int POINT_LENGTH = 4;
    private int START_LEVEL = 9;
    private int LEVEL_LENGTH = 1;

    /// <summary>
    /// Set by the two loader callbacks in DownLoadOneCharacter, polled by DownloadOne, and set back
    /// to false when DownloadOne ends, so a later run waits again.
    /// </summary>
    private bool clothesLoadEnd = false;
    private bool accloadEnd = false;

    private bool skinLoadEnd = false;

    /// <summary>
    /// Clothes items waiting for their model bundle. Several items may share one pending model
    /// name, so loadQModelNames keeps one request per name and CheckLoadQ serves every item when
    /// that bundle arrives.
    /// </summary>
    private List<ClothesData> loadQ;
    private List<string> loadQModelNames;
    /// <summary>
    /// Color material names requested but not yet received; the int values are only list positions.
    /// DownloadOne waits until this is empty, and an entry leaves only when a loaded material
    /// arrives with exactly that name.
    /// </summary>
    private Dictionary<string, int> loadWaitMaterials;

    /// <summary>
    /// With a name, a new base model is needed if the index has no entry, no model data or no base
    /// model for it. Without a name, the call only makes sure the indexes exist.
    /// </summary>
    public void Init(string loadName = "")
    {
        if (!initFlg)
        {
            GetIndex();
            initFlg = true;
        }

        if (!string.IsNullOrEmpty(loadName))
        {
            bool newAvatarFlg = ! avatarDataIndex.avatars.ContainsKey(loadName) || avatarDataIndex.avatars[loadName].modelData == null || null == avatarDataIndex.avatars[loadName].modelData.baseModel ;
            if(newAvatarFlg)
            {
                make.Init(loadName);
            }
            // The finished avatar is stored through SaveAvatar; the enumerator is only created
            // here and still has to be stepped by the caller.
            loadEndFunc = SaveAvatar;
            assetBundleLoader = DownloadOne(avatarDataIndex.avatars[loadName], newAvatarFlg);
        }
    }

    /// <summary>
    /// Always builds a fresh base model from the given data and reports the id to the caller's
    /// callback instead of saving it.
    /// </summary>
    public void Init(AvatarModelData modelData, System.Action<string> collback)
    {
        if (!initFlg)
        {
            GetIndex();
            initFlg = true;
        }
        make.Init(modelData);
        loadEndFunc = collback;
        assetBundleLoader = DownloadOne(modelData, true);
    }

    /// <summary>
    /// Calls IndexInit, then binds the shared indexes and loader from AvatarDataUtil, and creates
    /// the AvatarMake used for new base models.
    /// </summary>
    private void GetIndex()
    {
        avatarUtil.IndexInit();

        avatarDataIndex = AvatarAssemblerAPI.AvatarsDatas;
        clothesDataIndex = avatarUtil.clothesDataIndex;
        weaponDataIndex = avatarUtil.weaponDataIndex;
        skinDataIndex = avatarUtil.avatarSkinDataIndex;
        myLoder = avatarUtil.LoderInstance;

        make = new AvatarMake();
    }

    /// <summary>
    /// Coroutine for the whole asynchronous build. The order matters: base model and render slots
    /// first, then all bundle requests at once, then clothes, then accessories (which need
    /// myBodyType), each followed by a wait for color materials, and the end callback last.
    /// </summary>
    private IEnumerator DownloadOne(AvatarModelData loadData, bool makeFlg)
    {
        // With makeFlg set, this steps make's own enumerator from here, one step per frame, until
        // it ends, and it just waits while that enumerator is still null. Without makeFlg the loop
        // is skipped and the stored base model is used.
        while (makeFlg && (null == make.assetBundleLoader || make.assetBundleLoader.MoveNext()))
        {
            yield return null;
        }

        myData = loadData;
        GameObject baseModel = null;

        if (makeFlg)
        {
            baseModel = make.myModel;
        }
        else
        {
            baseModel = loadData.modelData.baseModel;
        }

        // The base model is cloned rather than used, so the stored or freshly made original stays
        // as a template; SaveAvatar keeps both objects.
        myModel = (GameObject)Object.Instantiate(baseModel, avatarUtil.POINT_ZEOR, avatarUtil.ROTATE_IDENTITY);
        myModel.SetActive(true);
        myModel.name = BASE_MODEL_NAME;
        myModel.transform.parent = Global.staticObjectRoot.transform;

        myBoneRoot = myModel.transform.FindChild(avatarUtil.AVATAR_BONE_ROOT + myData.modelData.baseModelType);
        myBoneList = myBoneRoot.gameObject.GetComponentsInChildren<Transform>();

        myMeshRoot = myModel.transform.FindChild(avatarUtil.GetAvatarMeshRoot(myData.modelData.baseModelType));

        myJoint = AvatarAssemblerAPI.GetJoint(myModel.transform);

        // The slots must exist before the base meshes are registered, because the loop below
        // indexes modelRenderList by code.
        InitRenderPriority();

        // Scans the mesh root's parent and everything under it. A transform whose characters 3 to
        // 6 name a MODEL_TYPE_CODE enters that slot at priority 0, the lowest, so any worn part of
        // level 0 or more is inserted in front of it. Other transforms are skipped.
        Transform[] children = myMeshRoot.parent.GetComponentsInChildren<Transform>();
        for (int i = 0; i < children.Length; i++)
        {
            string methName = children[i].name.Substring(START_POINT, POINT_LENGTH);
            if (! System.Enum.IsDefined(typeof(AvatarDataUtil.MODEL_TYPE_CODE), methName))
            {
                continue;
            }
            int point = (int)System.Enum.Parse(typeof(AvatarDataUtil.MODEL_TYPE_CODE), methName);
            modelRenderList[point].Add(new RenderPriority(children[i].gameObject, 0));
        }

        // Requests every missing bundle at once; its callbacks set clothesLoadEnd and accloadEnd,
        // which the next two loops wait for, yielding once per frame.
        DownLoadOneCharacter();

        while (!clothesLoadEnd)
        {
            yield return null;
        }
        while (!accloadEnd)
        {
            yield return null;
        }

        // The loop walks a copied key list because SetBasePart writes into myClothesDataList while
        // it runs, and a Dictionary enumerator fails once the dictionary is changed.
        myClothesDataList = new Dictionary<int, ClothesData>(myData.modelData.clothesDataList);
        List<int> keys = new List<int>(myClothesDataList.Keys);
        int length = keys.Count;
        for (int i = 0; i < length; i++)
        {
            if (null == myClothesDataList[keys[i]] || string.IsNullOrEmpty(myClothesDataList[keys[i]].modelName))
            {
                continue;
            }
            ClothesData data = myClothesDataList[keys[i]];
            SetBasePart(data, data.slotData);
        }

        // SetBasePart may have asked for color materials through SetSkinColor; this waits until
        // each of them has arrived.
        while (null != loadWaitMaterials && 0 < loadWaitMaterials.Count)
        {
            yield return null;
        }

        // myBodyType has to be set here, before SetAcc runs, because GetAccModelName reads it.
        // Enum.Parse throws if baseModelType is not an AVATAR_BODY_TYPE name.
        myBodyType = (MLConstantEnum.AVATAR_BODY_TYPE)System.Enum.Parse(typeof(MLConstantEnum.AVATAR_BODY_TYPE), myData.modelData.baseModelType);
        myAccDataList = new Dictionary<int, NR_parts_mst_character_armor>(myData.modelData.accDataList);

        // 既存分だけアクセサリデータ設定（最初から特定だけ表示するならここでアクセサリの描画前なので上記のメソッドに加えてアクセサリ用のメソッドを作成する）
        keys.Clear();
        keys.AddRange(myAccDataList.Keys);
        length = keys.Count;
        for (int i = 0; i < length; i++)
        {
            if (null == myAccDataList[keys[i]] || string.IsNullOrEmpty(myAccDataList[keys[i]].model_ab))
            {
                continue;
            }
            NR_parts_mst_character_armor data = myAccDataList[keys[i]];
            SetAcc(data, data.type);
        }

        while (null != loadWaitMaterials && 0 < loadWaitMaterials.Count)
        {
            yield return null;
        }

        // With no clothes and no accessories, this waits until CheckLoding reports ready or 5
        // seconds of frame time have passed, whichever comes first.
        if (0 >= myClothesDataList.Count && 0 >= myAccDataList.Count)
        {
            float time = 5.0f;
            while (0.0f < time && !CheckLoding())
            {
                time -= Time.deltaTime;
                yield return null;
            }
        }

        // The id is reported before the flags are reset, so the callback, SaveAvatar by default,
        // gets the fully dressed model.
        loadEndFunc.Invoke(myData.id);


        clothesLoadEnd = false;
        accloadEnd = false;
    }

    /// <summary>
    /// Collects the distinct clothes model names and, separately, the accessory names that are not
    /// NONE_MODEL, not empty and not yet in loadedStrage, then asks the loader for each group in
    /// one request. A group with nothing to load sets its flag at once, so DownloadOne does not
    /// wait on an empty request.
    /// </summary>
    private void DownLoadOneCharacter()
    {
        clothesLoadEnd = false;

        string bodyType = myData.modelData.baseModelType;

        Dictionary<int, ClothesData> clothesData = myData.modelData.clothesDataList;
        List<ClothesData> keys = new List<ClothesData>(clothesData.Values);

        int length = keys.Count;
        List<string> fileNames = new List<string>();
        List<string> filePaths = new List<string>();

        for (int i = 0; i < length; i++)
        {
            if (null == keys[i])
            {
                continue;
            }
            string modelName = keys[i].modelName;
            if (avatarUtil.NONE_MODEL.Equals(modelName))
            {
                continue;
            }

            if (string.IsNullOrEmpty(modelName))
            {
                continue;
            }

            if (clothesDataIndex.loadedStrage.ContainsKey(modelName))
            {
                continue;
            }

            if (fileNames.Contains(modelName))
            {
                continue;
            }

            // Clothes bundles are addressed by model name and body type through GetAssetPath.
            string filePath = avatarUtil.GetAssetPath(modelName, bodyType, avatarUtil.TYPE_MODEL);
            fileNames.Add(modelName);
            filePaths.Add(filePath);
        }

        int fileLength = fileNames.Count;
        if (0 < fileLength)
        {
            // Results are stored under each loaded object's own name, which has to equal the
            // requested model name for later lookups by modelName to find them.
            myLoder.RequestSomeFiles(filePaths, fileNames, (Object) =>
            {
                int num = Object.Count;
                string key = string.Empty;
                for(int i = 0 ; i < num; i++)
                {
                    key = Object[i].name;
                    clothesDataIndex.loadedStrage[key] = Object[i];
                }
                clothesLoadEnd = true;
            });
        }
        else
        {
            clothesLoadEnd = true;
        }

        Dictionary<int, NR_parts_mst_character_armor> accessryData = myData.modelData.accDataList;
        List<NR_parts_mst_character_armor> accKeys = new List<NR_parts_mst_character_armor>(accessryData.Values);

        length = accKeys.Count;
        List<string> accFileNames = new List<string>();
        for (int i = 0; i < length; i++)
        {
            if (null == accKeys[i])
            {
                continue;
            }
            string modelName = accKeys[i].model_ab;
            if (avatarUtil.NONE_MODEL.Equals(modelName))
            {
                continue;
            }

            if (string.IsNullOrEmpty(modelName))
            {
                continue;
            }

            if (clothesDataIndex.loadedStrage.ContainsKey(modelName))
            {
                continue;
            }

            if (accFileNames.Contains(modelName))
            {
                continue;
            }

            string filePath = avatarUtil.GetAssetPath(modelName, bodyType, avatarUtil.TYPE_MODEL);
            accFileNames.Add(modelName);
        }

        fileLength = accFileNames.Count;
        if (0 < fileLength)
        {
            // Accessories are requested by bare name as HUMAN_WEAPON models rather than through a
            // body-type path.
            myLoder.RequestSomeModels(SysDef.ModelType.HUMAN_WEAPON, accFileNames, (Object) =>
            {
                int num = Object.Count;
                string key = string.Empty;
                for (int i = 0; i < num; i++)
                {
                    key = Object[i].name;
                    clothesDataIndex.loadedStrage[key] = Object[i];
                }
                accloadEnd = true;
            });
        }
        else
        {
            accloadEnd = true;
        }
    }

    /// <summary>
    /// Destroys the current avatar and the objects held by AvatarMake, then drops avatarUtil;
    /// LoadAvatar and LoadWorkModel fetch the instance again when it is null.
    /// </summary>
    public void AssemblerDestroy()
    {
        AvatarDestroy();
        if (null != make)
        {
            make.AssemblerDestroy(true);
        }
        avatarUtil = null;
    }

    /// <summary>
    /// Rebuilds a stored avatar in one call, without waiting. Parts whose bundles are already in
    /// loadedStrage appear at once; others are queued by SetBasePart and SetAcc and appear when
    /// their loads finish. An unknown id builds nothing.
    /// </summary>
    public void LoadAvatar(string avatarId)
    {
        // Object.Destroy takes effect at the end of the frame, so the old model briefly exists
        // alongside the new clone of the same name.
        if (null != GameObject.Find(BASE_MODEL_NAME))
        {
            AvatarDestroy();
        }

        // index null だったら
        if (null == avatarUtil)
        {
            avatarUtil = AvatarDataUtil.Instance;
        }

        if (avatarDataIndex.avatars.ContainsKey(avatarId))
        {
            myData = avatarDataIndex.avatars[avatarId];
            myModel = (GameObject)Object.Instantiate(myData.modelData.baseModel, avatarUtil.POINT_ZEOR, avatarUtil.ROTATE_IDENTITY);
            myModel.SetActive(true);
            myModel.name = BASE_MODEL_NAME;
            myModel.transform.parent = Global.staticObjectRoot.transform;

            myBoneRoot = myModel.transform.FindChild(avatarUtil.AVATAR_BONE_ROOT + myData.modelData.baseModelType);
            myJoint = AvatarAssemblerAPI.GetJoint(myModel.transform);
            myBoneList = myBoneRoot.gameObject.GetComponentsInChildren<Transform>();
            myMeshRoot = myModel.transform.FindChild(avatarUtil.GetAvatarMeshRoot(myData.modelData.baseModelType));

            InitRenderPriority();
            Transform[] children = myMeshRoot.parent.GetComponentsInChildren<Transform>();
            for (int i = 0; i < children.Length; i++)
            {
                string methName = children[i].name.Substring(START_POINT, POINT_LENGTH);
                if (!System.Enum.IsDefined(typeof(AvatarDataUtil.MODEL_TYPE_CODE), methName))
                {
                    continue;
                }

                int point = (int)System.Enum.Parse(typeof(AvatarDataUtil.MODEL_TYPE_CODE), methName);
                modelRenderList[point].Add(new RenderPriority(children[i].gameObject, 0));
            }

            myClothesDataList = new Dictionary<int, ClothesData>(myData.modelData.clothesDataList);
            List<int> keys = new List<int>(myClothesDataList.Keys);
            int length = keys.Count;
            for (int i = 0; i < length; i++)
            {
                if (null == myClothesDataList[keys[i]] || string.IsNullOrEmpty(myClothesDataList[keys[i]].modelName))
                {
                    continue;
                }
                ClothesData data = myClothesDataList[keys[i]];
                SetBasePart(data, data.slotData);
            }
            myBodyType = (MLConstantEnum.AVATAR_BODY_TYPE)System.Enum.Parse(typeof(MLConstantEnum.AVATAR_BODY_TYPE), myData.modelData.baseModelType);
            myAccDataList = new Dictionary<int, NR_parts_mst_character_armor>(myData.modelData.accDataList);

            // 既存分だけアクセサリデータ設定（最初から特定だけ表示するならここでアクセサリの描画前なので上記のメソッドに加えてアクセサリ用のメソッドを作成する）
            keys.Clear();
            keys.AddRange(myAccDataList.Keys);
            length = keys.Count;
            for (int i = 0; i < length; i++)
            {
                if (null == myAccDataList[keys[i]] || string.IsNullOrEmpty(myAccDataList[keys[i]].model_ab))
                {
                    continue;
                }
                NR_parts_mst_character_armor data = myAccDataList[keys[i]];
                SetAcc(data, data.type);
            }

        }
    }

    /// <summary>
    /// Turns the built model into the stored avatar for avatarId. It drops hidden part variants,
    /// replaces an older stored instance, writes back the worn lists and joint, hides and renames
    /// both objects, moves the model's transforms to the MLCharacter layer, and saves the data in
    /// the index.
    /// </summary>
    public void SaveAvatar(string avatarId)
    {
        int length = 0;
        // Entries after index 0 in a slot are the hidden, lower-priority parts; their objects are
        // destroyed so the saved model keeps only the visible part per slot, while the lists
        // themselves are left unchanged.
        for (int i = 0, num = modelRenderList.Count; i < num; i++)
        {
            length = modelRenderList[i].Count;
            if (1 < length)
            {
                for (int j = 1; j < length; j++)
                {
                    Object.Destroy(modelRenderList[i][j].renderObj);
                }
            }
        }

        
        // The older stored instance is destroyed only if it is neither the new model nor the base
        // template, so neither of those is lost when they are the same object.
        if (avatarDataIndex.avatars.ContainsKey(avatarId) && null != avatarDataIndex.avatars[avatarId].model && avatarDataIndex.avatars[avatarId].model.GetInstanceID() != myModel.GetInstanceID()
            && avatarDataIndex.avatars[avatarId].modelData.baseModel.GetInstanceID() != avatarDataIndex.avatars[avatarId].model.GetInstanceID())
        {
            Object.Destroy(avatarDataIndex.avatars[avatarId].model);
        }
        
        myData.model = myModel;

        // A freshly made avatar has no template yet; make's model becomes the template that later
        // LoadAvatar calls clone.
        if (null == myData.modelData.baseModel)
        {
            myData.modelData.baseModel = make.myModel;
        }

        myData.modelData.clothesDataList = myClothesDataList;
        myData.modelData.accDataList = myAccDataList;
        myData.weaponJoint = myJoint;


        myData.modelData.baseModel.SetActive(false);

        // For an id of "12", the template becomes "12_base" and the model "12", which replaces the
        // temporary PlayerModel name.
        myData.modelData.baseModel.name = myData.id + "_base";

        myModel.SetActive(false);
        myModel.name = myData.id;
        Transform[] tran = myModel.transform.GetComponentsInChildren<Transform>();
        foreach (Transform t in tran)
            t.gameObject.layer = LayerMask.NameToLayer("MLCharacter");

        avatarDataIndex.Save(avatarId, myData);

        // When staticObject is set, it becomes the parent of both saved objects, with the template
        // moved to its local origin.
        if (null != staticObject)
        {
            myModel.transform.parent = staticObject;
            myData.modelData.baseModel.transform.parent = staticObject;
            myData.modelData.baseModel.transform.localPosition = avatarUtil.POINT_ZEOR;
        }

        // The weapon is destroyed and forgotten, so the saved avatar carries none.
        if (null != myWeapon)
        {
            Object.Destroy(myWeapon);
            myWeapon = null;
            myWeaponData = null;
        }

    }

    /// <summary>
    /// Creates one empty list per MODEL_TYPE_CODE value. Indexing these lists by the parsed enum
    /// value requires the members to be numbered from 0 up to the count minus one.
    /// </summary>
    private void InitRenderPriority()
    {
        modelRenderList.Clear();
        int length = System.Enum.GetValues(typeof(AvatarDataUtil.MODEL_TYPE_CODE)).Length;

        for (int i = 0; i < length; i++)
        {
            modelRenderList.Add(new List<RenderPriority>());
        }
    }

    /// <summary>
    /// Works like LoadAvatar, but dresses the stored avatar in the items of an equipment record
    /// instead of its saved clothes; accessories still come from the saved data. The clone here is
    /// not parented under the static root.
    /// </summary>
    public void LoadWorkModel(AvatarEquipData workData)
    {
        AvatarDestroy();
        // index null だったら
        if (null == avatarUtil)
        {
            avatarUtil = AvatarDataUtil.Instance;
        }

        if (avatarDataIndex.avatars.ContainsKey(workData.user_character_id.ToString()))
        {
            myData = avatarDataIndex.avatars[workData.user_character_id.ToString()];
            myModel = (GameObject)Object.Instantiate(myData.modelData.baseModel, avatarUtil.POINT_ZEOR, avatarUtil.ROTATE_IDENTITY);
            myModel.SetActive(true);
            myModel.name = BASE_MODEL_NAME;

            myBoneRoot = myModel.transform.FindChild(avatarUtil.AVATAR_BONE_ROOT + myData.modelData.baseModelType);
            myJoint = AvatarAssemblerAPI.GetJoint(myModel.transform);
            myBoneList = myBoneRoot.gameObject.GetComponentsInChildren<Transform>();
            myMeshRoot = myModel.transform.FindChild(avatarUtil.GetAvatarMeshRoot(myData.modelData.baseModelType));

            InitRenderPriority();
            Transform[] children = myMeshRoot.parent.GetComponentsInChildren<Transform>();
            for (int i = 0; i < children.Length; i++)
            {
                string methName = children[i].name.Substring(START_POINT, POINT_LENGTH);
                if (!System.Enum.IsDefined(typeof(AvatarDataUtil.MODEL_TYPE_CODE), methName))
                {
                    continue;
                }

                int point = (int)System.Enum.Parse(typeof(AvatarDataUtil.MODEL_TYPE_CODE), methName);
                modelRenderList[point].Add(new RenderPriority(children[i].gameObject, 0));
            }

            myClothesDataList = GetworkClothesDatas(workData);
            List<int> keys = new List<int>(myClothesDataList.Keys);
            int length = keys.Count;
            for (int i = 0; i < length; i++)
            {
                if (null == myClothesDataList[keys[i]] || string.IsNullOrEmpty(myClothesDataList[keys[i]].modelName))
                {
                    continue;
                }
                ClothesData data = myClothesDataList[keys[i]];
                SetBasePart(data, data.slotData);
            }
            myBodyType = (MLConstantEnum.AVATAR_BODY_TYPE)System.Enum.Parse(typeof(MLConstantEnum.AVATAR_BODY_TYPE), myData.modelData.baseModelType);
            myAccDataList = new Dictionary<int, NR_parts_mst_character_armor>(myData.modelData.accDataList);

            // 既存分だけアクセサリデータ設定（最初から特定だけ表示するならここでアクセサリの描画前なので上記のメソッドに加えてアクセサリ用のメソッドを作成する）
            keys.Clear();
            keys.AddRange(myAccDataList.Keys);
            length = keys.Count;
            for (int i = 0; i < length; i++)
            {
                if (null == myAccDataList[keys[i]] || string.IsNullOrEmpty(myAccDataList[keys[i]].model_ab))
                {
                    continue;
                }
                NR_parts_mst_character_armor data = myAccDataList[keys[i]];
                SetAcc(data, data.type);
            }

        }
    }

    /// <summary>
    /// Turns the five equipment ids into slot-keyed clothes data for the character's body. An id of
    /// 0 marks an empty slot and is skipped, and when two items report the same slot the later one
    /// wins. An unknown character yields an empty dictionary, so nothing is worn.
    /// </summary>
    private Dictionary<int, ClothesData> GetworkClothesDatas(AvatarEquipData workData)
    {
        Dictionary<int, ClothesData> ret = new Dictionary<int, ClothesData>();
        NR_parts_user_character chara = Global.param.user.GetUserCharacterData(workData.user_character_id, false);
        if (chara == null) { return ret; }

        List<long> ids = new List<long>();
        ids.Add(workData.user_head_id);
        ids.Add(workData.user_upper_body_id);
        ids.Add(workData.user_lower_body_id);
        ids.Add(workData.user_hand_id);
        ids.Add(workData.user_foot_id);

        int length = ids.Count;
        for (int i = 0; i < length; i++)
        {
            if (!ids[i].Equals(0))
            {
                ClothesData data = clothesDataIndex.GetData(ids[i],chara.body);
                ret[data.slotData] = data;
            }
        }

        return ret;
    }

    /// <summary>
    /// Makes sure one clothes bundle is in loadedStrage and then invokes collback. With an empty
    /// name or an already cached bundle the callback runs at once; otherwise it runs after the
    /// load.
    /// </summary>
    public void LoadPart (string modelName, string bodyType, System.Action collback)
    {
        if (string.IsNullOrEmpty(modelName))
        {
            collback.Invoke();
            return;
        }

        if (!clothesDataIndex.loadedStrage.ContainsKey(modelName))
        {
            // The model is requested as bodyType/modelName and stored under the loaded object's
            // name.
            string name = bodyType + "/" + modelName;

            myLoder.RequestOneModel(SysDef.ModelType.AVATAR, name, (obj) =>
            {
                clothesDataIndex.loadedStrage[obj.name] = obj;
                collback.Invoke();
            });
        }
        else
        {
            collback.Invoke();
        }
    }

    /// <summary>
    /// Puts clothesData into slot type, first removing what it replaces, then builds its meshes now
    /// or after its bundle loads. A set item (one for which GetClothesSetDataList returns members)
    /// clears each slot GetArmorTypeList lists for type; a plain item clears only its own slot. A
    /// null or nameless item just empties the slot.
    /// </summary>
    public void SetBasePart(ClothesData clothesData, int type)
    {
        List<ClothesData> clothesSetData = avatarUtil.GetClothesSetDataList(clothesData);
        List<int> typeList = avatarUtil.GetArmorTypeList(type);

        if (null != clothesSetData && 0 < clothesSetData.Count)
        {
            int length = typeList.Count;

            for (int i = 0; i < length; i++)
            {
                // A slot counts as occupied only when it holds a non-null item whose model name is
                // neither empty nor NONE_MODEL.
                if (myClothesDataList.ContainsKey(typeList[i]) && null != myClothesDataList[typeList[i]] && !string.IsNullOrEmpty(myClothesDataList[typeList[i]].modelName) && !avatarUtil.NONE_MODEL.Equals(myClothesDataList[typeList[i]].modelName))
                {
                    List<ClothesData> mySetData = avatarUtil.GetClothesSetDataList(myClothesDataList[typeList[i]]); 
                    if (null == mySetData || 0 >= mySetData.Count)
                    {
                        // An occupant without set members ends the whole call here, before the new
                        // item is stored or loaded.
                        return;
                    }
                    int mySetLength = mySetData.Count;
                    for (int j = 0; j < mySetLength; j++)
                    {
                        RemoveBasePart(mySetData[j]);
                    }
                    // Each slot covered by the set now refers to the set item.
                    myClothesDataList[typeList[i]] = clothesData;
                }
            }
        }
        else if (myClothesDataList.ContainsKey(type) && null != myClothesDataList[type] && !string.IsNullOrEmpty(myClothesDataList[type].modelName) && !avatarUtil.NONE_MODEL.Equals(myClothesDataList[type].modelName))
        {
            RemoveBasePart(myClothesDataList[type]);
        }

        myClothesDataList[type] = clothesData;
        string modelName = null == clothesData ? null : clothesData.modelName;

        if (null == clothesData || string.IsNullOrEmpty(modelName))
        {
            return;
        }

        if (!clothesDataIndex.loadedStrage.ContainsKey(modelName))
        {
            if (null == loadQ)
            {
                loadQ = new List<ClothesData>();
            }

            if (null == loadQModelNames)
            {
                loadQModelNames = new List<string>();
            }

            // Every waiting item is queued, but only the first item per model name triggers a
            // request; later ones are served by the same CheckLoadQ call.
            loadQ.Add(clothesData);
            if (loadQModelNames.Contains(modelName))
            {
                return;
            }
            loadQModelNames.Add(modelName);
            // Clothes models are requested as body type/model name, the same key scheme LoadPart
            // uses.
            string fileName = myData.modelData.baseModelType + "/" + modelName;

            myLoder.RequestOneModel(SysDef.ModelType.AVATAR, fileName, (obj) =>
            {
                clothesDataIndex.loadedStrage[obj.name] = obj;
                CheckLoadQ(obj.name);
            });
        }
        else
        {
            GetClothesModel(clothesData);
        }        
    }

    /// <summary>
    /// Runs when a clothes bundle arrives. A queued item is built only if its first covered slot
    /// still holds an item with the same id, so an item replaced while loading is not shown.
    /// Afterwards every queue entry for the arrived model name is dropped.
    /// </summary>
    private void CheckLoadQ(string objName)
    {
        if (0 >= loadQ.Count)
        {
            return;
        }

        int length = loadQ.Count;
        for (int i = 0; i < length; i++)
        {
            ClothesData data = loadQ[i];
            List<int> typeList = avatarUtil.GetArmorTypeList(data.param.type);
            int type = typeList[0];

            if (myClothesDataList.ContainsKey(type) && myClothesDataList[type].id.Equals(data.id))
            {
                GetClothesModel(data);
            }
        }

        loadQ.RemoveAll(data => data.modelName.Equals(objName));
        loadQModelNames.RemoveAll( modelName => modelName.Equals(objName));
    }

    /// <summary>
    /// Builds each mesh of each member of the item's set. An item with no set members builds
    /// nothing, and a member without model data stops the loop, so later members are skipped.
    /// </summary>
    private void GetClothesModel(ClothesData clothesData)
    {
        List<ClothesData> clothesSetData = avatarUtil.GetClothesSetDataList(clothesData);
        if (null == clothesSetData || 0 >= clothesSetData.Count)
        {
            return;
        }

        int setDataLength = clothesSetData.Count;
        for (int i = 0; i < setDataLength; i++)
        {
            List<ClothesModelData> modelDataList = avatarUtil.GetClothesModelDataList(clothesSetData[i]);
            if (null == modelDataList || 0 >= modelDataList.Count)
            {
                return;
            }

            int modelDataLength = modelDataList.Count;
            for (int j = 0; j < modelDataLength ; j++)
            {
                SetClothesDataModel(clothesSetData[i], modelDataList[j]);
            }
        }
    }

    /// <summary>
    /// Clones one part mesh out of its stored bundle, found at dataPath/clothesModelId, binds it to
    /// the avatar's bones and ranks it in its slot. Nothing happens if the bundle is not stored.
    /// </summary>
    private void SetClothesDataModel(ClothesData clothesData, ClothesModelData clothesModelData)
    {
        if (!clothesDataIndex.loadedStrage.ContainsKey(clothesModelData.modelName) || null == clothesDataIndex.loadedStrage[clothesModelData.modelName])
        {
            return;
        }

        GameObject baseModelObj = (GameObject)clothesDataIndex.loadedStrage[clothesModelData.modelName];

        Transform model = baseModelObj.transform.FindChild(clothesModelData.dataPath + "/" + clothesModelData.clothesModelId);

        GameObject miteNexbj = (GameObject)Object.Instantiate(model.gameObject, avatarUtil.POINT_ZEOR, avatarUtil.ROTATE_IDENTITY);
        // The clone is named clothesModelId because SetModelRender reads the clone's slot code and
        // level from that name and RemoveBasePart finds the clone by it.
        miteNexbj.name = clothesModelData.clothesModelId;

        SkinnedMeshRenderer mesh = miteNexbj.GetComponent<SkinnedMeshRenderer>();
        SetSelectMesh(mesh);

        SetModelRender(clothesData, miteNexbj);
        // The clone goes directly under myModel, where RemoveBasePart's FindChild looks for it.
        miteNexbj.transform.parent = myModel.transform;

        // sharedMaterials are the asset's own materials, so the unlit shader is set for every
        // renderer that uses them, not only for this clone.
        Material[] mats = mesh.sharedMaterials;
        foreach (Material mat in mats)
        {
             mat.shader = Shader.Find(avatarUtil.UNLIT_SHADER_NAME);
        }

        // Requests the part's skin and cloth color materials; DownloadOne waits on these through
        // loadWaitMaterials.
        SetSkinColor(mesh, clothesData);

    }

    /// <summary>
    /// Rebinds a cloned skinned mesh to the avatar's skeleton. Bone slot i gets the transform in
    /// myBoneList whose name matches the mesh's bone i, which keeps the order the mesh's bind poses
    /// expect; a bone with no match stays null. Mesh bones [Spine, Head], for example, become the
    /// avatar's own Spine and Head transforms.
    /// </summary>
    private void SetSelectMesh(SkinnedMeshRenderer inMesh)
    {
        Transform[] selects = inMesh.bones;
        int length = selects.Length;
        int boneLength = myBoneList.Length;
        Transform[] newOrderBone = new Transform[length];

        for (int i = 0; i < length; i++)
        {
            for (int j = 0; j < boneLength; j++)
            {
                // An exception from a single comparison, such as one on a null bone entry, is
                // swallowed and that pair is skipped.
                try
                {
                    if (selects[i].name.Equals(myBoneList[j].name))
                    {
                        newOrderBone[i] = myBoneList[j];
                        break;
                    }
                }
                catch (System.Exception)
                {
                }
            }
        }

        inMesh.bones = newOrderBone;
        // The renderer then recomputes its bounds every frame, even while off screen.
        inMesh.updateWhenOffscreen = true;
    }

    /// <summary>
    /// Finds the color materials a mesh needs: skin ones (_s) from the avatar's skin color code and
    /// cloth ones (_c) from the item's color code. It requests those not yet stored and records
    /// them in loadWaitMaterials until LoadSkinColor receives them; when none is missing, colors
    /// are applied at once.
    /// </summary>
    public void SetSkinColor(Renderer inMesh, ClothesData clothesData)
    {
        List<string> loadPath = new List<string>();
        List<string> loadName = new List<string>();
        Material[] mats = inMesh.sharedMaterials;
        List<string> typeCodes = skinDataIndex.GetColorNames(mats, myData.modelData.skinColorCode, SkinDataIndex.colorType._s);
        typeCodes.AddRange(skinDataIndex.GetColorNames(mats, clothesData.colorCode, SkinDataIndex.colorType._c));
        int length = typeCodes.Count;
        for (int i = 0; i < length; i++)
        {
            if (skinDataIndex.loadedStrage.ContainsKey(typeCodes[i]))
            {
                continue;
            }

            // The folder is the first two characters of the material name, so a name such as
            // "ab0101" is looked up in folder "ab"; a name shorter than two characters makes
            // Substring throw.
            string folderName = typeCodes[i].Substring(0, 2);
            string fileName = avatarUtil.GetAssetPath(typeCodes[i], folderName, avatarUtil.TYPE_MATERIAL);
            loadPath.Add(fileName);
            loadName.Add(typeCodes[i]);
        }

        length = loadName.Count;
        if (0 < length)
        {
            if (null == loadWaitMaterials)
            {
                loadWaitMaterials = new Dictionary<string, int>();
            }
            for (int i = 0 ; i < length; i++)
            {
                loadWaitMaterials[loadName[i]] = i;
            }
            myLoder.RequestSomeFiles(loadPath, loadName, LoadSkinColor);
        }
        else
        {
            LoadedSkinData();
        }
    }

    // スキンカラーのロード
    public void LoadSkinColor(List<Object> skinMaterials)
    {
        // Loader callback: stores each material under its name, removes that name from the wait
        // list, and then applies colors again to the visible parts.
        int length = skinMaterials.Count;
        string key = string.Empty;

        for (int i = 0; i < length; i++)
        {
            key = skinMaterials[i].name;
            skinDataIndex.loadedStrage[key] = skinMaterials[i];
            if (loadWaitMaterials.ContainsKey(key))
            {
                loadWaitMaterials.Remove(key);
            }
        }
        LoadedSkinData();
    }

    /// <summary>
    /// Applies the avatar's skin color code to the visible entry of each slot from index 1 upward,
    /// leaving slot 0 alone, and to each part in otherRender.
    /// </summary>
    private void LoadedSkinData()
    {
        int num = modelRenderList.Count;
        string colorCode = myData.modelData.skinColorCode;
        for (int i = 1; i < num; i++)
        {
            List<RenderPriority> list = modelRenderList[i];
            int length = list.Count;
            if (0 < length)
            {
                list[0].SetColor(colorCode);
            }
        }
        num = otherRender.Count;
        for (int i = 0; i < num; i++)
        {
            otherRender[i].SetColor(colorCode);
        }
    }

    /// <summary>
    /// Ranks a new part in the slot named by characters 3 to 6 of its name, using the digit at
    /// index 9 as its priority, then shows only the slot's first entry. The part goes before the
    /// first entry whose priority is not above its level, so ties go in front. Priorities [3, 0]
    /// with level 2 give [3, 2, 0], showing the level 3 part; level 5 would give [5, 3, 0].
    /// </summary>
    private void SetModelRender(ClothesData data, GameObject obj)
    {
        string name = obj.name;

        bool insertFlg = false;
        string strLevel = name.Substring(START_LEVEL, LEVEL_LENGTH);
        // int.Parse throws unless character 9 is a digit, and this runs before the slot code is
        // checked, so a part outside the slots needs that digit too.
        int level = int.Parse(strLevel);

        string strPoint = name.Substring(START_POINT, POINT_LENGTH);
        int point = -1;
        if (System.Enum.IsDefined(typeof(AvatarDataUtil.MODEL_TYPE_CODE), strPoint))
        {
            point = (int)System.Enum.Parse(typeof(AvatarDataUtil.MODEL_TYPE_CODE), strPoint);
        }

        // A name without a known code is kept outside the slots, unranked, and its renderer is not
        // switched off here.
        if (point < 0)
        {
            RenderPriority oR = new RenderPriority(obj, 0);
            oR.SetColorCode(data.colorCode, myData.modelData.skinColorCode);
            //オブジェクトシェイプが発生
            otherRender.Add(oR);
            return;
        }

        RenderPriority r = new RenderPriority(obj, level);
        r.SetColorCode(data.colorCode, myData.modelData.skinColorCode);

        int length = modelRenderList[point].Count;
        if (0 < length)
        {
            for (int i = 0; i < length; i++)
            {
                int priority = modelRenderList[point][i].priority;
                if (level < priority)
                {
                    continue;
                }
                modelRenderList[point].Insert(i, r);
                insertFlg = true;
                break;

            }
        }

        if (!insertFlg)
        {
            modelRenderList[point].Add(r);
        }

        length = modelRenderList[point].Count;
        if (1 < length)
        {
            for (int i = 1; i < length; i++)
            {
                modelRenderList[point][i].renderObj.renderer.enabled = false;
            }
        }

        if (0 < length)
        {
            modelRenderList[point][0].renderObj.renderer.enabled = true;
        }

    }

    /// <summary>
    /// Removes each mesh the item put on myModel, looked up by clothesModelId; a mesh that is not
    /// found is skipped. A part outside the slots leaves otherRender. A slotted part leaves its
    /// slot, after which the new first entry is shown and the rest hidden: [3, 2, 0] minus the
    /// level 3 part becomes [2, 0] and shows the level 2 part.
    /// </summary>
    private void RemoveBasePart(ClothesData removeData)
    {
        List<ClothesModelData> removeDataList = avatarUtil.GetClothesModelDataList(removeData);

        int removeLength = removeDataList.Count;
        int point = 0;
        int length = 0;
        for (int i = 0; i < removeLength; i++)
        {
            Transform removeModel = myModel.transform.FindChild(removeDataList[i].clothesModelId);

            if (null != removeModel)
            {
                string strPoint = removeModel.name.Substring(START_POINT, POINT_LENGTH);
                if (!System.Enum.IsDefined(typeof(AvatarDataUtil.MODEL_TYPE_CODE), strPoint))
                {
                    int insertIndex = -1;
                    for (int j = 0, num = otherRender.Count; j < num; j++)
                    {
                        // This compares a RenderPriority's object with the removed part's
                        // GameObject.
                        if (null != otherRender[j] && otherRender[j].renderObj.Equals(removeModel.gameObject))
                        {
                            insertIndex = j;
                            break;
                        }
                    }
                    if (insertIndex > -1)
                    {
                        otherRender.RemoveAt(insertIndex);
                    }
                    Object.Destroy(removeModel.gameObject);
                    continue;
                }

                point = (int)System.Enum.Parse(typeof(AvatarDataUtil.MODEL_TYPE_CODE), strPoint);

                length = modelRenderList[point].Count;

                for (int j = 0; j < length; j++)
                {
                    if (removeModel.gameObject.Equals(modelRenderList[point][j].renderObj))
                    {
                        modelRenderList[point].RemoveAt(j);
                        break;
                    }
                }

                length = modelRenderList[point].Count;
                if (1 < length)
                {
                    for (int j = 1; j < length; j++)
                    {
                        modelRenderList[point][j].renderObj.renderer.enabled = false;
                    }
                }

                if (0 < length)
                {
                    modelRenderList[point][0].renderObj.renderer.enabled = true;
                }
                Object.Destroy(removeModel.gameObject);
            }
        }

    }

    /// <summary>
    /// Ready when the loader is idle and the visible entry of each slot from index 1 upward has its
    /// color set; empty slots and otherRender are not checked.
    /// </summary>
    private bool CheckLoding()
    {
        bool ret = !myLoder.IsLoading ;
        if (!ret)
        {
            return ret;
        }

        for (int i = 1, num = modelRenderList.Count; i < num; i++)
        {
            List<RenderPriority> list = modelRenderList[i];
            int length = list.Count;
            if (0 < length)
            {
                if (!list[0].isColorSeted)
                {
                    ret = list[0].isColorSeted;
                    break;
                }
            }
        }

        return ret;
    }

    /// <summary>
    /// The coroutine runs on the given MonoBehaviour, so it stops if that component's object is
    /// disabled or destroyed.
    /// </summary>
    public void CollbackLoadEnd(System.Action collback, MonoBehaviour mono)
    {
        mono.StartCoroutine(LoadCheck(collback));
    }

    /// <summary>
    /// Invokes collback after 2 seconds of frame time whether or not loading has finished. The
    /// first loop ends early once CheckLoding is true, and the second spends the rest of the time,
    /// so being ready after 0.5 seconds still means waiting another 1.5.
    /// </summary>
    private IEnumerator LoadCheck(System.Action collback)
    {
        float time = 2.0f;
        while (0.0f < time && !CheckLoding())
        {
            time -= Time.deltaTime;
            yield return null;
        }

        while (0.0f < time)
        {
            time -= Time.deltaTime;
            yield return null;
        }

        collback.Invoke();
    }

    /// <summary>
    /// Shows the weapon of a user weapon record; null data or an empty master model name removes
    /// the current weapon instead.
    /// </summary>
    public void SetWeaponPart(NR_parts_user_character_weapon data)
    {
        if (null == data || string.IsNullOrEmpty(data.master_data.model))
        {
            myWeaponData = null;
            Object.Destroy(myWeapon);
            return;
        }

        SetWeaponModel(data.master_data);
    }

    public void SetWeaponModel(NR_parts_mst_character_weapon weapon)
    {
        myWeaponData = weapon;

        if (weaponDataIndex.loadedStrage.ContainsKey(weapon.model))
        {
            GameObject obj = (GameObject)weaponDataIndex.loadedStrage[weapon.model];
            LoadedWeapon(obj);
        }
        else
        {
            if (null == weapon || string.IsNullOrEmpty(weapon.model))
            {
                return;
            }

            // The callback always stores the model but attaches it only if it still matches
            // myWeaponData, so the latest choice wins.
            myLoder.RequestOneModel(SysDef.ModelType.HUMAN_WEAPON, weapon.model, (Object) =>
            {
                weaponDataIndex.loadedStrage[Object.name] = Object;
                if (null != myWeaponData && myWeaponData.model.Equals(Object.name))
                {
                    LoadedWeapon((GameObject)Object);
                }
            });
        }
    }

    /// <summary>
    /// Replaces the current weapon with a clone of obj placed on myJoint, stops its animation, and
    /// sets the first renderer's shared materials to an unlit cutout shader.
    /// </summary>
    private void LoadedWeapon(GameObject obj)
    {
        if (null != myWeapon)
        {
            Object.Destroy(myWeapon);
            myWeapon = null;
        }

        if (null == obj)
        {
            return;
        }

        if (null == myJoint)
        {
            myJoint = AvatarAssemblerAPI.GetJoint(myModel.transform);
        }


        GameObject wObj = (GameObject)Object.Instantiate(obj, myJoint.position, myJoint.rotation);
        myWeapon = wObj;
        if (null != myWeapon.animation)
        {
            myWeapon.animation.Stop();
        }
        // Position and rotation are set again after parenting so the weapon sits exactly on the
        // joint.
        wObj.transform.parent = myJoint;
        wObj.transform.position = myJoint.position;
        wObj.transform.rotation = myJoint.rotation;

        // Only the first Renderer found, on the clone or a child, gets the shader, and because
        // these are shared materials the change reaches every renderer that uses them.
        Renderer mesh = wObj.GetComponentInChildren<Renderer>();
        Material[] mats = mesh.sharedMaterials;
        foreach (Material mat in mats)
        {
            mat.shader = Shader.Find("Unlit/Transparent Cutout");
        }


    }

    // アクセサリーの場合はまた違う動きになる
    public void SetAcc(NR_parts_mst_character_armor data, int type)
    {

        // A current accessory is found as the first transform under the bone root whose name
        // contains its model name, which matches LoadedAcc naming each clone after its bundle;
        // that accessory then leaves otherRender and is destroyed.
        if (myAccDataList.ContainsKey(type) && null != myAccDataList[type])
        {
            string originalModelName = GetAccModelName(myAccDataList[type]);

            if (!string.IsNullOrEmpty(originalModelName))
            {
                Transform[] allBoneObj = myBoneRoot.GetComponentsInChildren<Transform>();
                foreach (var v in allBoneObj)
                {
                    if (v.name.Contains(originalModelName))
                    {
                        int insertIndex = -1;
                        for (int j = 0, num = otherRender.Count; j < num; j++)
                        {
                            if (null != otherRender[j] && otherRender[j].renderObj.Equals(v.gameObject))
                            {
                                insertIndex = j;
                                break;
                            }
                        }
                        if (insertIndex > -1)
                        {
                            otherRender.RemoveAt(insertIndex);
                        }
                        Object.Destroy(v.gameObject);
                        break;
                    }
                }
            }
        }

        // The slot is updated before any load, so the load callback below can tell whether its
        // model is still wanted.
        myAccDataList[type] = data;

        if (null == data)
        {
            return;
        }

        string modelName = GetAccModelName(data);

        if (string.IsNullOrEmpty(modelName))
        {
            return;
        }

        if (clothesDataIndex.loadedStrage.ContainsKey(modelName))
        {
            GameObject wObj = (GameObject)clothesDataIndex.loadedStrage[modelName];
            LoadedAcc(wObj, data);
        }
        else
        {
            // When the bundle arrives, the callback attaches it only if the accessory slot for its
            // type code still wants it, so a choice replaced in the meantime is not shown.
            myLoder.RequestOneModel(SysDef.ModelType.HUMAN_WEAPON, modelName, (Object) =>
            {
                string key = Object.name;
                clothesDataIndex.loadedStrage[key] = Object;
                // Slot 32 is matched by type code against model_ab only; slots 64, 128 and 256
                // against the model column of the body type. A face
                // part is matched by the three characters just before its last character.
                if (key.Contains(AvatarDataUtil.CLOTHES_TYPE_CODE.fac.ToString()))
                {
                    string pattern = key.Substring(key.Length - 4, 3);
                    if (myAccDataList.ContainsKey((int)MLConstantEnum.ITEM_TYPE_ARMOR.F_ACCESSORY) && myAccDataList[(int)MLConstantEnum.ITEM_TYPE_ARMOR.F_ACCESSORY].model_ab.Contains(pattern))
                    {
                        LoadedAcc((GameObject)Object, data);
                    }
                }
                else if (key.Contains(AvatarDataUtil.CLOTHES_TYPE_CODE.acu.ToString()))
                {
                    if (myAccDataList.ContainsKey((int)MLConstantEnum.ITEM_TYPE_ARMOR.U_ACCESSORY) && key.Equals(GetAccModelName(myAccDataList[(int)MLConstantEnum.ITEM_TYPE_ARMOR.U_ACCESSORY])))
                    {
                        LoadedAcc((GameObject)Object, data);
                    }
                }
                else if (key.Contains(AvatarDataUtil.CLOTHES_TYPE_CODE.acb.ToString()))
                {
                    if (myAccDataList.ContainsKey((int)MLConstantEnum.ITEM_TYPE_ARMOR.L_ACCESSORY) && key.Equals(GetAccModelName(myAccDataList[(int)MLConstantEnum.ITEM_TYPE_ARMOR.L_ACCESSORY])))
                    {
                        LoadedAcc((GameObject)Object, data);
                    }
                }
                else if (key.Contains(AvatarDataUtil.CLOTHES_TYPE_CODE.oth.ToString()))
                {
                    if (myAccDataList.ContainsKey((int)MLConstantEnum.ITEM_TYPE_ARMOR.ETC) && key.Equals(GetAccModelName(myAccDataList[(int)MLConstantEnum.ITEM_TYPE_ARMOR.ETC])))
                    {
                        LoadedAcc((GameObject)Object, data);
                    }
                }
            });
        }
    }

    // The accessory's model name for this body type.
    private string GetAccModelName(NR_parts_mst_character_armor data)
    {
        switch (myBodyType)
        {
            case MLConstantEnum.AVATAR_BODY_TYPE.AB:
                return data.model_ab;
            case MLConstantEnum.AVATAR_BODY_TYPE.AG:
                return data.model_ag;
            case MLConstantEnum.AVATAR_BODY_TYPE.AJ:
                return data.model_aj;
            case MLConstantEnum.AVATAR_BODY_TYPE.AL:
                return data.model_al;
            case MLConstantEnum.AVATAR_BODY_TYPE.AM:
                return data.model_am;
        }
        // A body type outside these five yields an empty name, which SetAcc treats as nothing to
        // load.
        return string.Empty;
    }

    /// <summary>
    /// Returns the first transform under model, including model itself and inactive children, whose
    /// name contains helerName, or "Bhlp_" when no name is given; returns null when none matches.
    /// </summary>
    private Transform GetAccHelper(Transform model, string helerName = "")
    {

        if (string.IsNullOrEmpty(helerName))
        {
            helerName = "Bhlp_";
        }

        Transform[] allHelperObj = model.GetComponentsInChildren<Transform>(true);
        foreach (var v in allHelperObj)
        {
            if (v.name.Contains(helerName))
            {
                return v;
            }
        }

        return null;
    }

    /// <summary>
    /// Clones an accessory, forces the cutout shader, registers it in otherRender with its cloth
    /// color and requests that color, then attaches it. If the accessory has a helper and the
    /// skeleton has a helper of the same name, the clone is parented to that bone at zero offset
    /// and its own helper is moved onto it; otherwise it hangs under the mesh root.
    /// </summary>
    private void LoadedAcc(GameObject obj, NR_parts_mst_character_armor data)
    {
        GameObject wObj = (GameObject)Object.Instantiate(obj );
        // Keeping the bundle's name lets SetAcc find and remove this clone later.
        wObj.name = obj.name;

        if (null != wObj.animation)
        {
            wObj.animation.Stop();
            // A clip shorter than 0.4 seconds disables the Animation component altogether.
            if(null != wObj.animation.clip && 0.4f > wObj.animation.clip.length)
            {
                wObj.animation.enabled = false; 
            }
            
        }
        wObj.transform.rotation = myModel.transform.rotation;

        string shaderName = AvatarDataUtil.Instance.CATUOT_SHADER_NAME;
        Renderer mesh = wObj.GetComponentInChildren<Renderer>();
        Material[] mats = mesh.sharedMaterials;
        foreach (Material mat in mats)
        {
            if (!mat.shader.name.Equals(shaderName))
            {
                mat.shader = Shader.Find(shaderName);
            }
        }

        RenderPriority r = new RenderPriority(wObj, 0);
        // The color code string is the CLOTH_COLOR_CODE member name for data.color.
        string colorCodeStr = ((AvatarDataUtil.CLOTH_COLOR_CODE)data.color).ToString();
        r.SetColorCode(colorCodeStr, myData.modelData.skinColorCode);

        otherRender.Add(r);
        // The part is already in otherRender at this point, so LoadedSkinData, which SetAccColor
        // triggers, colors it too.
        SetAccColor(mesh, data);

        Transform baseHelper = GetAccHelper(wObj.transform);
        if (null != baseHelper)
        {
            Transform modelHelper = GetAccHelper(myBoneRoot, baseHelper.name);
            if (null != modelHelper)
            {
                wObj.transform.parent = modelHelper;
                wObj.transform.localPosition = avatarUtil.POINT_ZEOR;

                baseHelper.position = modelHelper.position;
                if (!modelHelper.parent.name.Contains("Bip_AL Pelvis"))
                {
                    baseHelper.rotation = modelHelper.rotation;
                }
            }
            else
            {
                wObj.transform.parent = myMeshRoot;
            }
        }
        else
        {
            wObj.transform.parent = myMeshRoot;
        }

        
    }

    /// <summary>
    /// Follows the same flow as SetSkinColor for an accessory, but looks up only cloth materials
    /// (_c), with the color code taken from the CLOTH_COLOR_CODE name of data.color.
    /// </summary>
    public void SetAccColor(Renderer inMesh, NR_parts_mst_character_armor data)
    {
        List<string> loadPath = new List<string>();
        List<string> loadName = new List<string>();

        Material[] mats = inMesh.sharedMaterials;
        string colorCode = ((AvatarDataUtil.CLOTH_COLOR_CODE)data.color).ToString();

        List<string> keys = skinDataIndex.GetColorNames(mats, colorCode, SkinDataIndex.colorType._c);
        int length = keys.Count;
        for (int i = 0; i < length; i++)
        {
            if (skinDataIndex.loadedStrage.ContainsKey(keys[i]))
            {
                continue;
            }

            string folderName = keys[i].Substring(0, 2);
            string fileName = avatarUtil.GetAssetPath(keys[i], folderName, avatarUtil.TYPE_MATERIAL);
            loadPath.Add(fileName);
            loadName.Add(keys[i]);
        }

        length = loadName.Count;
        if (0 < length)
        {
            if (null == loadWaitMaterials)
            {
                loadWaitMaterials = new Dictionary<string, int>();
            }
            for (int i = 0; i < length; i++)
            {
                loadWaitMaterials[loadName[i]] = i;
            }
            myLoder.RequestSomeFiles(loadPath, loadName, LoadSkinColor);
        }
        else
        {
            LoadedSkinData();
        }
    }

    /// <summary>
    /// Gets the body type's animation bundle, named ANIMAION_PATH plus baseModelType, from
    /// loadedStrage or from the loader, then hands it to LoadedAnimation with finishFunc.
    /// </summary>
    private void SetAnimation(System.Action finishFunc = null)
    {
        string modelName = avatarUtil.ANIMAION_PATH + myData.modelData.baseModelType;

        if (clothesDataIndex.loadedStrage.ContainsKey(modelName))
        {
            GameObject wObj = (GameObject)clothesDataIndex.loadedStrage[modelName];
            LoadedAnimation(wObj, finishFunc);
        }
        else
        {
            myLoder.RequestOneModel(SysDef.ModelType.AVATAR, modelName, (Object) =>
            {
                clothesDataIndex.loadedStrage[Object.name] = Object;
                LoadedAnimation((GameObject)Object, finishFunc);
            });
        }
    }

    /// <summary>
    /// Copies each clip of obj's Animation onto myModel, adding the component if it is missing, and
    /// removes "avatar_&lt;body type&gt;_" from the clip name wherever it appears. On body type AB,
    /// "avatar_AB_walk" is added as "walk". Autoplay is turned off, and finishFunc runs last.
    /// </summary>
    private void LoadedAnimation(GameObject obj, System.Action finishFunc = null)
    {
        Animation animation = myModel.animation;
        if (null == animation)
        {
            animation = myModel.AddComponent<Animation>();
        }

        foreach (AnimationState vvv in obj.animation)
        {
            string oldName = vvv.clip.name;
            string clipName = "avatar_" + myData.modelData.baseModelType + "_";
            string newName = oldName.Replace(clipName, string.Empty);
            animation.AddClip(vvv.clip, newName);
        }

        animation.playAutomatically = false;

        if (null != finishFunc)
        {
            finishFunc();
        }
    }

    /// <summary>
    /// Turns the model about its Y axis by rot times ROTATE_SPEED degrees per call; without a model
    /// nothing happens.
    /// </summary>
    public void Rotater(float rot)
    {
        if (null != myModel)
        {
            myModel.transform.Rotate(0, rot * avatarUtil.ROTATE_SPEED, 0);
        }
    }

    /// <summary>
    /// Destroys myModel if it is set, otherwise the object GameObject.Find returns for
    /// BASE_MODEL_NAME; a saved model has been renamed to its id and is not found that way.
    /// </summary>
    public void AvatarDestroy()
    {
        if (null != myModel)
        {
            Object.Destroy(myModel);
            myModel = null;
        }
        else
        {
            GameObject obj = GameObject.Find(BASE_MODEL_NAME);
            if (null != obj)
            {
                Object.Destroy(obj);
                myModel = null;
            }
        }
    }

}
