/*
 * Drives a persistent fade object whose material alpha a state machine steps by 0.05 per Update: a
 * fade out raises it from 0 to 1 and a fade in lowers it from 1 to 0. The first instance to wake
 * becomes the static instance behind every static wrapper, survives scene loads and starts
 * transparent, and later instances destroy themselves. Each fading state recolours the material
 * and reports progress to the stored callback every frame. Create separately instantiates the
 * prefab into the static m_obj that Show toggles.
 */
using UnityEngine;

//-----------------------------------------------
// フェードオブジェクト制御
//-----------------------------------------------
public class FadeObject : MonoBehaviour
{
	/// <summary>
	/// Set by the first Awake; every static wrapper dereferences it, so that Awake must have run
	/// first.
	/// </summary>
	private static FadeObject	smInstance;
	private Renderer				m_renderer = null;
	private Collider				m_collider = null;
	private float				m_alpha;
	
	/// <summary>
	/// Alpha change per Update; starting from 0, alpha passes 1.0 after about twenty steps
	/// following the entry frame and is then clamped.
	/// </summary>
	private float				m_alpha_speed = 0.05f;
	private SimpleStateMachineExtend m_sm = new SimpleStateMachineExtend();

	/// <summary>
	/// Holds the object made by Create and is separate from smInstance; Show does nothing until
	/// Create has run.
	/// </summary>
	public static GameObject m_obj;

    // コールバック
    public delegate void FadeInCallback(bool bFadeInEnd);
	private FadeInCallback 		m_fadeInCallback = null;
    public delegate void FadeOutCallback(bool bFadeOutEnd);
	private FadeOutCallback		m_fadeOutCallback = null;

	public static FadeObject	instance { get { return smInstance; } }

	public void Show(bool _bDisp)
	{

        if (m_obj == null)
        {
            return;
        }

        m_obj.SetActive(_bDisp);

	}


	public static void Create(GameObject i_parent = null)
	{
		GameObject prefab = (GameObject)Resources.Load("Prefabs/Common/FadeObject", typeof(GameObject));
        m_obj = (GameObject)ModelUtility.InstantiateObject(prefab);

		if (i_parent != null)
		{
			m_obj.transform.parent = i_parent.transform;
		}
	}

	private void _Init(bool bFadeIn = true)
	{
		// Components are looked up once; the collider is disabled on its first lookup, before
		// either init path sets it again.
		if (m_renderer == null)
		{
			m_renderer = GetComponent<Renderer>();
		}
		if (m_collider == null)
		{
			m_collider = GetComponent<Collider>();
			m_collider.enabled = false;
		}
		if (bFadeIn)
		{
			_InitFadeIn();
		}
		else
		{
			_InitFadeOut();
		}
	}

	private void _InitFadeIn()
	{
		m_alpha = 0.0f;
		m_collider.enabled = false;
		m_renderer.material.color = new Color(1f, 1f, 1f, m_alpha);
		m_sm.Goto(S_WAIT_FADEIN);
	}

	private void _InitFadeOut()
	{
		// Jumps straight to the fully opaque end of a fade out without animating or calling any
		// callback.
		m_alpha = 1.0f;
		m_collider.enabled = true;
		m_renderer.material.color = new Color(1f, 1f, 1f, m_alpha);
		m_sm.Goto(S_WAIT_FADEOUT);
	}

	//---------------------------------------------------
	// フェードイン開始
	//---------------------------------------------------
	public static void FadeInStart(FadeInCallback i_fadeInCallback = null)
	{
		instance._FadeInStart(i_fadeInCallback);
	}
	
	//---------------------------------------------------
	// フェードイン開始
	//---------------------------------------------------
	private void _FadeInStart(FadeInCallback i_fadeInCallback = null)
	{
		m_fadeInCallback = i_fadeInCallback;
		// A fade in starts only from S_INIT or a finished fade out; during a fade or after a
		// finished fade in, the call still replaces the stored callback but starts nothing.
		if (m_sm.CheckState(S_INIT) || m_sm.CheckState(S_WAIT_FADEOUT))
		{
			m_sm.Goto(S_FADEIN);
		}
	}
	
	//---------------------------------------------------
	// フェードアウト開始
	//---------------------------------------------------
	public static void FadeOutStart(FadeOutCallback i_fadeOutCallback = null)
	{
		instance._FadeOutStart(i_fadeOutCallback);
	}

	//---------------------------------------------------
	// フェードアウト開始
	//---------------------------------------------------
	private void _FadeOutStart(FadeOutCallback i_fadeOutCallback)
	{
		m_fadeOutCallback = i_fadeOutCallback;
		// Mirrors _FadeInStart: starts only from S_INIT or a finished fade in.
		if (m_sm.CheckState(S_INIT) || m_sm.CheckState(S_WAIT_FADEIN))
		{
			m_sm.Goto(S_FADEOUT);
		}
	}
	
	public static bool IsFading()
	{
		return instance._IsFading();
	}

	private bool _IsFading()
	{
		if (m_sm.CheckState(S_FADEIN) || m_sm.CheckState(S_FADEOUT))
		{
			return true;
		}
		return false;
	}

	public static void FadeOutReset()
	{
		instance._Reset(false);
	}

	public static void FadeInReset()
	{
		instance._Reset(true);
	}

	public static void FadeReset(bool bFadeInEnd = false)
	{
		instance._Reset(bFadeInEnd);
	}

	/// <summary>
	/// true leaves the object transparent in S_WAIT_FADEIN, and false leaves it opaque in
	/// S_WAIT_FADEOUT.
	/// </summary>
	private void _Reset(bool bFadeInEnd)
	{
		_Init(bFadeInEnd);
	}

	public static void AdjustZPosition(float i_z)
	{
		instance._AdjustZPosition(i_z);
	}
	private void _AdjustZPosition(float i_z)
	{
		gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, i_z);
	}

	private void Awake()
	{
		if (smInstance == null) 
		{
			smInstance = this;
			DontDestroyOnLoad(this);
			_Init();
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
	// Use this for initialization
	private void Start()
	{
	}
	
	// Update is called once per frame
	private void Update()
	{
		m_sm.Update();
	}

	void S_INIT(bool bFirst)
	{
	}

	void S_WAIT_FADEOUT(bool bFirst)
	{
	}

	void S_WAIT_FADEIN(bool bFirst)
	{
	}

	void S_FADEOUT(bool bFirst)
	{
		bool bFinish = false;

		if (bFirst)
		{
			m_alpha = 0.0f;
			m_collider.enabled = true;
		}
		else
		{
			m_alpha += m_alpha_speed;
			// Overshoot is clamped, the finishing frame passes true to the callback once, and the
			// state then waits.
			if (m_alpha > 1.0f)
			{
				m_alpha = 1.0f;

				bFinish = true;
				m_sm.Goto(S_WAIT_FADEOUT);
			}
		}

		// The callback also runs with false on the entry frame and on every step before the end.
		if (m_fadeOutCallback != null)
		{
			m_fadeOutCallback(bFinish);
		}

		m_renderer.material.color = new Color(1f, 1f, 1f, m_alpha);
	}

	void S_FADEIN(bool bFirst)
	{
		bool bFinish = false;

		if (bFirst)
		{
			m_alpha = 1.0f;
		}
		else
		{
			m_alpha -= m_alpha_speed;
			if (m_alpha < 0.0f)
			{	m_alpha = 0.0f;
				// The collider is turned off only once fully transparent, so it stays as it was
				// for the whole fade in.
				m_collider.enabled = false;
				bFinish = true;
				m_sm.Goto(S_WAIT_FADEIN);
			}
		}

		if (m_fadeInCallback != null)
		{
			m_fadeInCallback(bFinish);
		}

		m_renderer.material.color = new Color(1f, 1f, 1f, m_alpha);
	}

	/// <summary>
	/// Inspector context-menu entries for triggering fades and resets by hand.
	/// </summary>
	[ContextMenu("FADEIN")]
	void DbgFadeIn()
	{
		FadeInStart(null);
	}

	[ContextMenu("FADEOUT")]
	void DbgFadeout()
	{
		FadeOutStart(null);
	}

	[ContextMenu("RESET-TO BLACK")]
	void DbgResetFadeOut()
	{
		FadeOutReset();
	}
	

	[ContextMenu("RESET-TO FADEIN")]
	void DbgResetFadeIn()
	{
		FadeInReset();
	}
}
