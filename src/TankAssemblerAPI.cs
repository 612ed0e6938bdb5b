/*
 * Serves tank models and their data by id from a lazily loaded TankDataIndex resource, parks
 * returned models under a hidden root object, and drives their animations, weapon effects,
 * movement and shadows. LoadData hands a cached model straight to the callback, or else creates
 * one TankLoad under Global.staticObjectRoot and leaves the loading and callback to it. A returned
 * model is reparented under the inactive "StaticTankModels" object, and IsUse treats a model as in
 * use whenever its parent is something else. Weapon actions and TankMove components are cached in
 * static dictionaries that ActionClean and MoveClean empty, while Clean drops every model
 * reference and CloanChath deletes tanks outside the user's main team. Most methods read
 * tankDataIndex directly, so TankDatas, Awake, LoadData or Clean must have loaded it first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TankAssemblerAPI : MonoBehaviour {
    /// <summary>
    /// Receives the tank model; LoadData calls it directly on a cache hit and otherwise passes it
    /// to TankLoad.LoadTank.
    /// </summary>
    public delegate void onComplete(GameObject obj);
    /// <summary>
    /// Index keyed by string tank id; the Resources.Load calls below set it, and the "as" cast
    /// leaves it null if the asset is not a TankDataIndex.
    /// </summary>
    static public TankDataIndex tankDataIndex = null;

    #region animationSetting
    /// <summary>
    /// PlayAnimation turns these values into clip names with ToString, so each name must match an
    /// Animation clip on the model parts, e.g. idling plays a clip named "idling".
    /// </summary>
    public enum AnimationType{
        attack,
        idling,
        forword,
        back,
        blow,
        stop,
    }
    public enum AttackAnimationEffects{
        fx_muzzleFlash_70,
        fx_muzzleFlash_60,
        fx_muzzleFlash_50,
    }

    /// <summary>
    /// Keyed by weapon id alone; filled by PlayWeaponAnimation and GetEffectHelper, emptied by
    /// ActionClean.
    /// </summary>
    private static Dictionary<long, WeaponAction>   _weaponActions = null;
    /// <summary>
    /// Keyed by numeric tank id; filled by PlayMoveAnimation, emptied by MoveClean.
    /// </summary>
    private static Dictionary<long, TankMove>   _moveActions = null;
    /// <summary>
    /// Name of the parking object that ReturnModel finds or creates and IsUse searches for.
    /// </summary>
    private static string STATAC_OBJ_NAME = "StaticTankModels";
    #endregion


    /// <summary>
    /// Created on the first cache miss in LoadData and reused for every later load.
    /// </summary>
    static TankLoad loader       = null;
    static Vector3 POINT_ZEOR   = Vector3.zero;
    static Quaternion ROTATE_IDENTITY = Quaternion.identity;
    /// <summary>
    /// Cached transform of the parking object, set by ReturnModel or by IsUse.
    /// </summary>
    static Transform static_object  = null;

    static public TankDataIndex TankDatas {
        get {
            if (null == tankDataIndex) {
                tankDataIndex = Resources.Load("Prefabs/9200_Make/Indexes/TankDataIndex") as TankDataIndex;
            }
            return tankDataIndex;
        }
    }

    static public TankModelData GetTankData(long id){
        return GetTankData(id.ToString());
    }

    /// <summary>
    /// Returns null for an unknown id; going through TankDatas loads the index if needed.
    /// </summary>
    static public TankModelData GetTankData(string id) {
        if(TankDatas.tanks.ContainsKey(id)){
            return tankDataIndex.tanks[id];
        }
        return null;
    }

    /// <summary>
    /// The getter creates the dictionary on first use, so callers never see null.
    /// </summary>
    static public Dictionary<long, WeaponAction> weaponActions
    {
        get { 
            if(null == _weaponActions){
                _weaponActions = new Dictionary<long, WeaponAction>();
            }
            return _weaponActions;
        }
    }

    static public Dictionary<long, TankMove> moveActions
    {
        get { 
            if(null == _moveActions){
                _moveActions = new Dictionary<long, TankMove>();
            }
            return _moveActions;
        }
    }

    #region public method

    void Awake(){
        if (null == tankDataIndex) {
            tankDataIndex = Resources.Load("Prefabs/9200_Make/Indexes/TankDataIndex") as TankDataIndex;
        }
    }

    /// <summary>
    /// activeFlg only matters on a cache hit; on the loader path collBack goes to TankLoad
    /// unchanged.
    /// </summary>
    public static void LoadData(string name, onComplete collBack,bool activeFlg = true)
    {
        if (null == tankDataIndex) {
            tankDataIndex = Resources.Load("Prefabs/9200_Make/Indexes/TankDataIndex") as TankDataIndex;
        }
        GameObject obj = null;
        // An entry whose model is null, e.g. after Clean, counts as a miss and is loaded again.
        if (null != tankDataIndex.tanks && tankDataIndex.tanks.ContainsKey(name) && null != tankDataIndex.tanks[name].model) {
            obj = tankDataIndex.tanks[name].model;
            if (activeFlg) {
                obj.SetActive(true);
            }
        }
        else {
            if (null == loader) {
                GameObject o = (GameObject)GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/9200_Make/TankLoad"), POINT_ZEOR, ROTATE_IDENTITY);
                loader = o.GetComponent<TankLoad>();
                o.transform.parent = Global.staticObjectRoot.transform;
            }
            loader.LoadTank(name, collBack);
            // Returning here leaves the callback to the loader, so collBack is not called twice.
            return;
        }
        collBack(obj);
    }

    /// <summary>
    /// セーブ
    /// </summary>
    /// <param name="id"></param>
    /// <param name="data"></param>
    public static void SaveData(string id, TankModelData data)
    {
        // The saved tank's model is parked right away, so IsUse for this id turns false
        // afterwards.
        tankDataIndex.Save(id, data);
        ReturnModel(id);
    }

    /// <summary>
    /// 戻り処理
    /// </summary>
    /// <param name="id"></param>
    public static void ReturnModel(string id){
        if(tankDataIndex.tanks.ContainsKey(id)) {
            ReturnModel(tankDataIndex.tanks[id].model);
        }
    }

    /// <summary>
    /// 静的オブジェクトに変更
    /// </summary>
    /// <param name="model"></param>
    public static void ReturnModel(GameObject model){
        // The parking object is set up even when model is null. It is looked up under
        // staticObjectRoot, created at ST_OBJ_OPNT if absent, and then deactivated, which hides
        // every model parked under it.
        if(null == static_object){
            Transform st_root = Global.staticObjectRoot.transform;
            GameObject s_obj  = HierarchyUtility.FindGameObject(st_root, STATAC_OBJ_NAME, false);
            if(null == s_obj){
                s_obj = new GameObject();
                s_obj.name = STATAC_OBJ_NAME;
                s_obj.transform.position   = TankDataUtil.Instance.ST_OBJ_OPNT;
            }
            static_object = s_obj.transform;
            static_object.gameObject.SetActive(false);
        }
        if(null == model){
            return;
        }
        // The shadow and animations are stopped before reparenting. The model then sits at the
        // parking object's local origin with identity world rotation.
        MonsterModelAPI.RemoveShadow(model);
        StopAnimation(model);
        model.transform.parent      = static_object;
        model.transform.localPosition       = POINT_ZEOR;
        model.transform.rotation    = ROTATE_IDENTITY;
    }

    /// <summary>
    /// 使用中確認
    /// </summary>
    /// <param name="id"></param>
    public static bool IsUse(string id){
        // Unknown ids and entries without a model count as not in use.
        return tankDataIndex.tanks.ContainsKey(id) && null != tankDataIndex.tanks[id].model && IsUse(tankDataIndex.tanks[id].model);
    }

    /// <summary>
    /// 使用中確認
    /// </summary>
    /// <param name="model"></param>
    public static bool IsUse(GameObject model){
        // A model with no parent counts as in use; model itself must not be null.
        if(null == model.transform.parent)
        {
            return true;
        }
        if(null == static_object){
            // If nothing is found, static_object stays null and any model with a parent counts as
            // in use.
            GameObject s_obj	= GameObject.Find(STATAC_OBJ_NAME);
            if(null != s_obj) static_object = s_obj.transform;
        }
        return !model.transform.parent.Equals(static_object);
    }

    public static void CloanChath(){
        // Loops over a snapshot of the values so entries can be deleted during the loop; every
        // tank not in the main team is removed.
        List<TankModelData> ary = new List<TankModelData>(tankDataIndex.tanks.Values);
        int idx, count;
        for(  idx = 0, count = ary.Count; idx < count; idx++)
        {
            if ( !_IsMainPT(ary[idx].id) ){
                tankDataIndex.DeleteData(ary[idx].id);
            }
        }
    }

    /// <summary>
    /// Empty or non-numeric ids give false. For example, "123" is kept when any of the leader,
    /// member1, member2 or helper tank ids is 123.
    /// </summary>
    private static bool _IsMainPT(string id)
    {
        long value = 0;
        if ( string.IsNullOrEmpty(id) || !long.TryParse(id, out value) ){
            return false;
        }
        NR_parts_user_team team = Global.param.user.GetUserMainTeam();
        return  value.Equals(team.leader_user_tank_id) || value.Equals(team.member1_user_tank_id) ||
                value.Equals(team.member2_user_tank_id)|| value.Equals(team.helper_user_tank_id);
    }


    /// <summary>
    /// モーションを変更する
    /// </summary>
    /// <param name="id"></param>
    /// <param name="animationType"></param>
    public static void PlayAnimation(long id, AnimationType animationType) {
        PlayAnimation(id.ToString(), animationType.ToString());
    }
    public static void PlayAnimation(string id, AnimationType animationType) {
        if (tankDataIndex.tanks.ContainsKey(id)) {
            PlayAnimation(tankDataIndex.tanks[id].model, animationType.ToString());
        }
    }

    public static void PlayAnimation(string id, string animationName){
        if (tankDataIndex.tanks.ContainsKey(id)) {
            PlayAnimation(tankDataIndex.tanks[id].model, animationName);
        }
    }
    /// <summary>
    /// Looks up the Tank_all, Tank_chassis and Tank_turret children by name. Each part whose
    /// Animation has a state named animationName plays it, and parts without that state are left
    /// untouched. Slots up to COUNT that are not filled here stay null and are skipped.
    /// </summary>
    public static void PlayAnimation(GameObject model, string animationName){
        if(model == null){
            return;
        }
        Transform[] parts = new Transform[(int)TankDataUtil.ANIM_PARTS.COUNT];
        parts[(int)TankDataUtil.ANIM_PARTS.Tank_all]         = model.transform.FindChild(TankDataUtil.ANIM_PARTS.Tank_all.ToString());
        parts[(int)TankDataUtil.ANIM_PARTS.Tank_chassis]     = model.transform.FindChild(TankDataUtil.ANIM_PARTS.Tank_chassis.ToString());
        parts[(int)TankDataUtil.ANIM_PARTS.Tank_turret]      = model.transform.FindChild(TankDataUtil.ANIM_PARTS.Tank_turret.ToString());
        for(int index = 0 ; index < (int)TankDataUtil.ANIM_PARTS.COUNT ; index++){
            if (null == parts[index] || null == parts[index].animation) {             
                continue;
            }
            foreach (AnimationState a in parts[index].animation) {
                if (animationName.Equals(a.name)) {
                    // Rewinding to 0 makes a clip that is already playing start over instead of
                    // carrying on.
                    parts[index].animation[animationName].time = 0;
                    parts[index].animation.Play(animationName);
                    break;
                }
            }
        }
    }

    public static void StopAnimation(long id)
    {
        StopAnimation(id.ToString());
    }
    public static void StopAnimation(string id)
    {
        if (tankDataIndex.tanks.ContainsKey(id)) {
            StopAnimation(tankDataIndex.tanks[id].model);
        }
    }
    /// <summary>
    /// Stops every clip on the same three named parts, and skips parts that are missing or have no
    /// Animation.
    /// </summary>
    public static void StopAnimation(GameObject model)
    {
        if (model == null)
        {
            return;
        }
        Transform[] parts = new Transform[(int)TankDataUtil.ANIM_PARTS.COUNT];
        parts[(int)TankDataUtil.ANIM_PARTS.Tank_all] = model.transform.FindChild(TankDataUtil.ANIM_PARTS.Tank_all.ToString());
        parts[(int)TankDataUtil.ANIM_PARTS.Tank_chassis] = model.transform.FindChild(TankDataUtil.ANIM_PARTS.Tank_chassis.ToString());
        parts[(int)TankDataUtil.ANIM_PARTS.Tank_turret] = model.transform.FindChild(TankDataUtil.ANIM_PARTS.Tank_turret.ToString());
        for (int index = 0; index < (int)TankDataUtil.ANIM_PARTS.COUNT; index++)
        {
            if (null == parts[index] || null == parts[index].animation)
            {
                continue;
            }
            parts[index].animation.Stop();
        }
    }

    public static void PlayWeaponAnimation(long id, long weaponId) {
        PlayWeaponAnimation(id.ToString(), weaponId);
    }
    /// <summary>
    /// A cached action is replayed. Otherwise the first call only builds and stores the
    /// WeaponAction without calling Play; an unknown tank id with no cache does nothing.
    /// </summary>
    public static void PlayWeaponAnimation(string id, long weaponId) {
        if (weaponActions.ContainsKey(weaponId)) {
            weaponActions[weaponId].Play();
            return;
        }
        if (tankDataIndex.tanks.ContainsKey(id)) {
            weaponActions[weaponId] = new WeaponAction(tankDataIndex.tanks[id].model, weaponId);
        }
    }
    /// <summary>
    /// Exactly 0 calls STOP(0f) and any other speed calls MOVE(speed). When no TankMove is found
    /// nothing is cached, so the search runs again on the next call.
    /// </summary>
    public static void PlayMoveAnimation(long id, float speed)
    {
        if (moveActions.ContainsKey(id) && null != moveActions[id])
        {
            if (speed.Equals(0f))
                moveActions[id].STOP(0f);
            else
                moveActions[id].MOVE(speed);
            return;
        }
        string t_id = id.ToString();
        if (tankDataIndex.tanks.ContainsKey(t_id))
        {
            GameObject model = tankDataIndex.tanks[t_id].model;
            if (null != model)
            {
                TankMove move = model.GetComponentInChildren<TankMove>();
                if (null != move)
                {
                    moveActions[id] = move;
                    if (speed.Equals(0f))
                        moveActions[id].STOP(0f);
                    else
                        moveActions[id].MOVE(speed);
                }
            }
        }
    }

    public static Transform GetEffectHelper(long id, long weaponId){
        return GetEffectHelper(id.ToString(), weaponId);
    }

    public static Transform GetEffectHelper(string id, long weaponId){
        // A cached action with a null helper is rebuilt from the tank's model and overwrites the
        // cache entry.
        if (weaponActions.ContainsKey(weaponId) && null != weaponActions[weaponId].m_helperTransform) {
            return weaponActions[weaponId].m_helperTransform;
        }
        if (tankDataIndex.tanks.ContainsKey(id)) {
            weaponActions[weaponId] = new WeaponAction(tankDataIndex.tanks[id].model, weaponId);
            return weaponActions[weaponId].m_helperTransform;
        }
        return tankDataIndex.tanks[id].model.transform;
    }

    public static Transform GetEffectHelper(GameObject model, long weaponId) {
        // Unlike the string overload, a cached entry is returned even when its helper is null.
        if (weaponActions.ContainsKey(weaponId)){
            return weaponActions[weaponId].m_helperTransform;
        }
        weaponActions[weaponId] = new WeaponAction(model, weaponId);
        return weaponActions[weaponId].m_helperTransform;
    }

    /// <summary>
    /// Checks turret slots 1 to 3, then chassis slots 1 to 3, and skips zeros. It returns the first
    /// id whose part in weaponDataList has partType tc, or 0. E.g. turret2=55 with a non-tc part
    /// and chassis1=77 with a tc part gives 77.
    /// </summary>
    public static long GetShellWeaponId(NR_parts_user_tank tank) {
        long ret_id = 0;
        long user_tank_id = tank.user_tank_id;
        string id = user_tank_id.ToString();
        if (!tankDataIndex.tanks.ContainsKey(id)) {
            return ret_id;
        }
        string s_type = TankDataUtil.WEAPON_TYPE.tc.ToString();
        List<PartData> partList = tankDataIndex.tanks[id].modelData.weaponDataList;
        int listCount = partList.Count;

        List<long> weaponIDs = new List<long>();
        weaponIDs.Add(tank.user_turret_weapon_id_1);
        weaponIDs.Add(tank.user_turret_weapon_id_2);
        weaponIDs.Add(tank.user_turret_weapon_id_3);
        weaponIDs.Add(tank.user_chassis_weapon_id_1);
        weaponIDs.Add(tank.user_chassis_weapon_id_2);
        weaponIDs.Add(tank.user_chassis_weapon_id_3);

        int weaponIdCount = weaponIDs.Count;
        for (int index = 0; index < weaponIdCount; index++)
        {
            if (weaponIDs[index] != 0)
            {
                for (int idx = 0; idx < listCount; idx++)
                {
                    if (partList[idx].id.Equals(weaponIDs[index].ToString()))
                    {
                        if (partList[idx].partType.Equals(s_type))
                        {
                            ret_id = weaponIDs[index];
                        }
                        // Only the first part with a matching id is checked, whether or not it is
                        // tc.
                        break;
                    }
                }
                if (ret_id != 0)
                {
                    break;
                }
            }
        }
        return ret_id;
    }

    public static void GetShadow(long l_id)
    {
        TankModelData t_data = GetTankData(l_id);
        if (t_data != null && null != t_data.model)
        {
            GetShadow(t_data.model);
        }
    }

    /// <summary>
    /// A model that already has Battle2Shadow is reinitialised and nothing else is done. Otherwise
    /// the first transform whose name contains "Anm_tank_root", or null if there is none, goes to
    /// GetTankShadow.
    /// </summary>
    public static void GetShadow(GameObject model) {
        Transform t_transform = null;
        Battle2Shadow shadow = model.GetComponentInChildren<Battle2Shadow>();
        if (null != shadow)
        {
            shadow.Init(null, null);
            return;
        }
        Transform[] objs = model.GetComponentsInChildren<Transform>();
        foreach (Transform o in objs) {
            if (o.name.Contains("Anm_tank_root")) {
                t_transform = o;
                break;
            }
        }
        MonsterModelAPI.GetTankShadow(model, t_transform);
    }
    #endregion

    /// <summary>
    /// weaponActions is never null, so this always clears, and actions are rebuilt on the next
    /// request.
    /// </summary>
    public static void ActionClean()
    {
        if (null != weaponActions){
            weaponActions.Clear();
        }
    }

    public static void MoveClean()
    {
        if (null != moveActions)
        {
            moveActions.Clear();
        }
    }

    /// <summary>
    /// Every entry is kept but its model is set to null. LoadData then goes through the loader for
    /// each tank, and IsUse(string) returns false.
    /// </summary>
    public static void Clean() {
        if (null == tankDataIndex) {
            tankDataIndex = Resources.Load("Prefabs/9200_Make/Indexes/TankDataIndex") as TankDataIndex;
        }
        Dictionary<string, TankModelData>  datas = tankDataIndex.tanks;
        List<string> keys = new List<string>(datas.Keys);
        int count = keys.Count;
        for (int idx = 0; idx < count; idx++)
        {
            datas[keys[idx]].model = null;
        }
    }
}
