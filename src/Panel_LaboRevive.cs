/*
 * Lets the player pick a character to revive from a paged, filtered and sorted list, and plays the
 * revive effect once the player confirms. StartPanel rebuilds the list, shows the background, and
 * plays one of three voice pairs chosen by how many characters have no LP; it then runs the show
 * state. The list comes from getCharaList, which sorts all avatars through PartyDataUtil and keeps
 * the characters in the usual state that match the job filter. Each page holds 30 entries. The
 * filter and sort modals store their result in m_filter and m_sort and rebuild the list from page
 * 0. While the state machine is in _effect, every button handler returns at once.
 */
using System; 

using System.Collections.Generic;
using UniLinq;
using UnityEngine;

/// @file Panel_LaboRevive.cs
/// @brief 復活既存別作成


//====================================================================
//====================================================================
/** @class Panel_LaboRevive
@brief 新規追加
*/
public class Panel_LaboRevive : ML_UIPanelBase
{
    ///< LPメンテで1ページに表示する数
    const int PAGE_ITEM_MAX = 30;
    /// シーン
    public LaboScene m_scene;
    /// ムービー
    public MLUIMovieClipLabo m_MovieClip;
    /// OK
    [Space(5)]
    public UIButton	m_bt_ok;
    /// フィルタ
    public UILabel	m_tx_filter;
    /// ソート
    public UILabel	m_tx_sort;
    /// メッセージ
    public UILabel m_tx_msg;
    /// なし
    public UILabel m_tx_none;
    /// なし
    public GameObject	m_obj_none;

    [Space(5)]
    /// キャラアイテムリスト
    public LaboItemList m_item_list;
    /// ページ
    public ML_UIPageChange  m_page;

    [Header("Prefab")]
    /// 復活モーダル
    public LaboModalReviveCheck	m_mo_check;
    ///フィルタモーダル
    public UIFilterModal	m_mo_filter;
    ///ソートモーダル
    public UIAvatarSortModal	m_mo_sort;

    /// ステートマシン
    SimpleStateMachine m_StateMachine;

    /// <summary>
    /// Job class code to keep. A value of 0 shows every class, and both getItemNum and getCharaList
    /// skip filtering on 0.
    /// </summary>
    int	m_filter; //filter
    /// <summary>
    /// Passed to the sort modal and replaced by its result; its type code and direction drive
    /// SortDataItems.
    /// </summary>
    SortData m_sort; //sort

    // ソートやフィルタで使うデータユーティル
    PartyDataUtil partyUtil = null;
    /// <summary>
    /// avatarIndex and partyUtil are set in Start only if not already assigned. avatarUtil is
    /// created and loaded lazily on the first getCharaList call.
    /// </summary>
    AvatarDataIndex avatarIndex = null;
    AvatarDataUtil avatarUtil = null;
	public PartyPanalViewData myViewData;

    //========================================================================
    //========================================================================
    private void Start() 
    {
        // ステートマシン初期化
        m_StateMachine = new SimpleStateMachine();
        // Stays idle until StartPanel or ShutPanel switches the state.
        m_StateMachine.Goto( _wait );

        m_filter = 0;
        m_sort = new SortData();

        if (partyUtil == null) {
            partyUtil = PartyDataUtil.Instance;
        }

        if (null == avatarIndex) {
            avatarIndex = AvatarAssemblerAPI.AvatarsDatas;
        }

        // ソートラベル
        m_tx_sort.text = (PartyDataUtil.SortType_Avatar)m_sort.SortTypeCode + "";

        m_tx_msg.text = TextGet.GetText(StringTableKeys.KEY.resurrect_select_character);
        m_tx_none.text = "      "+TextGet.GetText(StringTableKeys.KEY.resurrect_no_character);

    }

    //========================================================================
    //========================================================================
    private void Update() 
    {
        m_StateMachine.Update();
    }

    //------------------------------------------------------------------------
    //------------------------------------------------------------------------
    private void OnDestroy()
    {

    }

    //------------------------------------------------------------------------
    /// @brief	画面表示前の初期化　ステート用
    /// @param	i_bFirst	初回かどうか
    //------------------------------------------------------------------------
    protected void _beforeShowPanel( bool i_bFirst )
    {
        // This panel hides the header and footer when shown and reports ready right away.
        m_scene.HideHeaderFooder();

        _endRady();

        // ステート変更
        m_StateMachine.Goto( _wait );
    }

    //========================================================================
    //========================================================================
    protected void _beforeShutPanel( bool i_bFirst )
    {
        _endRady();

        // ステート変更
        m_StateMachine.Goto( _wait );
    }

    //========================================================================
    //========================================================================
    [HideInInspector]
    public override void StartPanel()
    {
        // The list is rebuilt before the counts below are read, but those counts come from user
        // data, not from the list.
        reloadList();

		m_scene.bgManager.DisplayBg( UIBgManager.BgKind.bg08_labo01, null );

		// Unfiltered count of characters in the usual state, so the voice choice ignores the job
		// filter.
		int num = getItemNum( false );
		int zeroNum = getLpZeroNum();
		// If every usual character has zero LP, the first pair plays; if only some do, the second;
		// if none do, the third. For example, 4 usual characters with 4 at zero picks the first
		// pair, and 4 with 1 at zero picks the second. When num is 0 the first branch can't apply.
		if( num > 0 && zeroNum == num ) {
			string[] voiceID = new string[]{ "10010_0036", "10010_0037" };
			AudioManager.PlayVoice( voiceID.RandomElement(), true );
		} else if( zeroNum > 0 ) {
			string[] voiceID = new string[]{ "10010_0032", "10010_0033" };
			AudioManager.PlayVoice( voiceID.RandomElement(), true ); 
		} else {
			string[] voiceID = new string[]{ "10010_0018", "10010_0019" };
			AudioManager.PlayVoice( voiceID.RandomElement(), true ); 
		}

        // ステート変更
        m_StateMachine.Goto(_beforeShowPanel);

        // The show state is set before base.StartPanel runs.
        base.StartPanel();
    }

    //========================================================================
    //========================================================================
    [HideInInspector]
    public override void ShutPanel()
    {
        // ステート変更
        m_StateMachine.Goto( _beforeShutPanel );

        base.ShutPanel();
    }

    //------------------------------------------------------------------------
    /// @brief	復活演出
    /// @param	i_bFirst	初回かどうか
    //------------------------------------------------------------------------
    void _effect( bool i_bFirst )
    {
        // The first call starts the revive clip; later calls poll until the clip is showing and
        // has reached its loop label.
        if( i_bFirst ) {
            m_MovieClip.Play( "s_mc_labo_resurrection" );
        } else if( m_MovieClip.IsShow() == true && m_MovieClip.IsCurrentLabel( "loop" ) == true  )
        {
            // This branch runs only once, because the state switches to _wait right after the
            // alert opens.
            string[] voiceID = new string[]{ "10010_0022", "10010_0023" };
            AudioManager.PlayVoice( voiceID.RandomElement(), true ); 

            // The clip keeps looping behind the alert. It is stopped and hidden, and the list is
            // rebuilt, only when the alert closes.
            m_scene.modalManager.GetComponent<UIModalGeneralPurpose> ().Alert ( TextGet.GetText ( StringTableKeys.KEY.resurrect_modal_done ), ()=>{
                m_MovieClip.Stop();
                m_MovieClip.Hide();
                reloadList();
            });

            // ステート変更
            m_StateMachine.Goto( _wait );
        }
    }

    //------------------------------------------------------------------------
    /// @brief	リスト再表示
    //------------------------------------------------------------------------
    void setList()
    {
        // First entry index of the current page; for example, page 2 starts at entry 60 and shows
        // up to entry 89.
        int sp = m_page.now * PAGE_ITEM_MAX;
        m_item_list.ClearItem();

        // キャラのデータで、ソートかけて表示する
        var list = getCharaList();
        // Stops early on the last page, so a partial page shows only the remaining entries.
        for ( int i = sp; i < sp + PAGE_ITEM_MAX; i++ ) {
            if ( i >= list.Count ) break;
            var userparam = Global.param.user.GetUserCharacterParamData( list[i].user_character_id );
            // The last argument tells the row whether the character still has LP left.
            m_item_list.AddChara( list[i], false, ( userparam.lp > 0 ) );
        }

        m_item_list.Reposition();

        // The empty notice depends on the rows actually added to the list.
        m_obj_none.SetActive( m_item_list.GetCount() == 0 );
    }

    //------------------------------------------------------------------------
    /// @brief	リスト再表示
    //------------------------------------------------------------------------
    void reloadList()
    {
        m_tx_filter.text = MLTextUtility.GetFilterJobText( m_filter );

        // Any filter or sort change returns the list to the first page.
        setPage( 0 );
        setList();
    }

    //------------------------------------------------------------------------
    /// @brief	ページ表示
    /// @param	page_now	選択中のページ
    //------------------------------------------------------------------------
    void setPage( int page_now )
    {
        // The page count uses the filtered count, so it matches the entries getCharaList returns.
        updatePage( page_now, getItemNum() );
    }

    //------------------------------------------------------------------------
    /// @brief	ページ更新
    /// @param	page_now	選択中のページ
    /// @param	item_num	アイテムの数
    //------------------------------------------------------------------------
    void updatePage( int page_now, int item_num )
    {
        int max;
        // Ceiling division of the count by 30, with at least one page. For example, 61 entries
        // give 3 pages, 60 give 2, and 0 or 1 give 1.
        if ( item_num > 1 ) {
            max = (int)System.Math.Ceiling( item_num / (double)PAGE_ITEM_MAX ); // 足りない分は、小数点以下切り上げ
        } else {
            max = 1;
        }
        m_page.max = max;
        m_page.now = page_now;
    }

    //------------------------------------------------------------------------
    /// @brief	所持数カウント
    /// @param	is_filter	フィルタするかどうか
    //------------------------------------------------------------------------
    int getItemNum( bool is_filter = true )
    {
        int ret = 0;
        foreach ( KeyValuePair<long, NR_parts_user_character> data in Global.param.user.user_character_list ) {
            if ( is_filter ) {
                if ( m_filter != 0 && data.Value.character_class != m_filter ) continue;
            }
            NR_parts_user_character_param param = Global.param.user.GetUserCharacterParamData( data.Value.user_character_id );
            // Only characters in the usual state are counted, the same rule getCharaList applies.
            if ( param.state == (int)MlCommon.MlUserCharacterStateType.USUALLY ) {
                ret ++;
            }
        }
        return ret;
    }

    //------------------------------------------------------------------------
    /// @brief	キャラのリスト（ソートとフィルタリングを反映）
    //------------------------------------------------------------------------
    List <NR_parts_user_character> getCharaList() {
        var result = new List<NR_parts_user_character>();

        if (avatarUtil == null) {
            avatarUtil = AvatarDataUtil.Instance;
            // Loaded once; later calls reuse the loaded data.
            avatarUtil.LoadAllUserData();
        }

        // ソートをかける クルー一覧
        List <AssembleParamBase> assembleParams = partyUtil.GetParamList_Onhelper(avatarIndex.avatars, false);
        // Sorting runs over the whole avatar set before filtering, so the filtered result keeps
        // the sorted order.
        partyUtil.SortDataItems(ref assembleParams, m_sort.SortTypeCode, m_sort.SortUpBotCode);
        
        foreach (var assembleParam in assembleParams) {
            // The avatar's id string is parsed as the user character id for both lookups.
            var chara = Global.param.user.GetUserCharacterData(int.Parse(assembleParam.id));

            // 職業フィルター
            if ( m_filter != 0 && chara.character_class != m_filter ) continue;

            // ステートチェック
            var userchara_param = Global.param.user.GetUserCharacterParamData( int.Parse(assembleParam.id) );

            if ( userchara_param.state == (int)MlCommon.MlUserCharacterStateType.USUALLY ) {
                result.Add( chara );
            }
        }

        return result;
    }

    //------------------------------------------------------------------------
    /// @brief	LPが0の人数をチェック
    //------------------------------------------------------------------------
    int getLpZeroNum()
    {
        int ret = 0;
        foreach ( KeyValuePair<long, NR_parts_user_character_param> data in Global.param.user.user_character_param_list ) {
            if ( data.Value.state == (int)MlCommon.MlUserCharacterStateType.USUALLY ) {
                // LP at or below zero counts as having none.
                if ( data.Value.lp <= 0 ) {
                    ret ++;
                }
            }
        }
        return ret;
    }

    //========================================================================
    //========================================================================
    /// 戻る
    public void onBack()
    {
        // Input is ignored while the revive effect plays; the same guard opens every handler
        // below.
        if ( m_StateMachine.CheckState( _effect ) == true ) {
            return;
        }
        m_scene.panelManager.PanelChangeByIndex( (int)MLLaboPanelManager.Panel_Kind.Top, false );
    }

    //========================================================================
    //========================================================================
    /// OK
    public void onClickOk()
    {
        if ( m_StateMachine.CheckState( _effect ) == true ) {
            return;
        }

        // Uses the id of the row currently selected in the list.
        var param = Global.param.user.GetUserCharacterData( m_item_list.select );

        m_scene.modalManager.Open<LaboModalReviveCheck>( m_mo_check )
            .Args( param )
            .Callback( (bool f) => {
                // Only a confirmed modal starts the effect; a cancel leaves the panel idle.
                if ( f ) {
                    m_StateMachine.Goto( _effect );
                }
            });
    }

    //========================================================================
    //========================================================================
    /// キャラステータスへ
    public void onClickStatus()
    {
        if ( m_StateMachine.CheckState( _effect ) == true ) {
            return;
        }

        if (myViewData == null) {
			// The view data is created once and then reused, with only its id changed on later
			// calls.
			myViewData = new PartyPanalViewData (m_item_list.select.ToString (), this.gameObject, MLPartyPanelManager.ViewMode.LandShip);
        } else {
            myViewData.id = m_item_list.select.ToString();
        }
        ML_UIPanelBase panel = m_scene.panelManager.GetPanel( 5 );
        // Panel 5 gets the view data through m_ExData before the switch, so the data is in place
        // when that panel opens.
        panel.m_ExData = myViewData; 
        m_scene.panelManager.PanelChangeByIndex( 5, false );
    }

    //========================================================================
    //========================================================================
    /// ページ変更
    public void onChangePage()
    {
        if ( m_StateMachine.CheckState( _effect ) == true ) {
            return;
        }

        setList();
    }

    //========================================================================
    //========================================================================
    /// フィルタリング
    public void onClickFilter()
    {
        if ( m_StateMachine.CheckState( _effect ) == true ) {
            return;
        }

        m_scene.modalManager.Open<UIFilterModal>( m_mo_filter )
            .Args( m_filter )
            .Callback( (int filter) => {
                // The chosen filter replaces the current one, and the list returns to page 0.
                m_filter = filter;
                // 表示更新
                reloadList();
            });
    }

    //========================================================================
    //========================================================================
    /// ソート処理
    public void onSort()
    {
        if ( m_StateMachine.CheckState( _effect ) == true ) {
            return;
        }

        m_scene.modalManager.Open<UIAvatarSortModal>( m_mo_sort )
                .Args( m_sort )
                .Callback( ( SortData sort ) => {
                m_sort = sort;

                // Casting to the enum and adding an empty string shows the enum member's name, or
                // the number if the code matches no member.
                m_tx_sort.text = (PartyDataUtil.SortType_Avatar)m_sort.SortTypeCode + "";

                reloadList();
            });
    }
}
