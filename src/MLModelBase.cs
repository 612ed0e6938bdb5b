/*
 * Wraps a model's legacy Animation component and all the materials in its hierarchy, so callers
 * can play clips, tint, fade and swap shaders on the whole model. Init must run before any
 * animation call: it caches the Animation and the event component, and records each material's
 * original shader name under the material's name so ResetShader can restore it. Fades are driven
 * by a state machine that Update ticks every frame. FadeIn and FadeOut switch every material to a
 * transparent shader and set per-frame steps, and the fade state then moves alpha, and optionally
 * a grey level, each frame. At the limit it fires the end callback and returns to idle. A fade-in
 * also restores the original colors and shaders, while a fade-out leaves the model transparent.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[RequireComponent(typeof(MLAnimationEvent))]
public sealed class MLModelBase : MonoBehaviour
{
    private MLAnimationEvent m_anim_event;

    private Animation m_animation;
    /// <summary>
    /// Name of the clip last started. IsPlaying and GetNowPlayAnimationState look it up, so it is
    /// null until PlayAnimation runs with an Animation present.
    /// </summary>
    private string m_now_anim_name;
    private Bounds m_bounds;
    private bool m_bCalcBounds;

    /// <summary>
    /// Maps each material name to its original shader name; BakupShader fills it once.
    /// </summary>
    Dictionary<string, string> m_default_shader_list = new Dictionary<string, string>();

    /// <summary>
    /// Update ticks whichever S_FADE_ method was last set through Goto.
    /// </summary>
    SimpleStateMachineExtend m_fade_sm = new SimpleStateMachineExtend();
    float m_alpha = 1.0f;
    float m_fade_speed = 0.1f;
    /// <summary>
    /// Grey level written through the material color during a fade that has a color speed; 1 means
    /// no darkening.
    /// </summary>
    float m_color_rate = 1.0f;

    float m_fadec_speed = 0.1f;
    /// <summary>
    /// Invoked once when the running fade reaches its limit.
    /// </summary>
    Action m_end_callback;

    Color m_fade_color = new Color(1.0f, 1.0f, 1.0f);

    [SerializeField]
    string m_dbg_anim_name;

    [SerializeField]
    string m_dbg_shader;

    [SerializeField]
    Color m_dbg_color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

    [SerializeField]
    float _dbg_fade_alpha_speed = 0.2f;

    [SerializeField]
    float _dbg_fade_color_speed = 0.5f;

    public Color dbg_color
    {
        get{ return m_dbg_color; }
        set{ m_dbg_color = value; }
    }

    [ContextMenu("モデルカラー変更テスト")]
    void _dbg_ChageColor() { SetColorMul(m_dbg_color); }

    [ContextMenu("アニメーション再生テスト")]
    void _dbg_AnimationPlay() { PlayAnimation(m_dbg_anim_name); }

    [ContextMenu("フェードインテスト")]
    void _dbg_FadeOut() { FadeIn(_dbg_fade_alpha_speed); }
    [ContextMenu("フェードインテスト")]
    void _dbg_FadeIn() { FadeIn(_dbg_fade_alpha_speed); }
    [ContextMenu("死亡フェードアウトテスト")]
    void _dbg_FadeOutDead() { FadeOut(_dbg_fade_alpha_speed, null, _dbg_fade_color_speed); }

    [ContextMenu("シェーダー切り替え")]
    void _dbg_ChangeShader()
    {
        Shader shader = MLShaderUtil.Find(m_dbg_shader);
        if (shader != null)
        {
            ChangeShader(shader);
        }
    }

    public Animation GetAnimation()
    {
        return m_animation;
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void Init()
    {
        m_animation = GetComponent<Animation>();
        // The Animation component is optional. Without it, the play and query methods return
        // early, and the event component is only cached when an Animation exists.
        if(m_animation != null)
        {
            // Turned off so that no clip starts until PlayAnimation is called.
            m_animation.playAutomatically = false;
            m_anim_event = GetComponent<MLAnimationEvent>();
        }

		BakupShader();
    }

    void Start()
    {
        // Parks the state machine in the idle state, so no fade runs until FadeIn or FadeOut.
        m_fade_sm.Goto(S_FADE_WAIT);
    }

    void Update()
    {
        m_fade_sm.Update();
    }

    /// <summary>
    /// 描画順を指定
    /// </summary>
    public void SetRenderSortOrder(int i_order)
    {
        HierarchyUtility.TraverseSetRenderSortOder(gameObject.transform,i_order);
    }

    public void BakupShader()
    {
        // The snapshot is taken only once, so later calls keep the original shaders even after
        // ChangeShader or a fade has swapped them.
        if(m_default_shader_list.Count == 0)
        {
            HierarchyUtility.TraverseMaterial(gameObject.transform,(Material m)=> {
                // Materials that share a name are recorded once, and the first one found wins.
                if(!m_default_shader_list.ContainsKey(m.name))
                {
                    m_default_shader_list.Add(m.name, m.shader.name);
                }
            });
        }
    }

    //////////////////////////////////////////////
    // アニメーション
    /////////////////////
    public void InitAnimationEvent(Action<string> i_anim_event_func)
    {
        m_anim_event.Init(i_anim_event_func);
    }

    string _GetDummyMotionName()
    {
        // Returns the first state the Animation enumerates, or null when it has no clips;
        // PlayAnimation uses it as a fallback.
        foreach(AnimationState state in m_animation)
        {
            return state.name;
        }
        return null;
    }

	public bool CheckAnimationExist(string i_anim_name)
	{
        if(!m_animation)
        {
            return false;
        }
		// GetClip yields null for an unknown name, and the conditional turns that into false.
		return m_animation.GetClip(i_anim_name) ? true : false;
	}
    /// <summary>
    /// 指定アニメーションの再生開始
    /// </summary>
    public void PlayAnimation(string i_anim_name, bool bQueuedStart = false)
    {
        if(!m_animation)
        {
            return;
        }

		if (! CheckAnimationExist (i_anim_name))
		{
			// An unknown name falls back to the first enumerated clip. For example, requesting
			// "attack" on a model with only "stand" and "damage" plays whichever of those two
			// comes first.
			i_anim_name = _GetDummyMotionName();
		}

        if(bQueuedStart)
		{
        	// A queued start waits for the current clip to finish instead of cutting it off.
        	m_animation.PlayQueued(i_anim_name);
        }
        else
        {
            m_animation.Play(i_anim_name);
        }

        // Stores the fallback name when one was substituted, so IsPlaying tracks the clip that
        // actually started.
        m_now_anim_name = i_anim_name;
    }

    /// <summary>
    /// アニメーション再生中？
    /// </summary>
    public bool IsPlaying()
    {
        if(!m_animation)
        {
            return false;
        }

        return m_animation.IsPlaying(m_now_anim_name);
    }

    /// <summary>
    /// 再生中のモーションの再生フレーム？
    /// </summary>
	public float GetNowMotionFrameRate()
	{
		AnimationState state = GetNowPlayAnimationState ();
		// Normalized progress, time divided by length: 0.5 s into a 2 s clip gives 0.25.
		return state.time / state.length;
	}
	public AnimationState GetNowPlayAnimationState ()
	{
		if (m_now_anim_name == null)
		{
			return null;
		}
		return m_animation[m_now_anim_name];
	}

	//////////////////////////////////////////////
	// カラー変更
	////////////////
    /// <summary>
    /// モデルの色を変更する
    /// </summary>
    public void SetColorMul(Color i_color)
    {
        HierarchyUtility.TraverseRenderer(gameObject.transform, (Renderer r)=> {
            foreach(Material material in r.materials)
            {
                // Writes the color into four shader float properties instead of material.color, so
                // only shaders that expose _R_Rate, _G_Rate, _B_Rate and _A_Rate react.
                material.SetFloat("_R_Rate",i_color.r);
                material.SetFloat("_G_Rate",i_color.g);
                material.SetFloat("_B_Rate",i_color.b);
                material.SetFloat("_A_Rate",i_color.a);
            }
        });
    }

    public void BackColor()
    {
        // Puts the original shaders back, sets every material to opaque white, and resets the fade
        // progress to fully visible so the next fade-in starts from 1.
        ResetShader();
        HierarchyUtility.TraverseRenderer(gameObject.transform,(Renderer r)=> {
            foreach(Material material in r.materials)
            {
                material.color = new Color(1.0f,1.0f,1.0f,1.0f);
            }
        });
        m_color_rate = 1.0f;
        m_alpha = 1.0f;
    }

    /// <summary>
    /// アルファのみコントロール
    /// </summary>
    public void SetAlpha(float i_alpha)
    {
        HierarchyUtility.TraverseRenderer(gameObject.transform,(Renderer r)=> {
            foreach(Material material in r.materials)
            {
                // Keeps the existing rgb and replaces only the alpha.
                material.color = new Color(material.color.r,material.color.g,material.color.b,i_alpha);
            }
        });
    }

    /// <summary>
    /// 頂点カラーの変更
    /// </summary>
    public void SetVertexColor(Color i_color)
    {
        HierarchyUtility.TraverseRenderer(gameObject.transform, (Renderer r)=> {
            foreach(Material material in r.materials)
            {
                material.color = i_color;
            }
        });
    }


    //////////////////////////////////////////////
    // ShaderChange
    /////////////////
    /// <summary>
    /// シェーダーを変更
    /// </summary>
    public void ChangeShader(Shader i_shader)
    {
        HierarchyUtility.TraverseSetShader(gameObject.transform,i_shader);
    }

    public void ResetShader()
    {
        // Looks up each material's original shader name by the material's name in the backup. If a
        // material name is missing from the backup, the dictionary indexer throws.
        Dictionary<string, Shader> shader_list = new Dictionary<string, Shader>();
        HierarchyUtility.TraverseRenderer(gameObject.transform,(Renderer r)=> {
            foreach(Material material in r.materials)
            {
                Shader shader = null;
                if(!shader_list.ContainsKey(m_default_shader_list[material.name]))
                {
                    shader = MLShaderUtil.Find(m_default_shader_list[material.name]);
                }
                else
                {
                    shader = shader_list[material.name];
                }
                material.shader = shader;
            }
        });
    }


    //////////////////////////////////////////////////////
    // フェード
    //////////////
    public void SetActive(bool bActive)
    {
        gameObject.SetActive(bActive);
    }

    public void SetVisibilityModel(bool bVisible)
    {
        HierarchyUtility.TraverseVisibility(gameObject.transform, bVisible);
    }

    public void FadeOut(float i_speed,Action i_end_callback = null, float i_color_speed = 0.0f)
    {
        // Material alpha needs an alpha-blended shader to show, so every material is switched to
        // Unity's built-in "Transparent/VertexLit" first.
        ChangeShader(MLShaderUtil.Find("Transparent/VertexLit"));

        // The speeds are steps per Update call, not per second. Starting from the current m_alpha
        // of 1, a speed of 0.1 reaches 0 after ten frames.
        m_fade_speed = i_speed;
        m_fadec_speed = i_color_speed;
        // Overwrites any earlier callback, so a fade interrupted by another never fires its own
        // callback.
        m_end_callback = i_end_callback;
        m_fade_sm.Goto(S_FADE_OUT);
    }

    public void FadeIn(float i_alpha_speed,Action i_end_callback = null, float i_color_speed = 0.0f)
    {
        ChangeShader(MLShaderUtil.Find("Transparent/VertexLit"));

        m_fade_speed = i_alpha_speed;
        m_fadec_speed = i_color_speed;
        m_end_callback = i_end_callback;
        m_fade_sm.Goto(S_FADE_IN);
    }
    void S_FADE_WAIT(bool bFirst)
    {
    }

    void S_FADE_IN(bool bFirst)
    {
        // Example with a speed of 0.25 from alpha 0: alpha goes 0.25, 0.5, 0.75 and then 1 on the
        // fourth frame, which ends the fade.
        m_alpha += m_fade_speed;
        if(m_alpha >= 1.0f)
        {
            m_alpha = 1.0f;
        }
        m_color_rate += m_fadec_speed;
        if(m_color_rate >= 1.0f)
        {
            m_color_rate = 1.0f;
        }

        // A positive color speed writes the whole color (grey level plus alpha); otherwise only
        // alpha changes and rgb stays as it is.
        if(m_fadec_speed > 0.0f)
        {
            SetVertexColor(new Color(m_color_rate,m_color_rate,m_color_rate,m_alpha));
        }
        else
        {
            SetAlpha(m_alpha);
        }

        if(m_alpha >= 1.0f)
        {
            if(m_end_callback != null)
            {
                // The callback runs before BackColor, so it still sees the transparent shader in
                // place.
                m_end_callback();
            }
            BackColor();
            m_fade_sm.Goto(S_FADE_WAIT);
        }
    }

    void S_FADE_OUT(bool bFirst)
    {
        // The mirror of S_FADE_IN, except that at zero it keeps the transparent shader and colors,
        // so the model stays invisible until BackColor or FadeIn. Example with alpha speed 0.2 and
        // color speed 0.5: after the first frame alpha is 0.8 and grey is 0.5; after the second,
        // alpha is 0.6 and grey clamps to 0.
        m_alpha -= m_fade_speed;
        if(m_alpha <= 0.0f)
        {
            m_alpha = 0.0f;
        }
        m_color_rate -= m_fadec_speed;
        if(m_color_rate <= 0.0f)
        {
            m_color_rate = 0.0f;
        }
        if(m_fadec_speed > 0.0f)
        {
            SetVertexColor(new Color(m_color_rate,m_color_rate,m_color_rate,m_alpha));
        }
        else
        {
            SetAlpha(m_alpha);
        }

        if(m_alpha <= 0.0f)
        {
            if(m_end_callback != null)
            {
                m_end_callback();
            }
            m_fade_sm.Goto(S_FADE_WAIT);
        }
    }

}
