/*
 * Static helpers for displaying battle monster models, backed by caches that Init fills from
 * animation data and five comma-separated text assets. Lookups by the monster's model name return
 * per-model overrides for touch point, scale, health gauge heights, shadow size and a down-camera
 * flag, and fall back to defaults when a model is absent. The PlayAnimation pair resolves a short
 * animation name into a full animation id, plays the matching clip on a legacy Animation component
 * and returns that id's timing data. The other helpers attach shadows, UV animation and passive
 * effects to spawned models. The two data classes at the end hold per-animation effect timings,
 * converted from 30 fps frames to seconds.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// モンスターのモデル表示に関する補助機能
/// </summary>
public class MonsterModelAPI
{
    /// <summary>
    /// アニメーションデータ
    /// </summary>
    private static Dictionary<string, MonsterAnimationData> datas;
    /// <summary>
    /// Snapshot of the animation data values, built once alongside datas and scanned in order by
    /// the three-argument PlayAnimation.
    /// </summary>
    private static List<MonsterAnimationData> lists;

    /// <summary>
    /// ターゲット
    /// </summary>
    private static Dictionary<string, Vector3> targetDatas;

    /// <summary>
    /// サイズデータ
    /// </summary>
    private static Dictionary<string, float> sizeDatas;

    /// <summary>
    /// ヘルスゲージデータ
    /// </summary>
    private static Dictionary<string, float[]> healthGageDatas;

    /// <summary>
    /// シャドウデータ
    /// </summary>
    private static Dictionary<string, Vector3> shadowDatas;

    /// <summary>
    /// カメラ
    /// </summary>
    private static Dictionary<string, bool> cameraPointDatas;

    /// <summary>
    /// データ取得挺期準備のセパレータ
    /// </summary>
    private static char splitMark = '_';
    /// <summary>
    /// Column separator for every detail text asset; splitMark is used instead to split animation
    /// ids.
    /// </summary>
    private static char dataSpritMark = ',';

    /// <summary>
    /// 読み込みタイプ
    /// </summary>
    private enum TargetDatarColumn
    {
        /// <summary>
        /// The column enums hold zero-based positions in a comma-separated row. Each loader casts
        /// the column index to its enum, so columns beyond the named ones fall into the default
        /// case and are ignored.
        /// </summary>
        MonsterId = 0,
        X,
        Y,
        Z,
    }
    private enum SizeDatarColumn
    {
        MonsterId = 0,
        Size,
    }
    private enum HealthGageDatarColumn
    {
        MonsterId = 0,
        Height1,
        Height2,
    }
    private enum ShadowDatarColumn
    {
        MonsterId = 0,
        X,
        /// <summary>
        /// There is no Y column, so Z is column 2 and the shadow loader builds its vector with Y
        /// fixed at 0.
        /// </summary>
        Z,
    }
    private enum CameraDatarColumn
    {
        MonsterId = 0,
        down,
    }

    //モンスターのサイズ決めるベクトル
    private static Dictionary<MLConstantEnum.ENEMY_SIZE, Vector3> pointHash = new Dictionary<MLConstantEnum.ENEMY_SIZE, Vector3>()
    {                
        {MLConstantEnum.ENEMY_SIZE.S,new Vector3(0,0,10)},
        {MLConstantEnum.ENEMY_SIZE.M,new Vector3(0,0,10)},
        {MLConstantEnum.ENEMY_SIZE.L,new Vector3(0,0,15)},
        {MLConstantEnum.ENEMY_SIZE.H,new Vector3(0,0,50)}
    };


    /// <summary>
    /// モデルに該当するアニメーションを探して再生する
    /// </summary>
    public static MonsterAnimationData PlayAnimation(Animation animation, string animationId, string enemyModelId)
    {
        // 基本情報
        if (null == animation
            || string.IsNullOrEmpty(animationId))
        {
            return null;
        }

        // モデルに該当するモーションが無い場合は再生しない
        bool notFound = true;
        // First checks that some clip on the model has a name contained in animationId; a model
        // without such a clip skips the list scan below.
        foreach (AnimationState state in animation)
        {
            if (animationId.Contains(state.name))
            {
                notFound = false;
                break;
            }
        }
        if (notFound)
        {
            return null;
        }

        // Requires Init to have filled lists. Candidates are full ids that contain both the model
        // id and the short animationId. The first candidate whose two-argument call returns data
        // wins, in the list's order.
        for (int i = 0,max = lists.Count; i < max; i++)
        {
            if (lists[i].animationId.Contains(enemyModelId) 
                && lists[i].animationId.Contains(animationId))
            {
                MonsterAnimationData md = PlayAnimation(animation, lists[i].animationId);
                if (null != md)
                {
                    return md;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// アニメーションを再生する
    /// </summary>
    public static MonsterAnimationData PlayAnimation(Animation animation, string animationId)
    {
        // 基本情報
        if (null == animation
            || string.IsNullOrEmpty(animationId))
        {
            return null;
        }

        // The clip name is the second underscore-separated part of the full id. For an id like
        // A_walk_0 the parts are A, walk and 0, so clip walk is played. An id with no underscore
        // yields one part and returns null.
        string[] strs = animationId.Split(splitMark);
        if (1 >= strs.Length)
        {
            return null;
        }

        // Every clip state named exactly like that part is rewound to time 0 and played, so
        // calling again restarts the clip from the beginning.
        foreach (AnimationState state in animation)
        {
            if (state.name.Equals(strs[1]))
            {
                animation[strs[1]].time = 0;
                animation.Play(strs[1]);
            }
        }

        // The data is returned whenever the full id is known, even if the model has no clip of
        // that name. datas must already be loaded by Init.
        if (datas.ContainsKey(animationId))
        {
            return datas[animationId];
        }
        return null;
    }

    public static Transform GetHelper(Transform enemyModel, string helperName)
    {
        // GetComponentsInChildren includes the model itself and skips inactive objects; the first
        // exact name match is returned.
        Transform[] tList = enemyModel.GetComponentsInChildren<Transform>();
        for (int i = 0,max = tList.Length; i < max;i++)
        {
            if (helperName.Equals(tList[i].name))
            {
                return tList[i];
            }
        }
        // With no match, the model root is returned as the fallback transform.
        return enemyModel;
    }

    public static MonsterAnimationData GetAnimationData(string animationId)
    {
        if (datas.ContainsKey(animationId))
        {
            return datas[animationId];
        }
        return null;
    }

    public static Vector3 GetTouchCollidePoint(NR_parts_mst_enemy monster)
    {
        // A per-model point from the target data wins; otherwise the point comes from the
        // monster's size class.
        if (null != targetDatas
            && targetDatas.ContainsKey(monster.model))
        {
            return targetDatas[monster.model];
        }
        
        return GetTouchCollidePoint(monster.size);
    }

    public static Vector3 GetTouchCollidePoint(int modelSize)
    {
        // The size value is cast to ENEMY_SIZE and looked up in pointHash. S and M both give
        // (0,0,10), L gives (0,0,15) and H gives (0,0,50); any other value gives Vector3.zero.
        if (null != pointHash
            && pointHash.ContainsKey((MLConstantEnum.ENEMY_SIZE)modelSize))
        {
            return pointHash[((MLConstantEnum.ENEMY_SIZE)modelSize)];
        }

        return Vector3.zero;
    }



    public static float GetSize(NR_parts_mst_enemy monster)
    {
        if (null != sizeDatas
            && sizeDatas.ContainsKey(monster.model))
        {
            return sizeDatas[monster.model];
        }

        // Models without a size entry keep scale 1.
        return 1.0f;
    }

    public static float[] GetHealthGageHieght(NR_parts_mst_enemy monster)
    {
        if (null != healthGageDatas
            && healthGageDatas.ContainsKey(monster.model))
        {
            // The cached array itself is returned, so writing into it changes what every later
            // caller sees. A model without an entry gets a fresh two-element array of zeros.
            return healthGageDatas[monster.model];
        }

        return new float[2];
    }

    public static bool IsUseDownCamera(NR_parts_mst_enemy monster)
    {
        // True only for models whose camera row carried the down marker; the loader never stores
        // false.
        return (null != cameraPointDatas
            && cameraPointDatas.ContainsKey(monster.model));
    }


    /// <summary>
    /// シャドウのサイズを取得する
    /// </summary>
    public static Vector3 GetShadowSize(NR_parts_mst_enemy monster)
    {
        // The stored vector holds the X and Z columns with Y at 0; unlisted models get
        // Vector3.zero.
        if (null != shadowDatas
            && shadowDatas.ContainsKey(monster.model))
        {
            return shadowDatas[monster.model];
        }
        return Vector3.zero;
    }




    /// <summary>
    /// モンスターモデルの影を作成する
    /// </summary>
    public static void GetShadow(GameObject obj, string enemy_id, Transform helper = null)
    {
        // GetComponentInChildren searches the object itself and its active children, so an
        // existing shadow is reused. The enemy id is written only when a new shadow is added, so a
        // reused shadow keeps its own id.
        Battle2Shadow sp = obj.GetComponentInChildren<Battle2Shadow>();
        if (null == sp)
        {
            sp = obj.AddComponent<Battle2Shadow>();
            sp.m_enemy_id = enemy_id;
        }
        sp.Init(obj, helper);
    }

    public static void GetAnimalShadow(GameObject obj, int body, Transform helper = null)
    {
        Battle2Shadow sp = obj.GetComponentInChildren<Battle2Shadow>();
        if (null == sp)
        {
            sp = obj.AddComponent<Battle2Shadow>();
            sp.m_enemy_id = null;
        }
        // Animal shadows clear the enemy id and set the body type before Init, whether the shadow
        // was found or added.
        sp.m_enemy_id = null;
        sp.m_bodyType = body;
        sp.Init(obj, helper);
    }

    public static void GetTankShadow(GameObject obj, Transform helper = null)
    {
        Battle2Shadow sp = obj.GetComponentInChildren<Battle2Shadow>();
        if (null == sp)
        {
            sp = obj.AddComponent<Battle2Shadow>();
        }
        // Tank shadows clear the enemy id but leave the body type untouched.
        sp.m_enemy_id = null;
        sp.Init(obj, helper);
    }

    public static void GetAvatarShadow(GameObject obj, int body, Transform helper = null)
    {
        Battle2Shadow sp = obj.GetComponentInChildren<Battle2Shadow>();
        if (null == sp)
        {
            sp = obj.AddComponent<Battle2Shadow>();
        }
        // As in the animal case, the enemy id is cleared and the body type set before Init.
        sp.m_enemy_id = null;
        sp.m_bodyType = body;
        sp.Init(obj, helper);
    }

    public static void RemoveShadow(GameObject obj)
    {
        if (obj != null)
        {
            // Passing true includes inactive children, so hidden shadows are returned as well.
            Battle2Shadow[] battle2Shadow = obj.GetComponentsInChildren<Battle2Shadow>(true);
            if (battle2Shadow != null)
            {
                foreach (Battle2Shadow shadow in battle2Shadow)
                {
                    shadow.ReturnModel();
                }
            }
        }
    }

    /// <summary>
    /// UVに特定のアニメーションを入れる。
    /// </summary>
    public static void AddUVAnimation(GameObject obj)
    {
        string searchWord = "UV";
        string searchWord2 = "XYZ";

        List<Material> uvMaterial = new List<Material>();
        List<Material> defaultMaterial = new List<Material>();

        //自分とその子供のものを全て抽出する
        Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();
        foreach (Renderer r in renderers)
        {
            // Renderer.materials hands back per-renderer material instances, so the animator works
            // on copies rather than on shared assets.
            Material[] materials = r.materials;
            foreach (Material m in materials)
            {
                //指定ワードが有る場合はUVアニメーション用のデータとして保存
                if (m.name.Contains(searchWord) && m.name.Contains(searchWord2))
                {
                    uvMaterial.Add(m);
                }

                // Every material goes into the default list; those whose name contains both UV and
                // XYZ are also added to the UV list.
                defaultMaterial.Add(m);
            }
        }

        // A new UVAnimator is added on each call whenever any material exists, so calling this
        // twice on one object adds two animators.
        if (0 < defaultMaterial.Count)
        {
            UVAnimator me = obj.AddComponent<UVAnimator>();
            me.Init(uvMaterial, defaultMaterial);
            me.PLAY();
        }
    }

    public static List<Battle2.EffectPlayBase> AddPassiveEffect(GameObject obj)
    {
        List<Battle2.EffectPlayBase> rList = new List<Battle2.EffectPlayBase>();
        // Inactive children are included; any transform with fx_ in its name marks a place for a
        // passive effect.
        Transform[] transform = obj.GetComponentsInChildren<Transform>(true);
        List<Transform> sList = new List<Transform>();
        foreach (Transform t in transform)
        {
            if (t.name.Contains("fx_"))
            {
                sList.Add(t);
            }
        }

        foreach (Transform t in sList)
        {
            // The effect key is the name up to the first space, so a duplicated marker named like
            // fx_a (1) looks up fx_a.
            string[] tmp = t.name.Split(' ');
            Battle2.EffectPlayBase effect = Effect3DAPI.m_manager.GetEffectPlay(tmp[0]);
            if (effect != null && null != effect.m_obj)
            {
                // The effect object is moved under its marker at zero local offset and given the
                // marker's world rotation. Markers whose effect is missing or has no object are
                // left out of the returned list.
                effect.m_obj.transform.parent = t.transform;
                effect.m_obj.transform.localPosition = Vector3.zero;
                effect.m_obj.transform.rotation = t.rotation;
                rList.Add(effect);
            }
        }
        return rList;
    }

    /// <summary>
    /// Each loader returns early once its cache exists, so Init can be called repeatedly and still
    /// loads each source only once. It must run before PlayAnimation or GetAnimationData, which
    /// read datas and lists without a null check.
    /// </summary>
    public static void Init()
    {
        AnimationConfirmation();
        TargetConfirmation();
        SizeConfirmation();
        HealthGageConfirmation();
        ShadowConfirmation();
        CameraConfirmation();
    }

    /// <summary>
    /// アニメーションデータを参照する
    /// </summary>
    private static void AnimationConfirmation()
    {
        if (null != datas)
        {
            return;
        }
        
        datas = AvatarDataUtil.Instance.GetNoHumanAnimation(true);
        // lists is taken from datas once here and is not rebuilt later.
        lists = new List<MonsterAnimationData>(datas.Values);
    }

    /// <summary>
    /// ターゲットデータを読み込む
    /// </summary>
    private static void TargetConfirmation()
    {
        if (null != targetDatas)
        {
            return;
        }

        // Each row is id,x,y,z. Carriage returns are removed before the text is split on line
        // feeds, so both line-ending styles load the same way.
        targetDatas = new Dictionary<string, Vector3>();
        TextAsset textAsset = Resources.Load<TextAsset>("Prefabs/Common/MonsterDetail/Targetdetail");
        string text = textAsset.text.Replace("\r", string.Empty);
        string[] lines = text.Split('\n');
        float[] tmpFl = new float[3];
        for (int i = 0, max = lines.Length; i < max; i++)
        {
            if (string.IsNullOrEmpty(lines[i]))
            {
                continue;
            }

            string[] tmp_strs = lines[i].Split(dataSpritMark);
            int length = tmp_strs.Length;
            string key = string.Empty;
            // tmpFl is shared across rows and reset here, so a row missing a column gets 0 for it
            // instead of the previous row's value.
            tmpFl[0] = tmpFl[1] = tmpFl[2] = 0;
            for (int oo = 0; oo < length; oo++)
            {
                float tmp_Fl = 0f;
                // A value that fails float.TryParse keeps its 0; for example, the row id,1,2,abc
                // stores (1, 2, 0).
                switch ((TargetDatarColumn)oo)
                {
                    case TargetDatarColumn.MonsterId:
                        key = tmp_strs[oo];
                        break;
                    case TargetDatarColumn.X:
                        {
                            if (float.TryParse(tmp_strs[oo], out tmp_Fl))
                            {
                                tmpFl[0] = tmp_Fl;
                            }
                            break;
                        }
                    case TargetDatarColumn.Y:
                        {
                            if (float.TryParse(tmp_strs[oo], out tmp_Fl))
                            {
                                tmpFl[1] = tmp_Fl;
                            }
                            break;
                        }
                    case TargetDatarColumn.Z:
                        {
                            if (float.TryParse(tmp_strs[oo], out tmp_Fl))
                            {
                                tmpFl[2] = tmp_Fl;
                            }
                            break;
                        }

                    default:
                        break;
                }
            }

            if (!string.IsNullOrEmpty(key))
            {
                // Rows with an empty id are dropped, and a repeated id overwrites the earlier row.
                targetDatas[key] = new Vector3(tmpFl[0], tmpFl[1], tmpFl[2]);
            }
        }

        // The text asset is unloaded once parsed; only the dictionary is kept.
        Resources.UnloadAsset(textAsset);

    }

    /// <summary>
    /// サイズデータを読み込む
    /// </summary>
    private static void SizeConfirmation()
    {
        if (null != sizeDatas)
        {
            return;
        }

        sizeDatas = new Dictionary<string, float>();
        TextAsset textAsset = Resources.Load<TextAsset>("Prefabs/Common/MonsterDetail/Sizedetail");
        string text = textAsset.text.Replace("\r", string.Empty);
        string[] lines = text.Split('\n');

        for (int i = 0, max = lines.Length; i < max; i++)
        {
            if (string.IsNullOrEmpty(lines[i]))
            {
                continue;
            }

            string[] tmp_strs = lines[i].Split(dataSpritMark);
            int length = tmp_strs.Length;
            string key = string.Empty;
            // Size rows are id,size. A missing or unparseable size ends up as 1, because TryParse
            // sets tmpSize to 0 on failure and the next line puts 1 back.
            float tmpSize = 1f;
            for (int oo = 0; oo < length; oo++)
            {
                switch ((SizeDatarColumn)oo)
                {
                    case SizeDatarColumn.MonsterId:
                        key = tmp_strs[oo];
                        break;
                    case SizeDatarColumn.Size:
                        {
                            if (!float.TryParse(tmp_strs[oo], out tmpSize))
                            {
                                tmpSize = 1;
                            }
                            break;
                        }

                    default:
                        break;
                }
            }

            if (!string.IsNullOrEmpty(key))
            {
                sizeDatas[key] = tmpSize;
            }
        }
        Resources.UnloadAsset(textAsset);
    }

    /// <summary>
    /// ヘルスゲージデータを取得する
    /// </summary>
    private static void HealthGageConfirmation()
    {
        if (null != healthGageDatas)
        {
            return;
        }

        healthGageDatas = new Dictionary<string, float[]>();
        TextAsset textAsset = Resources.Load<TextAsset>("Prefabs/Common/MonsterDetail/HealthGagedetail");
        string text = textAsset.text.Replace("\r", string.Empty);
        string[] lines = text.Split('\n');

        for (int i = 0, max = lines.Length; i < max; i++)
        {
            if (string.IsNullOrEmpty(lines[i]))
            {
                continue;
            }

            string[] tmp_strs = lines[i].Split(dataSpritMark);
            int length = tmp_strs.Length;
            string key = string.Empty;
            // A fresh array is needed for each row because the array object itself is stored in
            // the dictionary; reusing one would make every model share the last row's heights.
            float[] tmpSize = new float[2];
            tmpSize[0] = tmpSize[1] = 0;
            for (int oo = 0; oo < length; oo++)
            {
                float tmp_size = 0f;
                switch ((HealthGageDatarColumn)oo)
                {
                    case HealthGageDatarColumn.MonsterId:
                        key = tmp_strs[oo];
                        break;
                    case HealthGageDatarColumn.Height1:
                        {
                            if (float.TryParse(tmp_strs[oo], out tmp_size))
                            {
                                tmpSize[0] = tmp_size;
                            }
                            break;
                        }
                    case HealthGageDatarColumn.Height2:
                        {
                            if (float.TryParse(tmp_strs[oo], out tmp_size))
                            {
                                tmpSize[1] = tmp_size;
                            }
                            break;
                        }

                    default:
                        break;
                }
            }

            if (!string.IsNullOrEmpty(key))
            {
                healthGageDatas[key] = tmpSize;
            }
        }
        Resources.UnloadAsset(textAsset);
    }

    /// <summary>
    /// シャドウデータを取得する
    /// </summary>
    private static void ShadowConfirmation()
    {
        if (null != shadowDatas)
        {
            return;
        }

        shadowDatas = new Dictionary<string, Vector3> ();
        TextAsset textAsset = Resources.Load<TextAsset>("Prefabs/Common/MonsterDetail/Shadowdetail");
        string text = textAsset.text.Replace("\r", string.Empty);
        string[] lines = text.Split('\n');
        // Shadow rows are id,x,z; only the first two slots of tmpFl are used and reset per row.
        float[] tmpFl = new float[3];

        for (int i = 0, max = lines.Length; i < max; i++)
        {
            if (string.IsNullOrEmpty(lines[i]))
            {
                continue;
            }

            string[] tmp_strs = lines[i].Split(dataSpritMark);
            int length = tmp_strs.Length;
            string key = string.Empty;
            tmpFl[0] = tmpFl[1] = 0;
            for (int oo = 0; oo < length; oo++)
            {
                float tmp_size = 0f;
                switch ((ShadowDatarColumn)oo)
                {
                    case ShadowDatarColumn.MonsterId:
                        key = tmp_strs[oo];
                        break;
                    case ShadowDatarColumn.X:
                        {
                            if (float.TryParse(tmp_strs[oo], out tmp_size))
                            {
                                tmpFl[0] = tmp_size;
                            }
                            break;
                        }
                    case ShadowDatarColumn.Z:
                        {
                            if (float.TryParse(tmp_strs[oo], out tmp_size))
                            {
                                tmpFl[1] = tmp_size;
                            }
                            break;
                        }

                    default:
                        break;
                }
            }

            if (!string.IsNullOrEmpty(key))
            {
                // The parsed values become X and Z with Y fixed at 0; for example, the row id,2,3
                // stores (2, 0, 3).
                shadowDatas[key] = new Vector3(tmpFl[0], 0f, tmpFl[1]);
            }
        }
        Resources.UnloadAsset(textAsset);
    }

    /// <summary>
    /// カメラデータを取得する
    /// </summary>
    private static void CameraConfirmation()
    {
        if (null != cameraPointDatas)
        {
            return;
        }

        cameraPointDatas = new Dictionary<string, bool>();
        TextAsset textAsset = Resources.Load<TextAsset>("Prefabs/Common/MonsterDetail/Cameradetail");
        string text = textAsset.text.Replace("\r", string.Empty);
        string[] lines = text.Split('\n');

        for (int i = 0, max = lines.Length; i < max; i++)
        {
            if (string.IsNullOrEmpty(lines[i]))
            {
                continue;
            }

            string[] tmp_strs = lines[i].Split(dataSpritMark);
            int length = tmp_strs.Length;
            string key = string.Empty;
            // Camera rows are id,marker. The marker counts only when it contains the text down,
            // matched case-sensitively, so id,down is stored and id,Down is not.
            string value = string.Empty;
            for (int oo = 0; oo < length; oo++)
            {
                switch ((CameraDatarColumn)oo)
                {
                    case CameraDatarColumn.MonsterId:
                        key = tmp_strs[oo];
                        break;
                    case CameraDatarColumn.down:
                        value = tmp_strs[oo];
                        break;
                    default:
                        break;
                }
            }

            if (!string.IsNullOrEmpty(key)
                && !string.IsNullOrEmpty(value)
                && value.Contains(CameraDatarColumn.down.ToString()))
            {
                cameraPointDatas[key] = true;
            }
        }
        Resources.UnloadAsset(textAsset);
    }
}

/// <summary>
/// モンスターのアニメーションデータ
/// </summary>
public class MonsterAnimationData
{
    /// <summary> データID Monster_***_Animation***_0づつ上がる </summary>
    public string animationId = string.Empty;
    public List<MonsterAnimationDeteil> deteils = new List<MonsterAnimationDeteil>();

    /// <summary>
    /// エフェクト用ソート
    /// </summary>
    public void Sort()
    {
        if (1 < deteils.Count)
        {
            // Sorts ascending by effectFrame. List.Sort is not stable, so details with equal start
            // times may change their relative order.
            deteils.Sort((a, b) =>
            {
                return a.effectFrame.CompareTo(b.effectFrame);
            });
        }
    }

}

/// <summary>
/// 詳細データ
/// </summary>
public class MonsterAnimationDeteil
{
    /// <summary>
    /// エフェクトを再生するまでの秒数（fps参照）
    /// </summary>
    public float effectFrame;

    /// <summary>
    /// エフェクトにヒットしたと判定されるフレーム秒数（ダメージ表現用）
    /// </summary>
    public float hitFrame;
    
    /// <summary>
    /// エフェクトを消すフレーム秒数
    /// </summary>
    public float effectEndFrame;

    /// <summary>
    /// エフェクト用座標備考
    /// </summary>
    public string helperName = string.Empty;

    /// <summary>
    /// 画面のカメラアニメーションID
    /// </summary>
    public string useCamera = string.Empty;

    /// <summary>
    /// 再生するフレーム
    /// </summary>
    public void SetEffectFrame(float f)
    {
        // Frame counts are taken at 30 fps, so frame 45 becomes 1.5 seconds; zero or negative
        // input leaves the field unchanged.
        if (0 < f)
        {
            effectFrame = f / 30f;
        }     
    }

    /// <summary>
    /// エフェクトのヒットフレーム・
    /// </summary>
    public void SetHitFrame(float f)
    {
        if (0 < f)
        {
            hitFrame = f / 30f;
            // The hit time is stored relative to the effect start, so SetEffectFrame must be
            // called first. Effect frame 30 and hit frame 45 give effectFrame 1.0 and hitFrame
            // 0.5.
            hitFrame -= effectFrame;
        }
    }

    public void SetEffectEndFrame(float f)
    {
        if (0 < f)
        {
            effectEndFrame = f / 30f;
            // Like the hit time, the end time is measured from the effect start; effect frame 30
            // and end frame 90 give effectEndFrame 2.0.
            effectEndFrame -= effectFrame;
        }
    }
}
