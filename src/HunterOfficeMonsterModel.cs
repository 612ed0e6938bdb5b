/*
 * Shows one monster model under m_base for a preview camera, which CreateModel switches on and
 * DestroyModel switches off. CreateModel replaces any previous model, offsets it by the enemy's
 * place, works out a reference size, turns it 180 degrees, and then either darkens its vertex
 * colour or swaps every material to m_shader. Scale divides a slider-driven target size by that
 * reference size, so monsters of different sizes appear comparable.
 */
using UnityEngine;
using System.Collections.Generic;


public class HunterOfficeMonsterModel : MLMonoBehaviour
{
	[SerializeField]
	private Camera	m_camera;

	[SerializeField]
	private GameObject m_base;

	public Shader m_shader;

	private MLMonsterModel	m_model;

	private float			m_size;

	[SerializeField]
	private float			SCALE_MIN = 40;
	[SerializeField]
	private float			SCALE_MAX = 120;

	/// <summary>
	/// These model names use fixed reference sizes instead of measured bounds, and these sizes are
	/// not clamped.
	/// </summary>
	private Dictionary<string, float>	m_size_dic = new Dictionary<string, float>() {
		{ "bs2508", 1000 },
		{ "bs2582", 1000 },
		{ "mz0144", 100 },
		{ "mz0014", 200 },
	};

	[SerializeField]
	private Color				m_color = new Color(1f, 1f, 1f, 1f);

	// 初期化
	void Start ()
	{
		m_camera.gameObject.SetActive(false);
		m_size = 1f;
	}

	//================================================================================
	//	破棄
	//================================================================================
	protected override void _OnDestroy ()
	{
		DestroyModel();
	}

	public void CreateModel(GameObject res_obj, NR_parts_mst_enemy mst_enemy, bool is_dark)
	{
		Reset();

		if ( null == res_obj) {
			return;
		}

		if ( null != m_model ) {
			DestroyObject(m_model.gameObject);
			m_model = null;
		}
		
		// モデル生成	
		m_model = MLMonsterModel.CreateInstance(res_obj, m_base);

		m_model.PlayDefaultStandMotion();

		// A place of 2 lifts the model to +5 and a place of 3 to +10; any other place puts it at
		// -5.
		float	pos_dy = -5f;
		if( mst_enemy.place == 2 ) {
			pos_dy = 5f;
		}
		else if( mst_enemy.place == 3 ) {
			pos_dy = 10f;
		}
		transform.localPosition = new Vector3( 0f, pos_dy, 0f );


		// スケーリング
		m_size = 0f;
		if( m_size_dic.ContainsKey( mst_enemy.model ) ) {
			m_size = m_size_dic[ mst_enemy.model ];
		}
		else {
			// The reference size is the mean of the bounding-box extents, so 60 x 90 x 120 gives
			// 90; a larger skinned-mesh result replaces it.
			MeshRenderer mesh = m_model.GetComponentInChildren<MeshRenderer>();
			if ( null != mesh ) {
				m_size = (mesh.bounds.size.x + mesh.bounds.size.y + mesh.bounds.size.z) / 3;
			}

			SkinnedMeshRenderer sk_mesh = m_model.GetComponentInChildren<SkinnedMeshRenderer>();
			if ( null != sk_mesh ) {
				Bounds temp = sk_mesh.bounds;
				float size = (temp.size.x  + sk_mesh.bounds.size.y + sk_mesh.bounds.size.z) / 3;
				m_size = Mathf.Max( m_size, size);
			}

			// 下限上限
			if ( m_size < 30) {
				// Measured sizes are kept within 30..2000, so a model where no renderer is found
				// measures 0 and becomes 30.
				m_size = 30;
			} else if (m_size > 2000) {
				m_size = 2000;
			}
		}
		

		// 回転
		transform.localRotation = Quaternion.Euler (new Vector3 (0, 180, 0));

		// 暗転
		MLModelBase mdl = m_model.base_mdl;
		if( !MLDebugPrimary.USE_SHOW_MONSTER.m_use && is_dark == true ) {
			m_color = new Color(0.3f, 0.3f, 0.3f);
			this.setColor();
		}
		else {
			HierarchyUtility.TraverseMaterial( mdl.transform, (material) => {
				material.shader = m_shader;
			});
		}

		m_camera.gameObject.SetActive(true);
	}

	public void DestroyModel()
	{
		if ( null != m_model ) {
			DestroyObject(m_model.gameObject);
			m_model = null;
		}

		m_camera.gameObject.SetActive(false);
	}

	public void Reset()
	{
		transform.localPosition = Vector3.zero;
		transform.localScale = Vector3.one;
		transform.localRotation = Quaternion.Euler(Vector3.zero);
	}


	public void Scale(float slider_value)
	{
		float	size			= SCALE_MIN + (SCALE_MAX-SCALE_MIN) * slider_value;
		// With the default limits, a slider value of 0.5 gives 40 + 80 * 0.5 = 80, and a reference
		// size of 160 then gives a scale of 0.5.
		float	scale_ratio		= size / m_size;

		transform.localScale = new Vector3( scale_ratio, scale_ratio, scale_ratio );
	}

	public void RotateY( float rot_y )
	{
		transform.Rotate( 0, rot_y, 0 );
	}

	[ContextMenu("モデルカラー変更")]
	private void setColor(){
		if ( null == m_model ) { return; }
		MLModelBase mdl = m_model.base_mdl;
		mdl.SetVertexColor (m_color);
	}
}
