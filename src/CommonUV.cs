/*
 * Loads textures for a list of materials from asset bundles under an atlas path and assigns each
 * one as the material's mainTexture. Start requests one asset per material, using the material's
 * own name, and keeps the returned ids. A coroutine waits until the manager stops loading, then
 * applies the textures and sets IsEnd. The obsolete class requests every material.
 * LoadTextureToMaterial requests only materials that have no texture, and finishes at once when
 * none need one. The manager is disposed in OnDestroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Obsolete("使用しません。LoadTextureToMaterialを使って下さい")]
public class LoadTextureAtlas : MonoBehaviour
{
    const     string m_atlas_path = "Data/NGUI/resouse/atlas";
    AssetBundleManager2 m_abm;
    [SerializeField]
    Material[] m_mat_list;
    int[]      m_ids;

    Texture2D[] m_local_tex_list;

    bool       m_bEnd = false;

    public bool IsEnd { get { return m_bEnd; } }

    void Awake()
    {
        m_bEnd = false;
        m_abm = new AssetBundleManager2();

        // Awake reads the serialized list's Length, so the list must be set before Awake runs.
        // Index i in each array belongs to material i.
        m_ids = new int[ m_mat_list.Length ];
        m_local_tex_list = new Texture2D[ m_mat_list.Length ];
    }

    void Start()
    {
        for( int i = 0; i < m_mat_list.Length; i++ ) {
            // The id is stored at the material's index so that Loading can match each result back
            // to its material.
            m_ids[ i ] = m_abm.Request( m_atlas_path, m_mat_list[i].name, false, false );
        }
        StartCoroutine( Loading() );
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnDestroy()
    {
        if( null != m_abm ) {
            m_abm.Dispose();
            m_abm = null;
        }
    }

    IEnumerator Loading()
    {
        while( m_abm.IsLoading() ) {
            yield return null;
        }

        for( int i = 0; i < m_mat_list.Length; i++ ) {
            // When an asset fails to load or is not a Texture2D, that material keeps its current
            // texture.
            Texture2D tex = m_abm.GetObject( m_ids[ i ] ) as Texture2D;
            if( tex == null )
                continue;

            m_mat_list[ i ].mainTexture = tex;
        }

        // IsEnd turns true only after loading has finished and the textures have been applied, so
        // callers can poll it.
        m_bEnd = true;
    }
}

public class LoadTextureToMaterial : MonoBehaviour
{
    public string m_atlas_path = "Data/NGUI/resouse/atlas";

	AssetBundleManager2 m_abm;
	[SerializeField]
	Material[] m_mat_list;
	/// <summary>
	/// The list can be replaced after Awake. Start then resizes m_ids to the new length.
	/// </summary>
	public Material[] MatList{
		set{ m_mat_list = value;}
		get{ return m_mat_list;}
	}
	int[]      m_ids;

	bool       m_bEnd = false;

	public bool IsEnd { get { return m_bEnd; } }

	void Awake()
	{
		m_bEnd = false;
		m_abm = new AssetBundleManager2();

		m_ids = new int[ m_mat_list.Length ];
		// A zero id marks a material that was not requested, and Loading skips it.
		Array.Clear(m_ids,0,m_ids.Length);
	}

	void Start()
	{
		bool isRequest = false;
		if( m_ids.Length != m_mat_list.Length ) {
			m_ids = new int[ m_mat_list.Length ];
		}
		for( int i = 0; i < m_mat_list.Length; i++ ) {
			// Only materials without a texture are requested, so a texture that is already
			// assigned is never replaced.
			if(m_mat_list[i].mainTexture == null)
			{
				isRequest = true;
				m_ids[ i ] = m_abm.Request( m_atlas_path, m_mat_list[i].name, false, false );
			}
		}
		if(isRequest)
		{
			StartCoroutine( Loading() );
		}
		else
		{
			// When there is nothing to load, IsEnd is set at once and the coroutine is not
			// started.
			m_bEnd = true;
		}
	}

	// Update is called once per frame
	void Update()
	{
	}

	void OnDestroy()
	{
		if( null != m_abm ) {
			m_abm.Dispose();
			m_abm = null;
		}
	}

	IEnumerator Loading()
	{
		while( m_abm.IsLoading() ) {
			yield return null;
		}

		for( int i = 0; i < m_mat_list.Length; i++ ) {
			// Ids still at zero belong to materials that Start skipped.
			if( m_ids[ i ] != 0 )
			{
	            Texture2D tex = m_abm.GetObject( m_ids[ i ] ) as Texture2D;
	            if( tex == null )
	                continue;
	            m_mat_list[ i ].mainTexture = tex;
	        }
		}

		m_bEnd = true;
    }
}
