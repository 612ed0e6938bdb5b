/*
 * Manages the paged present-box list. It fills list parts from server present data, lets the
 * player receive one or all presents, filters by present kind, and keeps the count label and
 * empty-box layout in step. Server responses flow through PageUpdate, which rebuilds m_ListData,
 * refreshes the pager and calls UpdateList; UpdateList binds each visible part to a present and to
 * _openGetPresent. Page offsets are m_Pager.now times m_DisplayAtPage, and m_SortState is sent
 * with every request. After a receive, the handlers may step m_Pager.now back and reload through
 * ChangePage.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UniLinq;

/// <summary>
/// プレゼントリストのリスト管理クラス
/// </summary>
public class PresentBoxList : MLUIListTool 
{
    #region メンバー変数

    /// <summary>
    /// Total presents across all kinds. It is shown in the counter and used by _isLastPresent.
    /// </summary>
    private int m_TotalPresent = 0;                                 //プレゼントの総数
    /// <summary>
    /// Presents of the currently selected kind. _getMaxPage derives the page count from it.
    /// </summary>
    private int m_TypeTotalPresent = 0;                             //ソートしているプレゼントの数
    /// <summary>
    /// Selected kind, stored as an IconKindType value and sent with every list and receive request.
    /// </summary>
    public int m_SortState = 0;                                     //ソートの種類
    /// <summary>
    /// Per-kind counts from the last response, used to build the sort modal's button states. It
    /// stays null until a response arrives.
    /// </summary>
    private NR_parts_presents_by_type[] m_PresentByType = null;     //プレゼントのタイプ別情報
    private NReq_presents_receive_present m_ReqReceivePresent = null;   // プレゼント 個別受け取りリクエスト
    public MLReqCompGetPresent m_ReqGetPresent;                     //プレゼント一覧取得(ページ用)
    public GameObject m_PresentUI = null;
    public GameObject m_NoPresentUI = null;


    // モーダルウインドウ
    public GameObject m_GeneralUI;
    public UIModalPassingDataForPresentSort m_SortModal;
    
    public UIModalManager m_ModalManager;
    public UIModalGeneralPurpose m;

    public UILabel m_TxSort = null;
    public UILabel m_TxPresentNumber = null;
    public UILabel m_TxNoPresent = null;
    
 
    /// <summary>
    /// Used only as the denominator of the counter label.
    /// </summary>
    private readonly int PRESENT_BOX_MAX = 999;                     //プレゼントボックスの最大

    #endregion


    #region ステートマシン

    private SimpleStateMachine m_StateMachine = new SimpleStateMachine();

    private void _wait(bool i_bFirst) { }

    #endregion

    #region 標準関数

    // Use this for initialization
    void Awake () 
    {
        // _wait has an empty body, so this state does no work.
        m_StateMachine.Goto(_wait);
        // Replaces any inspector value with the request component on the same GameObject.
        // ChangePage and OnDisplayChange send their requests through it.
        m_ReqGetPresent = this.GetComponent<MLReqCompGetPresent>();
	}

    void Start() 
    {
        // When no manager was assigned, it is looked up by the GameObject name "Modal Manager".
        if (null == m_ModalManager) 
        {
            m_ModalManager = GameObject.Find("Modal Manager").GetComponent<UIModalManager>();
        }
        if (null != m_ModalManager) 
        {
            m = m_ModalManager.GetComponent<UIModalGeneralPurpose>();
        }
    }
	
    #endregion

    #region メソッド

    /// <summary>
    /// プレゼント受け取りダイアログを取得
    /// </summary>
    /// <param name="i_id">List ID</param>
    [HideInInspector]
    public void _openGetPresent(int i_id)
    {
        // The nested blocker stops input while the request runs. The response callback ends it
        // first, before any null or error check.
        InteractionBlocker.StartForNested(InteractionBlocker.Type.Default);
        UIModalGeneralPurpose m = null;
        PresentListData data = m_ListData[i_id] as PresentListData;
        long presentId = data.m_UserPresent.user_present_id;
        bool bPageBack = false;
        bool bReload = false;
        // Decided before the request: true when receiving this one present leaves nothing at or
        // after this page's offset and the page shows only that present. Example: page 2 at 50 per
        // page gives offset 100; with 101 presents in total, 101 - (100 + 1) = 0, so the page
        // would become empty.
        if (this._isLastPresent(1) && 1 == m_ListData.Count)
        {
            bPageBack = true;
        }

        m_ReqReceivePresent = new NReq_presents_receive_present();
        // Sends the current kind and page offset. PageUpdate(res) later rebuilds this page from
        // the returned user_present list.
        m_ReqReceivePresent.start( presentId, m_SortState, this._getOffset(m_Pager.now, m_DisplayAtPage),
                new NReq_presents_receive_present.callbackIsDone((NReq_presents_receive_present.ResponseData res) =>
                {
                    InteractionBlocker.EndForNested(InteractionBlocker.Type.Default); 
                    if (null != res)
                    {
                        if (false == ErrorCheck.ResponceErrorCheck(res.header, true))
                        {
                            // A total of 0 means the box is empty, so no page step is taken and
                            // PageUpdate shows the empty layout.
                            if (0 < res.total)
                            {
                                // 1件もない場合の表示されたままの処置
                                if (bPageBack)
                                {
                                    if (0 < m_Pager.now)
                                    {
                                        // Steps back from a page that is now empty. bPageBack was
                                        // set before the request, but the response still lists the
                                        // old offset, so the previous page is requested again.
                                        m_Pager.now -= 1;
                                        bReload = true;
                                    }
                                }
                            }
                            // Applies the returned user parameters and inventories before the
                            // alert, so received items are already in local data when the list
                            // refreshes.
                            AppUtility.SetUserData(res.user_param, res.user_character_weapon,
                            res.user_character_armor, res.user_tool, res.user_tank, res.user_tank_base,
                            res.user_tank_parts, res.user_tank_other, res.user_tank_shell, res.user_get_item);
                            

                            m = m_ModalManager.gameObject.GetComponent<UIModalGeneralPurpose>();

                            // The refresh runs when the alert starts closing. After a page step it
                            // reloads through ChangePage; otherwise it updates in place from this
                            // response.
                            m.Alert(

                                "プレゼントを受け取りました。", () => { if (bReload) { ChangePage(m_Pager.now); } else { PageUpdate( res) ; } }, UIModalCallbackTiming.OnCloseStarted
                            );
                        }
                    }
                }));
    }
    
    
    /// <summary>
    /// リストの初期化
    /// </summary>
    /// <param name="i_ResGetPresent">プレゼント一覧取得</param>
    /// <param name="i_SortState">ソートの状態</param>
    public void Iintialize(NReq_presents_get_present.ResponseData i_ResGetPresent = null, int i_SortState = 0) 
    {
        //プレゼントデータの取得             
        m_DisplayAtPage = 50;
        m_TypeTotalPresent = 0;
        m_TotalPresent = 0;
        this._initPager();

        // Without a response, the list is filled with 25 dummy entries by _createListData, and
        // both counts are set to match.
        if (null != i_ResGetPresent) 
        {
            m_TotalPresent = i_ResGetPresent.total;
            m_TypeTotalPresent = i_ResGetPresent.this_type_total;
            m_PresentByType = i_ResGetPresent.presents_by_type;
        }
        else 
        {
            //プレゼントデータが無いため、プレゼントの総数は25と設定する
            m_TypeTotalPresent = 25;
            m_TotalPresent = 25;
        }

        //ソートを行う
        m_SortState = i_SortState;
        // _sortList also sets the kind label. For a value that matches no case, the label keeps
        // its text and m_SortState keeps i_SortState.
        this._sortList(m_SortState);        
        this._updateTxPresentNum();

        //プレゼントリストデータの作成
        this._createListData(i_ResGetPresent);

        //プレゼントパーツ生成
        this.DeleteAllMaterials();
        // Creates 50 parts, one per display slot, and UpdateList hides those beyond the page's
        // entries. The list data is built before this step so that UpdateList binds the new
        // entries.
        this.CreateMaterials(m_DisplayAtPage);

        //ページ用パラメータ更新
        this._updatePager();       

        //リストの更新
        this.UpdateList();
        
        //プレゼントが無い場合のレイアウトに切り替える
        this._refleshNoPresentLayout();
    }

    /// <summary>
    /// プレゼント全情報取得後のページ更新
    /// </summary>
    /// <param name="i_ResGetPresent">プレゼントAPI</param>
    public void PageUpdate(NReq_presents_get_present.ResponseData i_ResGetPresent = null) 
    {
        //プレゼント数の更新
        m_TotalPresent = i_ResGetPresent.total;
        // The response must be non-null, because its fields are read without a check.
        m_TypeTotalPresent = i_ResGetPresent.this_type_total;
        this._updateTxPresentNum();

        //タイプ別プレゼント情報の更新
        m_PresentByType = i_ResGetPresent.presents_by_type;

        //プレゼントリストデータの更新
        this._createListData(i_ResGetPresent);

        //ページ用パラメータ更新
        this._updatePager();

        //リストの更新
        this.UpdateList();

        //プレゼントが無い場合のレイアウトに切り替える
        this._refleshNoPresentLayout();
    }

    /// <summary>
    /// プレゼント個別情報取得後のページ更新
    /// </summary>
    /// <param name="i_ResReceivePresent">プレゼントAPI</param>
    public void PageUpdate(NReq_presents_receive_present.ResponseData i_ResReceivePresent) 
    {
        //プレゼント数の更新
        m_TotalPresent = i_ResReceivePresent.total;
        // Same refresh as the other PageUpdate, but the entries come from the receive response's
        // user_present array, which must be non-null.
        m_TypeTotalPresent = i_ResReceivePresent.this_type_total;
        this._updateTxPresentNum();

        //タイプ別プレゼント情報の更新
        m_PresentByType = i_ResReceivePresent.presents_by_type;

        //プレゼントリストデータの更新
        this._createListDataByUserPresent(i_ResReceivePresent.user_present);

        //ページ用パラメータ更新
        this._updatePager();

        //リストの更新
        this.UpdateList();

        //プレゼントが無い場合のレイアウトに切り替える
        this._refleshNoPresentLayout();
    }

    /// <summary>
    /// リストの更新
    /// </summary>
    public override void UpdateList()
    {
        // There is nothing to bind before CreateMaterials has run.
        if (null == m_Materials) return;

        m_Materials.Do( ( material, index ) => {
    
            MLUIPresentParts parts = material.GetComponent<MLUIPresentParts>();
            // Slots past the page's entries are hidden. OnReceiveAllClick counts the active parts
            // to get the page's present count.
            if (index < m_ListData.Count)
            {
                material.SetActive(true);
                PresentListData data = m_ListData[index] as PresentListData;
                if (null != parts)
                {
                    // m_ListId is the slot index, which matches the m_ListData index that
                    // _openGetPresent reads.
                    parts.m_ListId = index;
                    parts.Setting(data.m_UserPresent);
                    // The handler is named by a string, so renaming _openGetPresent breaks this
                    // binding without a compile error.
                    NGUIEventDelegate del = new NGUIEventDelegate(this, "_openGetPresent");
                    parts.SetDelegate(del);
                }
            }
            else
            {
                material.SetActive(false);
            }
        });
        // Scrolls back to the top after every rebind.
        m_ScrollView.ResetPosition();
    }

    #region プレゼント機能

    /// <summary>
    /// ページを更新する
    /// </summary>
    /// <param name="i_Page">ページ数</param>
    public void ChangePage(int i_Page) 
    {       

        if (null != m_ReqGetPresent) 
        {
            // The offset comes from m_Pager.now, so callers set m_Pager.now before calling, as the
            // receive handlers do. Example: page 1 at 50 per page requests from offset 50.
            int offset = this._getOffset(m_Pager.now, m_DisplayAtPage);
            m_ReqGetPresent.Request(m_SortState, offset, (reqComponent) => 
            {
                NReq_presents_get_present.ResponseData response = reqComponent.ResponseData;
                this.PageUpdate(response);
            });
        }
    }

    /// <summary>
    /// プレゼントの全受け取り
    /// </summary>
    public void OnReceiveAllClick()
    {
        UIModalGeneralPurpose m = null;
        int receiveNum = 0;
        // receiveNum becomes the number of entries shown on this page. It fills the confirmation
        // text and feeds the last-page test.
        m_Materials.Do((mat) => 
        {
            if (mat.gameObject.activeSelf) {
                receiveNum++;
            }
        });

        
        m = m_ModalManager.gameObject.GetComponent<UIModalGeneralPurpose>();
        string strConfirmText = TextGet.GetText(StringTableKeys.KEY.presentbox_modal_get_multiple_confirm);
        m.Confirm
        (
            string.Format( strConfirmText, receiveNum.ToString()),
            (bool e) =>
            {
                if (e == true)
                {
                    bool bLastPage = this._isLastPresent(receiveNum); // リクエスト前に判定、リクエスト後では楽観的に残りなしを指定できない
                    bool bReload = false;
                    // Uses the plain blocker and the loading indicator, both closed at the start
                    // of the response callback.
                    InteractionBlocker.Start( );
                    MLLoading.Show(false);
                    m_ReqReceivePresent = new NReq_presents_receive_present();

                    m_ReqReceivePresent.start( 0, m_SortState, this._getOffset(m_Pager.now, m_DisplayAtPage),
                    new NReq_presents_receive_present.callbackIsDone( (NReq_presents_receive_present.ResponseData res) =>
                    {
                        InteractionBlocker.End( );
                        MLLoading.Hide(false);

                        NReq_presents_receive_present.ResponseData response = res;
                        if( null != response )
                        {
                            if( false == ErrorCheck.ResponceErrorCheck( response.header, true ) )
                            {
                                if( 0 < response.total )
                                {
                                    // 1件もない場合の表示されたままの処置
                                    if (bLastPage && 0 < m_Pager.now)
                                    {
                                        m_Pager.now -= 1;
                                        bReload = true;
                                    }
                                }
                                AppUtility.SetUserData( res.user_param, res.user_character_weapon,
                                res.user_character_armor, res.user_tool, res.user_tank, res.user_tank_base,
                                res.user_tank_parts, res.user_tank_other, res.user_tank_shell, res.user_get_item );

                                m.Alert(
                                    string.Format(TextGet.GetText(StringTableKeys.KEY.presentbox_modal_get_multiple), receiveNum),
                                    () => { if (bReload) { ChangePage(m_Pager.now); } else { PageUpdate(response); } }, UIModalCallbackTiming.OnCloseStarted, UIModalGeneralPurposeFlags.Default
                                );
                            }
                        }
                    }));
                }
            }
        ,
        UIModalCallbackTiming.Default,
        UIModalGeneralPurposeFlags.Default,
        false
        );
    }

    /// <summary>
    /// 表示するリストを変更する
    /// </summary>
    public void OnDisplayChange()
    {
        int[] sortBtnStates = this._getSortBtnStates();
        // Opens the sort modal with one state per kind from _getSortBtnStates. The chosen kind
        // number comes back in the callback.
        m_ModalManager.Open(m_SortModal).Args(sortBtnStates).Callback(
            (int sortNum) => 
            {
                // m_SortState is updated before the request so the new kind is sent. The current
                // page number is kept for the offset.
                this._sortList(sortNum);//ソート情報を更新

                //各種ソート条件APIを再送信
                int offset = this._getOffset(m_Pager.now, m_DisplayAtPage);
                m_ReqGetPresent.Request(m_SortState, offset, (resComp) => 
                {
                    // The page is rebuilt only when the response has no error.
                    if (!ErrorCheck.ResponceErrorCheck(resComp.ResponseData.header, true))
                    {
                        this.PageUpdate(resComp.ResponseData); // ページの更新
                    }
                });
            }
        );
    }
    #endregion

    #region メソッド内関数

    /// <summary>
    /// プレゼントをソート(リスト表示)
    /// </summary>
    /// <param name="i_SortNumber">ソート番号</param>
    private void _sortList(int i_SortNumber)
    {
        //プレゼントのソート処理
        switch (i_SortNumber)
        {
            // Each case sets the label and stores the kind. A number that matches no case leaves
            // both unchanged.
            case (int)MasterDataDefineLabel.IconKindType.ALL:
                m_TxSort.text = "ALL";
                m_SortState = (int)MasterDataDefineLabel.IconKindType.ALL;
                break;
            case (int)MasterDataDefineLabel.IconKindType.TANK_TOOL:
                m_TxSort.text = "TANK_TOOL";
                m_SortState = (int)MasterDataDefineLabel.IconKindType.TANK_TOOL;
                break;
            case (int)MasterDataDefineLabel.IconKindType.CHARACTER_WEAPON:
                m_TxSort.text = "人間装備";
                m_SortState = (int)MasterDataDefineLabel.IconKindType.CHARACTER_WEAPON;
                break;
            case (int)MasterDataDefineLabel.IconKindType.MATERIAL:
                m_TxSort.text = "素材";
                m_SortState = (int)MasterDataDefineLabel.IconKindType.MATERIAL;
                break;
            case (int)MasterDataDefineLabel.IconKindType.TANK_EQUIPMENT:
                m_TxSort.text = "戦車装備";
                m_SortState = (int)MasterDataDefineLabel.IconKindType.TANK_EQUIPMENT;
                break;
            case (int)MasterDataDefineLabel.IconKindType.GOLD:
                m_TxSort.text = "ゴールド";
                m_SortState = (int)MasterDataDefineLabel.IconKindType.GOLD;
                break;
            case (int)MasterDataDefineLabel.IconKindType.ANIMAL_WEAPON:
                m_TxSort.text = "アニマル装備";
                m_SortState = (int)MasterDataDefineLabel.IconKindType.ANIMAL_WEAPON;
                break;
            case (int)MasterDataDefineLabel.IconKindType.HELPER_PT:
                m_TxSort.text = "ヘルパーPT";
                m_SortState = (int)MasterDataDefineLabel.IconKindType.HELPER_PT;
                break;
            case (int)MasterDataDefineLabel.IconKindType.CHARACTER_TOOL:
                m_TxSort.text = "人間道具";
                m_SortState = (int)MasterDataDefineLabel.IconKindType.CHARACTER_TOOL;
                break;
            case (int)MasterDataDefineLabel.IconKindType.METAL_TICKET:
                m_TxSort.text = "メタルチケット";
                m_SortState = (int)MasterDataDefineLabel.IconKindType.METAL_TICKET;
                break;
            case (int)MasterDataDefineLabel.IconKindType.OTHER:
                m_TxSort.text = "その他";
                m_SortState = (int)MasterDataDefineLabel.IconKindType.OTHER;
                break;
        }
    }

    /// <summary>
    /// プレゼントが受け取るものが無いときのレイアウト処理
    /// </summary>
    private void _refleshNoPresentLayout()
    {
        // True only for a non-null, empty list; a null list does not count as empty.
        bool listEmpty = ( null != m_ListData && 0 >= m_ListData.Count );

        //プレゼントがないとき
        if (0 >= m_TotalPresent)
        {
            // With no presents at all, only the empty layout is shown, whatever kind is selected.
            m_PresentUI.SetActive(false);
            m_NoPresentUI.SetActive(true);
            return;
        }

        if( listEmpty )
        {
            // プレゼントはあるけど表示中の種類にはないとき
            if (m_SortState == (int)MasterDataDefineLabel.IconKindType.ALL)
            {
                // With ALL selected, an empty list means no presents, so the list UI is hidden.
                // For other kinds only the empty notice is turned on, and m_PresentUI keeps its
                // current state.
                m_PresentUI.SetActive(false);
                m_NoPresentUI.SetActive(true);
            }
            else
            {
                m_NoPresentUI.SetActive(true);
            }
        }
        else
        {
            //プレゼントを表示する
            m_PresentUI.SetActive(true);
            m_NoPresentUI.SetActive(false);
        }
    }

    /// <summary>
    /// リストデータの作成(プレゼント全情報取得用)
    /// </summary>
    /// <param name="i_ResGetPresent"></param>
    private void _createListData(NReq_presents_get_present.ResponseData i_ResGetPresent) 
    {
        if (null != i_ResGetPresent)
        {
            this._createListDataByUserPresent(i_ResGetPresent.user_present);
        }
        else {
            m_ListData = new List<ListDataBase>();

            // Builds 25 dummy presents, matching the counts Iintialize sets when there is no
            // response.
            Enumerable.Range(0, 25).Do((index) =>
            {
                PresentListData data = new PresentListData();
                data.m_UserPresent = DummyDataUtility.CreateUserPresent();
                m_ListData.Add(data);
            });

        }      
    }

    /// <summary>
    /// リストデータの作成(プレゼント個別情報取得用)
    /// </summary>
    /// <param name="i_UserPresents"></param>
    private void _createListDataByUserPresent(NR_parts_user_present[] i_UserPresents) 
    {
        // Replaces the list with one entry per element, in array order. An empty array gives an
        // empty list, which _refleshNoPresentLayout treats as nothing to show.
        m_ListData = new List<ListDataBase>();

        var count = i_UserPresents.Length;
        Enumerable.Range(0, count).Do((index) =>
        {
            PresentListData data = new PresentListData();
            data.m_UserPresent = i_UserPresents[index];
            m_ListData.Add(data);
        });  
    }

    /// <summary>
    /// オフセットを取得
    /// </summary>
    /// <param name="i_NowPage">ページ数</param>
    /// <param name="i_ParPage">ページごとの表示数</param>
    /// <returns></returns>
    private int _getOffset(int i_NowPage, int i_ParPage) 
    {
        // Example: page 2 at 50 per page gives offset 100.
        return i_NowPage * i_ParPage;
    }

    /// <summary>
    /// ソートの種類状態を取得
    /// </summary>
    /// <returns></returns>
    private int[] _getSortBtnStates() 
    {
        // Without per-kind data, ALL is marked selected and the ten other kinds are marked as
        // having presents.
        if (null == m_PresentByType)
        {
            return new int[] { (int)MasterDataDefineLabel.BtnCondition.SELECTED, (int)MasterDataDefineLabel.BtnCondition.HAVE_PRESENT, (int)MasterDataDefineLabel.BtnCondition.HAVE_PRESENT, (int)MasterDataDefineLabel.BtnCondition.HAVE_PRESENT, (int)MasterDataDefineLabel.BtnCondition.HAVE_PRESENT, (int)MasterDataDefineLabel.BtnCondition.HAVE_PRESENT, (int)MasterDataDefineLabel.BtnCondition.HAVE_PRESENT, (int)MasterDataDefineLabel.BtnCondition.HAVE_PRESENT, (int)MasterDataDefineLabel.BtnCondition.HAVE_PRESENT, (int)MasterDataDefineLabel.BtnCondition.HAVE_PRESENT, (int)MasterDataDefineLabel.BtnCondition.HAVE_PRESENT };
        }

        Dictionary<int, int> stateDic = new Dictionary<int, int>(); ;
        // Each of types 1 to 10 must appear exactly once: Dictionary.Add throws on a repeated
        // type, and the lookups below throw when one is missing. Types outside 1 to 10 are
        // ignored.
        m_PresentByType.Do((data) =>
        {
            switch (data.type) 
            {
                case 1:
                    stateDic.Add(1, this._getBtnState(1, data.number));
                    break;
                case 2:
                    stateDic.Add(2, this._getBtnState(2, data.number));
                    break;
                case 3:
                    stateDic.Add(3, this._getBtnState(3, data.number));
                    break;
                case 4:
                    stateDic.Add(4, this._getBtnState(4, data.number));
                    break;
                case 5:
                    stateDic.Add(5, this._getBtnState(5, data.number));
                    break;
                case 6:
                    stateDic.Add(6, this._getBtnState(6, data.number));
                    break;
                case 7:
                    stateDic.Add(7, this._getBtnState(7, data.number));
                    break;
                case 8:
                    stateDic.Add(8, this._getBtnState(8, data.number));
                    break;
                case 9:
                    stateDic.Add(9, this._getBtnState(9, data.number));
                    break;
                case 10:
                    stateDic.Add(10, this._getBtnState(10, data.number));
                    break;
            }
        });

        //すべて数分を取得
        stateDic.Add(0, this._getBtnState(0, m_TotalPresent));

        // Index 0 is ALL, computed from m_TotalPresent, and indexes 1 to 10 follow the type
        // numbers. This gives eleven states in the order the sort modal receives them.
        int[] output = new int[] { stateDic[0],stateDic[1],stateDic[2],stateDic[3],stateDic[4],stateDic[5],stateDic[6],stateDic[7],stateDic[8],stateDic[9],stateDic[10] };

        return output;
    }

    /// <summary>
    /// ソートボタンの状態取得
    /// </summary>
    /// <param name="type">種類</param>
    /// <param name="i_Num">数値</param>
    /// <returns></returns>
    private int _getBtnState(int type, int i_Num)
    {
        // Example: with m_SortState 3, type 3 with 5 presents is SELECTED and type 4 with 2
        // presents is HAVE_PRESENT. Any type with 0 presents is NO_PRESENT, even when it is
        // selected.
        if (0 < i_Num)
        {
            if (type == m_SortState)
            {
                return (int)MasterDataDefineLabel.BtnCondition.SELECTED;
            }
            else
            {
                return (int)MasterDataDefineLabel.BtnCondition.HAVE_PRESENT;
            }
        }
        else
        {
            return (int)MasterDataDefineLabel.BtnCondition.NO_PRESENT;
        }
    }

    /// <summary>
    /// Rounds m_TypeTotalPresent / m_DisplayAtPage up and never returns less than 1. Example: 120
    /// presents at 50 per page gives 2 with remainder 20, so 3 pages; 0 presents gives 1 page.
    /// </summary>
    protected override int _getMaxPage()
    {
        //表示ページの最大数を更新
        int maxPage = m_TypeTotalPresent / m_DisplayAtPage;
        int remnant = m_TypeTotalPresent % m_DisplayAtPage;

        if (0 < remnant)
        {
            maxPage++;
        }

        //0ページに対処
        if (0 >= maxPage)
        {
            maxPage = 1;
        }

        return maxPage;
    }

    private void _updateTxPresentNum()
    {
        // Example: 37 presents shows "37/999".
        m_TxPresentNumber.text = m_TotalPresent.ToString() + "/" + PRESENT_BOX_MAX.ToString();
    }
    
    /// <summary>
    /// True when receiving i_ReceiveNum presents leaves none at or past the current page's offset,
    /// meaning the page would be empty.
    /// </summary>
    private bool _isLastPresent(int i_ReceiveNum)
    {
        int currentIndex = this._getOffset(m_Pager.now, m_DisplayAtPage);
        int otherIndex = m_TotalPresent - (currentIndex + i_ReceiveNum);
        if (otherIndex <= 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    #endregion

    #region リストデータ
    /// <summary>
    /// List entry that wraps one server present record. Destory drops the reference before the base
    /// cleanup.
    /// </summary>
    public class PresentListData : ListDataBase 
    {
        public NR_parts_user_present m_UserPresent = null;


        public override void Destory()
        {
            m_UserPresent = null;
            base.Destory();
        }
    }
    #endregion
     
    #endregion
}
