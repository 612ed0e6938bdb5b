/*
 * Adds monster-specific behaviour on top of MLModelBase. It classifies the model by a prefix of
 * its GameObject name and maps that class to default stand, damage and death clip names, which it
 * plays through the base component. CreateInstance and InitInstance attach the component and call
 * Init, which initialises the base, sets the type and makes stand-type clips loop. Init uses the
 * base reference cached in Awake. Start hides the touch collider's renderer and sets up a UV
 * scroll for one named model, and most other public methods forward to the base.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(MLModelBase))]
public sealed class MLMonsterModel : MonoBehaviour
{
    /// <summary>
    /// Because this prefix is empty, the type-specific names are used bare; for example, the
    /// PS2_BOSS wait clip is "bm0002".
    /// </summary>
    static string mst_anim_prefix = string.Empty;

    private MLModelBase m_mdl;
    private MODEL_TYPE m_mdl_type;

    public enum MODEL_TYPE
    {
        PS2_ZAKO,
        PS2_BOSS,
        NEW_BOSS,
    }

    public MLModelBase base_mdl
    {
        get { return m_mdl; }
    }

    void Awake()
    {
        m_mdl = GetComponent<MLModelBase>();
    }

    static public MLMonsterModel InitInstance(GameObject i_instance)
    {
        // Reuses an existing component or adds one, then runs Init on it. A second call re-runs
        // Init, but the base keeps its first shader snapshot.
        MLMonsterModel mdl = i_instance.GetComponent<MLMonsterModel>();

        if (mdl == null)
        {
            mdl = i_instance.AddComponent<MLMonsterModel>();
        }

        mdl.Init();

        return mdl;
    }

    void Start()
    {
        _SetCenterNode();

        _InitUVScroll();
    }


    /// <summary>
    /// 初期化
    /// </summary>
    public void Init()
    {
        m_mdl.Init();
        _SetModelType();
        _SetUpAnimation();
    }

    void _InitUVScroll()
    {
        // Only the model named "bs2511" gets a UV scroll.
        if (m_mdl.name == "bs2511")
        {
            Transform tf = gameObject.transform;
            HierarchyUtility.TraverseRenderer(tf, (Renderer r)=> {
                Material mat = null;
                // When several materials on one renderer contain "tv02", the last one wins;
                // renderers with no match are skipped.
                foreach (Material material in r.materials)
                {
                    if (material.name.Contains("tv02"))
                    {
                        mat = material;
                    }
                }
                if (mat)
                {
                    RenderUtil.SetScrollUVMaterial(r.gameObject, mat, 0f, 12f);
                }
            });
        }
    }

    /// <summary>
    /// モデルタイプ
    /// </summary>
    void _SetModelType()
    {
        // "mz" maps to PS2_ZAKO, "mw" to PS2_BOSS, and "bs" is split by number: "bs2511" parses to
        // 2511 and becomes PS2_BOSS, while "bs3001" becomes NEW_BOSS. Any other name leaves the
        // enum's default value, PS2_ZAKO.
        if(gameObject.name.StartsWith("mz"))
        {
            m_mdl_type = MODEL_TYPE.PS2_ZAKO;
        }
        else if(gameObject.name.StartsWith("mw"))
        {
            m_mdl_type = MODEL_TYPE.PS2_BOSS;
        }
        else if(gameObject.name.StartsWith("bs"))
        {
            string num = gameObject.name.Substring(2);
            if(ParseUtil.ParseInt(num, true) < 3000)
            {
                m_mdl_type = MODEL_TYPE.PS2_BOSS;
            }
            else
            {
                m_mdl_type = MODEL_TYPE.NEW_BOSS;
            }
        }
    }

    void _SetUpAnimation()
    {
        // Requires the base to have found an Animation component, because enumerating a null one
        // throws. Clips whose names contain "stand" or "bm0002" are set to loop so the default
        // waits repeat, and other clips keep their wrap mode.
        foreach(AnimationState state in m_mdl.GetAnimation())
        {
            if(state.name.Contains("stand") || state.name.Contains("bm0002"))
            {
                state.wrapMode = WrapMode.Loop;
            }
        }
    }

    /// <summary>
    /// モデル固有のデフォルト待機モーション
    /// </summary>
    string _GetDefaultWaitMotionName()
    {
        switch(m_mdl_type)
        {
            case MODEL_TYPE.PS2_ZAKO:
                return mst_anim_prefix + "stand";
            case MODEL_TYPE.PS2_BOSS:
                return mst_anim_prefix + "bm0002";
            // The default branch covers NEW_BOSS, which uses unprefixed names.
            default:
                return "stand";
        }
    }
    /// <summary>
    /// モデル固有のダメージ時再生用モーション
    /// </summary>
    string _GetDefaultDamageMotionName()
    {
        switch (m_mdl_type)
        {
            case MODEL_TYPE.PS2_ZAKO:
                return mst_anim_prefix + "damage";
            case MODEL_TYPE.PS2_BOSS:
                return mst_anim_prefix + "bm0016";
            default:
                return "damage";
        }
    }

    string _GetDefaultDeadMotionName()
    {
        // The death motion uses the same clip names as damage for every type.
        switch (m_mdl_type)
        {
            case MODEL_TYPE.PS2_ZAKO:
                return mst_anim_prefix + "damage";
            case MODEL_TYPE.PS2_BOSS:
                return mst_anim_prefix + "bm0016";
            default:
                return "damage";
        }
    }

    //////////////////////////////////////////////
    // 初期化
    /////////////////////

    void _SetCenterNode()
    {
        // Hides the collider's renderer by default; SetVisibilityTouchCollider can show it again.
        _DebugTouchColliderBoxVisbility(false);
    }

    void _DebugTouchColliderBoxVisbility(bool bVisible)
    {
        //タッチコライダー
        Transform t = gameObject.transform.FindChild("touch_collider");
        if (t != null)
        {
            if (t.gameObject.renderer != null)
            {
                t.gameObject.renderer.enabled = bVisible;
            }
        }
    }

    /// <summary>
    /// タッチコライダーの可視性
    /// </summary>
    public void SetVisibilityTouchCollider(bool bVisible)
    {
        _DebugTouchColliderBoxVisbility(bVisible);
    }

    /// <summary>
    /// モデルの可視性
    /// </summary>
    public void SetVisibilityModel(bool bVisible)
    {
        HierarchyUtility.TraverseRenderer(gameObject.transform, (Renderer r)=> {
            // Skips the touch collider so its visibility stays under SetVisibilityTouchCollider
            // alone.
            if (r.gameObject.name != "touch_collider")
            {
                r.enabled = bVisible;
            }
        });
    }

    //////////////////////////////////////////////
    // アニメーション
    /////////////////////

    /// <summary>
    /// モデル固有のデフォルト待機モーションを取得
    /// </summary>
    public string GetDefaultWaitMotionName()
    {
        return _GetDefaultWaitMotionName();
    }

    /// <summary>
    /// モデル固有のダメージモーションを取得
    /// </summary>
    public string GetDefaultDamageMotionName()
    {
        return _GetDefaultDamageMotionName();
    }

    /// <summary>
    /// モデル固有のデフォルト待機モーションを再生
    /// </summary>
    public void PlayDefaultStandMotion()
    {
        m_mdl.PlayAnimation(_GetDefaultWaitMotionName(),false);
    }

    /// <summary>
    /// モデル固有のダメージモーションを再生
    /// </summary>
    public void PlayDefaultDamageMotion()
    {
        m_mdl.PlayAnimation(_GetDefaultDamageMotionName(), false);
    }

    /// <summary>
    /// モデル固有の死ぬモーションを再生
    /// </summary>
    public void PlayDefaultDeadMotion()
    {
        m_mdl.PlayAnimation(_GetDefaultDeadMotionName(), false);
    }

    /// <summary>
    /// 指定アニメーションの再生開始
    /// </summary>
    public void PlayAnimation(string i_anim_name)
    {
        m_mdl.PlayAnimation(i_anim_name);
    }

    public bool IsPlaying()
    {
        return m_mdl.IsPlaying();
    }

    void OnEnable()
    {
    }

	public bool  CheckAnimationExist(string i_anim_name)
	{
		return m_mdl.CheckAnimationExist (i_anim_name);
	}

    public void InitAnimationEvent(Action<String> i_event_func)
    {
        m_mdl.InitAnimationEvent(i_event_func);
    }

    public bool isMotionEnd()
    {
        // Also returns true when the model has no Animation, because IsPlaying reports false in
        // that case.
        return  ! m_mdl.IsPlaying();
    }
    void _defaultAnimationEvent(String param)
    {
    }

    /// <summary>
    /// インスタンスの生成
    /// </summary>
    static public MLMonsterModel CreateInstance(GameObject i_mdl_prefab, GameObject i_parent)
    {
        GameObject instance = ModelUtility.InstantiateObject(i_mdl_prefab) as GameObject;
        // Assigning transform.parent keeps the instance's world position.
        instance.transform.parent = i_parent.transform;

        // Always adds a new component, whereas InitInstance reuses one that is already present.
        MLMonsterModel mdl = instance.AddComponent<MLMonsterModel>();
        mdl.Init();

        return mdl;
    }
}
