// My page and facilities (Panel_ControlRoom, Panel_Facilities: the operator's lines, then the button's scene) and
// try-on (the fitting panels' before/after stats: a shop armour the user doesn't own against the character stat
// model, a chassis against the tank's status).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class MyPageFacilitiesTryOnTests
{
    readonly GameSession s;
    public MyPageFacilitiesTryOnTests(GameSession s) { this.s = s; FacilityLogin.Ensure(s); }

    static T Child<T>(Component parent, string name) where T : Component
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    // Panel_Facilities and Panel_ControlRoom (the my page's own buttons): the panel shown by its manager as the my
    // page shows it (the top one with mypage/top's answer): the operator's clip made, the open completed with the panel's
    // opening line (and on the top panel the operator's touch action started), then a button's line and its scene.
    [Theory]
    [InlineData(typeof(Panel_Facilities), "OnBarClick", "MYPAGE_GO_BAR_BTN", "BarScene")]
    [InlineData(typeof(Panel_Facilities), "OnSalonClick", "MYPAGE_GO_SALOON_BTN", "SalonScene")]
    [InlineData(typeof(Panel_Facilities), "OnOfficeClick", "MYPAGE_GO_OFFICE_BTN", "HunterOfficeScene")]
    [InlineData(typeof(Panel_Facilities), "OnGarageClick", "MYPAGE_GO_GARAGE_BTN", "GarageScene")]
    [InlineData(typeof(Panel_Facilities), "OnShopClick", "MYPAGE_GO_PX_BTN", "ShopScene")]
    [InlineData(typeof(Panel_Facilities), "OnLaboClick", "MYPAGE_GO_LABO_BTN", "LaboScene")]
    [InlineData(typeof(Panel_ControlRoom), "OnFriendClick", "MYPAGE_GO_COMRADE_INFO_BTN", "ComradeScene")]
    public void AFacilityButtonHasTheOperatorSpeakThenChangesToItsScene(System.Type panelType, string handler, string timing, string scene)
    {
        var mst = new NReq_base_get_master_data();   // the lines as the title's master data load sets them
        mst.start("serif");
        FacilityLogin.Wait(s, mst.isDone);
        Global.param.master.SetMstSerifList(mst.getResponseData().serif);
        Boot.mst_bParamInitialize = true;   // as TitleScene's END_INIT_SP once master data and login are in
        string op = Global.param.user.user_detail.operator_id;
        NR_parts_mst_serif Line(string at) => mst.getResponseData().serif.Single(r => r.timing_id == at && r.relate_id == op);
        var line = Line(timing);
        s.RunUntil(() => !MLSceneManager.isChangingScene() && Object.FindObjectsOfType<MLSceneBase>().Any(b => b.name == Application.loadedLevelName), 3000);
        NReq_mypage_top.ResponseData top = null;
        MypageTopUtility.ExecMyPageTop((r, n) => top = r);   // as MyPageScene before it shows the top panel
        FacilityLogin.Wait(s, () => top != null);

        // The panel's parts as the my page's prefab wires them: its manager with the footer, the operator's dialogue manager
        // with its clip and window, a facility toggle button; the top panel's shortcut tray, badges and banners.
        var root = new GameObject("Panels");
        root.SetActive(false);
        GameObject Part(string name) => new GameObject(name) { transform = { parent = root.transform } };
        var panels = root.AddComponent<MLPanelManagerWithHF>();
        panels.m_Footer = Child<Panel_Footer>(root.transform, "Footer");
        var panel = (ML_UIPanelBase)Part(panelType.Name).AddComponent(panelType);
        panels.m_Panels.Add(panel);
        panelType.GetField("m_PanelManager").SetValue(panel, panels);
        panel.GetComponent<ML_UIPanelControler>().m_OnAfterShow.Add(new NGUIEventDelegate(panel, "AfterStartPanel"));
        var adv = Child<MLAdvManager>(panel, "Adv");
        panelType.GetField("m_AdvManager").SetValue(panel, adv);
        adv.m_CharaMc = Child<UICharaMovieClipBehaviour>(adv, "Chara");
        var window = Child<AdvWindowController>(adv, "Window");
        window.m_tx_message = Child<UILabel>(window, "Message");
        window.m_tx_name = Child<UILabel>(window, "Name");
        window.m_sp_bg = Child<UISprite>(window, "Bg");
        adv.m_AdvWindowController = window;
        var button = Child<UIButton>(panel, "Button");
        button.gameObject.AddComponent<UIToggle>().value = true;
        button.onClick.Add(new NGUIEventDelegate(panel, handler));
        if (panel is Panel_ControlRoom room)
        {
            room.m_ExData = top;
            room.m_ModalManager = FacilityLogin.ModalManager().GetComponent<UIModalManager>();
            room.m_ShortCutManager = Child<MLShortCutTrayManager>(room, "ShortCut");
            var list = room.m_ShortCutManager.m_ShortCutList = Child<ShortCutList>(Child<UIScrollView>(room.m_ShortCutManager, "Scroll"), "List");
            list.gameObject.AddComponent<UIGrid>();
            list.m_ScrollView = list.transform.parent.GetComponent<UIScrollView>();
            list.m_Prefab = Part("Row");
            list.m_ShortCutAction = Child<MLShortCutAction>(list, "Action");
            room.m_ShortCutManager.m_Blocker = Child<MLShortCutBlocker>(room.m_ShortCutManager, "Blocker");
            room.m_FriendBatch = Part("Friend"); room.m_MailBatch = Part("Mail"); room.m_PresentBatch = Part("Present");
            room.m_BannerManager = Child<MLInfoBannerManager>(room, "Banner");
            room.m_BannerManager.m_BannerLoader = Child<MLBannerTextureLoader>(room.m_BannerManager, "Loader");
            var banners = room.m_BannerManager.m_BannerChanger = Child<MLBannerChanger>(room.m_BannerManager, "Changer");
            banners.m_BannerA = Child<UITexture>(banners, "A"); banners.m_BannerB = Child<UITexture>(banners, "B");
        }
        Object.DontDestroyOnLoad(root);
        root.SetActive(true);
        int built = s.Scenes.Count;
        var thrown = new List<string>();   // what the operator's clip throws, from its load to its blinks once the panel is gone
        Application.LogCallback watch = (m, trace, t) => { if (trace != null && trace.Contains(nameof(UICharaMovieClipBehaviour))) thrown.Add(m); };
        Application.logMessageReceived += watch;
        try
        {
            // Shown: the operator's clip loads, the open completes, and once shown (AfterStartPanel) the panel's own line:
            // the facility list's, or the my page's greeting.
            panels.ShowPanel(0);
            var opening = Line(panelType == typeof(Panel_Facilities) ? "MYPAGE_GO_INSTALLATIONS" : "MYPAGE_TOP");
            Assert.True(s.RunUntil(() => panel.GetComponent<ML_UIPanelControler>().m_bEnable && window.m_tx_message.text == opening.message, 600), "the panel never opened with its line");
            Assert.Equal(panel is Panel_ControlRoom, adv.m_CharaMc.CharaTouchAction != null);

            button.SendMessage("OnClick");
            Assert.True(s.RunUntil(() => s.Scenes.Count > built, 3000), "no scene change");
            Assert.Equal(new[] { scene }, s.Scenes.Skip(built));
            Assert.Equal(line.message, window.m_tx_message.text);
            Assert.Equal(line.name, window.m_tx_name.text);
        }
        finally { Object.Destroy(root); }
        s.RunUntil(() => false, 170);   // the longest wait between blinks
        Application.logMessageReceived -= watch;
        Assert.Empty(thrown);
    }

    // The character stat model with one more armour worn.
    class Worn : MetalCharacterParam
    {
        public Worn(NR_parts_user_character c, NR_parts_user_character_armor extra) : base(c, Global.param.user.GetUserCharacterParamData(c.user_character_id), 0)
        {
            Init();
            if (extra != null) _UpdateParamEquipArmor(extra);
        }
    }

    [Fact]
    public void TryingOnAShopArmourShowsTheStatsTheCharacterWouldHaveWearingIt()
    {
        var list = new NReq_shop_get_shop_item();   // as CategoryItemListOfShopBuy
        list.start((int)MLConstantEnum.SHOP_TYPE.G, null, null);
        FacilityLogin.Wait(s, list.isDone);
        var armor = list.getResponseData().shop_item.Select(e => Global.param.master.GetMstCharacterArmorData(e.item_id, false))
            .First(a => a != null && Global.param.user.user_character_armor_list.Values.All(u => u.character_armor_id != a.character_armor_id));
        var ch = Global.param.user.user_character_list.Values.First();

        // As AvatarFittingUi.Init_Armor: the slot emptied, then the shop item's stats added to the "after" side.
        var util = AvatarDataUtil.Instance;
        var avatar = new AvatarEquipData();
        avatar.Init(ch);
        avatar.SetArmorData(0, armor.type);
        var before = util.GetWorkStatus(avatar);
        var after = util.GetWorkStatus(avatar);
        util.AddStatus(after, armor, 0, false);

        var dict = new Dictionary<object, object> { { "user_character_armor_id", 0L }, { "user_id", 0L }, { "user_character_id", ch.user_character_id },
            { "character_armor_id", armor.character_armor_id }, { "porting_character_armor_id", null } };
        foreach (var k in new[] { "porting_count", "helper_user_id", "enhance_num", "skill_level", "is_protect", "add_hit", "add_offense", "add_avoidance", "add_defense", "add_speed", "add_hp" })
            dict[k] = 0;
        var item = new NR_parts_user_character_armor();
        Assert.True(item.initialize(dict));
        var bare = new Worn(ch, null);
        var worn = new Worn(ch, item);

        // What StatusViewUi shows (hp_max, cparam) moves by what wearing the item adds in the stat model (bar doping aside).
        Assert.Equal(worn.hp_max - bare.hp_max, (int)(after.hp_max - before.hp_max));
        Assert.Equal(worn.defense - bare.defense, after.cparam.defense - before.cparam.defense);
        Assert.Equal(worn.perception - bare.perception, after.cparam.perception - before.cparam.perception);
        Assert.NotEqual(0, worn.defense - bare.defense);
    }

    // Tank try-on: the ticket shop's chassis tried on in the fitting panel (TankFittingUi), shown by its panel manager
    // as CharacterFittingListView.ViewCompareEquip does once the tank is picked. Once the tank is loaded the panel shows
    // "before" (the tank with its chassis slot emptied) and "after" (that plus the tried-on chassis unenhanced), ends the
    // loading and reports ready; its list (LO-03-equipChangeList rows) holds the tank's own chassis, and clicking that row
    // shows the tank as it stands on the "before" side.
    [Fact]
    public void TryingOnAChassisShowsTheTankWithThatChassis()
    {
        TankDataUtil.Instance.IndexDataClean();
        TankDataUtil.Instance.LoadAllUserData();
        long tank = Global.param.user.GetUserMainTeam().leader_user_tank_id;
        var own = Global.param.user.GetUserTankBaseData(Global.param.user.GetUserTankData(tank, true).user_chassis_id, true);
        var shop = new NReq_shop_get_shop_item();
        shop.start((int)MLConstantEnum.SHOP_TYPE.MT, null, null);
        FacilityLogin.Wait(s, shop.isDone);
        var sold = shop.getResponseData().shop_item.First(e => e.item_property.table_type == 3 && ((NR_parts_mst_tank_base)e.item_property).type == own.master_data.type);

        var root = new GameObject("Fitting");
        root.SetActive(false);
        Object.DontDestroyOnLoad(root);
        var panels = root.AddComponent<ML_PanelManager>();
        var ui = Child<TankFittingUi>(root.transform, "TankFitting");
        panels.m_Panels.Add(ui);
        ui.fittingPanelManager = panels;
        EquipChangeGeneralItemData Row() => Object.Instantiate(Resources.Load<GameObject>("Data/NGUI/Prefabs/03_formation/LO-03-equipChangeList"), ui.transform).GetComponent<EquipChangeGeneralItemData>();
        ui.equipdDataItem = Row(); ui.selectDataItem = Row(); ui.equipdDataItem_modelView = Row();
        ui.beforeStatusView = Child<StatusViewUi>(ui, "Before");
        ui.afterStatusView = Child<StatusViewUi>(ui, "After");
        UILabel Sp(StatusViewUi view) => Child<UILabel>(Child<EquipParamView>(view, "Status"), "SP");   // the status window's first figure
        UILabel before = Sp(ui.beforeStatusView), after = Sp(ui.afterStatusView);
        ui.nameLabel = Child<UILabel>(ui, "Name"); ui.tankTypeLabel = Child<UILabel>(ui, "Type"); ui.itemNumber = Child<UILabel>(ui, "Price");
        ui.mtButton = Child<UIButton>(ui, "BuyMT");
        ui.itemViewArea = Child<UIGrid>(ui, "List").transform;
        ui.dummyToggle = Child<UIToggle>(ui, "Dummy");
        ui.modalManagerForItemDetail = Child<UIModalItemDetailPack>(ui, "Detail");
        var viewer = Child<ModelViewUi>(root.transform, "ModelView");
        viewer.viewCamera = Child<Camera>(viewer, "Camera");
        ui.modelViewersObject = viewer.gameObject;
        var list = Child<CategoryItemListOfShopBuy>(root.transform, "ShopList");   // the shop's list the row comes from, not shown here
        list.type = MLConstantEnum.SHOP_TYPE.MT;
        list.gameObject.SetActive(false);
        s.RunUntil(() => !MLSceneManager.isChangingScene());
        root.SetActive(true);
        InteractionBlocker.Reset(); MLLoading.Reset();   // as the title scene's start does (the tests log in without it)
        ui.m_ExData = new FittingData(new CategoryItemElementDataForShopBuyItem(sold, list), null) { characterID = TankAssemblerAPI.GetTankData(tank).id };
        panels.ShowPanel(0);
        Assert.True(s.RunUntil(() => ui.GetComponent<ML_UIPanelControler>().m_bEnable && !InteractionBlocker.active && !MLLoading.active, 600), "the panel never became usable");

        var chassis = (NR_parts_mst_tank_base)sold.item_property;
        int stands = (int)TankDataUtil.Instance.GetWorkStatus(tank).hp_max;
        Assert.NotEqual(0, chassis.sp);
        Assert.True(int.Parse(before.text) < stands);
        Assert.Equal(int.Parse(before.text) + chassis.sp, int.Parse(after.text));
        var row = ui.itemViewArea.GetComponentsInChildren<EquipChangeGeneralItemData>().Single();
        Assert.Equal(own.user_tank_base_id.ToString(), row.myId);
        row.button.SendMessage("OnClick");
        Assert.Equal(stands, int.Parse(before.text));
        Object.Destroy(root);
    }
}
