/*
 * A persistent UI root singleton. instance builds it from a Resources prefab on first access; init
 * finds the camera and object pool by scene object name, and DontDestroyOnLoad keeps it across
 * scenes. The static helpers move objects under it and make NGUI rects recompute. Update fires a
 * one-shot click callback while a touch or the left mouse button is down. StaticUIRoot forwards to
 * the same instance.
 */
using UnityEngine;
using System;
using UniLinq;



public class UIStaticRoot : MonoBehaviour 
{

	// Fields
	static			UIStaticRoot			_instance;
	
	Action			m_ClickCallBack;
	
	// Property
	public static UIStaticRoot instance
	{
		get
		{
			if( _instance == null )
			{
				UIStaticRoot.Create();
			}
			
			return _instance;
		}
	}	
	
	public	Action					ClickCallBack
	{
		set
		{
			m_ClickCallBack 	= value;
		}
	}

	// 参照保持
	public	Camera					m_StaticUIRootCam;
	public	UIStaticRootObjectPool	m_ObjectPool;
	
	//----------------------
	/// Static
	//----------------------
	
	// 生成
	public static void Create()
	{
		GameObject parentObj	= Resources.Load< GameObject >( "Prefabs/Common/NGUI/StaticUIRoot" );
		
		_instance				= ( Instantiate( parentObj ) as GameObject ).GetComponent< UIStaticRoot >();
		_instance.name			= "StaticUIRoot";

		_instance.init();

		DontDestroyOnLoad( _instance );
	}

	// オブジェクトプール取得
	public static UIStaticRootObjectPool GetUIStaticObjectPool()
	{
		// Reads _instance directly, so the root must exist already; before it is created this
		// throws.
		return _instance.m_ObjectPool;
	}

	public static void ChangeParentUIRoot( GameObject i_Go )
	{
		var	i_UiRect	= i_Go.GetComponent<UIRect>();
		if( null != i_UiRect )
		{
			i_UiRect.ParentHasChanged();
		}
		// 子供すべてを設定しなおす(負荷ヤバイかな)
		var listUiRect	= i_Go.GetComponentsInChildren<UIRect>();
		if( listUiRect != null )
		{
			listUiRect.Do( re => {

				re.ParentHasChanged();
			} );
		}
		
		i_Go.transform.localScale		= Vector3.one;
	}
	
	// =================================
	/// UISTATICROOT 管理下に格納する

	public static void AddChildStaticUIRoot( GameObject i_Go )
	{
		// Also reads _instance without creating it, so something must have touched instance first.
		i_Go.transform.parent 			= _instance.gameObject.transform;
		ChangeParentUIRoot(i_Go);
		i_Go.transform.localPosition	= Vector3.zero;
		i_Go.transform.localRotation	= Quaternion.identity;
		i_Go.transform.localScale		= Vector3.one;
	}
	

	//----------------------
	/// Member
	//----------------------
	void init()
	{
		// GameObject.Find returns only active objects and gives null when the name is missing,
		// which makes GetComponent throw.
		m_StaticUIRootCam			= GameObject.Find( "StaticUIRootCamera" ).GetComponent< Camera >();
		m_ObjectPool				= GameObject.Find( "StaticUIRootObjectPool" ).GetComponent< UIStaticRootObjectPool >();
	}

	// とりあえずマウクリックの処理を下におく
	void Update()
	{
		if( Input.touchCount > 0 || Input.GetMouseButton( 0 ) )
		{
			if( m_ClickCallBack != null )
			{
				m_ClickCallBack();
				// Cleared after one call, so a new callback must be set for each click.
				m_ClickCallBack = null;
			}
		}
	}

}

public class StaticUIRoot
{
	public static UIStaticRoot instance
	{
		get
		{
			return UIStaticRoot.instance;
		}
	}	
}
