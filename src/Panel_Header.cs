/*
 * Header panel showing the player's name, title, rank, experience with a bar, gold and MTN. Each
 * time the panel is shown, the state machine runs _beforeShowPanel, which calls UpdateDisplay.
 * UpdateDisplay reads the user's data from Global.param, or writes placeholders before Boot has
 * initialized parameters. The add-ticket button opens the MTN purchase modal and refreshes MTN
 * after a purchase.
 */
using UnityEngine;

public class Panel_Header : ML_UIPanelBase
{
    #region Variable
    // プレイヤー名
    public UILabel  m_PlayerName;
    // 称号
    public UILabel  m_TitleName;
    // ランク
    public UILabel  m_RankNum;
    // 経験値
    public UILabel  m_ExpNum;
    // 経験値バー
    public UISlider m_ExpSlider;
    // ゴールドの取得
    public UILabel  m_GoldNum;
    // MTNの取得
    public UILabel  m_MTNNum;

    // 時間の処理
    private long    count;

    [Header("Prefab")]
    public UIModalManager modalManager;
    public MetalShopModalBuyMTTop buyTicketModal;

    // ステートマシーン宣言
    private SimpleStateMachine  m_StateMachine  = new SimpleStateMachine();

    /// <summary>
    /// Highest rank looked up in the master data when finding the next rank's experience.
    /// </summary>
    private readonly int HR_MAX = 999;
    #endregion

    #region MonoBehaviourFunction
    void Awake()
    {
        m_StateMachine.Goto(_wait);
    }

    void Start()
    {
        
    }
    
    // Update is called once per frame
    void Update()
    {
        m_StateMachine.Update();
    }
    
    void OnDestroy()
    {
    }
    #endregion

    #region UIObject
    // 表示実開始時にコールされる //
    protected void _beforeShowPanel( bool i_bFirst )
    {
        // Refreshes every value on each show, not only the first.
        UpdateDisplay();
        _endRady();
        m_StateMachine.Goto(_wait);
    }

    // 非表示実開始時にコールされる //
    protected void _beforeShutPanel( bool i_bFirst )
    {
        _endRady();
        m_StateMachine.Goto(_wait);
    }

    //表示開始通知.
    public override void StartPanel()
    {
        m_StateMachine.Goto(_beforeShowPanel);
        base.StartPanel();
    }

    //非表示開始通知.
    public override void ShutPanel()
    {
        m_StateMachine.Goto(_beforeShutPanel);
        base.ShutPanel();
    }
    #endregion

    #region UserFunction
    // プレイヤー名の設定
    public void SetPlayerName(string i_playerName)
    {
        m_PlayerName.text = i_playerName;
    }

    // ランクの設定
    public void SetRank(int i_rank)
    {
        m_RankNum.text = i_rank.ToString();
    }

    // 経験値の設定
    public void SetExp(long i_current, long i_Next)
    {
        string Temp = i_current.ToString() + "/" + i_Next.ToString();
        m_ExpNum.text = Temp;

        if (null == m_ExpSlider)
            return;

        // A current value of zero sets the bar to 0 without dividing. Example: 250 of 1000 gives
        // 0.25.
        if (0 != i_current)
        {
            m_ExpSlider.value = (float)i_current / (float)i_Next;
        }
        else
        {
            m_ExpSlider.value = 0;
        }
    }

    // ゴールドの設定
    public void SetGold(long i_Gold)
    {
        m_GoldNum.text = i_Gold.ToString(); 
    }

    // MTNの設定
    public void SetMTN(int i_mtn)
    {
        m_MTNNum.text = i_mtn.ToString(); 
    }

    // 称号の設定
    public void SetTitle(string i_title)
    {
        m_TitleName.text = i_title;
    }

    // 表示する情報を更新
    public void UpdateDisplay()
    {
        // Before initialization the header shows blanks, rank 1, "0/1" experience, an empty bar
        // and zero currencies.
        if (false == Boot.mst_bParamInitialize)
        {
            SetPlayerName( string.Empty );
            SetTitle( string.Empty );
            SetRank( 1 );
            SetExp(0, 1);
            SetMTN( 0 );
            SetGold( 0 );
            return;
        }

        SetPlayerName(Global.param.user.user.name);
        SetTitle( AppUtility.GetTitleByTitleId(Global.param.user.user_detail.title_id) );
        SetRank( Global.param.user.user_param.hr );
        
        // ボーダー超えて表示しないように遮断
        var hrData = Global.param.user.user_param.hr + 1;
        if ( HR_MAX < hrData )
        {
            hrData = HR_MAX;
        }
        // 次のランクの経験値を取得するためにマスタから情報を抜く
        NR_parts_mst_hunter_rank next = Global.param.master.GetMstHunterRankDataByHr(hrData.ToString(), true);
        SetExp( Global.param.user.user_param.exp, next.exp );

        SetMTN( Global.param.user.user_param.mt_all );

        // Gold is written through AppUtility, not through SetGold.
        AppUtility.SetGoldToLabel(m_GoldNum);
    }
    #endregion

    #region Event
    public void OnClickAddTicket() {
        if (modalManager == null || buyTicketModal == null) return;

        modalManager.Open<MetalShopModalBuyMTTop>(buyTicketModal)
            .Args(modalManager, null)
            .Callback((bool isBuy) => {
                // MTN is refreshed only when the modal reports a purchase.
                if (isBuy)
                {
                    SetMTN(Global.param.user.user_param.mt_all);
                }
            });
    }
    #endregion
}
