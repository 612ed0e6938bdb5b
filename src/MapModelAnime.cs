/*
 * Drives the player model on the map, either a character avatar or a tank, both kept under one
 * parent. Setup parents and scales both models and parks them far above the parent. The
 * chara-or-tank property then brings the visible one back to the origin and mirrors the choice
 * into DungeonInfo. The Play methods remember the current AnimMode and skip repeats, and SetAnim
 * looks that mode up in ANIMATION_TABLE and plays it through the tank or avatar API. Setup must
 * run before Emerge.
 */
using UnityEngine;
using LibUniSWF;

public class TAnimParam {
	public AnimMode eAnimType;
	public AvatarAssemblerAPI.AnimationType eCharaAnimType;
	public TankAssemblerAPI.AnimationType eTankAnimType;
	public TAnimParam()
	{
	}
	
	public TAnimParam(
		AnimMode _eAnimType,
		AvatarAssemblerAPI.AnimationType _eCharaAnimType,
		TankAssemblerAPI.AnimationType _eTankAnimType)
	{
		eAnimType = _eAnimType;
		eCharaAnimType = _eCharaAnimType;
		eTankAnimType = _eTankAnimType;
	}
}

public class MapModelAnime : MonoBehaviour
{
	public static MapModelAnime V;
	
	/// <summary>
	/// SetAnim indexes this by (int)AnimMode, so entry order must follow the enum's numeric values.
	/// A mode beyond the fourth entry throws.
	/// </summary>
	public static TAnimParam[] ANIMATION_TABLE = new TAnimParam[]{
		new TAnimParam(AnimMode.NONE, AvatarAssemblerAPI.AnimationType._mapwait, TankAssemblerAPI.AnimationType.idling), 
		new TAnimParam(AnimMode.MAP_WAIT, AvatarAssemblerAPI.AnimationType._mapwait, TankAssemblerAPI.AnimationType.idling), 
		new TAnimParam(AnimMode.WALK, AvatarAssemblerAPI.AnimationType._walk, TankAssemblerAPI.AnimationType.forword), 
		new TAnimParam(AnimMode.RUN, AvatarAssemblerAPI.AnimationType._run, TankAssemblerAPI.AnimationType.forword), 
		
	};
	
	
	/// <summary>
	/// True shows the character and lifts the tank 10000 units out of view; false does the reverse.
	/// Both objects are null-checked, so setting this before Setup only updates DungeonInfo.
	/// </summary>
	bool m_bCharaOrTank {
		get { return __bCharaOrTank; }
		set {
			__bCharaOrTank = value;
			
			if (m_charaObj != null) {
				m_charaObj.transform.localPosition = value ? Vector3.zero : Vector3.up * 10000.0f;
			}
			
			if (m_tankObj != null) {
				m_tankObj.transform.localPosition = value ? Vector3.up * 10000.0f : Vector3.zero;
			}
            DungeonInfo.m_charaOrTank = value;
		}
	}
	bool __bCharaOrTank;
	GameObject m_skillEffectObj;
	
	GameObject m_charaObj;
	GameObject m_tankObj;
	
	public GameObject m_modelObj { get; private set; }
	
	public float m_charaScale = 5.5f;
	public float m_tankScale = 2.5f;

	public Shader m_shader;
	
	AnimMode m_animMode;

	public void SetEffect(GameObject _goSkill)
	{
		// When replaced, the previous effect object is destroyed, including the empty one Setup
		// creates. The new object is not reparented here.
		if (m_skillEffectObj != null) {
			Destroy(m_skillEffectObj);
			m_skillEffectObj = null;
		}
		m_skillEffectObj = _goSkill;
	}
	
	public GameObject GetCurObj()
	{
		return m_modelObj;
	}

	public void SetAnim(AnimMode _eAnimType)
	{
		TAnimParam animParam = ANIMATION_TABLE[(int)_eAnimType];
		// The API is chosen by the front character's bRideTank, not by the visible-model flag. A
		// forward tank animation plays as move speed 10; any other tank animation plays and then
		// sets move speed 0.
		if (MLLocalCharaData.front_user_character.bRideTank) {
			if (animParam.eTankAnimType.Equals(TankAssemblerAPI.AnimationType.forword)) {
				TankAssemblerAPI.PlayMoveAnimation(MLLocalCharaData.front_user_character.user_tank_id, 10.0f);
			} else {
				TankAssemblerAPI.PlayAnimation(MLLocalCharaData.front_user_character.user_tank_id, animParam.eTankAnimType);
				TankAssemblerAPI.PlayMoveAnimation(MLLocalCharaData.front_user_character.user_tank_id, 0.0f);
			}
		} else {
			AvatarAssemblerAPI.PlayAnimation(MLLocalCharaData.front_user_character.user_character_id, animParam.eCharaAnimType, "XX");
		}
	}
	
	public void PlayWait()
	{
		// Already in this mode, so return without restarting the clip.
		if (m_animMode == AnimMode.MAP_WAIT) {
			return;
		}
		
		SetAnim(AnimMode.MAP_WAIT);
		m_animMode = AnimMode.MAP_WAIT;
	}
	
	public void PlayMove(bool bRun)
	{
		if (bRun) {
			PlayRun();
		} else {
			PlayWalk();
		}
	}
	
	public void PlayRun()
	{
		if (m_animMode == AnimMode.RUN) {
			return;
		}
		
		SetAnim(AnimMode.RUN);
		m_animMode = AnimMode.RUN;
	}
	
	public void PlayWalk()
	{
		if (m_animMode == AnimMode.WALK) {
			return;
		}
		
		SetAnim(AnimMode.WALK);
		m_animMode = AnimMode.WALK;
	}

	void SetupAnimation()
	{
		// Only when XX_wait exists are the three map clips set to blend and loop; the walk and run
		// clips get no check of their own.
		if (m_charaObj.animation.GetClip("XX_wait") != null) {
			m_charaObj.animation["XX_wait"].blendMode = AnimationBlendMode.Blend;
			m_charaObj.animation["XX_walk"].blendMode = AnimationBlendMode.Blend;
			m_charaObj.animation["XX_run"].blendMode = AnimationBlendMode.Blend;
			
			m_charaObj.animation["XX_walk"].wrapMode = WrapMode.Loop;
			m_charaObj.animation["XX_wait"].wrapMode = WrapMode.Loop;
			m_charaObj.animation["XX_run"].wrapMode = WrapMode.Loop;
		}
	}

	// Use this for initialization
	void Start()
	{
		V = this;
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}

	public void Setup(GameObject charaObj, GameObject tankObj, bool bCharaOrTank)
	{
		m_modelObj = new GameObject("CharaOrTank");
		charaObj.transform.parent = m_modelObj.transform;
		// Both models start far above the parent, so neither shows until the flag below brings one
		// back to the origin.
		charaObj.transform.localPosition = Vector3.up * 10000.0f;
		tankObj.transform.parent = m_modelObj.transform;
		tankObj.transform.localPosition = Vector3.up * 10000.0f;
		
		charaObj.transform.localScale = Vector3.one * m_charaScale;
		tankObj.transform.localScale = Vector3.one * m_tankScale;
		
		m_charaObj = charaObj;
		m_tankObj = tankObj;
		
		m_skillEffectObj = new GameObject("SkillEffect");
		m_skillEffectObj.transform.parent = m_modelObj.transform;
		m_skillEffectObj.transform.localPosition = Vector3.zero;
		m_skillEffectObj.transform.localScale = Vector3.one;

		// tank博士マテリアルのrenderlevel対応
		m_charaObj = charaObj;
		m_tankObj = tankObj;

		// Called on the parent after every child is attached.
		HierarchyUtility.TraverseSetRenderSortOder(m_modelObj.transform, 7000);
		
		SetupAnimation();
		
		m_bCharaOrTank = bCharaOrTank;
		
		// Turns the parent to face world -Z.
		m_modelObj.transform.LookAt(m_modelObj.transform.position + Vector3.back);
	}
	
	public void Emerge(Vector3 pos)
	{
		// Uses the parent created by Setup, so Setup must have run first.
		m_modelObj.SetActive(true);
		m_modelObj.transform.position = pos;
	}
	
	public void Change()
	{
		m_bCharaOrTank = !m_bCharaOrTank;
		// Replays the current mode so the newly shown model gets its animation.
		SetAnim(m_animMode);
	}
	
	public void SetRideTank(bool _bRideTank)
	{
		bool oldCharaOrTank = m_bCharaOrTank;
		if (_bRideTank) {
			m_bCharaOrTank = false;
		} else {
			m_bCharaOrTank = true;
		}
		
		// The animation is replayed only when the visible model actually changes.
		if (oldCharaOrTank != m_bCharaOrTank) {
			SetAnim(m_animMode);
		}
	}
}
