/*
 * Puts a flat blob shadow under a dungeon character. Init loads the material and a circle prefab
 * once, parents the copy to the model, sets its scale and the _Alpha shader value, and starts the
 * state machine. S_START waits for a model; S_PLAY then keeps the shadow at the model's x and z at
 * height 0.05, plus the rotated m_diff offset. Change_Shadow picks scale and alpha from
 * DUNGEON_SHADOW_TABLE by animation mode, and S_PLAY applies them on its next call.
 */
using UnityEngine;

public class TDungeonCharaShadowParam
{
	public TDungeonCharaShadowParam(){}
	public TDungeonCharaShadowParam( AnimMode _eAnimType, Vector3 _charaShadowScale, Vector3 _animalShadowScale, float _alPha )
	{
		eAnimType = _eAnimType;
		charaShadowScale = _charaShadowScale;
		animalShadowScale = _animalShadowScale;
		alPha = _alPha;
	}
	public AnimMode eAnimType { get; private set; }
	public Vector3 charaShadowScale { get; private set; }
	public Vector3 animalShadowScale { get; private set; }
	public float   alPha{ get; private set; }
}

public class Dungeon_CharaShadow : MonoBehaviour
{
	/// <summary>
	/// Row i is used for the AnimMode whose value is i, so rows must follow that enum order; a
	/// value past the last row throws IndexOutOfRangeException. Only the x and z of each scale are
	/// used.
	/// </summary>
	public static TDungeonCharaShadowParam[] DUNGEON_SHADOW_TABLE = new TDungeonCharaShadowParam[]{
		new TDungeonCharaShadowParam( AnimMode.NONE, 		new Vector3( 7.2f, 0, 5.25f), 	new Vector3( 3.90f, 0, 12.00f) , 0.65f ),
		new TDungeonCharaShadowParam( AnimMode.MAP_WAIT, 	new Vector3( 7.2f, 0, 5.25f), 	new Vector3( 3.90f, 0, 12.00f) , 0.65f ),
		new TDungeonCharaShadowParam( AnimMode.WALK, 		new Vector3( 3.9f, 0, 9.00f ), 	new Vector3( 3.90f, 0, 12.00f) , 0.45f ),
		new TDungeonCharaShadowParam( AnimMode.RUN, 		new Vector3( 3.9f, 0, 9.00f ), 	new Vector3( 3.90f, 0, 12.00f) , 0.45f ),
	};
	public float m_add_h;
	/// <summary>
	/// Offset in the shadow's local space; S_PLAY rotates it into world space and keeps only x and
	/// z.
	/// </summary>
	public Vector3 m_diff;

	// 影の素材
	private Material m_shadowMaterial;
	// 影のゲームオブジェクト
	private GameObject m_shadowObj;
	// 初期化すみフラグ
	private bool m_doneInit = false;
    // 状態遷移
    private SimpleStateMachineWaitCnt m_sm;
	private string m_shadowObjName { get { return "Dungeon_CharaShadow"; } }
	// ダンジョン用モデル
	public GameObject m_model{ get; private set; }

	public void SetModel( GameObject _model )
	{
		m_model = _model;
	}

	// サイズ
	public Vector3 m_scale { get; private set; }

	public float m_fAlPha;
	public void SetAlpha( float _fAlPha )
	{
		m_fAlPha = _fAlPha;
	}

	// 起動時
	void Awake()
	{
		// 状態機械開始
		if( m_sm == null )
		{
			m_sm = new SimpleStateMachineWaitCnt();
		}
		
		m_scale = Vector3.zero;
		m_diff = Vector3.zero;
	}

	void Start()
	{
	}

	void Update()
	{
		if ( (m_shadowObj != null)
		&&   (m_model != null) )
		{
			// Drops the shadow to y 0 under the model before the state machine runs; once S_PLAY
			// is reached, it overwrites this position in the same Update.
			m_shadowObj.transform.position = VectorUtil.Zero_Y(m_model.transform.position);
		}

		// 状態機械
        if( m_sm != null )
        {
        	m_sm.Update();
        }
	}

    // サイズのセット
	public void SetScale( Vector3 _scale )
	{
		// Ignored until a model has been set.
		if( m_model == null )
		{
			return;
		}
		m_scale = _scale;
	}
	
	public void Change_Shadow( AnimMode _eAnimType )
	{
		// A character_class of 210 selects animalShadowScale, and any other value selects
		// charaShadowScale; alpha comes from the same row either way.
		TDungeonCharaShadowParam param = DUNGEON_SHADOW_TABLE[ (int)_eAnimType ];
		if ( param == null )
		{
			return;
		}
		// キャラクタ用
		if( MLLocalCharaData.front_user_character.character_class != 210 )
		{
			m_scale = param.charaShadowScale;
		}
		// フィールド用
		else
		{
			m_scale = param.animalShadowScale;
		}
		
		SetAlpha( param.alPha );
	}

	// 初期化
	public void Init( GameObject model, float _alPha )
	{
		SetAlpha( _alPha );
		SetModel( model );

		if( m_sm == null )
		{
			m_sm = new SimpleStateMachineWaitCnt();
		}

		// A repeated Init with the shadow already built only re-parents, resizes and re-tints it,
		// then restarts from S_START without creating a second copy.
		if ( (m_doneInit)
		&&   (m_shadowObj != null) )
		{
            if ( m_model != null )
            {
            	// キャラクタ用
            	if( MLLocalCharaData.front_user_character.character_class != 210 )
            	{
					// These values match the NONE and MAP_WAIT rows of DUNGEON_SHADOW_TABLE.
					m_scale = new Vector3( 7.2f, 0, 5.25f);
            	}
            	// フィールド用
            	else
            	{
					m_scale = new Vector3( 3.90f, 0, 12.00f);
            	}

				m_shadowObj.transform.parent = m_model.transform;
				// A height of 0.05 keeps the shadow just above y 0.
				m_shadowObj.transform.position = new Vector3(m_model.transform.position.x, 0.05f, m_model.transform.position.z);
				m_shadowObj.transform.localScale = new Vector3(m_scale.x, 0, m_scale.z );
				// アルファをセット
				m_shadowObj.renderer.material.SetFloat("_Alpha", m_fAlPha);
            }
            m_sm.Goto( S_START, 0 );
			return;
		}

		// The flag is set here, so a later call takes the branch above while the shadow object
		// still exists.
		m_doneInit = true;
		
        m_shadowMaterial = (Material)Resources.Load("Data/Model/Shadows/shadowChara");
		m_shadowObj = GameObject.Instantiate( Resources.Load( "0700_Battle/Shadow_circle" ) ) as GameObject;
		m_shadowObj.renderer.material = m_shadowMaterial;
		m_shadowMaterial.shader = Shader.Find("Metal/Dungeon/Chara Shadow");
		m_shadowObj.name = m_shadowObjName;
		// MLCharacter is one of the layers DgTTireControl's ground ray skips, so the shadow is
		// never taken for ground.
		m_shadowObj.layer = LayerMask.NameToLayer( "MLCharacter" );

		if ( m_model != null )
		{
            // キャラクタ用
            if( MLLocalCharaData.front_user_character.character_class != 210 )
            {
            	m_scale = new Vector3( 7.2f, 0, 5.25f);
			}
			// フィールド用
			else
			{
            	m_scale = new Vector3( 3.90f, 0, 12.00f);
			}
			m_shadowObj.transform.parent = m_model.transform;
			m_shadowObj.transform.position = new Vector3(m_model.transform.position.x, 0.05f, m_model.transform.position.z);
			m_shadowObj.transform.localScale = new Vector3(m_scale.x, 0, m_scale.z );
			// アルファをセット
			m_shadowObj.renderer.material.SetFloat("_Alpha", m_fAlPha);
		}
		
		// 状態機械開始
		m_sm.Goto( S_START, 0 );
	}

    #region STATE_MACHINE
	// 開始
	private void S_START( bool bFirst )
	{
		if ( m_model != null )
		{
			m_sm.Goto( S_PLAY, 0 );
		}
	}
	
	// 再生中
	private void S_PLAY( bool bFirst )
	{
		if ( m_shadowObj != null )
		{
			// TransformDirection applies the shadow's rotation, which it inherits from the model,
			// so the offset turns with it: m_diff (0,0,1) with the model turned 90 degrees about y
			// lands at +1 on world x.
			Vector3 add_offset = m_shadowObj.transform.TransformDirection( m_diff );
			m_shadowObj.transform.position = VectorUtil.Zero_Y(m_model.transform.position) + new Vector3( add_offset.x, 0.05f, add_offset.z );
			// y scale is forced to 0 so the shadow stays flat.
			m_shadowObj.transform.localScale = new Vector3(m_scale.x, 0, m_scale.z );

			// アルファをセット
			m_shadowObj.renderer.material.SetFloat("_Alpha", m_fAlPha);
		}
	}
    #endregion


	void OnEnable()
	{
		if ( m_shadowObj != null )
		{
			// The shadow is parented to the model, so its active state is set here to follow this
			// component.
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
    
    void OnDestroy()
    {
        if (null == m_shadowMaterial)
        {
            DestroyImmediate(m_shadowMaterial);
        }
    }

	public void ReturnModel()
	{
		if ( m_shadowObj != null )
		{
			// m_doneInit stays true, but the repeat branch of Init also needs m_shadowObj, so a
			// later Init builds a new shadow.
			DestroyImmediate( m_shadowObj );
			m_shadowObj = null;
		}
	}
}
