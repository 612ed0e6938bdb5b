/*
 * Chooses a wait, walk or run animation for the dungeon player from how far PlayerCharaCtrl moved
 * since the last frame, then plays it on the avatar or stops the tank's animation. _init, reached
 * through reset from OnEnable, finds the Animation and player object once and keeps them in static
 * fields shared by all instances. Update measures each step with GetDistance and compares it
 * against m_speedRun and m_speedWalk; the Play methods call SetAnim only when the mode changes.
 * OnDisable clears m_bInit, so Update does nothing until the component is enabled again.
 */
using UnityEngine;

public class DungeonCharaAnim : MonoBehaviour
{
	public static DungeonCharaAnim V;
	public bool m_bInit { get; private set; }
	private static GameObject m_playerCharaCtrl = null;
	private static Animation m_anim = null;
	private static AnimationState[] m_states = null;

	public float			m_distance = 0;
	public Vector3			m_playerPos	// マップ上のプレイヤーの位置
	{
		get{
			if (m_playerCharaCtrl == null)
				return Vector3.zero;
			return VectorUtil.Zero_Y (m_playerCharaCtrl.transform.position);
		}
	}
	public Vector3 m_savePoint { get; private set; }
	private int				m_index = 0;

	// アニメーション速度
	public void SetWalkSpeed( float _speedWalk ){
	    m_speedWalk = _speedWalk;
	}
	public void SetRunSpeed( float _speedRun ){
	    m_speedRun = _speedRun;
	}
	
	// 速度切替
	public float m_speedWalk { get; private set; }
	public float m_speedRun { get; private set; }
	/// <summary>
	/// SetAnim reads this table at (int)mode, so each row must sit at its AnimMode's numeric value.
	/// </summary>
	public static TAnimParam[] ANIMATION_TABLE = {
		new TAnimParam(	//0:
			AnimMode.NONE,						//キャラステータス
			AvatarAssemblerAPI.AnimationType._mapwait,	//キャラアニメ
			TankAssemblerAPI.AnimationType.idling	//戦車アニメ
		),
		new TAnimParam(	//1:
			AnimMode.MAP_WAIT,					//キャラステータス
			AvatarAssemblerAPI.AnimationType._mapwait,	//キャラアニメ
			TankAssemblerAPI.AnimationType.idling	//戦車アニメ
		),
		new TAnimParam(	//2:
			AnimMode.WALK,						//キャラステータス
			AvatarAssemblerAPI.AnimationType._walk,	//キャラアニメ
			TankAssemblerAPI.AnimationType.idling	//戦車アニメ
		),
		new TAnimParam(	//3:
			AnimMode.RUN,						//キャラステータス
			AvatarAssemblerAPI.AnimationType._run,	//キャラアニメ
			TankAssemblerAPI.AnimationType.idling	//戦車アニメ
		),
	};
	public static AnimMode m_animMode { get; private set; }

	
	void Awake()
	{
	    m_bInit = false;
		m_animMode	= AnimMode.NONE;
		TankDataUtil.Instance.LoadAllUserData(null);
		AvatarDataUtil.Instance.LoadAllUserData();
	}


	//シャドウ切り替え
	private void SetCharaShadow(AnimMode _eAnimType)
	{
		if (DungeonInfo.m_Player == null || DungeonInfo.m_Player.m_Dungeon_CharaShadow == null)
			return;

        DungeonInfo.m_Player.m_Dungeon_CharaShadow.Change_Shadow(_eAnimType);
	}

	
	void Start()
	{
	}


	void	_init()
	{
		if (m_bInit) return;
		if (V == null) V = this;
		// The static fields are filled only while null, so once set they are reused by every later
		// instance and call.
		if (m_anim == null) m_anim = GetComponentInChildren<Animation>();
		if (m_playerCharaCtrl == null) m_playerCharaCtrl = HierarchyUtility.FindGameObject(transform.parent, "PlayerCharaCtrl", false );
		if (m_states == null) {
			// Without an Animation in the children, initialization stops here with m_bInit false,
			// so Update does nothing until a later reset succeeds.
			if (m_anim == null) return;
			m_anim.enabled = true;
			var list = new System.Collections.Generic.List<UnityEngine.AnimationState>();
			foreach (AnimationState state in m_anim) {
				state.wrapMode = WrapMode.Loop;
				list.Add(state);
			}
			m_states = list.ToArray();
		}
		// These thresholds are per-frame distances, compared against m_distance in Update.
		SetWalkSpeed(0.01f);
		SetRunSpeed(1.0f);
		m_savePoint = m_playerPos;
		m_bInit = true;
	}
	public void PlayWait()
	{
		if (m_animMode == AnimMode.MAP_WAIT) return;
		SetAnim(AnimMode.MAP_WAIT);
		m_animMode = AnimMode.MAP_WAIT;
	}
	
	public void PlayWalk()
	{
	    if (m_animMode == AnimMode.WALK) return;
	    SetAnim( AnimMode.WALK );
		m_animMode = AnimMode.WALK;
	}

	public void PlayRun()
	{
        if (m_animMode == AnimMode.RUN) return;
        SetAnim( AnimMode.RUN );
		m_animMode = AnimMode.RUN;
	}

    /// <summary>
    /// Returns the distance from m_savePoint to the current position and then moves m_savePoint
    /// there, so each call measures one step; a second call before the player moves returns 0.
    /// </summary>
    float GetDistance()
    {
        if (m_anim == null)
            return 0f;
        if (m_playerCharaCtrl == null)
            return 0f;

        Vector3 pos = m_playerPos;
        float dist = (pos - m_savePoint).magnitude;
        m_savePoint = pos;
		return dist;
	}

    void Update()
    {
		if (m_bInit == false) return;

		m_distance = GetDistance();
        // Example: a 0.5 step exceeds m_speedWalk 0.01 but not m_speedRun 1.0, giving walk;
        // exactly 1.0 is still walk because both tests are strict.
        if (m_distance > m_speedRun) {
            PlayRun();
		} else if (m_distance > m_speedWalk) {
            PlayWalk();
		} else {
            PlayWait();
		}
	}
	
	
	
	public void SetAnim()
	{
	    SetAnim(m_animMode);
	}
	
	
	void SetAnim(AnimMode _eAnimType)
	{
		TAnimParam sParam = ANIMATION_TABLE[(int)_eAnimType];

		// In tank mode the row is looked up but the tank's animation is only stopped.
		if (DungeonInfo.m_charaOrTank == true)
		{
            AvatarAssemblerAPI.PlayAnimation(MLLocalCharaData.front_user_character.user_character_id,
                sParam.eCharaAnimType
                ,"XX"
                );

	        SetCharaShadow( _eAnimType );
	  	}
		else
		{
		    TankAssemblerAPI.StopAnimation(MLLocalCharaData.front_user_character.user_tank_id);
		}
	}

    public void reset()
    {
		// The mode is cleared first so the PlayWait below is not skipped by its same-mode check.
		m_animMode	= AnimMode.NONE;
		_init();
		m_savePoint = m_playerPos;
        PlayWait();
    }
    void OnEnable()
    {
        reset();
	}
    void OnDisable()
    {
	    m_bInit = false;
	}
}
