/*
 * Creates and drives one on-screen monster gauge. Create instantiates a gauge prefab, parks it far
 * off screen and links its CtrlMonsterGuage controller back to this object. It then applies the
 * gauge type, which also picks the frame texture. Later calls push the name, level, HP percent,
 * turn order and status-ailment icons, turning texture names into Resources assets under
 * 0710_BattleEffect2D/Image and handing them to the controller. Visibility goes through m_visible,
 * ShowUp and Hide, which switch the prefab's active state, and ShowUp also moves the prefab to
 * m_x, m_y.
 */
using UnityEngine;
using System;

namespace Battle2
{
	/// <summary>
    /// モンスターのゲージ制御
	/// </summary>
    [Serializable]
    public class EffectMonsterGuage
    {
        /*==========================================================================*/
        /* PUBLIC                                                                   */
		/*==========================================================================*/
		public GameObject   m_gobj;

        /// <summary>
        /// Screen position that ShowUp moves the prefab to; until then the prefab sits at the
        /// off-screen spot set in LoadInstance.
        /// </summary>
        public float        m_x;
        public float        m_y;


        /*==========================================================================*/
        /* PRIVATE                                                                  */
        /*==========================================================================*/
		private CtrlMonsterGuage m_CtrlMonsterGuage;

        /// <summary>
        /// Backing flag for m_visible. It starts false, so Init leaves the new prefab inactive.
        /// ShowUp writes it directly because ShowUp activates the object itself.
        /// </summary>
        private bool        __visible;

		[SerializeField]
		private float		m_fGuageSpeed;
		[SerializeField]
		private GAUGETYPE	m_eType;
		private string		m_strMonsterName;
		private int			m_iMonsterLavel;
		private int			m_iOrder;
		private Battle2AI.ABNSTATE m_eAbnormalStete;

		private EffectMonsterGuage()
		{
		}

		/*==========================================================================*/
		/* PROPERTY                                                                 */
		/*==========================================================================*/
        public bool         m_visible {
            get { return this.__visible; }
            // Only a real change calls _show, so assigning the same value twice does not touch the
            // GameObject.
            set { 
                if ( this.__visible != value ) {
                    this.__visible = value;
                    _show( this.__visible );
                }
            }
        }

        public int  m_prev_hp_percent { get; set; }
        public int  m_now_hp_percent  { get; set; }

		public float GuageSpeed
		{
			get { return m_fGuageSpeed; }
		}

		public void SetGuageSpeed( float _fGuageSpeed )
		{
			m_fGuageSpeed = _fGuageSpeed;
		}


		public void SetPosition()
		{
			if ( m_CtrlMonsterGuage != null )
			{
				m_CtrlMonsterGuage.SetPosition();
			}
		}


        /*==========================================================================*/
        /* STATIC                                                                   */
        /*==========================================================================*/
        static public EffectMonsterGuage   Create(GAUGETYPE _eType)
        {
            EffectMonsterGuage eff = new EffectMonsterGuage();
			// Init must run before SetType, because SetType calls into the controller that Init
			// assigns.
			eff.Init();

			eff.SetType(_eType);
			
            return eff;
        }

        private void    Init() 
        {
            LoadInstance();

            this.m_CtrlMonsterGuage = this.m_gobj.GetComponent<CtrlMonsterGuage>();
			// The controller gets a reference back to this wrapper.
			this.m_CtrlMonsterGuage.m_eff = this;

			// __visible is still false here, so the fresh gauge stays inactive until ShowUp or
			// m_visible turns it on.
			_show(this.__visible);
        }
        
        private void    LoadInstance() 
        {
            // The prefab is instantiated at the origin and then moved to 10000,10000 so nothing
            // shows before ShowUp places it; if no object comes back, the move is skipped.
            this.m_gobj = (GameObject)GameObject.Instantiate(Resources.Load("0710_BattleEffect2D/PrefGuage2"), Vector3.zero, Quaternion.identity);

            // 万が一生成されなかったときのために余白
            if (this.m_gobj != null)
            {
                // 場所はこっち
                this.m_gobj.transform.position = new Vector3(10000, 10000, 0);
            }
        }

		/// <summary>
		/// ゲージのタイプの取得
		/// </summary>
		public GAUGETYPE Type{ get{ return m_eType; } }

		/// <summary>
		/// ゲージのタイプの設定
		/// </summary>
		/// <param name="_eType">ゲージのタイプ</param>
		public void SetType(GAUGETYPE _eType)
		{
			m_eType = _eType;
			// The enum's integer value picks the controller's layout. The frame texture depends on
			// that value, so the frame is refreshed straight after.
			m_CtrlMonsterGuage.Init((int)m_eType);

			SetHpGauageFrameTexture();
		}

		/// <summary>
		/// AIのパラメータ構造体の取得
		/// </summary>
		public Battle2AI.UnitAIParam m_unitParam { get; private set; }


        /*==========================================================================*/
        /* PUBLIC                                                                   */
        /*==========================================================================*/
		/// <summary>
		/// ゲージの残量％グラフィックの設定
		/// </summary>
		/// <param name="_iPercent">ゲージの残量％</param>
		/// <param name="_unitParam">AIのパラメータ構造体</param>
		public void SetPercent(int _iPercent, Battle2AI.UnitAIParam _unitParam)
		{
			// Out-of-range input is clamped before it reaches the controller: 130 becomes 100 and
			// -5 becomes 0. The unit parameters are kept for readers of m_unitParam.
			m_iPercent = Mathf.Clamp(_iPercent, 0, 100);
			m_unitParam = _unitParam;

			SetHPGauge();
		}
		public int m_iPercent { get; private set; }

		/// <summary>
		/// モンスターの名前の設定
		/// </summary>
		/// <param name="_strMonsterName">モンスターの名前</param>
		public void SetMonsterName( string _strMonsterName )
		{
			m_strMonsterName = _strMonsterName;
			m_CtrlMonsterGuage.SetMonsterName(m_strMonsterName);
		}

		/// <summary>
		/// モンスターのレベルの設定
		/// </summary>
		/// <param name="_iMonsterLavel">モンスターのレベル</param>
		public void SetMonsterLevel( int _iMonsterLavel )
		{
			m_iMonsterLavel = _iMonsterLavel;
			m_CtrlMonsterGuage.SetMonsterLevel(_iMonsterLavel);
		}

		public void SetOrder(int _iOrder)
		{
			// Only turn numbers 0 to 9 are applied. Anything else is ignored silently and the
			// previous order and textures stay. For 3, the textures requested are turnNum_03 and
			// turnNum_ef_03.
			if (0 <= _iOrder && _iOrder < 10)
			{
				m_iOrder = _iOrder;
				SetTurnTexture(m_iOrder);
				SetTurnNumEffectTexture(m_iOrder);
			}
		}

		public void SetAbnormal(Battle2AI.ABNSTATE _eAbnormalStete)
		{
			m_eAbnormalStete = _eAbnormalStete;

			string strAbnormalTexName = string.Empty;
			UnityEngine.Texture abnormaltex = null;

			// The three ailment kinds go to slots 0, 1 and 2 in a fixed order: continuous,
			// temporary, gas. A texture that fails to load is passed on as null rather than
			// skipped, unlike the turn and frame setters.
			strAbnormalTexName = m_CtrlMonsterGuage.GetAbnormalTextureName(m_eAbnormalStete.StatusContinuous);
			abnormaltex = LoadTexture(strAbnormalTexName);
			m_CtrlMonsterGuage.SetAbnormalTexture(0, abnormaltex);
			abnormaltex = null;

			strAbnormalTexName = m_CtrlMonsterGuage.GetAbnormalTextureName(m_eAbnormalStete.StatusTemporary);
			abnormaltex = LoadTexture(strAbnormalTexName);
			m_CtrlMonsterGuage.SetAbnormalTexture(1, abnormaltex);
			abnormaltex = null;

			strAbnormalTexName = m_CtrlMonsterGuage.GetAbnormalTextureName(m_eAbnormalStete.StatusGas);
			abnormaltex = LoadTexture(strAbnormalTexName);
			m_CtrlMonsterGuage.SetAbnormalTexture(2, abnormaltex);
		}

		/// <summary>
		/// モンスターゲージの初期化
		/// </summary>
		/// <param name="_strMonsterName">モンスターの名前</param>
		/// <param name="_iMonsterlevel">モンスターのレベル</param>
		/// <param name="_iPercent">ゲージの残量％</param>
		/// <param name="_unitParam">AIのパラメータ構造体</param>
		public void Setup( string _strMonsterName, int _iMonsterlevel, Battle2AI.UnitAIParam _unitParam, int _iPercent = 100 )
		{
			// Name, then level, then percent. The percent defaults to 100 and is clamped in
			// SetPercent.
			SetMonsterName( _strMonsterName );
			SetMonsterLevel( _iMonsterlevel );
			SetPercent(_iPercent, _unitParam);
		}

		/// <summary>
		/// モンスターゲージ表示
		/// </summary>
		public void ShowUp()
		{
            if ( this.m_gobj == null ) { return; }

            // Moves the prefab from the parking spot to m_x, m_y and activates it. It sets
            // __visible directly, so a later m_visible = true does not switch the object again.
            this.m_gobj.transform.position = new Vector3( this.m_x, this.m_y, 0f);
            this.m_gobj.SetActive( true );
            this.__visible = true;

			if ( m_CtrlMonsterGuage != null )
			{
				// The controller repositions only after the object is active and placed.
				m_CtrlMonsterGuage.SetPosition();
			}
		}

        private void _show( bool b )
        {
            // _show has no null check of its own; it is reached from Init and from the m_visible
            // setter.
            m_gobj.SetActive(b);
        }

        /// <summary>
        /// 名前表示のオンオフ
        /// </summary>
        public void DispMonsterName( bool b )
        {
            if ( this.m_CtrlMonsterGuage == null )
            {
                return;
            }
            this.m_CtrlMonsterGuage.DispText(b);

        }

        /// <summary>
        /// モンスターゲージ削除
        /// </summary>
        public void Dispose()
        {
            if (this.m_gobj == null)
            {
                return;
            }
            // Deactivates the prefab instance and drops the reference without calling Destroy.
            // Afterwards ShowUp returns early and Hide only turns off the name.
            this.m_gobj.SetActive(false);
            this.m_gobj = null;
        }


        /// <summary>
		/// モンスターの行動順テクスチャの設定
        /// </summary>
        /// <param name="_iTurnNum">行動順</param>
        public void SetTurnTexture(int _iTurnNum)
        {
			string strTexName = GetTurnTextureName(_iTurnNum);
			Texture turntex = LoadTexture(strTexName);
			// A missing asset leaves the current order texture in place.
			if(turntex == null) return;

			m_CtrlMonsterGuage.SetOrderTexture(turntex);
        }

		/// <summary>
		/// モンスターの行動順エフェクトテクスチャの設定
		/// </summary>
		/// <param name="_iTurnNum">行動順</param>
		public void SetTurnNumEffectTexture(int _iTurnNum)
		{
			string strTexName = GetTurnNumEffectTextureName(_iTurnNum);
			Texture turneftex = LoadTexture(strTexName);
			if (turneftex == null) return;

			m_CtrlMonsterGuage.SetTurnNumEffectTexture(turneftex);
		}

		/// <summary>
		/// モンスターの行動順テクスチャの名前の取得
		/// </summary>
		/// <param name="_iTurnNum">行動順</param>
		/// <returns>行動順テクスチャの名前</returns>
        public string GetTurnTextureName(int _iTurnNum)
        {
			// ToString("00") pads to two digits: 3 gives turnNum_03 and 12 gives turnNum_12.
			string strTurnTextureName = "turnNum_" + _iTurnNum.ToString("00");
			return strTurnTextureName;
        }


		/// <summary>
		/// モンスターの行動順エフェクトテクスチャの名前の取得
		/// </summary>
		/// <param name="_iTurnNum">行動順</param>
		/// <returns>行動順エフェクトテクスチャの名前</returns>
		public string GetTurnNumEffectTextureName(int _iTurnNum)
		{
			string strTurnTextureName = "turnNum_ef_" + _iTurnNum.ToString("00");
			return strTurnTextureName;
		}

		/// <summary>
		/// テクスチャの取得
		/// </summary>
		/// <param name="_strTextureName">テクスチャのファイル名</param>
		/// <returns>テクスチャ</returns>
		public Texture LoadTexture(string _strTextureName)
		{
			// The as cast gives null both when nothing exists at the path and when the asset is
			// not a Texture; each caller decides whether to apply or skip a null.
			Texture tex = Resources.Load("0710_BattleEffect2D/Image/" + _strTextureName) as Texture;
			return tex;
		}

		/// <summary>
		/// ゲージ残量％テクスチャの設定
		/// </summary>
		public void SetHPGauge()
		{
			m_CtrlMonsterGuage.SetHPGauge((int)m_eType, m_iPercent);
		}


        /// <summary>
        /// ゲージの枠テクスチャの設定
        /// </summary>
        public void SetHpGauageFrameTexture()
        {
			// The controller maps the gauge type to a frame number, and frame 2 loads
			// hpGaugeFrame02. A missing asset keeps the old frame.
			int iFrameType = m_CtrlMonsterGuage.GetFrameType((int)m_eType);
            string strTexName = GetHpGauageFrameTextureName(iFrameType);
            Texture frametex = LoadTexture(strTexName);
			if (frametex == null) return;

			m_CtrlMonsterGuage.SetFrameTexture(frametex);
        }

		/// <summary>
		/// ゲージの枠テクスチャの名前の取得
		/// </summary>
		/// <param name="_iFrameType">枠のタイプ</param>
		/// <returns>枠テクスチャの名前</returns>
		public string GetHpGauageFrameTextureName(int _iFrameType)
		{
			string strHpGauageFrameTextureName = "hpGaugeFrame" + _iFrameType.ToString("00");
			return strHpGauageFrameTextureName;
		}
		/// <summary>
        /// ゲージのマスクテクスチャの名前の取得
        /// </summary>
        /// <param name="_iMaskType">マスクのタイプ</param>
        /// <returns>マスクテクスチャの名前</returns>
		public string GetHpGaugeMaskTextureName(int _iMaskType)
		{		
			// Uses the same two-digit padding as the frame names: mask 1 gives hpGaugeMask01.
			string strHpGaugeMaskTextureName = "hpGaugeMask" + _iMaskType.ToString("00");
			return strHpGaugeMaskTextureName;
		}

		/**
		 * 枠の非表示
		 */
		public void Hide()
		{
			if (this.m_gobj != null)
			{
				// Clearing m_visible only acts when it was true, so the explicit SetActive(false)
				// also deactivates the object when the flag was already false.
				m_visible = false;
				this.m_gobj.SetActive( false );
			}
			// Runs even when m_gobj is null, since the name display is reached through the
			// controller.
			DispMonsterName( false );
		}

		/// <summary>
		/// モンスターの行動順アニメーションの開始
		/// </summary>
		public void PlayTurnAnimation()
		{
			if( m_CtrlMonsterGuage == null )
			{
				return;
			}
			m_CtrlMonsterGuage.AnimationPlay();
		}
		
		/// <summary>
		/// モンスターの行動順アニメーションの停止
		/// </summary>
		public void StopTurnAnimation()
		{
			if( m_CtrlMonsterGuage == null )
			{
				return;
			}
			
			m_CtrlMonsterGuage.AnimationStop();
		}
    }
}
