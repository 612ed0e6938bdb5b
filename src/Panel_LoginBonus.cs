/*
 * Shows the login bonus panel from the mypage-top response passed in m_ExData. _beforeShowPanel
 * keeps the non-continuous bonus histories, takes the highest day count for the day labels, and
 * starts loading the operator character and the movie clip. The character callback moves to
 * _charaLoadComp, which polls until the clip has loaded before flagging the panel ready.
 * AfterStartPanel then plays the clip, a sound effect and the operator's line. OnScreenClick
 * carries the same response on to the mypage panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class Panel_LoginBonus : ML_UIPanelBase
{
	// ステートマシン
    private SimpleStateMachine m_StateMachine = null;
	
	public MLAdvManager m_AdvManager = null;							// セリフ＆セリフ吹き出しのマネージャー
	
	public UIModalManager m_ModalManager	= null;						// モーダル用
	public MLPanelManagerWithHF m_PanelManager	= null;					// パネル管理
	
	// ムービークリップ再生用
	public UIMovieClipBehaviour m_LoginBonusMc = null;
    public LoginBonusList m_LoginBonusList = null;
	
	// リストのUI透過用
	public UISprite m_ListMat = null;

	public GameObject m_CharaParent = null;

    private NReq_mypage_top.ResponseData m_ResMyPageTop = null;


    public UILabel m_PeriodMessage = null;
    public UILabel m_JDay = null;
    public UILabel m_EDay = null;

    #region //毎回呼ばれる処理

    private void Awake()
    {
        m_StateMachine = new SimpleStateMachine();
        m_StateMachine.Goto(_wait);

        // 最初透過状態にするんだったら最初にやっとく
        if (null != m_ListMat)
        {
            // The list sprite starts half transparent.
            m_ListMat.alpha = 0.5f;
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

        // ステート実行
        m_StateMachine.Update();
    }

    void OnDestroy()
    {
    }

    #region << ステート >>
    protected void _beforeShowPanel(bool i_bFirst)
    {
        List<NR_parts_user_login_bonus_history> historys = null;
        int day = 0;
        DateTime totalBonusBegin = new DateTime();
        DateTime totalBonusEnd = new DateTime();

        if (m_ExData != null)
        {
            NReq_mypage_top.ResponseData resMpTop = m_ExData as NReq_mypage_top.ResponseData;
            if(resMpTop != null)
            {
                m_ResMyPageTop= resMpTop;

                historys = new List<NR_parts_user_login_bonus_history>();
                m_ResMyPageTop.user_login_bonus_history.Do(
                    delegate(NR_parts_user_login_bonus_history histry)
                    {
                        // Every history except the CONTINUOUS type is kept, and day ends as the
                        // largest days value among them. E.g. kept entries with days 3 and 5 give
                        // 5, shown as "5th Day" and "-5日目-". With no response, day stays 0.
                        if( histry.login_bonus_type != (int)MLConstantEnum.LOGIN_BONUS_TYPE.CONTINUOUS)
                        {
                            // 配列にいれて
                            historys.Add(histry);

                            if( day < histry.days)
                            {
                                day = histry.days;
                            }

                            // もし、トータルログイン処理のものだったら開催中期間もみておく
                            if(histry.login_bonus_type == (int)MLConstantEnum.LOGIN_BONUS_TYPE.TOTAL)
                            {
                                // For a TOTAL history, the master entry is found by
                                // login_bonus_id, and the last match wins. totalBonusBegin starts
                                // at the default DateTime, its earliest value, so the first parsed
                                // start_date replaces it. After that, only a later start replaces
                                // the begin and end pair. DateTime.Parse throws FormatException on
                                // an unparseable date.
                                NR_parts_mst_login_bonus mstLoginBonusData = null;

                                m_ResMyPageTop.login_bonus.Do(
                                    delegate (NR_parts_mst_login_bonus userLoginBonus)
                                    {

                                        if( userLoginBonus.login_bonus_id == histry.login_bonus_id)
                                        {
                                            mstLoginBonusData = userLoginBonus;
                                        }
                                    }
                                );

                                if(mstLoginBonusData != null)
                                {
                                    DateTime begin = System.DateTime.Parse(mstLoginBonusData.start_date);

                                    if( totalBonusBegin < begin)
                                    {
                                        totalBonusBegin = begin;
                                        totalBonusEnd = System.DateTime.Parse(mstLoginBonusData.end_date);
                                    }
                                }
                                

                            }
                        }
                    }
                );
            }
        }

        if (null != m_EDay)
        {
            m_EDay.text = day.ToString() + "th Day";
        }
        if (null != m_JDay)
        {
            m_JDay.text = "-" + day.ToString() + "日目-";
        }

        // Set before CreateChara, so a creation callback that fires at once is not overridden by
        // this idle state.
        m_StateMachine.Goto(_wait);

		if (null != m_AdvManager)
		{
			// ステータスの初期化
			m_AdvManager.Initialize();
			
			// キャラのロード
			m_AdvManager.CreateChara(
				MLConstantEnum.SERIF.LOGIN_BONUS,
				Global.param.user.user_detail.operator_id,   // オアレオのsirialidもっとく
				delegate(){ m_StateMachine.Goto(_charaLoadComp); }
			);
		}

		// ムービークリップ
		if (null != m_LoginBonusMc)
		{
            // Loading starts with an empty callback; completion is read later through
            // isLoadingComplete.
            m_LoginBonusMc.LoadFromAssetBundle("02_mypage", "s_mc_loginBonus", delegate ()
            {
            });
            
        }

        if(null != m_LoginBonusList)
        {
            m_LoginBonusList.Iintialize(historys, m_ResMyPageTop.login_bonus.ToList());
        }

    }
    
    /// <summary>
    /// Runs every frame once the character callback has fired, and flags the panel ready only when
    /// the clip reports loaded, so both loads must finish first.
    /// </summary>
    protected void _charaLoadComp(bool i_bFirst)
	{
        if (m_LoginBonusMc.isLoadingComplete == true)
		{
			// パネル表示に伴うフラグの設置
			_endRady();
			
			// 待機モード
			m_StateMachine.Goto(_wait);
		}
	}

	// Cブロック終了後
	public void AfterStartPanel()
	{
		// ムービーが取得済みのはずなので再生
		if (null != m_LoginBonusMc)
		{
			m_LoginBonusMc.Play();
		}
		
		// SEを鳴らす
		AudioManager.PlaySE("se_100");

		// セリフ
		m_AdvManager.SendLines(MLConstantEnum.SERIF.LOGIN_BONUS, Global.param.user.user_detail.operator_id
			, null    // 会話終了時のコールバック
			, true    // 会話バーをゲージ連動
			, false   // 戦車からのアドバイスを使うか
			, false   // ランダムか
			, true    // オートか
		);
	}

	protected void _beforeShutPanel(bool i_bFirst)
    {
		// パネル終了処理のフラグ設置
		_endRady();

		// 待機モード
		m_StateMachine.Goto(_wait);
    }

    public override void StartPanel()
    {
        m_StateMachine.Goto(_beforeShowPanel);

        base.StartPanel();
    }

    // 終わるとき１回だけ呼ばれる処理
    public override void ShutPanel()
    {
        m_StateMachine.Goto(_beforeShutPanel);


        base.ShutPanel();
    }
    #endregion

    #endregion

    #region //ボタン処理

    // 画面遷移ボタン
    public void OnScreenClick()
    {
        // The stored response is handed to the mypage panel through m_ExData before the switch, so
        // that panel can read it when it shows.
        ML_UIPanelBase panel = m_PanelManager.GetPanel((int)MLRouteManager.SCENE.MYPAGE);
        panel.m_ExData = m_ResMyPageTop;

        // マイページに飛ばす
        m_PanelManager.PanelChangeByIndex((int)MLRouteManager.SCENE.MYPAGE, m_PanelManager.GetHeaderFooterList(), null, false);
    }

    #endregion
}
