// J5/J6 my page and facilities (Panel_ControlRoom, Panel_Facilities: the operator's lines, then the button's scene) and
// J27 try-on (the fitting panels' before/after stats: a shop armour the user doesn't own against the character stat
// model, a chassis against the tank's status).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class J06J27Tests
{
    readonly GameSession s;
    public J06J27Tests(GameSession s) { this.s = s; FacilityLogin.Ensure(s); }

    static T Child<T>(Component parent, string name) where T : Component
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    // J6 (Panel_Facilities) and J5 (Panel_ControlRoom, the my page's own buttons): the panel's opening line, then a button's.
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

        // The panel's parts as its prefab wires them: the operator's dialogue manager and window, a facility toggle button.
        var root = new GameObject(panelType.Name);
        root.SetActive(false);
        var panel = (MonoBehaviour)root.AddComponent(panelType);
        var adv = root.AddComponent<MLAdvManager>();
        panelType.GetField("m_AdvManager").SetValue(panel, adv);
        var window = Child<AdvWindowController>(adv, "Window");
        window.m_tx_message = Child<UILabel>(window, "Message");
        window.m_tx_name = Child<UILabel>(window, "Name");
        window.m_sp_bg = Child<UISprite>(window, "Bg");
        adv.m_AdvWindowController = window;
        var button = Child<UIButton>(panel, "Button");
        button.gameObject.AddComponent<UIToggle>().value = true;
        button.onClick.Add(new NGUIEventDelegate(panel, handler));
        Object.DontDestroyOnLoad(root);
        root.SetActive(true);
        adv.Initialize();
        try
        {
            // The panel's own line once it is shown (AfterStartPanel): the facility list's, or the my page's greeting.
            panelType.GetMethod("AfterStartPanel").Invoke(panel, null);
            var opening = Line(panelType == typeof(Panel_Facilities) ? "MYPAGE_GO_INSTALLATIONS" : "MYPAGE_TOP");
            Assert.True(s.RunUntil(() => window.m_tx_message.text == opening.message, 600), "no opening line");

            int built = s.Scenes.Count;
            button.SendMessage("OnClick");
            Assert.True(s.RunUntil(() => s.Scenes.Count > built, 3000), "no scene change");
            Assert.Equal(scene, s.Scenes[built]);
            Assert.Equal(line.message, window.m_tx_message.text);
            Assert.Equal(line.name, window.m_tx_name.text);
        }
        finally { Object.Destroy(root); }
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

    // J27 tank try-on: the ticket shop's chassis tried on in the fitting panel (TankFittingUi), shown by its panel manager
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
