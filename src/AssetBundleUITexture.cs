/*
 * Takes the object loaded by AssetBundleToolBase as a Texture. With m_AutoSet on, it puts the
 * texture on an NGUI UITexture, sets m_IsSet and invokes m_SetCB. With it off, the texture waits
 * in m_LoadTexture until SetTextureToUITexture is called.
 */
using UnityEngine;

public class AssetBundleUITexture : AssetBundleToolBase 
{
	public UITexture			m_UITexture;
	public bool					m_AutoSet = true;
	
	public bool					m_IsSet{ get; private set;}
	
	public Texture				m_LoadTexture{ get; private set;}
	
	
	public System.Action m_SetCB
	{
		private get;
		set;
	}
	
	public void Clear()
	{
		m_IsSet = false;
		
		if( null == m_UITexture )
		{
			return;	
		}
		
		if( null != m_UITexture && null != m_LoadTexture )
		{
			m_UITexture.mainTexture = null;
			m_LoadTexture 			= null;
		}
	}
	
	public override void LoadAssetBundle( string i_Path, string i_FileName )
	{
		base.LoadAssetBundle( i_Path, i_FileName );
	}
	
	override protected void _getObject()
	{
		if (null != m_Obj)
		{
			// An object that is not a Texture is ignored, leaving m_LoadTexture and m_IsSet as
			// they were.
			Texture texture = m_Obj as Texture;
			if (null != texture)
			{
				m_LoadTexture = texture;
			
				if( m_AutoSet )
				{
					SetTextureToUITexture();
					m_IsSet = true;
					
					if( null != m_SetCB )
					{
						m_SetCB();
					}
				}
			}
		}
	}
		
	
	public void SetTextureToUITexture()
	{
		if( m_UITexture == null )
		{
			// When no UITexture was assigned, one on the same GameObject is used, and it is cached
			// for later calls.
			m_UITexture = GetComponent<UITexture>();
		}

		if( null != m_UITexture && null != m_LoadTexture )
		{
			m_UITexture.mainTexture 			= m_LoadTexture;
			m_UITexture.gameObject.SetActive( true );
		}
	}
}
