/*
 * A panel that shows the continuous-login bonus. When started, it keeps only the continuous-type
 * history from the my-page top response passed in m_ExData. It then has the adv manager create the
 * operator character, loads the bonus movie clip and fills the bonus list. Its SimpleStateMachine,
 * ticked in Update, waits in _wait, moves to _charaLoadComp when the character exists and calls
 * _endRady once the clip has loaded. AfterStartPanel plays the clip, writes the day count's digits
 * a frame later and plays the operator line, and OnScreenClick moves on to LoginBonus or Top.
 */
using UnityEngine;
using UniLinq;
using System.Collections.Generic;
using pumpkin.display;

public class Panel_ContinueBonus : ML_UIPanelBase
{
	private SimpleStateMachine m_StateMachine;
	public MLAdvManager m_AdvManager;
	public UIModalManager m_ModalManager;
	public MLPanelManagerWithHF m_PanelManager;
	public UIMovieClip m_CountinueBonusMc;
	public UIMovieClipBehaviour m_McCountinueBonus;
	public GameObject m_CharaParent;
    public LoginBonusList m_CountinueBonusList;

	/// <summary>
	/// This is set only when m_ExData is a my-page top response, and it keeps its earlier value
	/// otherwise.
	/// </summary>
	private NReq_mypage_top.ResponseData m_ResMyPageTop;

	private int m_Days;

	// Use this for initialization
	void Awake()
	{
		m_StateMachine = new SimpleStateMachine();
		m_StateMachine.Goto(_wait);
	}
	void Start()
	{
	}
	void Update()
	{
        m_StateMachine.Update();
	}
	
	void OnDestroy()
	{
	}
	
	protected void _beforeShowPanel(bool i_bFirst)
	{
        List<NR_parts_user_login_bonus_history> historys = null;
        if (m_ExData != null)
        {
            var myPageData = m_ExData as NReq_mypage_top.ResponseData;
            if (myPageData != null)
            {
                m_ResMyPageTop = myPageData;
                historys = new List<NR_parts_user_login_bonus_history>();
                m_ResMyPageTop.user_login_bonus_history.Do((histry) =>
               			{
                            if (histry.login_bonus_type == (int)MLConstantEnum.LOGIN_BONUS_TYPE.CONTINUOUS)
                            {
                                historys.Add(histry);
                            }
               			} );
            }
        }

		// The state is reset to _wait first, and the character callback later moves it to
		// _charaLoadComp.
		m_StateMachine.Goto( _wait );

		if( null != m_AdvManager )
		{
			m_AdvManager.Initialize();
			m_AdvManager.CreateChara(
				MLConstantEnum.SERIF.CONTINUE_BONUS,
				Global.param.user.user_detail.operator_id,
				() =>
				{
					m_StateMachine.Goto(_charaLoadComp);
				});
		}

		if( null != m_McCountinueBonus )
		{
			m_McCountinueBonus.LoadFromAssetBundle("02_mypage", "s_mc_continueBonus", () =>
			{
				// m_Days becomes the largest days value among the continuous entries; for example,
				// entries with 3 and 7 days give 7, and no entries give 0.
				m_Days = 0;

				if (historys != null)
				{
                    historys.Do((history) =>
				    {
                        if (m_Days < history.days) { m_Days = history.days; }
                    } );
                }
            } );
        }

		if( null != m_CountinueBonusList && null != m_ResMyPageTop )
		{
			// Here m_ResMyPageTop is set, as a response was given.
			m_CountinueBonusList.Iintialize(historys, m_ResMyPageTop.login_bonus.ToList());
		}
    }

	protected void _charaLoadComp(bool i_bFirst)
	{
		// This check is polled each frame after the character is ready. _endRady runs only once
		// the movie clip has also loaded, and the machine then returns to _wait.
		if (m_McCountinueBonus.isLoadingComplete)
		{
			_endRady();
			m_StateMachine.Goto(_wait);
		}
	}

	public void AfterStartPanel()
	{
		if (null != m_McCountinueBonus)
		{
			m_McCountinueBonus.Play();
			MLDelayFunc.RunAfterFrame(() =>
			{
				//ここで連続ログインの日数にしたがって、文字出力
				//Movieのインスタンスネームから逆引き
				_setContinueDayMovieClip(m_McCountinueBonus.movieClipBehaviour.movieClip, m_Days);
			}, 1);
		}

		AudioManager.PlaySE( "se_101" );
		m_AdvManager.SendLines(
            MLConstantEnum.SERIF.CONTINUE_BONUS,
			Global.param.user.user_detail.operator_id, null, true, false, false, true);
	}

	protected void _beforeShutPanel(bool i_bFirst)
	{
		_endRady();
		m_StateMachine.Goto(_wait);
	}
	
	#region COMMON METHODS
	public override void StartPanel()
	{
		m_StateMachine.Goto(_beforeShowPanel);
		base.StartPanel();
	}
	
	public override void ShutPanel()
	{
		m_StateMachine.Goto(_beforeShutPanel);
		base.ShutPanel();
	}

	/// <summary>
	/// MCに連続ログイン日を100の位10の位1の位に表示する
	/// </summary>
	/// <param name="i_Mc"></param>
	/// <param name="i_Day"></param>
	void _setContinueDayMovieClip(MovieClip i_Mc, int i_Day)
	{
		// Finds the counter clips by their instance paths under m_mc_rankUp, then sends each digit
		// clip to the frame named by its digit.
		MovieClip _counter = i_Mc.getChildByPath("m_mc_rankUp").getChildByPath("m_mc_counter") as MovieClip;
		MovieClip _num100 = _counter.getChildByPath("m_mc_counterNum100") as MovieClip;
		MovieClip _num10 = _counter.getChildByPath("m_mc_counterNum10") as MovieClip;
		MovieClip _num1 = _counter.getChildByPath("m_mc_counterNum1") as MovieClip;
		
		// For example, 125 gives the list [5, 2, 1], so the hundreds clip shows 1, the tens clip 2
		// and the ones clip 5; 1234 shows only 234.
		List<int> dayDigits = _getDigitIntToHundred(i_Day);
		_num100.gotoAndStop(dayDigits[2].ToString());
		_num10.gotoAndStop(dayDigits[1].ToString());
		_num1.gotoAndStop(dayDigits[0].ToString());
	}
	
	/// <summary>
	/// 与えられた数を一の位から二の位三の位と格納されたListを返す
	/// </summary>
	/// <param name="i_Int"></param>
	/// <param name="i_Digit"></param>
	/// <returns></returns>
	List<int> _getDigitIntToHundred(int i_Int, int i_Digit = 3)
	{
		List<int> digits = new List<int>();	// 一の位から値を格納
		
		int currentInt = i_Int;
		int currentDigitNum = 0;
		
		// Each pass takes the lowest remaining digit, so 47 yields 7, 4, 0. A negative value
		// yields negative digits.
		for (int i = 0; i < i_Digit; i++)
		{
			currentDigitNum = currentInt % 10;	// 一の位
			currentInt /= 10;	// 10で割る

			digits.Add(currentDigitNum);	// listに登録
		}

		return digits;
	}
	
	#endregion
	public void OnScreenClick()
	{
		if (m_ResMyPageTop == null)
		{
			m_PanelManager.PanelChangeByIndex
				(    (int)MyPageScene.MyPagePanel.Top
				 , m_PanelManager.GetHeaderFooterList()
				 , new List<ML_UIPanelBase>()
				 , false	// StartButtonの表示状態は，MyPageで決める
				 );
			return;
		}
		int gotoPanelNumber = (int)MyPageScene.MyPagePanel.Top;
		// Any NORMAL or TOTAL history entry sends the user to LoginBonus; otherwise the target
		// stays Top, and the response is handed on through m_ExData.
		if (m_ResMyPageTop.user_login_bonus_history != null)
		{
			m_ResMyPageTop.user_login_bonus_history.Do((history) =>
			{
				if (history.login_bonus_type == (int)MLConstantEnum.LOGIN_BONUS_TYPE.NORMAL
				    || history.login_bonus_type == (int)MLConstantEnum.LOGIN_BONUS_TYPE.TOTAL)
				{
					gotoPanelNumber = (int)MyPageScene.MyPagePanel.LoginBonus;
				}
			});
		}
				
		var page = m_PanelManager.GetPanel(gotoPanelNumber);
		page.m_ExData = m_ResMyPageTop;

		if (gotoPanelNumber == (int)MyPageScene.MyPagePanel.Top)
		{
			m_PanelManager.PanelChangeByIndex
				(    gotoPanelNumber
				 , m_PanelManager.GetHeaderFooterList()
				 , new List<ML_UIPanelBase>()
				 , false	// StartButtonの表示状態は，MyPageで決める
				 );
		}
		else
		{
			m_PanelManager.PanelChangeByIndex(gotoPanelNumber, false);
		}
	}
}
