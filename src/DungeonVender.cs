/*
 * Runs the vending-machine modal. Processing loads the valid master items for
 * m_PassingData.m_MachineId into the goods slots, waits for the vendor animation to load, then
 * waits for the modal's scale animation before showing the default green prompt. A buy goes
 * through _onClickVenderButton, which disables the buttons and sends a request. On success it
 * applies the returned user data, shows the bought-item notice and plays the chance animation; a
 * hit also opens the hit-lottery modal. m_StateMashineTimer, advanced from Update, runs the
 * waiting steps. m_bCancel records whether a pending congrats message may still end on its own,
 * and _endLotteryAction is the only place the buttons are enabled again.
 */
using System.Collections;
using System.Collections.Generic;
using UniLinq;

using pumpkin;
using pumpkin.display;
using pumpkin.events;
using pumpkin.swf;

using UnityEngine;

public class DungeonVender : WaitOpenUIModal
{
    /* cache member */
    UIModalManager m_ModalManager;

    /* public member フィールド*/

    //show()引数扱いだから、なんでも好きなデータ渡せる
    public UIPassingDataForVender m_PassingData;

    //UIPassingDataForVenderから受け取っているもの
    private NR_parts_mst_machine m_MstMachine;
    //同じく、受け取っている
    private List<NR_parts_mst_machine_item> m_MstMachineItemList;

    /** 
    * 当たり演出のモーダル。
    * インスタンスを生成する側からUIPassingDataForVenderのm_Venderフィールドを介して受け取る
    * 受け取り方は、Prefab、<Modal>=<UIPassingDataForVender>
    */
    public UIPassingDataForHitLottery m_ModalHitLottery;

    public List<UIVenderGoods> m_GoodsList;   //常に6個を想定

    public UILabel m_PlayerGold;

    public UIVenderInfoBoard m_InfoBoard;

    public UIVenderBuyInfo m_BuyInfo;

    public UIVenderAnim m_VenderAnim;

    //戻るボタン(モーダルクローズボタン)の参照
    public UIButton m_BtnBack;

    private NReq_dungeon_buy_machine_item m_ReqBuyMachineItem;

    /// <summary>
    /// Starts false, is set true by every _endLotteryAction, and goes false again only while a
    /// hit's congrats message waits in _endCongrats. A buy or goods tap in that window ends the
    /// display early instead.
    /// </summary>
    private bool m_bCancel = false;

    /// <summary>
    /// Default prompt, shown when no goods is selected and whenever a lottery display ends.
    /// </summary>
    readonly string CTX_GREEN_MESSAGE   = "商品の詳細を知りたい場合は、画面上の商品をタップしてください。";

    /// <summary>
    /// Format string in which {0} is the item name and {1} the count; it is used for both bought
    /// items and lottery hits.
    /// </summary>
    readonly string CTX_BUY_INFO        = "{0}を{1}個手に入れました。";
    readonly string CTX_THANK_YOU       = "ありがとうございました。";
    readonly string CTX_CONGRATS        = "おめでとうございます！";

    /* スケールアニメーションとボード演出を待つ為に使用 */
    SimpleStateMachineWaitTimer m_StateMashineTimer = new SimpleStateMachineWaitTimer();

    /// <summary>
    /// Advances whichever step m_StateMashineTimer was last sent to with Goto.
    /// </summary>
    void Update()
    {
        m_StateMashineTimer.Update();
    }

    /// <summary>
    /// Idle step where the timer parks between phases.
    /// </summary>
    void _wait(bool i_bFiest){}

	protected override IEnumerator Processing()
	{
        // Parks the timer in the idle step before setup begins.
        m_StateMashineTimer.Goto(_wait, 0.0f);

        //キャッシュ
        m_ModalManager = GameObject.Find("Modal Manager").GetComponent<UIModalManager>();

        //BuyInfoボードを初期化して隠す
        m_BuyInfo.Init();

        //InfoBoardを初期化して隠す
        m_InfoBoard.Initialize();

        // If any master table or the slot list is missing, setup stops here with the boards hidden
        // and the slots untouched.
        if (Global.param.master == null)
        {
            yield break;
        }

        if (Global.param.master.mst_machine_list == null)
        {
            yield break;
        }

        if (Global.param.master.mst_machine_item_list == null)
        {
            yield break;
        }

        if (m_GoodsList == null)
        {
            yield break;
        }

        //データ取得
        m_MstMachine = Global.param.master.GetMstMachineData(m_PassingData.m_MachineId);

        m_MstMachineItemList = new List<NR_parts_mst_machine_item>();

        //アイテムリスト取得
        Global.param.master.mst_machine_item_list.Do(machineItem =>
        {
            // Keeps only this machine's items whose is_valid is 1 or more, so an entry with
            // is_valid 0 never gets a slot.
            if (m_PassingData.m_MachineId == machineItem.Value.machine_id && 1 <= machineItem.Value.is_valid)
            {
                m_MstMachineItemList.Add(machineItem.Value);
            }
        });

        //六つ並べるようにソート
        m_MstMachineItemList.Sort(_sortMstMachineItem);

        /*
         * 結果的に商品が六つ以下だった場合は、空っぽのスロットを置いておく
         */
        m_GoodsList.Do((venderGoods,index) => 
        {
            // Slots are filled in ascending `no` order. With 4 items, slots 0 to 3 get an item and
            // their index, and slots 4 and 5 get -1 and are set up empty. Items beyond the slot
            // count are not shown.
            if (index < m_MstMachineItemList.Count)
            {
                venderGoods.m_MyIndex = index;
                venderGoods.Setting(_onClickVenderButton, m_MstMachineItemList[index]);
            }
            else
            {
                venderGoods.m_MyIndex = -1;
                venderGoods.Setting(_onClickVenderButton, null);
            }
        });

        //「ゴールド」表記Labelに所持Gを表示
        if (null != m_PlayerGold)
        {
            AppUtility.SetGoldToLabel(m_PlayerGold);
        }

        // 自販機がチカチカピカパカしてるアニメーションの準備
        bool _gate = true;

        // 自販機チカチカピカパカアニメーションロード開始してからインスタンス生成→登場
        m_VenderAnim.Initialize(() => 
        {
            // ロード終了時コールバック
            m_VenderAnim.PlayDemo();
            // Cleared in the load-complete callback. The loop below yields one frame at a time
            // until then, so the scale wait only begins after the vendor clip exists.
            _gate = false;
        });

        while (_gate)
        {
            yield return null;
        }

        /* UIModal中央部分のアニメ */

        //まずは一呼吸
        yield return null;

        //1Fは待った方がいい
        //バックボタンの遷移の時、アニメって見えない。
        m_StateMashineTimer.Goto(_waitScaleAnim, 0.0f);
	}

    /// <summary>
    /// Polled on every timer update until each scale axis equals 1.0 exactly, which marks the end
    /// of the opening scale animation.
    /// </summary>
    void _waitScaleAnim(bool i_bFirst)
    {
        //スケールアニメーションの終了を待つ
        if (1.0f == gameObject.transform.localScale.x && 1.0f == gameObject.transform.localScale.y && 1.0f == gameObject.transform.localScale.z)
        {
            m_InfoBoard.SetTextToGreen(CTX_GREEN_MESSAGE);
            m_StateMashineTimer.Goto(_wait, 0.0f);
        }
    }

    /* methods はメソッド */

    //モーダルを閉じる
    public void OnCloseClick()
    {
        // Closing is ignored while a buy request is in progress.
        if( UIVenderGoods.m_bBuying ) { return; }

        //アニメーションに影響されずにすぐ閉じたいので
        m_InfoBoard.Initialize();

        GetComponent<UIModal>().Close();
    }

    /* private methods 他クラスから呼んでほしくないメソッド */
    int _sortMstMachineItem(NR_parts_mst_machine_item i_A, NR_parts_mst_machine_item i_B)
    {
        // Sorts in ascending order of no. For example, no 3 against no 5 returns -2, so 3 comes
        // first.
        return i_A.no - i_B.no;
    }

    /* 買い物周り */
    private void _onClickVenderButton(UIVenderGoods i_Goods)
    {
        // Buttons are disabled for the request and the chance animation.
        _setEnableBtn(false);

        // A hit's congrats message is still waiting. The display is ended now and the scrolling
        // board is reset before the new buy, and m_bCancel set true keeps _endCongrats from ending
        // it again. _endLotteryAction also enables the buttons here.
        if (m_bCancel == false)
        {
            m_bCancel = true;

            _endLotteryAction();

            //アニメーションに影響されずにすぐ商品情報の表示を変えたいので
            m_InfoBoard.Reset();
        }

        // Sent as the third request argument: unit price times item count, so price 100 and num 3
        // give 300.
        int num = i_Goods.MstMachineItem.price * i_Goods.MstMachineItem.num;

        m_ReqBuyMachineItem = new NReq_dungeon_buy_machine_item();
        //購入時
        m_ReqBuyMachineItem.start(i_Goods.MstMachineItem.machine_id, i_Goods.MstMachineItem.machine_item_id, num,
        (NReq_dungeon_buy_machine_item.ResponseData res) =>
        {
           // The block runs only when ResponceErrorCheck returns false, which the code treats as
           // success. Otherwise nothing below runs.
           if (!ErrorCheck.ResponceErrorCheck(res.header))
           {
               //■ 以下レスポンス成功時の処理
               //プレイヤーデータ更新
               Global.param.user.SetUserParam(res.user_param);

               //追加分
               if (res.user_character_weapon != null)
               {
                   Global.param.user.SetUserCharacterWeaponList(res.user_character_weapon);
               }

               if (res.user_character_armor != null)
               {
                   Global.param.user.SetUserCharacterArmorList(res.user_character_armor);
               }

               if (res.user_tank != null)
               {
                   Global.param.user.SetUserTankList(res.user_tank, false);
               }

               //追加分
               if (res.user_tank_base != null)
               {
                   Global.param.user.SetUserTankBaseList(res.user_tank_base);
               }

               if (res.user_tank_other != null)
               {
                   Global.param.user.SetUserTankOtherList(res.user_tank_other);
               }

               if (res.user_tank_parts != null)
               {
                   Global.param.user.SetUserTankPartsList(res.user_tank_parts);
               }

               if (res.user_tank_shell != null)
               {
                   Global.param.user.SetUserTankShellList(res.user_tank_shell);
               }

               if (res.user_tool != null)
               {
                   Global.param.user.SetUserToolList(res.user_tool);
               }
               //ここまで追加分

               if (res.user_get_item != null)
               {
                   Global.param.user.SetUserGetItemList(res.user_get_item);
               }

               AudioManager.PlaySE("se_044");

               //購入通知表示
               m_BuyInfo.StartDisplay(_getItemBuyInfo(i_Goods.MstMachineItem));
               m_InfoBoard.SetTextCenterGreen(CTX_THANK_YOU);

               // A non-null hit_item marks a lottery hit. PlayChance then takes the success
               // branch, and its callback opens the hit modal.
               bool _isLottery = false;

               if (res.hit_item != null)
               {
                   _isLottery = true;
               }

               m_VenderAnim.PlayChance(_isLottery, () =>
               {
                   //当たり演出
                   if (_isLottery)
                   {
                       // The hit message reuses CTX_BUY_INFO, filled with the master name of
                       // hit_item.item_id and with hit_item.item_num.
                       m_ModalManager.Open(m_ModalHitLottery).Args(_getHitLotteryInfo(res.hit_item.item_id, res.hit_item.item_num)).Callback(() =>
                       {
                           m_InfoBoard.SetTextCenterOrange(CTX_CONGRATS);

                           // With m_bCancel false, _endCongrats ends the display two seconds later
                           // unless a buy or goods tap sets it true first.
                           m_bCancel = false;
                           //何か落としたからめでたい
                           m_StateMashineTimer.Goto(_endCongrats, 2.0f);
                       });
                   }
                   else
                   {
                       //ただ購入完了
                       //更新
                       m_InfoBoard.SetTextToGreen(CTX_GREEN_MESSAGE);

                       _endLotteryAction();
                   }

                   // Runs after either branch once the chance animation has finished. It clears
                   // the shared buying flag and re-prices every slot against the player's current
                   // gold.
                   i_Goods.BuyComp();
                   _updateVenderButton();
               });

               // The gold label updates as soon as the response is applied, before the animation
               // ends.
               if (null != m_PlayerGold)
               {
                   AppUtility.SetGoldToLabel(m_PlayerGold);
               }
           }
         });
    }

    /* Onclick系 */
    public void onClickGoods()
    {
        // Selecting goods is ignored while a buy request is in progress.
        if (UIVenderGoods.m_bBuying) { return; }

        // Ends a pending congrats wait early, so a tap replaces the congrats message right away.
        if (false == m_bCancel)
        {
            m_bCancel = true;

            _endLotteryAction();
        }

        UIVenderGoods selected = null;

        // Looks for a toggled-on slot among the non-empty ones. If several are on, the last one in
        // list order wins.
        m_GoodsList.Do(goods =>
        {
            if (UIVenderGoods.GoodsState.empty == goods.state){ return; }

            if (goods.m_BtnSpGoods.value)
            {
                selected = goods;
            }
        });

        if (null == selected)
        {
            m_InfoBoard.SetTextToGreen(CTX_GREEN_MESSAGE);
            return;
        }

        m_InfoBoard.SetTextToOrenge(_getItemInfo(selected.MstMachineItem));
    }

    private string _getItemInfo(NR_parts_mst_machine_item i_MstGoods)
    {
        // For example, name "Potion", num 3 and price 100 give "Potion ×3 100G".
        string info = string.Empty;

        info = i_MstGoods.name;

        info += " ×" + i_MstGoods.num;

        info += " " + i_MstGoods.price + "G";

        return info;
    }

    private string _getItemBuyInfo(NR_parts_mst_machine_item i_MstGoods)
    {
        return string.Format(CTX_BUY_INFO, i_MstGoods.name, i_MstGoods.num.ToString());
    }

    private string _getHitLotteryInfo(string i_ItemId,int i_ItemNum)
    {
        IItemPropertyMaster _item = AppUtility.GetIItemPropertyMaster(i_ItemId);

        return string.Format(CTX_BUY_INFO, _item.name, i_ItemNum.ToString());
    }

    /// <summary>
    /// Timer step reached two seconds after the congrats message. If a click has already ended the
    /// display, it only goes idle.
    /// </summary>
    private void _endCongrats(bool i_bFirst)
    {
        if (m_bCancel)
        {
            m_StateMashineTimer.Goto(_wait, 0.0f);
            return;
        }

        _endLotteryAction();
    }

    /// <summary>
    /// Common ending for a lottery display, whether it finishes or is cut short by a buy or a goods
    /// tap. It is the only caller that re-enables the buttons.
    /// </summary>
    private void _endLotteryAction()
    {
        m_InfoBoard.SetTextToGreen(CTX_GREEN_MESSAGE);
        m_StateMashineTimer.Goto(_wait, 0.0f);
        m_bCancel = true;
        m_VenderAnim.PlayDemo();
        _setEnableBtn(true);
    }

    private void _updateVenderButton()
    {
        m_GoodsList.Do(goods =>
        {
            goods.UpdateVenderButton();
        });
    }

    /// <summary>
    /// The back button and every slot share the enabled flag, and each slot also clears its toggle
    /// selection.
    /// </summary>
    private void _setEnableBtn(bool i_bEnable)
    {
        m_BtnBack.isEnabled = i_bEnable;

        m_GoodsList.Do(goods =>
        {
            goods.SetEnableBtn(i_bEnable);
        });
    }
}
