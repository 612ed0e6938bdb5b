/*
 * Sizes and fills a monster's HP bar, positions its name label, and swaps the textures for the
 * order, frame, turn-number and status icons. A gauge table indexed by type sets the bar, frame
 * and mask sizes in Init and SetHPGauge, and a status table maps each abnormal state to a texture
 * name. The linked wrapper m_eff supplies position, visibility and HP. SetPosition stores a
 * display position that Update reapplies each frame, carrying along the label taken from the
 * canvas manager. AnimationPlay restarts the two turn animations, and Update hides their renderers
 * once they stop.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UniLinq;

/// <summary>
/// モンスターゲージタイプ設定
/// </summary>
public class TGuageParam
{
	public Battle2.GAUGETYPE eType;				// ゲージタイプ
	public int iFrameType;						// フレームタイプ
	public int iMaskType;						// マスクタイプ
	public Vector3 vecGauge;					// ゲージスケール
	public Vector3 vecFreame;					// フレームスケール
	public Vector3 vecMaskScale;				// マスクスケール
	public string	strName;					// ゲージ名
	
	public TGuageParam(){}
	
	public TGuageParam(Battle2.GAUGETYPE _eType, int _iFrameType, int _iMaskType, 
		Vector3 _vecGauge, Vector3 _vecFreame, Vector3 _vecMaskScale, string _strName)
	{
		eType			= _eType;
		iFrameType		= _iFrameType;
		iMaskType		= _iMaskType;
		strName			= _strName;
		vecGauge		= _vecGauge;
		vecFreame		= _vecFreame;
		vecMaskScale	= _vecMaskScale;
	}
}

/// <summary>
/// 状態異常表示設定
/// </summary>
public class TAbnormalParam
{
	public MLConstantEnum.STATUS_ABNORMAL		eAbnr;						// 状態異常
	public E_ABNR_STATE							eAbnrState;					// 状態異常タイプ
	public string								strTextureName;				// 状態異常テクスチャ名
	
	public TAbnormalParam(){}
	
	public TAbnormalParam(MLConstantEnum.STATUS_ABNORMAL _eAbnr, E_ABNR_STATE _eAbnrState, string _strTextureName)
	{
		eAbnr		= _eAbnr;
		eAbnrState	= _eAbnrState;
		strTextureName = _strTextureName;
	}
}

public class CtrlMonsterGuage : MonoBehaviour {
	// Bar
	[SerializeField] private Transform m_frontBarTransform;
	[SerializeField] private Transform m_frameTransform;	
	[SerializeField] private Transform m_maskLeftTransform;
	[SerializeField] private Transform m_maskRightTransform;
	[SerializeField] private Transform m_maskRight2Transform;
	[SerializeField] private Transform m_orderTransform;
	[SerializeField] private Renderer m_renderOrder;
	[SerializeField] private Renderer m_renderTurnFx;
	[SerializeField] private Renderer m_renderTurnNumEffect;
	[SerializeField] private Renderer m_renderFrame;
	[SerializeField] private Battle2CanvasManager m_csBattle2CanvasManager;
	[SerializeField] private Animation m_turnFxAnimation;
	[SerializeField] private Animation m_turnNum_efAnimation;
    [SerializeField] private List<Renderer> m_renderAbnormalList = new List<Renderer>();
	
	bool	m_bDisp=false;
	
	// for Name
	public UnityEngine.UI.Text m_csText{get; private set;}
	public Transform m_textTransform;
	
	public Battle2.EffectMonsterGuage m_eff;
	
	// for Quest
	[SerializeField] private int m_icountMax;
	[SerializeField] private Rigidbody2D m_rigidbody;
	[SerializeField] private Transform m_colliderTransform;
	[SerializeField] private Transform m_renderTransform;
	[SerializeField] private float m_fDistance;
	/// <summary>
	/// Offset added to m_renderTransform's position to place the name label. Start sets it to (85,
	/// 10, 0).
	/// </summary>
	private Vector3 m_baseTextPosition;
	
	[SerializeField] List<Vector3>	m_posList	= new List<Vector3>();
	Vector3		m_prevPos	= Vector3.zero;
	
	/// <summary>
	/// Rows are picked by array position, not by eType, so every type index callers pass must
	/// follow this order. Row 0 has zero scales, so Init with it collapses the bar, frame and
	/// masks.
	/// </summary>
	public static TGuageParam[] MONSTER_GAUGE_TABLE = 
	{
		new TGuageParam(Battle2.GAUGETYPE.NONE		, 3	, 3	,Vector3.zero					, Vector3.zero				, Vector3.zero				,"HPゲージ非表示"),
	    new TGuageParam(Battle2.GAUGETYPE.ZAKO_SMALL, 3, 3	,new Vector3(70.05f, 8f, 1f)	,new Vector3(80f, 14f, 1f)	,new Vector3(9f, 13f, 1f)	,"ザコHPゲージ小"),
	    new TGuageParam(Battle2.GAUGETYPE.ZAKO_MEDIUM, 2, 2	,new Vector3(118.05f, 8f, 1f)	,new Vector3(128f, 13f, 1f)	,new Vector3(9f, 13f, 1f)	,"ザコHPゲージ中"),
	    new TGuageParam(Battle2.GAUGETYPE.ZAKO_LARGE, 1, 1	,new Vector3(230.15f, 8f, 1f)	,new Vector3(240f, 14f, 1f)	,new Vector3(9f, 13f, 1f)	,"ザコHPゲージ大"),
	    new TGuageParam(Battle2.GAUGETYPE.BOUNTY	, 0, 0	,new Vector3(449f, 8f, 1f)		,new Vector3(459f, 13f, 1f)	,new Vector3(9f, 13f, 1f)	,"賞金首HPゲージ")
	};
	
	/// <summary>
	/// Searched by eAbnr in GetAbnormalTextureName. NONE carries a null texture name.
	/// </summary>
	public static TAbnormalParam[] ABNORMAL_STATE_TABLE =
	{
		new TAbnormalParam(MLConstantEnum.STATUS_ABNORMAL.NONE			,E_ABNR_STATE.NONE					,null),						// なし
		new TAbnormalParam(MLConstantEnum.STATUS_ABNORMAL.POISON		,E_ABNR_STATE.STATUS_CONTINUOUS		,"badState01"),				// 毒
		new TAbnormalParam(MLConstantEnum.STATUS_ABNORMAL.ACID			,E_ABNR_STATE.STATUS_CONTINUOUS		,"badState02"),				// 猛毒
		new TAbnormalParam(MLConstantEnum.STATUS_ABNORMAL.PARALYSIS		,E_ABNR_STATE.STATUS_CONTINUOUS		,"badState03"),				// 麻痺
		new TAbnormalParam(MLConstantEnum.STATUS_ABNORMAL.SLEEP			,E_ABNR_STATE.STATUS_TEMPORARY		,"badState04"),				// 睡眠
		new TAbnormalParam(MLConstantEnum.STATUS_ABNORMAL.CONFUSE		,E_ABNR_STATE.STATUS_TEMPORARY		,"badState05"),				// 混乱
		new TAbnormalParam(MLConstantEnum.STATUS_ABNORMAL.FLAME			,E_ABNR_STATE.STATUS_TEMPORARY		,"badState07"),				// 炎
		new TAbnormalParam(MLConstantEnum.STATUS_ABNORMAL.FREEZE		,E_ABNR_STATE.STATUS_TEMPORARY		,"badState06"),				// 氷
		new TAbnormalParam(MLConstantEnum.STATUS_ABNORMAL.EXCLUDE		,E_ABNR_STATE.STATUS_TEMPORARY		,string.Empty),				// グレーアウト
		new TAbnormalParam(MLConstantEnum.STATUS_ABNORMAL.GAS_DEAD		,E_ABNR_STATE.STATUS_GAS			,"badState08"),				// 死亡ガス災害
		new TAbnormalParam(MLConstantEnum.STATUS_ABNORMAL.GAS_SLEEP		,E_ABNR_STATE.STATUS_GAS			,"badState09"),				// 睡眠ガス災害
		new TAbnormalParam(MLConstantEnum.STATUS_ABNORMAL.GAS_PARALYSIS	,E_ABNR_STATE.STATUS_GAS			,"badState10"),				// 麻痺ガス災害
		new TAbnormalParam(MLConstantEnum.STATUS_ABNORMAL.GAS_POISON	,E_ABNR_STATE.STATUS_GAS			,"badState11"),				// 猛毒ガス災害
		new TAbnormalParam(MLConstantEnum.STATUS_ABNORMAL.GAS_CONFUSE	,E_ABNR_STATE.STATUS_GAS			,"badState12")				// 混乱ガス災害
	};
	
	/// <summary>
	/// Does nothing until SetMonsterName has obtained a label from the canvas manager.
	/// </summary>
	public void DispText( bool _bDisp )
	{
		if(m_csText == null ) return;
		m_csText.gameObject.SetActive( _bDisp );
	}
	
	/// <summary>
	/// World position captured by SetPosition. Update snaps the gauge back to it every frame while
	/// m_eff reports visible.
	/// </summary>
	public Vector3 m_dispPosition{get; private set;}
	/// <summary>
	/// Cached in Start so AnimationPlay can rewind the clips. Both stay null before Start, and
	/// AnimationPlay skips any animation whose state is null.
	/// </summary>
	public AnimationState m_animturnFx{get; private set;}
	public AnimationState m_animturnNum{get; private set;}
	
	public void SetBaseTextPosition( Vector3 v )
	{
		m_baseTextPosition = v;
	}

	/// <summary>
	/// jf_anim_move表示MAX回数設定
	/// </summary>
	public void SetMaxCount( int _icountMax ) { m_icountMax = _icountMax; }
	public void SetDistance( float _fDistance ) { m_fDistance = _fDistance; }
	
	/// <summary>
	/// m_eff must be assigned before the object is enabled. On the first enable this runs before
	/// Start, so the label offset is still whatever was set earlier, which is zero by default.
	/// </summary>
	void OnEnable()
	{
		SetPosition();
		AnimationStop();
	}
	
	void Awake()
	{
		AnimationStop();
	}
	
	/// <summary>
	/// These defaults overwrite any SetMaxCount, SetDistance or SetBaseTextPosition call made
	/// before Start ran.
	/// </summary>
	void Start()
	{
		AnimationStop();
		SetMaxCount( 50 );
		SetDistance( 2f );
		SetBaseTextPosition( new Vector3( 85, 10, 0) );
		if( null != m_turnFxAnimation )
		{
			m_animturnFx = m_turnFxAnimation["turnFx"];
		}
		if( null != m_turnNum_efAnimation )
		{
			m_animturnNum = m_turnNum_efAnimation["turnNum_ef"];
		}
	}
	
	/// <summary>
	/// The label is placed relative to m_renderTransform, and the resulting world position is kept
	/// as m_dispPosition so Update can restore it.
	/// </summary>
	public void SetPosition()
	{
		transform.position = new Vector3(m_eff.m_x, m_eff.m_y, 0f );
		
		SetTextPosition( new Vector3( m_renderTransform.position.x + m_baseTextPosition.x, 
			m_renderTransform.position.y + m_baseTextPosition.y, 
			0) );
		
		m_dispPosition = transform.position;
	}
	
	void Update()
	{
		// 位置を更新
		if(m_eff.m_visible)
		{
				// アニメーション無し
				transform.position = new Vector3( m_dispPosition.x, m_dispPosition.y, 0);
				SetTextPosition( new Vector3( m_renderTransform.position.x + m_baseTextPosition.x, 
					m_renderTransform.position.y + m_baseTextPosition.y, 
					0) );
		}
		
		// ターンエフェクトのアニメを止める
		if( null != m_turnFxAnimation && !m_turnFxAnimation.isPlaying )
		{
			//アニメ終了
			m_turnFxAnimation.Stop();
			// Once a turn animation has finished, its renderer stays disabled until AnimationPlay
			// enables it again.
			m_renderTurnFx.enabled = false;
		}
		
		// ターン数表記のアニメを止める
		if( null != m_turnNum_efAnimation && !m_turnNum_efAnimation.isPlaying )
		{
			//アニメ終了
			m_turnNum_efAnimation.Stop();
			m_renderTurnNumEffect.enabled = false;
		}
	}
	
	public void Init(int _iType)
	{
		// Passing false clears the ignore flag between the gauge layer and the listed layers, so
		// every Init turns those collisions back on.
		SetIgnoreLayerCollision(false);
		m_frontBarTransform.localScale = new Vector3( 0, 0, 1);
		m_frameTransform.localScale 	= MONSTER_GAUGE_TABLE[_iType].vecFreame;
		m_maskLeftTransform.localScale 	= MONSTER_GAUGE_TABLE[_iType].vecMaskScale;
		m_maskRightTransform.localScale 	= MONSTER_GAUGE_TABLE[_iType].vecMaskScale;
		m_maskRight2Transform.localScale 	= MONSTER_GAUGE_TABLE[_iType].vecMaskScale;
		
		TGuageParam param	= MONSTER_GAUGE_TABLE[_iType];
		m_frontBarTransform.localScale		= new Vector3(param.vecGauge.x, param.vecGauge.y, param.vecGauge.z );
		// Both right masks sit 5 units past the bar's full length. For example, type 1 gives a bar
		// 70.05 wide with the masks at x = 75.05.
		m_maskRightTransform.localPosition	= new Vector3(param.vecGauge.x+5, -0.5f, 0);
		m_maskRight2Transform.localPosition	= new Vector3(param.vecGauge.x+5, -0.5f, 0);
	}
	
	/// <summary>
	/// ターンオーダーテクスチャ変更
	/// </summary>
	public void SetOrderTexture( Texture _tex )
	{
		if( _tex == null || m_renderOrder == null ) return;
		m_renderOrder.material.mainTexture = null;
		m_renderOrder.material.mainTexture = _tex;
	}
	
	/// <summary>
	/// ターン数エフェクトテクスチャ変更
	/// </summary>
	public void SetTurnNumEffectTexture( Texture _tex )
	{
		if( _tex == null || m_renderTurnNumEffect == null ) return;
		m_renderTurnNumEffect.material.mainTexture = null;
		m_renderTurnNumEffect.material.mainTexture = _tex;
	}
	
	/// <summary>
	/// HPゲージ更新
	/// </summary>
	public void SetHPGauge(int _iType, int _iPercent)
	{
		if( null == m_frontBarTransform )
		{
			return;
		}
		
		TGuageParam	param	= MONSTER_GAUGE_TABLE[_iType];
		
		float fGagePercent = (float)_iPercent / 100f;
		
		int hp = 0;
		// Without a wrapper, hp stays 0, so the minimum-width clamp below is never applied.
		if( null != m_eff )
		{
			hp = m_eff.m_unitParam.hp;
		}
		
		// Example: type 2 (width 118.05) at 50% gives 59.025. At 1% it gives 1.1805, which the
		// clamp raises to 4 while the unit still has HP.
		float fGageScaleX	= param.vecGauge.x * fGagePercent;
		// Zero HP with a non-positive percent shows no bar. Zero HP with a positive percent uses
		// the unclamped width, and a live unit stays between 4 and the full width even above 100%.
		if( hp == 0 && _iPercent <= 0 )
		{
			// 体力0でゲージが出てしまうので
			fGageScaleX = 0;
		}
		else if( 0 != hp )
		{
			// 敵体力が0以上ならバーMIN制御
			fGageScaleX		= Mathf.Clamp( fGageScaleX, 4, param.vecGauge.x );
		}
		
		// ゲージ更新
		m_frontBarTransform.localScale 	= new Vector3(fGageScaleX, param.vecGauge.y, param.vecGauge.z );
		// Keeps the right mask 5 units past the bar's current end, matching the layout Init sets.
		m_maskRightTransform.localPosition 	= new Vector3(m_frontBarTransform.localScale.x + 5, -0.5f, 0);
	}
	
	/// <summary>
	/// モンスター名表記を設定
	/// </summary>
	/// <param name="_strMonsterName">モンスター名</param>
	public void SetMonsterName( string _strMonsterName )
	{
		// The label is taken once and reused on later calls. If no manager is assigned, it is
		// looked up on the GameObject named Canvas.
		if( null == m_csText )
		{
			if(null == m_csBattle2CanvasManager )
			{
				GameObject	objCanvas	= GameObject.Find("Canvas");
				m_csBattle2CanvasManager = objCanvas.GetComponent<Battle2CanvasManager>();
			}
			m_csText = m_csBattle2CanvasManager.GetNewTextObj();
			m_csText.gameObject.SetActive(false);
		}
		initTextObj( _strMonsterName );
	}
	
	private void initTextObj(string _strMonsterName)
	{
		// Leaves the label hidden, so DispText(true) is needed to show it.
		if(null == m_csText)
		{
			return;
		}
		m_textTransform = m_csText.gameObject.transform;
		m_csText.text = _strMonsterName;
		m_csText.alignment = TextAnchor.UpperLeft;
		m_csText.fontSize = 18;
		m_csText.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// モンスターのレベル設定
	/// パーティの平均レベルと色を変える
	/// </summary>
	/// <param name="_iMonsterLevel">_iMonsterLevel.</param>
	public void SetMonsterLevel( int _iMonsterLevel )
	{
		if( !MLLocalCharaData.IsValid() )
			return;
		
		if( null == m_csText )
			return;

		// プレイヤーのレベル平均を算出
		NR_parts_user_character_param[]	paramList	= MLLocalCharaData.m_data.
							Select( e => Global.param.user.GetUserCharacterParamData(e.user_character_id, false) ).
							NotNull().
							ToArray();
		double	dAvg	= paramList.Any() ? paramList.Select(e => e.level).Average() : 0;
		
		// 平均との差
		int		iMonsterLevel	= _iMonsterLevel;
		double	dSa				= iMonsterLevel - dAvg;
		
		Color	color	= Color.white;
		
		// レベル帯を計算
		// プレイヤー平均より上か下か
		if( dSa >= 10 )
		{
			color	= new Color( 1.0f, 0.6f, 0.0f, 1.0f );
		}
		else if( dSa >= 5 )
		{
			color	= new Color( 1.0f, 1.0f, 0.0f, 1.0f );
		}
		else
		{
			color	= Color.white;
		}
		
		m_csText.color = color;
	}
	
	/// <summary>
	/// モンスター名表記の位置を設定
	/// </summary>
	public void SetTextPosition( Vector3 _newPosition )
	{
		// No-op until SetMonsterName has set m_textTransform, so positions set before then are
		// dropped until Update or SetPosition runs again.
		if( null == m_textTransform ) return;
		m_textTransform.localPosition = _newPosition;
	}
	
	/// <summary>
	/// フレームテクスチャ変更
	/// </summary>
	public void SetFrameTexture( Texture _tex )
	{
		if( _tex == null ) return;
		m_renderFrame.material.mainTexture = null;
		m_renderFrame.material.mainTexture = _tex;
	}
	
	/// <summary>
	/// フレームタイプ取得
	/// </summary>
	public int GetFrameType( int _iType )
	{
		TGuageParam	param	= MONSTER_GAUGE_TABLE[_iType];
		return param.iFrameType;
	}
	
	/// <summary>
	/// マスクタイプ取得
	/// </summary>
	public int GetMaskType( int _iType )
	{
		TGuageParam	param	= MONSTER_GAUGE_TABLE[_iType];
		return param.iMaskType;
	}
	
	/// <summary>
	/// 状態異常テクスチャ名取得
	/// </summary>
	public string GetAbnormalTextureName( MLConstantEnum.STATUS_ABNORMAL _eAbnormal )
	{
		// The loop does not stop at the first match, so a later row for the same state would win.
		// An unknown state returns null.
		string	strName	= null;
		foreach( TAbnormalParam param in ABNORMAL_STATE_TABLE )
		{
			if( param.eAbnr == _eAbnormal )
			{
				strName	= param.strTextureName;
			}
		}
		return strName;
	}
	
	/// <summary>
	/// 状態異常テクスチャ変更
	/// </summary>
	public void SetAbnormalTexture(int index, Texture _tex )
	{
		// index must be a valid position in m_renderAbnormalList. A null texture sets _Alpha to 0,
		// and any texture sets it to 255.
		m_renderAbnormalList[index].material.mainTexture = null;
		m_renderAbnormalList[index].material.mainTexture = _tex;
		if( m_renderAbnormalList[index].material.mainTexture == null )
		{
			m_renderAbnormalList[index].material.SetFloat( "_Alpha", 0 );
		}
		else
		{
			m_renderAbnormalList[index].material.SetFloat( "_Alpha", 255 );
		}
	}
	
	/// <summary>
	/// 当たり判定無視
	/// </summary>
	public void SetIgnoreLayerCollision( bool _bIgnore )
	{
		// Physics.IgnoreLayerCollision changes a global layer-pair setting, so this applies to
		// everything on BATTLE_GUAGE against the four listed layers, not just this gauge.
		int		iPriorLayer	= LayerMask.NameToLayer( "BATTLE_GUAGE" );
		
		List<int>	layerMaskList	= new List<int>();
		layerMaskList.Add( LayerMask.NameToLayer("Default") );
		layerMaskList.Add( LayerMask.NameToLayer("BATTLE_UIOVERLAYEFFECT") );
		layerMaskList.Add( LayerMask.NameToLayer("BATTLE_EFFECT") );
		layerMaskList.Add( LayerMask.NameToLayer("BATTLE_3DEFFECT") );
		
		foreach( int layerMask in layerMaskList )
		{
			Physics.IgnoreLayerCollision( iPriorLayer, layerMask, _bIgnore );
		}
	}
	
	/// <summary>
	/// アニメーション開始
	/// </summary>
	public void AnimationPlay()
	{
		// Each animation is rewound to its start and its renderer re-enabled before it plays.
		// Update disables the renderer again once that animation stops.
		if( null != m_turnFxAnimation )
		{
			if( null != m_animturnFx )
			{
				m_animturnFx.normalizedTime = 0;
				m_renderTurnFx.enabled = true;
				m_turnFxAnimation.Play();
			}
		}
		
		if( null != m_turnNum_efAnimation )
		{
			if( null != m_animturnNum )
			{
				m_animturnNum.normalizedTime = 0;
				m_renderTurnNumEffect.enabled = true;
				m_turnNum_efAnimation.Play();
			}
		}
	}
	/// <summary>
	/// アニメーション終了
	/// </summary>
	public void AnimationStop()
	{
		// Renderers are left untouched here. The next Update sees the animations not playing and
		// disables them.
		if( null != m_turnFxAnimation )
		{
			m_turnFxAnimation.Stop();
		}
		
		if( null != m_turnNum_efAnimation )
		{
			m_turnNum_efAnimation.Stop();
		}
	}
}
