/*
 * A single loading-indicator MovieClip built from a SWF asset, together with a screen-sized
 * blocker object. GetInstance creates the instance lazily. Initialize runs once, after
 * GetInstance, because it works on m_Me; it makes the blocker, leaves it inactive, and hides and
 * rewinds the clip. LoadingStart disables buttons through UniSwf, activates the blocker and plays
 * the clip; LoadingEnd reverses each of these steps. IsLoading reports whether the clip is
 * playing, and AddLayer must be called to place the clip in the loading layer.
 */
using System;
using UnityEngine;
using pumpkin.swf;

[System.Obsolete("MLLoadingを使用してください")]
public class MLLoadingCircle : pumpkin.display.MovieClip
{
	public MLLoadingCircle() : base("Data/Swf/00_common/s_mc_loading01.swf", "s_mc_loading01")
	{
	}

	public static MLLoadingCircle GetInstance()
	{
		if(m_Me == null)
		{
			m_Me = new MLLoadingCircle();
		}

		return m_Me;
	}

	public void Initialize()
	{
		if(m_bInitialized == true)
		{
			return;
		}
		// LoadingObj生成
		m_LoadingObjects = new GameObject("LoadingObjects");
		// DontDestroyOnLoad keeps the holder object, and the blocker parented under it, alive
		// across scene loads.
		UnityEngine.Object.DontDestroyOnLoad( m_LoadingObjects );
		// ブロッカー生成
		m_Bloker = UnityEngine.Object.Instantiate( Resources.Load("Prefabs/Common/TransParent")) as GameObject;
		// The scale is set to the screen's pixel size at the time Initialize runs; later
		// resolution changes are not applied.
		m_Bloker.transform.localScale = new Vector3(Screen.width, Screen.height, 1);
		m_Bloker.transform.parent = m_LoadingObjects.transform;
		// ブロッカー初期状態設定
		m_Bloker.SetActive(false);
		// MovieClip初期化
		m_Me.visible = false;
		m_Me.stop();
		m_Me.gotoAndStop(0);
		m_Me.mouseEnabled = false;
		m_Me.mouseChildrenEnabled = false;
		
		m_bInitialized = true;
	}

	public void LoadingStart()
	{

		UniSwf.SetButtonActive(false);
		if(null != m_Bloker)
		{
			m_Bloker.SetActive(true);
		}
		
		m_Me.play();
		m_Me.visible = true;
	}

	public void LoadingEnd()
	{
		UniSwf.SetButtonActive(true);
		if(null != m_Bloker)
		{
			m_Bloker.SetActive(false);
		}
		
		m_Me.stop();
		m_Me.visible = false;
		m_Me.gotoAndStop(0);
	}

	public bool IsLoading()
	{
		return m_Me.isPlaying;
	}

	public bool IsInitialized()
	{
		return m_bInitialized;
	}

	public void AddLayer()
	{
		UniSwf.layer.loading.addChild(this);
	}

	public void BlokerVisible(bool i_Bool)
	{
		// The blocker can only be toggled while the clip is playing, that is, between LoadingStart
		// and LoadingEnd.
		if(IsLoading() && null != m_Bloker)
		{
			m_Bloker.SetActive(i_Bool);
		}
	}

	void Destroy()
	{
		if(null != m_Bloker)
		{
			GameObject.Destroy(m_Bloker);
			m_Bloker = null;
		}
		if(null != m_LoadingObjects)
		{
			GameObject.Destroy(m_LoadingObjects);
			m_LoadingObjects = null;
		}
		// Clearing the static field means the next GetInstance call builds a new instance, which
		// then needs Initialize again.
		m_Me = null;
	}

	static MLLoadingCircle m_Me;

	GameObject m_LoadingObjects;

	GameObject m_Bloker;

	bool m_bInitialized = false;
}
