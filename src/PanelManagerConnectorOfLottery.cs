/*
 * Runs the lottery shop screen. On start it requests gacha lists of types 1 and 2 and builds
 * MasterGachaData from them. It then shows the boot sub-panel, sets up the pager (jumping to a
 * shortcut gacha if one is pending), loads one banner texture per entry and refreshes the counters
 * and frame. The pager index picks the current entry through targetParam, which the buy, lineup
 * and history actions read. Each buy coroutine waits on a confirmation modal, sends the exec
 * request, stores the returned user state and passes the response to the movie panel, while the
 * Goto methods switch subPanelManager to the result panels.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using UniLinq;

public class PanelManagerConnectorOfLottery : PanelManagerConnectorForCoroutine
{
    public ML_PanelManager subPanelManager;
    public UIModalItemDetailPack detailModalManager;

    [Header("Button")]
    public LotteryBuyButton lottery01;
    public LotteryBuyButton lottery11;
    public LotteryBuyButton lotteryVoice;

    [Header("Text")]
    public UILabel store;
    public UILabel metalTickets;
    public UILabel exchangeTickets;

    [Header("Frame")]
    public ML_UIPageChange pager;
    public UISprite newIcon;
    public UITexture frameImageMain;
    public UITexture frameImageSub;
    public Texture[] textures;
    /// <summary>
    /// Owns the loaded banner bundles. It is disposed before a new one is made in
    /// UIPanelControlerStart, and again in OnDestroy.
    /// </summary>
    AssetBundleManager2 m_abm;
    /// <summary>
    /// Request ids in the same order as master.dataList, so m_abm_ids[i] yields textures[i] for
    /// entry i.
    /// </summary>
    List<int> m_abm_ids;

    [Header("SubPanel")]
    [SerializeField]
    ML_UIPanelBase nonePanel;
    [SerializeField]
    LotteryResultMovie moviePanel;
    [SerializeField]
    LotteryResultSingle resultSinglePanel;
    [SerializeField]
    LotteryResultAll resultAllPanel;
    [SerializeField]
    LotteryResultView resultViewPanel;

    [Header("Prefab")]
    public MetalShopModalBuyMTTop buyTicketModal;
    public MetalShopModalLotteryLog lotteryLog;
    public MetalShopModalLineUp lineup;
    public MetalShopModalLotteryBuy buyLottery;

    // Model
    public MasterGachaData master;

    /// <summary>
    /// Comma-separated voice pack ids won by the last draw; empty when it won none.
    /// </summary>
    public string voiceIds = string.Empty;

    /// <summary>
    /// WebView関連.
    /// </summary>
    WebViewManager m_WebViewManager;

    /// <summary>
    /// The entry the pager currently shows. It is only usable after UIPanelControlerStart has built
    /// master and set pager.max and pager.now.
    /// </summary>
    public MasterGachaData.Data targetParam
    {
        get
        {
            return master.dataList[pager.now];
        }
    }
    protected override IEnumerator<YieldInstruction> UIPanelControlerStart()
    {
        // With no user or user_param, nothing is requested and master stays unset, so the handlers
        // that read targetParam cannot work yet.
        if (Global.param.user != null && Global.param.user.user_param != null)
        {
            var responseParam = new List<NReq_gacha_get_gacha_list.ResponseData>();

            // Types 1 and 2 are fetched one after another, each awaited frame by frame, and their
            // responses reach master.Init in that order.
            var types = new int[] { 1, 2 };
            for (int i = 0; i < types.Length; ++i)
            {
                int type = types[i];
                var param = new NReq_gacha_get_gacha_list();
                param.start(type);
                while (!param.isDone())
                {
                    yield return new WaitForEndOfFrame();
                }
                var res = param.getResponseData();
                // The result of the error check is not used here, so each response is added to the
                // list whatever its header says.
                ErrorCheck.ResponceErrorCheck(res.header, true);
                responseParam.Add(res);
            }
            master = new MasterGachaData();
            master.Init(responseParam);

            // 開始パネルから表示
            int firstPanel = subPanelManager.m_BootNumber;
            subPanelManager.ShowPanel(firstPanel);
            while (subPanelManager.GetPanel(firstPanel).m_bBusy)
            {
                yield return new WaitForEndOfFrame();
            }

            // Pages run from 0 to Count-1; for example, three entries give max 3 and valid indexes
            // 0, 1 and 2.
            pager.max = master.dataList.Count;
            pager.now = 0;

            // When the screen is opened through an event or voice gacha shortcut, the page whose
            // gacha_id matches is selected. If several match, the last one wins; if none match,
            // the page stays at 0. The shortcut is then cleared so it is not applied again.
            if(Global.commParam.ShotCutOrder == ShotCutKind.MetalShop_Event_Gacha || Global.commParam.ShotCutOrder == ShotCutKind.MetalShop_Voice_Gacha)
            {
                master.dataList.Do((data, index) => {
                    if(Global.commParam.ShotCutGachaId == data.gacha.gacha_id)
                    {
                        pager.now = index;
                    }
                });

                Global.commParam.ShotCutOrder = ShotCutKind.None;
                Global.commParam.ShotCutGachaId = string.Empty;
            }

            // Releases bundles from an earlier start before new ones are requested.
            if (m_abm != null)
            {
                m_abm.Dispose();
                m_abm = null;
            }
            m_abm = new AssetBundleManager2();
            m_abm_ids = new List<int>();
            // One banner request is made per entry, and textures is sized to match so the two stay
            // index-aligned.
            textures = new Texture[master.dataList.Count];
            foreach(var data in master.dataList)
            {
                int abm_id = m_abm.Request("Data/NGUI/resouse/gachaBanner", data.gacha.banner, false, false);
                m_abm_ids.Add(abm_id);
            }
            // All requests must finish before GetObject is read. The loop yields null, so it
            // checks again every frame.
            while (m_abm.IsLoading())
            {
                yield return null;
            }
            for(int i = 0; i < textures.Length; ++i)
            {
                // The as cast leaves null in the slot if the loaded object is not a Texture.
                textures[i] = m_abm.GetObject(m_abm_ids[i]) as Texture;
            }

            // RefleshAll is stepped by hand so its yields pass through this coroutine.
            var reflesh = RefleshAll();
            while (reflesh.MoveNext())
            {
                yield return reflesh.Current;
            }
        }
    }

    void OnDestroy()
    {
        if (m_abm != null)
        {
            m_abm.Dispose();
            m_abm = null;
        }
    }

    protected override IEnumerator<YieldInstruction> UIPanelControlerEnd()
    {
        yield break;
    }

    IEnumerator<YieldInstruction> RefleshAll()
    {
        RefleshGlobalParamView();
        RefleshFramePage();
        yield break;
    }

    public void RefleshGlobalParamView()
    {
        // Shows the warehouse item count over its capacity, for example "37/200".
        store.text = string.Format("{0}/{1}", Global.param.user.GetWarehouseContentsNum(), Global.param.user.user_detail.store_max);
        metalTickets.text = Global.param.user.user_param.mt_all.ToString();
        exchangeTickets.text = Global.param.user.user_param.voice_ticket.ToString();
    }

    public void ChangeFramePage()
    {
        RefleshFramePage();
    }

    public void RefleshFramePage()
    {
        // Cross-fade: the old main texture moves to the sub image, whose TweenAlpha is reset to
        // factor 0 and played forward. The main image gets the new page's texture on the next
        // update.
        frameImageSub.mainTexture  = frameImageMain.mainTexture;
        var tweenAlpha = frameImageSub.GetComponent<TweenAlpha>();
        tweenAlpha.value = 1.0f;
        tweenAlpha.tweenFactor = 0.0f;
        tweenAlpha.PlayForward();
        MLDelayFunc.RunNextUpdate(() =>
        {
            // pager.now is read when this delayed call runs, not when it is scheduled.
            frameImageMain.mainTexture = textures[pager.now];
        });

        var nextAnimation = newIcon.GetComponent<TweenAlpha>();
        Action action = nextAnimation.PlayReverse;
        action();

        var param = targetParam;
        // An entry with no voice gacha shows the single and eleven buttons and hides the voice
        // ticket counter. An entry with one shows the single and voice buttons, clears the eleven
        // button and shows the counter.
        if(param.gachaVoice == null)
        {
            lottery01.SetParam(param.gacha01);
            lottery11.SetParam(param.gacha11);
            lotteryVoice.SetParam(null);
            exchangeTickets.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            lottery01.SetParam(param.gacha01);
            lottery11.SetParam(null);
            lotteryVoice.SetParam(param.gachaVoice);
            exchangeTickets.transform.parent.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 関連部分を引いてくる
    /// </summary>
    public void GotoNonePanel(int gacha_type)
    {
        // Fetches the list for one gacha type, updates prices in master, redraws the frame and
        // moves to the none panel. If the error check fails, the panel does not change, but the
        // blocker is still released.
        var param = new NReq_gacha_get_gacha_list();
        InteractionBlocker.Start();
        param.start(gacha_type, (res) =>
        {
            InteractionBlocker.End();
            var header = res.header;
            if(!ErrorCheck.ResponceErrorCheck(header, true))
            {
                master.UpdatePrice(res);
                RefleshFramePage();
    
                subPanelManager.PanelChangeByGameObject(nonePanel.gameObject);
            }
        });
    }

    /// <summary>
    /// 動画再生部分に持っていく処理
    /// </summary>
    public void GotoMoviePanel(NReq_gacha_exec_gacha.ResponseData res)
    {
        // Voice pack ids are joined with commas; for example, packs "a" and "b" give "a,b".
        voiceIds = res.user_voice_pack == null ? string.Empty : string.Join(",", res.user_voice_pack.Select(v => v.voice_pack_id).ToArray());
        // The movie panel receives the response together with the view panel before it is shown.
        moviePanel.SetParamBeforeStartPanel(res, resultViewPanel);
        subPanelManager.PanelChangeByGameObject(moviePanel.gameObject);
    }

    /// <summary>
    /// ガチャ結果（単発）部分に持っていく処理
    /// </summary>
    public void GotoResultSingle(NReq_gacha_exec_gacha.ResponseData res)
    {
        resultSinglePanel.SetParamBeforeStartPanel(res);
        subPanelManager.PanelChangeByGameObject(resultSinglePanel.gameObject);
    }

    /// <summary>
    /// ガチャ結果（11連）部分に持っていく処理
    /// </summary>
    public void GotoResultAll(NReq_gacha_exec_gacha.ResponseData res)
    {
        resultAllPanel.SetParamBeforeStartPanel(res);
        subPanelManager.PanelChangeByGameObject(resultAllPanel.gameObject);
    }

    /// <summary>
    /// The all-results panel has no back button of its own, so one is bound by hand: the back key
    /// then takes the prizes as the panel's accept button does.
    /// </summary>
    public void AddManualBackButton()
    {
        // The component check keeps repeated calls from adding a second binding, which would make
        // one back-key press run OnClickGet twice.
        if (resultAllPanel.GetComponent<UIBackKeyBinding>() == null)
        {
            var binding = resultAllPanel.gameObject.AddComponent<UIBackKeyBinding>();
            NGUIEventDelegate.Add(binding.actions, resultAllPanel.OnClickGet);
        }
    }

    /// <summary>
    /// ガチャ結果（アイテム見るやつ）部分に持っていく処理
    /// </summary>
    public void GotoViewPanel(NReq_gacha_exec_gacha.ResponseData res)
    {
        resultViewPanel.SetParamBeforeStartPanel(res);
        subPanelManager.PanelChangeByGameObject(resultViewPanel.gameObject);
    }

    /// <summary>
    /// 1回ガチャのボタンをクリックした時の処理
    /// </summary>
    public void OnClickOnceLottery()
    {
        StartCoroutine(OnClickOnceLotteryCoroutine());
    }
    /// <summary>
    /// UIButton.current is read before the first yield, so it is still the clicked button. Its pair
    /// is passed to the confirmation modal.
    /// </summary>
    public IEnumerator<YieldInstruction> OnClickOnceLotteryCoroutine()
    {
        VoiceUtility.PlayMetalShopLotteryVoice();

        bool buy = false;
        bool gate = true;
        var button = UIButton.current.GetComponent<LotteryBuyButton>();
        var flag = MetalShopModalLotteryBuy.TitleFlags.None;
        bool isLimited = false;
        if(isLimited)
        {
            flag = flag | MetalShopModalLotteryBuy.TitleFlags.Limited;
        }
        MetalShopScene.instance.modalManager.Open<MetalShopModalLotteryBuy>(buyLottery)
            .Args(flag, button.pair, targetParam.gacha.description, Global.param.user.user_param.mt_all)
            .Callback((b) => {
                buy = b;
                gate = false;
            
                RefleshGlobalParamView();
            });

        // Waits until the modal callback sets gate to false. buy holds the user's choice.
        while (gate)
        {
            yield return new WaitForEndOfFrame();
        }
        
        if(buy)
        {
            MLLoading.Show();
            InteractionBlocker.Start();

            var param = new NReq_gacha_exec_gacha();
            // Draws once at the single-draw price. The third argument is 1 here and 2 in the
            // exchange draw.
            param.start(targetParam.gacha.gacha_id, 1, 1, targetParam.gacha01.price);
            while(!param.isDone())
            {
                yield return new WaitForEndOfFrame();
            }
            var res = param.getResponseData();
            // On an "ng" status or a failed error check, the loading overlay and blocker are
            // released before leaving, so the screen stays usable.
            if ("ng" == res.header.status || ErrorCheck.ResponceErrorCheck(res.header, true))
            {
                MLLoading.Hide();
                InteractionBlocker.End();
                yield break;
            }
            // Global user state is updated from the response before any result is shown, and the
            // response is tied to its gacha definition.
            Global.param.user.SetUserParam(res.user_param);
            Global.param.user.SetUserGetItemList(res.user_get_item);
            Global.param.user.SetUserItems(res);
            res.SetMasterGacha(targetParam.gacha);

            // Any won voice packs are loaded first. The overlay and blocker are released, and the
            // movie started, only in the load callback.
            if(res.user_voice_pack != null)
            {
                var voices = new List<string>();
                foreach (var v in res.user_voice_pack)
                {
                    voices.Add(v.voice_pack_id);
                }
                AudioManager.AddVoices(voices, () => {
                    MLLoading.Hide();
                    InteractionBlocker.End();

                    GotoMoviePanel(res);
                });
            }
            else
            {
                MLLoading.Hide();
                InteractionBlocker.End();
            
                GotoMoviePanel(res);
            }
        }
    }

    /// <summary>
    /// 11回ガチの11回目ボタンをクリックした時の処理
    /// </summary>
    public void OnClickElevenTimesLottery()
    {
        StartCoroutine(OnClickElevenTimesLotteryCoroutine());
    }
    /// <summary>
    /// Same flow as the single draw, but with the eleven title flag, a count of 11 and the gacha11
    /// price. Voice packs are not loaded here.
    /// </summary>
    public IEnumerator<YieldInstruction> OnClickElevenTimesLotteryCoroutine()
    {
        VoiceUtility.PlayMetalShopLotteryVoice();

        bool buy = false;
        bool gate = true;
        var button = UIButton.current.GetComponent<LotteryBuyButton>();
        var flag = MetalShopModalLotteryBuy.TitleFlags.ElevenTimes;
        bool isLimited = false;
        if(isLimited)
        {
            flag = flag | MetalShopModalLotteryBuy.TitleFlags.Limited;
        }
        MetalShopScene.instance.modalManager.Open<MetalShopModalLotteryBuy>(buyLottery)
            .Args(flag, button.pair, targetParam.gacha.description, Global.param.user.user_param.mt_all)
            .Callback((b) => {
                buy = b;
                gate = false;
            
                RefleshGlobalParamView();
            });

        while (gate)
        {
            yield return new WaitForEndOfFrame();
        }
        
        if(buy)
        {
            MLLoading.Show();
            InteractionBlocker.Start();

            
            var param = new NReq_gacha_exec_gacha();
            param.start(targetParam.gacha.gacha_id, 11, 1, targetParam.gacha11.price);
            while(!param.isDone())
            {
                yield return new WaitForEndOfFrame();
            }
            var res = param.getResponseData();
            if ("ng" == res.header.status || ErrorCheck.ResponceErrorCheck(res.header, true))
            {
                MLLoading.Hide();
                InteractionBlocker.End();
                yield break;
            }
            Global.param.user.SetUserParam(res.user_param);
            Global.param.user.SetUserGetItemList(res.user_get_item);
            Global.param.user.SetUserItems(res);
            res.SetMasterGacha(targetParam.gacha);

            MLLoading.Hide();
            InteractionBlocker.End();

            GotoMoviePanel(res);
        }
    }
    /// <summary>
    /// 交換所の1回ガチャのボタンをクリックした時の処理
    /// </summary>
    public void OnClickExchangeLottery()
    {
        StartCoroutine(OnClickExchangeLotteryCoroutine());
    }
    /// <summary>
    /// Exchange draw: no lottery voice plays, the modal shows the voice ticket balance cast to int,
    /// and the request uses count 1, argument 2 and the voice gacha price. Won voice packs are
    /// loaded as in the single draw.
    /// </summary>
    public IEnumerator<YieldInstruction> OnClickExchangeLotteryCoroutine()
    {
        bool buy = false;
        bool gate = true;
        var button = UIButton.current.GetComponent<LotteryBuyButton>();
        var flag = MetalShopModalLotteryBuy.TitleFlags.ExchangeTicket | MetalShopModalLotteryBuy.TitleFlags.Voice;
        bool isLimited = false;
        if(isLimited)
        {
            flag = flag | MetalShopModalLotteryBuy.TitleFlags.Limited;
        }
        MetalShopScene.instance.modalManager.Open<MetalShopModalLotteryBuy>(buyLottery)
            .Args(flag, button.pair, targetParam.gacha.description, (int)Global.param.user.user_param.voice_ticket)
            .Callback((b) => {
                buy = b;
                gate = false;
            
                RefleshGlobalParamView();
            });

        while (gate)
        {
            yield return new WaitForEndOfFrame();
        }
        
        if(buy)
        {
            MLLoading.Show();
            InteractionBlocker.Start();

            var param = new NReq_gacha_exec_gacha();
            param.start(targetParam.gacha.gacha_id, 1, 2, targetParam.gachaVoice.price);
            while(!param.isDone())
            {
                yield return new WaitForEndOfFrame();
            }
            var res = param.getResponseData();
            if ("ng" == res.header.status || ErrorCheck.ResponceErrorCheck(res.header, true))
            {
                MLLoading.Hide();
                InteractionBlocker.End();
                yield break;
            }
            Global.param.user.SetUserParam(res.user_param);
            Global.param.user.SetUserGetItemList(res.user_get_item);
            Global.param.user.SetUserItems(res);
            res.SetMasterGacha(targetParam.gacha);

            if(res.user_voice_pack != null)
            {
                var voices = new List<string>();
                foreach (var v in res.user_voice_pack)
                {
                    voices.Add(v.voice_pack_id);
                }
                AudioManager.AddVoices(voices, () => {
                    MLLoading.Hide();
                    InteractionBlocker.End();

                    GotoMoviePanel(res);
                });
            }
            else
            {
                MLLoading.Hide();
                InteractionBlocker.End();
            
                GotoMoviePanel(res);
            }
        }
    }
    /// <summary>
    /// ラインアップを開く
    /// </summary>
    public void OnClickOpenLineup()
    {
        StartCoroutine(OnClickOpenLineupCoroutine());
    }
    /// <summary>
    /// The lineup request starts before the overlay and blocker are shown. Both are released once
    /// the request is done and before the modal opens.
    /// </summary>
    public IEnumerator<YieldInstruction> OnClickOpenLineupCoroutine()
    {
        var param = new NReq_gacha_get_gacha_lineup();
        param.start(targetParam.gacha.gacha_id);

        MLLoading.Show();
        InteractionBlocker.Start();

        while (!param.isDone())
        {
            yield return new WaitForEndOfFrame();
        }

        MLLoading.Hide();
        InteractionBlocker.End();

        var res = param.getResponseData();
        ErrorCheck.ResponceErrorCheck(res.header, true);
        // The modal receives the whole lineup response and the current gacha's type.
        MetalShopScene.instance.modalManager.Open<MetalShopModalLineUp>(lineup).Args(res, targetParam.gacha.type);
    }
    /// <summary>
    /// ガチャの履歴
    /// </summary>
    public void OnClickOpenBuyHistory()
    {
        StartCoroutine(OnClickOpenBuyHistoryCoroutine());
    }
    /// <summary>
    /// The history modal receives the full master along with the history response for the current
    /// gacha.
    /// </summary>
    IEnumerator<YieldInstruction> OnClickOpenBuyHistoryCoroutine()
    {
        VoiceUtility.PlayMetalShopLotteryHistoryVoice();

        var param = targetParam;

        var req = new NReq_gacha_get_gacha_history();
        req.start(param.gacha.gacha_id);

        MLLoading.Show();
        InteractionBlocker.Start();

        while (!req.isDone())
        {
            yield return new WaitForEndOfFrame();
        }

        MLLoading.Hide();
        InteractionBlocker.End();

        var res = req.getResponseData();
        MetalShopScene.instance.modalManager.Open<MetalShopModalLotteryLog>(lotteryLog).Args(master, res);
    }
    /// <summary>
    /// ご利用条件の表示
    /// </summary>
    public void OnClickOpenLaw()
    {
        // Only one web view at a time: the field is set here and cleared by the close callback or
        // the modal callback.
        if (m_WebViewManager != null)
        {
            return;
        }

        m_WebViewManager = WebViewManager.Instance;

        var infoUrlData = Resources.Load<WebUrlData>("Prefabs/9300_WebView/InfoUrlData");
        // The URL is written onto the loaded WebUrlData asset, built from the app host plus the
        // help path.
        infoUrlData.url = MLDebugHost.APP_HOST + "help/index3.php";

        m_WebViewManager.CloseCallBack = () =>
        {
            m_WebViewManager.end();
            m_WebViewManager = null;
        };

        var modalPassData = FindObjectOfType<UIModalManager>().Open<UIModalPassingDataForWebView>(UIStaticRoot.GetUIStaticObjectPool().m_ModalWebView);
        var newModal = modalPassData.Args(m_WebViewManager, infoUrlData).Callback(
            () =>
            {
                if (m_WebViewManager != null)
                {
                    m_WebViewManager = null;
                }
            });

        var panel = newModal.GetComponent<UIPanel>();
        // Depth 150 puts the web view modal at a fixed draw order among the NGUI panels.
        panel.depth = 150;
    }
    /// <summary>
    /// メタルの追加
    /// </summary>
    public void OnClickAddTickets()
    {
        // Counters are redrawn only when the ticket modal reports true.
        var modalManager = MetalShopScene.instance.modalManager;
        modalManager.Open<MetalShopModalBuyMTTop>(buyTicketModal).Args(modalManager, null)
            .Callback((b) => {
                if(b)
                {
                    RefleshGlobalParamView();
                }
            });
    }
}
