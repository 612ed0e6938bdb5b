/*
 * Builds a flat shadow mesh for a monster from the footprint of its lowest meshes. S_START waits
 * until m_model is set, runs Init once, then hands over to S_PLAY, which keeps the shadow at the
 * model's x and z at y 0. Init finds the lowest renderer and widens the ground-mesh search until
 * something is found. It then groups the bounds, enlarges and merges them, and turns them into a
 * mesh.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ダンジョン用モンスター用の影を使ってみる件
/// </summary>
public class Dungeon_MonsterShadow : MonoBehaviour
{
	// 影の素材
	public Material m_shadowMaterial;
	// 対象のモデル
	public GameObject m_model;
	// 影のゲームオブジェクト
	public GameObject m_shadowObj;

	public int m_cnt;

	// 初期化すみフラグ
	private bool m_doneInit = false;
    // 状態遷移
    private SimpleStateMachineWaitCnt m_sm;

	// 起動時
	void Start()
	{
		// 状態機械開始
		m_sm = new SimpleStateMachineWaitCnt();
		m_sm.Goto( S_START, 0 );
	}

	void Update()
	{
		// 状態機械
        m_sm.Update();
	}

	/// 初期化
	private void Init()
	{
		if ( m_doneInit )
		{
			return;
		}

		if ( m_model == null )
		{
			return;
		}
		
		m_doneInit = true;
		
        m_shadowMaterial = (Material)Resources.Load("Data/Model/Shadows/shadowMonster");
		GameObject shadow = new GameObject( "MonsterShadow" );
		shadow.transform.position = m_model.transform.position;
		shadow.transform.parent = m_model.transform;

		// 一番下にあるレンダラーを探す
		GameObject bottomObj = null;
		System.Array.ForEach( m_model.GetComponentsInChildren<Renderer>(), r =>
		{
			if ( bottomObj == null )
			{
				bottomObj = r.gameObject;
				return;
			}
			if ( bottomObj.transform.position.y > r.transform.position.y )
			{
				bottomObj = r.gameObject;
			}
		});

		// 地面付近のメッシュを集める
		List<Mesh> meshes = null;
		// Tries search values 0, 5, and so on up to 45. If all ten return nothing, no mesh is
		// built and m_shadowObj is not set.
		for ( int i = 0; i < 10; i++ )
		{
			meshes = ModelUtility.GetGroundMeshes( bottomObj, shadow.transform, i * 5 );
			if ( meshes != null && meshes.Count > 0 )
			{
				break;
			}
		}

		if ( meshes != null && meshes.Count > 0 )
		{
			Mesh combined = MeshUtility.CombineMeshes( meshes.ToArray() );
			Bounds[] boundsList = ModelUtility.ListUpBounds( combined );
			Bounds[] grouped = BoundsUtil.GroupBounds_ignoreY( boundsList );

			// 影の大きさを広げる
			List<Bounds> scaled = new List<Bounds>();
			foreach ( Bounds b in grouped )
			{
				// Each group grows 2.4 times on x and 1.4 times on z, with height 1: a 2 by 3
				// footprint becomes 4.8 by 4.2.
				scaled.Add( new Bounds( b.center, new Vector3( b.size.x * 2.4f, 1f, b.size.z * 1.4f ) ) );
			}

			// Enlarging can make groups overlap, so they are merged again before the mesh is
			// built.
			Bounds[] merged = BoundsUtil.MergeIfIntersect( scaled.ToArray() );
			Mesh mesh = MeshUtility.CreateMeshFromBounds_ignoreY( merged );
			shadow.AddComponent<MeshFilter>().mesh = mesh;
			shadow.AddComponent<MeshRenderer>();
			shadow.renderer.material = m_shadowMaterial;
			shadow.transform.position = VectorUtil.Zero_Y( m_model.transform.position );
			m_shadowObj = shadow;
		}
	}

    #region STATE_MACHINE
	// 開始
	private void S_START( bool bFirst )
	{
		if ( m_model != null )
		{
			Init();
			
			// 状態機械開始
			m_sm.Goto( S_PLAY, 0 );
		}
	}
	
	// 再生中
	private void S_PLAY( bool bFirst )
	{
		if ( m_shadowObj != null )
		{
			m_shadowObj.transform.position = VectorUtil.Zero_Y(m_model.transform.position);
		}
	}
    #endregion


	void OnEnable()
	{
		if ( m_shadowObj != null )
		{
			m_shadowObj.SetActive( true );
		}
	}

    void OnDisable()
    {
		if ( m_shadowObj != null )
		{
			m_shadowObj.SetActive( false );
		}
    }
}
