// Characters, equipment, tanks, skills, teams and status through the game's own request, data and status
// classes, answered by the game server stand-in after the game's own start and a login.
using System;
using System.Linq;
using Xunit;

[Collection("game")]
public class PartyJobTests
{
    readonly GameSession s;
    public PartyJobTests(GameSession s) { this.s = s; }

    // The title's own start steps and login (FacilityLogin), then what the party scene does as it begins: the user's
    // avatars and tanks loaded into the data utilities.
    void EnterParty()
    {
        FacilityLogin.Ensure(s);
        AvatarDataUtil.Instance.LoadAllUserData();
        TankDataUtil.Instance.IndexDataClean();
        TankDataUtil.Instance.LoadAllUserData();
    }

    void Wait(Func<bool> done) => FacilityLogin.Wait(s, done);

    // A request the game sends with a completion callback, run until it calls back.
    void Call(Action<Action> request) { bool called = false; request(() => called = true); Wait(() => called); }

    static MLUserData User => Global.param.user;

    static T Child<T>(UnityEngine.Component parent, string name) where T : UnityEngine.Component
    {
        var go = new UnityEngine.GameObject(name);
        go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    static MetalTeamParam MainTeamStatus()
    {
        var team = new MetalTeamParam();
        team.Init(User.GetUserMainTeam());
        return team;
    }

    [Fact]
    public void CreateThenDeleteCharacter()
    {
        EnterParty();
        int count = User.user_character_list.Count;
        var make = new AvatarMakeData();
        make.Init();
        make.character_class = 110; make.gender = 2;
        bool ok = false, err = false;
        // As AvatarMakeTopUi: once made, the new member's photo is taken of its model (built from the art's placeholders).
        make.endCollback = () => AvatarDataUtil.Instance.GetPhoto(make.userCharacterId.ToString(), () => ok = true);
        make.endErrorCallback = () => err = true;
        // A name the server refuses (error 40) ends on the error callback and adds no one.
        make.name = "NameFarTooLongForIt";
        make.CreateCharacter();
        Wait(() => ok || err);
        Assert.True(err && !ok);
        Assert.Equal(count, User.user_character_list.Count);

        make.name = "Newbie"; err = false;
        make.CreateCharacter();
        Wait(() => ok || err);
        Assert.False(err);
        var made = User.GetUserCharacterData(make.userCharacterId, false);
        Assert.Equal("Newbie", made.name);
        Assert.NotNull(AvatarAssemblerAPI.GetAvatarData(made.user_character_id).photo);
        var init = Global.param.master.GetMstInitCharacterDataByGenderAndClass(2, 110, true);
        Assert.Equal(init.hp, User.GetUserCharacterParamData(made.user_character_id, true).hp_max);
        // The class's skills come held but not learnt (level 0), the rows the skill screen learns from.
        var classSkills = Global.param.master.mst_skill_list.Values.Where(m => m.character_class == 110).Select(m => m.skill_id).OrderBy(x => x);
        Assert.Equal(classSkills, User.GetUserCharacterSkillListByCharacterId(made.user_character_id).Where(k => k.skill_level == 0).Select(k => k.skill_id).OrderBy(x => x));

        // The new member joins the main team (PartyChangeUi's TeamingData); CharacterDalete offers every member but leaders.
        var main = User.GetUserMainTeam();
        var team = new TeamingData();
        team.Init(main.no);
        team.teamMembers[1] = made.user_character_id;
        Call(d => { team.endCollback = d; team.UpdateDB(); });
        Assert.Equal(made.user_character_id, User.GetUserMainTeam().member1_user_character_id);

        // CharacterDalete's delete: the request, then the character lists refilled from its answer, the teams merged and the
        // member's model data dropped.
        NReq_organizechar_delete_character.ResponseData res = null;
        new NReq_organizechar_delete_character().start(made.user_character_id, r => res = r);
        Wait(() => res != null);
        Assert.False(ErrorCheck.ResponceErrorCheck(res.header, false));
        User.user_character_list.Clear();
        User.SetUserCharacterList(res.user_character, true);
        User.SetUserTeamList(res.user_team, true);
        AvatarAssemblerAPI.AvatarsDatas.DeleteData(made.user_character_id.ToString());
        Assert.Null(User.GetUserCharacterData(made.user_character_id, false));
        Assert.Equal(count, User.user_character_list.Count);
        Assert.Equal(0, User.GetUserMainTeam().member1_user_character_id);
        Assert.NotNull(User.GetLeaderCharacterByMainTeam());

        // AnimalMakeUi's new animal: the animal preset (a name of the animal list, class 210), made with its class's first weapon.
        var animal = new AvatarMakeData();
        animal.Init(true);
        ok = err = false;
        animal.endCollback = () => AvatarDataUtil.Instance.GetPhoto(animal.userCharacterId.ToString(), () => ok = true);   // as AnimalMakeUi
        animal.endErrorCallback = () => err = true;
        animal.CreateCharacter();
        Wait(() => ok || err);
        Assert.False(err);
        var pet = User.GetUserCharacterData(animal.userCharacterId, true);
        var petInit = Global.param.master.GetMstInitCharacterDataByGenderAndClass(0, (int)MLConstantEnum.CHARACTER_CLASS.CLASS_ANIMAL, true);
        Assert.Equal((animal.name, petInit.init_weapon_id_1), (pet.name, User.GetUserCharacterWeaponData(pet.user_weapon_id_1, true).character_weapon_id));
        Assert.NotNull(AvatarAssemblerAPI.GetAvatarData(pet.user_character_id).photo);
    }

    void Equip(AvatarEquipData equip, long weapon)
    {
        equip.user_weapon_id[0] = weapon;
        Call(d => { equip.endCollback = d; equip.UpdateDB(); });
    }

    [Fact]
    public void EquipWeaponChangesEquipmentAndStats()
    {
        EnterParty();
        var leader = User.GetLeaderCharacterByMainTeam();
        long gun = leader.user_weapon_id_1;
        int gunOffense = User.GetUserCharacterWeaponData(gun, true).master_data.offense;
        int offense = MainTeamStatus().leaderParam.offense;
        var equip = new AvatarEquipData();
        equip.Init(leader);

        Equip(equip, 0);
        Assert.Equal(0, User.GetUserCharacterData(leader.user_character_id, true).user_weapon_id_1);
        Assert.Equal(offense - gunOffense, MainTeamStatus().leaderParam.offense);
        // The weapon list the equip screen offers: the free gun, not the animal-only weapon the user also holds.
        AvatarDataUtil.Instance.DeleteEquipChath();
        var offered = AvatarDataUtil.Instance.GetNoEquipedWeaponDatas(equip, 0);
        Assert.Contains(offered, w => w.user_character_weapon_id == gun);
        Assert.DoesNotContain(offered, w => w.master_data.type != 1);

        Equip(equip, gun);
        Assert.Equal(gun, User.GetUserCharacterData(leader.user_character_id, true).user_weapon_id_1);
        Assert.Equal(offense, MainTeamStatus().leaderParam.offense);
    }

    [Fact]
    public void TankEquipRenameAndColour()
    {
        EnterParty();
        var tank = User.GetUserMainTeam().leader_user_tank_id;
        var other = User.user_tank_other_list.Values.First().user_tank_other_id;
        string name = User.GetUserTankData(tank, true).name;
        void Fit(long id)
        {
            var equip = new TankEquipData(TankAssemblerAPI.GetTankData(tank).tankParam);
            equip.SetParts(id, MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT.ETC, 0);
            Call(d => { equip.endCollback = d; equip.UpdateDB(); });
        }

        Fit(other);
        Assert.Equal(other.ToString(), User.GetUserTankData(tank, true).user_other_id_list);
        Call(d => NReqWRAP.organizetank_rename_tank(tank, "Wolf", d));
        Assert.Equal("Wolf", User.GetUserTankData(tank, true).name);
        var decal = User.user_tank_decal_list.Values.First().tank_decal_id;
        string red = TankDataUtil.Instance.ColorConvarter(new UnityEngine.Color32(200, 10, 10, 255));
        Call(d => NReqWRAP.organizetank_set_tank_color(tank, red, decal, d));
        Assert.Equal((red, decal), (User.GetUserTankData(tank, true).color, User.GetUserTankData(tank, true).tank_decal_id));

        Fit(0);
        Call(d => NReqWRAP.organizetank_rename_tank(tank, name, d));
        // The tank's model data was built whole from its parts' masters (CheckAndLoadTankData): chassis and turret slots.
        Assert.NotNull(TankAssemblerAPI.GetTankData(tank).modelData.turretWeaponList);

        // The colour screen (TankColorChangeTopUi) as its panel manager shows it: the tank has a decal, so it opens on the
        // decal tab (TankDecalChangeUi), which lists the chassis's decals as DecalItemBase rows. A locked row's click
        // (UnlockDecal) confirms, spends the ticket of its decal type and rebuilds the list, the decal now owned.
        var root = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<UnityEngine.GameObject>("Prefabs/Common/NGUI/UIModalRoot"));
        root.name = "UI Root";   // the scene's, where the screen finds its confirm
        UnityEngine.Object.DontDestroyOnLoad(root);
        root.SetActive(false);
        var panels = root.AddComponent<ML_PanelManager>();
        var viewer = Child<ModelViewUi>(root.transform, "ModelView");
        viewer.viewCamera = Child<UnityEngine.Camera>(viewer, "Camera");
        viewer.zoomSlider = Child<UISlider>(viewer, "Zoom");
        viewer.zoomUiObj = viewer.zoomSlider.gameObject;
        var top = Child<TankColorChangeTopUi>(root.transform, "ColorChange");
        panels.m_Panels.AddRange(new ML_UIPanelBase[] { viewer, top });
        top.m_PanelManager = panels; top._ModelViewUi = viewer; top.modelViewersObject = viewer.gameObject;
        top.nameLabel = Child<UILabel>(top, "Name"); top.chassiseLabel = Child<UILabel>(top, "Chassis");
        top.colorChangeToggles = new[] { Child<UIToggle>(top, "Colour"), Child<UIToggle>(top, "Decal") };
        top.tabManager = Child<ML_PanelManager>(top, "Tabs");
        var tab = Child<TankDecalChangeUi>(top.tabManager, "DecalChange");
        top.tabManager.m_Panels.AddRange(new ML_UIPanelBase[] { Child<TankColorChangeUi>(top.tabManager, "ColourChange"), tab });
        tab.noneItemIcon = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<UnityEngine.GameObject>("Prefabs/0300_Party/DecalItemBase"), tab.transform).GetComponent<TankDecalItemData>();
        tab.scroll = Child<UIScrollView>(tab, "Scroll");
        tab.itemViewArea = Child<UIGrid>(tab.scroll, "Grid").transform;
        tab.dummyToggle = Child<UIToggle>(tab, "Dummy");
        root.SetActive(true);
        s.RunUntil(() => !MLSceneManager.isChangingScene());
        InteractionBlocker.Reset(); MLLoading.Reset();   // as the title scene's start does (the tests log in without it)
        top.m_ExData = new PartyPanalViewData(TankAssemblerAPI.GetTankData(tank).id, null, MLPartyPanelManager.ViewMode.LandShip);
        panels.ShowPanel(1);
        Func<TankDecalItemData[]> rows = () => tab.itemViewArea.GetComponentsInChildren<TankDecalItemData>();
        Wait(() => tab.GetComponent<ML_UIPanelControler>().m_bEnable && !InteractionBlocker.active);
        var locked = rows().First(r => r.lockMark.activeSelf);
        string unlocked = locked.myMstData.tank_decal_id;
        var ticket = User.GetUserToolData(locked.myMstData.decal_type_id);
        int tickets = ticket.num;
        locked.button.SendMessage("OnClick");
        root.GetComponentInChildren<UIModalPassingDataForGeneralConfirm>().CloseOK();
        Wait(() => User.user_tank_decal_list.Values.Any(u => u.tank_decal_id == unlocked) && !InteractionBlocker.active);
        Assert.Contains(rows(), r => r.myMstData.tank_decal_id == unlocked && r.myData != null && !r.lockMark.activeSelf);
        Assert.Equal(tickets - 1, User.user_tool_list[ticket.user_tool_id].num);

        // Left through Back and opened again once the tank has no decal (on the colour tab), the decal tab's Cancel goes
        // back to no decal, not to the decal the last opening showed; Decide then keeps the tank without one.
        var colour = (TankColorChangeUi)top.tabManager.m_Panels[0];
        colour.fastSelectSprite = Child<UIToggle>(colour, "First"); colour.colorSprites = new[] { Child<UISprite>(colour, "Slot") }.ToList();
        colour.colorSliders = "RGB".Select(c => Child<UISlider>(colour, c + "")).ToArray(); colour.colorSliderLabels = colour.colorSliders.Select(x => Child<UILabel>(x, "Label")).ToArray();
        while (panels.m_Panels.Count < 5) panels.m_Panels.Add(Child<ML_UIPanelBaseEmpty>(root.transform, "Config"));   // where Back and Decide go
        top.Back();
        root.GetComponentInChildren<UIModalPassingDataForGeneralConfirm>().CloseOK();
        Wait(() => false.Equals(panels.m_Panels[4].m_ExData) && !InteractionBlocker.active);
        Call(d => NReqWRAP.organizetank_set_tank_color(tank, red, "", d));
        top.m_ExData = new PartyPanalViewData(TankAssemblerAPI.GetTankData(tank).id, null, MLPartyPanelManager.ViewMode.LandShip);
        panels.PanelChangeByIndex(1);   // as the status screen opens it
        Wait(() => top.colorChangeToggles[0].value && !InteractionBlocker.active);
        top.ViewDecalWindow();
        Wait(() => tab.GetComponent<ML_UIPanelControler>().m_bEnable && !InteractionBlocker.active);
        tab.Cancel();
        top.Decide();
        Wait(() => true.Equals(panels.m_Panels[4].m_ExData) && !InteractionBlocker.active);
        Assert.Equal("", User.GetUserTankData(tank, true).tank_decal_id);
        UnityEngine.Object.Destroy(root);
    }

    // The tank set-up screen (TankSetUpTopUi) left through Back and opened again builds its preview tank anew: the
    // tabs' TankEquipData carries a live assembled tank each time, not the one Back destroyed.
    [Fact]
    public void TankSetUpScreenReopens()
    {
        EnterParty();
        var tank = User.GetUserMainTeam().leader_user_tank_id;
        var root = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<UnityEngine.GameObject>("Prefabs/Common/NGUI/UIModalRoot"));
        root.name = "UI Root";   // the scene's, where the screen finds its modals
        root.SetActive(false);
        UnityEngine.Object.DontDestroyOnLoad(root);
        var panels = root.AddComponent<ML_PanelManager>();
        var top = Child<TankSetUpTopUi>(root.transform, "TankSetUp");
        var status = Child<ML_UIPanelBaseEmpty>(root.transform, "Status");
        panels.m_Panels.AddRange(new ML_UIPanelBase[] { top, status });
        top.m_PanelManager = panels;
        top.tabManager = Child<ML_PanelManager>(top, "Tabs");
        for (int i = 0; i < 3; i++) top.tabManager.m_Panels.Add(Child<ML_UIPanelBaseEmpty>(top.tabManager, "Tab" + i));
        top.EquipBaseButtonToggle = Child<UIToggle>(top, "Base"); top.dummyToggle = Child<UIToggle>(top, "Dummy");
        top.nameLabel = Child<UILabel>(top, "Name"); top.tankTypeLabel = Child<UILabel>(top, "Type");
        root.SetActive(true);
        s.RunUntil(() => !MLSceneManager.isChangingScene());
        InteractionBlocker.Reset(); MLLoading.Reset();   // as the title scene's start does (the tests log in without it)
        void Open()
        {
            top.m_ExData = new PartyPanalViewData(tank.ToString(), status.gameObject, MLPartyPanelManager.ViewMode.LandShip);
            panels.ShowPanel(0);
            Wait(() => top.tabManager.m_Panels[0].m_ExData is TankEquipData && !InteractionBlocker.active);
            Assert.True(((TankEquipData)top.tabManager.m_Panels[0].m_ExData).setUp.myTank != null);
        }
        Open();
        top.Back();
        Wait(() => status.m_ExData != null && !InteractionBlocker.active);
        top.tabManager.m_Panels[0].m_ExData = null;
        Open();
        UnityEngine.Object.Destroy(root);
    }

    // AvatarSkillUi's learn path: a held skill not yet learnt (a level-0 row) opens the learn modal (UiSkillLevelUpModal),
    // whose OK learns it at the cost of its first level.
    [Fact]
    public void LearnSkillGivesLevel()
    {
        EnterParty();
        long id = User.GetLeaderCharacterByMainTeam().user_character_id;
        var held = User.GetUserCharacterSkillListByCharacterId(id).First(k => k.skill_level == 0);
        int cost = Global.param.master.GetMstSkillDetailDataByLevel(held.skill_id, 1, true).skill_point;
        int points = User.GetUserCharacterParamData(id, true).skill_point;
        var root = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<UnityEngine.GameObject>("Prefabs/Common/NGUI/UIModalRoot"));
        root.name = "UI Root";   // the scene's, where the modal finds its general-purpose alerts
        var modal = new UnityEngine.GameObject("Learn").AddComponent<UiSkillLevelUpModal>();
        foreach (var f in new[] { "userPtLabel", "needPtLabel", "skillUpTextLabel", "skillName", "finishLabel" })
            typeof(UiSkillLevelUpModal).GetField(f).SetValue(modal, new UnityEngine.GameObject(f).AddComponent<UILabel>());
        modal.skillIcon = new UnityEngine.GameObject("Icon").AddComponent<UISprite>();
        modal.confirmMode = new UnityEngine.GameObject("Confirm");
        modal.finishMode = new UnityEngine.GameObject("Finish");
        modal.Args(held);
        Assert.Equal(cost.ToString(), modal.needPtLabel.text);
        modal.OnClickOk();
        Wait(() => modal.finishMode.activeSelf);
        Assert.Equal(points - cost, User.GetUserCharacterParamData(id, true).skill_point);
        Assert.Equal(1, User.GetUserCharacterSkillData(held.user_character_skill_id, true).skill_level);
        UnityEngine.Object.Destroy(modal.gameObject);
        UnityEngine.Object.Destroy(root);
    }

    [Fact]
    public void TeamSetNameAndMain()
    {
        EnterParty();
        var main = User.GetUserMainTeam();
        int no = User.user_team_list.Values.Max(t => t.no) + 1;
        var team = new TeamingData();
        team.Init(no);
        team.teamMembers[0] = main.leader_user_character_id;
        team.teamTanks[0] = main.leader_user_tank_id;
        Call(d => { team.endCollback = d; team.UpdateDB(); });
        var made = User.user_team_list.Values.Single(t => t.no == no);
        Assert.Equal(main.leader_user_character_id, made.leader_user_character_id);

        team.Init(no);
        team.name = "Bravo";
        Call(d => { team.endCollback = d; team.ChangeName(); });
        Assert.Equal("Bravo", User.GetUserTeamData(made.user_team_id, true).name);

        Call(d => NReqWRAP.organizeteam_set_main_team(made.user_team_id, "", d));
        Assert.Equal(made.user_team_id, User.GetUserMainTeam().user_team_id);
        Call(d => NReqWRAP.organizeteam_set_main_team(main.user_team_id, "", d));
    }

    [Fact]
    public void StatusFromMasterAndUserRecords()
    {
        EnterParty();
        var status = MainTeamStatus();
        var c = User.GetLeaderCharacterByMainTeam();
        var p = User.GetUserCharacterParamData(c.user_character_id, true);
        var weapon = User.GetUserCharacterWeaponData(c.user_weapon_id_1, true).master_data;
        var armor = User.GetUserCharacterArmorData(c.user_upper_body_id, true).master_data;
        var chara = status.leaderParam;
        Assert.Equal(p.hp_max + weapon.hp + armor.hp, chara.hp_max);
        Assert.Equal(p.combat + weapon.offense + armor.offense, chara.offense);
        Assert.Equal(p.combat + weapon.defense + armor.defense, chara.defense);
        Assert.Equal(p.perception + p.combat + weapon.speed + armor.speed, chara.speed);

        var t = User.GetUserTankData(User.GetUserMainTeam().leader_user_tank_id, true);
        var cannon = User.GetUserTankPartsData(t.user_turret_weapon_id_1, true).master_data;
        Assert.Equal(chara.operation + cannon.offense, status.leaderTank.offense);
        int sp = new[] { t.user_chassis_id, t.user_turret_id, t.user_wheel_id }.Sum(b => User.GetUserTankBaseData(b, true).master_data.sp);
        Assert.Equal(sp, status.leaderTank.sp_max);

        // The roster as the character list shows it, by the game's own list and sort.
        var rows = PartyDataUtil.Instance.GetParamList(AvatarAssemblerAPI.AvatarsDatas.avatars);
        PartyDataUtil.Instance.SortDataItems(ref rows, (int)PartyDataUtil.SortType_Avatar.作成順, (int)PartyDataUtil.SortType_UpBot.降順);
        Assert.Equal(User.user_character_list.Keys.Where(k => User.user_character_list[k].helper_user_id == 0).OrderByDescending(k => k), rows.Select(r => r.l_id));
    }

    // MetalCharacterParam.DeSerialize restores each saved weapon into a new MetalCharacterWeaponParam. The weapon is the
    // test's own, not the user's knife (the garage's dismantle test takes that): a record of the weapon with a skill, added
    // to the user data as an answer that lists it adds it, and taken out at the end.
    [Fact]
    public void AWeaponRestoredFromSavedDataKeepsItsSkills()
    {
        EnterParty();
        var knife = Global.param.master.mst_character_weapon_list.Values.First(m => !string.IsNullOrEmpty(m.skill_id_1));
        long id = User.user_character_weapon_list.Keys.Max() + 1;
        var record = new System.Collections.Generic.Dictionary<object, object> { { "user_character_weapon_id", id }, { "user_id", 0L },
            { "user_character_id", null }, { "character_weapon_id", knife.character_weapon_id }, { "porting_character_weapon_id", null }, { "skill_level", 1 } };
        foreach (var k in new[] { "porting_count", "helper_user_id", "enhance_num", "is_protect", "add_hit", "add_offense", "add_avoidance", "add_defense",
            "add_speed", "add_hp", "add_bonus_attr_val_1", "add_bonus_attr_val_2", "add_bonus_type_val" })
            record[k] = 0;
        var w = new NR_parts_user_character_weapon();
        Assert.True(w.initialize(record));
        User.SetUserCharacterWeaponList(new[] { w });
        try
        {
            var held = new MetalCharacterWeaponParam(null, w);
            var restored = new MetalCharacterWeaponParam();   // as MetalCharacterParam.DeSerialize restores each saved weapon
            restored.DeSerialize(held.Serialize());
            Assert.NotEmpty(held.skill_list);
            Assert.Equal(held.skill_list.Count, restored.skill_list.Count);
        }
        finally { User.user_character_weapon_list.Remove(id); }
    }

    // MetalCharacterParam.DeSerialize reads back what Serialize wrote for a member without a tank (null tank data).
    [Fact]
    public void AMemberWithoutATankIsRestoredFromSavedData()
    {
        EnterParty();
        var c = User.GetLeaderCharacterByMainTeam();
        var restored = new MetalCharacterParam();
        restored.DeSerialize(new MetalCharacterParam(c, User.GetUserCharacterParamData(c.user_character_id, true), 0).Serialize());
        Assert.Null(restored.tank);
    }

    // MetalTankParam.UseTankOther: a safety amulet fitted to the tank (its effect spelt as the battle spells it) is used once.
    // The amulet is the test's own, added to the master and user data and taken out at the end.
    [Fact]
    public void ASafetyAmuletIsUsedOnce()
    {
        EnterParty();
        var mst = new System.Collections.Generic.Dictionary<object, object> { { "tank_other_id", "TO_AMULET" }, { "name", "Amulet" }, { "description", "" },
            { "tank_other_effect_id", "tank_safty_amulet" }, { "val", "0" } };
        foreach (var k in new[] { "type", "kind", "rarity", "is_disposable", "price", "sale_price", "mt", "attack_target_type", "attack_count_min",
            "attack_count_max", "store_use_flag", "map_use_flag", "battle_use_flag", "override_type" })
            mst[k] = 0;
        var amulet = new NR_parts_mst_tank_other();
        Assert.True(amulet.initialize(mst));
        Global.param.master.SetMstTankOtherList(new[] { amulet });
        long id = User.user_tank_other_list.Keys.Max() + 1;
        User.SetUserTankOtherList(new[] { DummyDataUtility.CreateUserTankOther(id, "TO_AMULET") });
        var ut = User.GetUserTankData(User.GetUserMainTeam().leader_user_tank_id, true);
        var fitted = typeof(NR_parts_user_tank).GetProperty("m_user_other_id_list", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        string was = ut.user_other_id_list;
        try
        {
            fitted.SetValue(ut, id.ToString());
            var tank = new MetalTankParam(ut, 0);
            Assert.True(tank.UseTankOther("tank_safty_amulet"));
            Assert.False(tank.UseTankOther("tank_safty_amulet"));
        }
        finally
        {
            fitted.SetValue(ut, was);
            User.user_tank_other_list.Remove(id);
            Global.param.master.mst_tank_other_list.Remove("TO_AMULET");
        }
    }

    // The team's status knows its leader: the member made from the team's leader slot, and no other.
    [Fact]
    public void TheTeamStatusKnowsItsLeader()
    {
        EnterParty();
        var team = MainTeamStatus();
        Assert.True(team.leaderParam.IsLeader());
        Assert.All(team.chara_list.Where(c => c != team.leaderParam), c => Assert.False(c.IsLeader()));
    }

    // MetalCharacterGeneralParam: taking off the worn jacket takes its defence off, and putting it back on restores it.
    [Fact]
    public void TakingOffArmourTakesItsDefenceOff()
    {
        EnterParty();
        var ch = User.GetLeaderCharacterByMainTeam();
        var jacket = User.GetUserCharacterArmorData(ch.user_upper_body_id, true);
        var status = new MetalCharacterGeneralParam();
        status.Init(ch);
        int worn = status.defense;
        status.ChangeParamEquipArmor(null, jacket);
        Assert.True(status.defense < worn);
        status.ChangeParamEquipArmor(jacket, null);
        Assert.Equal(worn, status.defense);
    }

    // TankBasePartSetUi (the tank set-up's base tab), its widgets as plain children: taking the turret off through the
    // change screen (whose remove row hands back an emptied row) puts the weapon the turret carried back among the spare
    // parts the change screen lists, as it puts back the turret.
    [Fact]
    public void TakingOffTheTurretPutsItsWeaponBackAmongTheSpareParts()
    {
        EnterParty();
        var util = TankDataUtil.Instance;
        long tankId = User.GetUserMainTeam().leader_user_tank_id, cannon = User.GetUserTankData(tankId, true).user_turret_weapon_id_1;
        var tank = TankAssemblerAPI.GetTankData(tankId);
        var setUp = new TankSetUp();
        setUp.Init(tank.id);
        var root = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<UnityEngine.GameObject>("Prefabs/Common/NGUI/UIModalRoot"));
        root.name = "UI Root";   // the scene's, where the screen finds its modals
        UnityEngine.Object.DontDestroyOnLoad(root);
        var panels = root.AddComponent<ML_PanelManager>();
        var ui = Widgets(Child<TankBasePartSetUi>(root.transform, "Base"));
        ui.chassisDataItems = Widgets(Child<EquipBasePartItemData>(ui, "Chassis"));
        ui.turretDataItems = Widgets(Child<EquipBasePartItemData>(ui, "Turret"));
        ui.chassisEquipItems = Enumerable.Range(0, 3).Select(i => Widgets(Child<EquipPartSlotItemData>(ui, "C" + i))).ToList();
        ui.turretEquipItems = Enumerable.Range(0, 3).Select(i => Widgets(Child<EquipPartSlotItemData>(ui, "T" + i))).ToList();
        ui.changeButtonObj.AddComponent<UIButton>();
        panels.m_Panels.AddRange(new ML_UIPanelBase[] { ui, Child<ML_UIPanelBaseEmpty>(root.transform, "Change") });
        ui.m_PanelManager = panels;
        ui.m_ExData = new TankEquipData(tank.tankParam) { setUp = setUp };
        s.RunUntil(() => !MLSceneManager.isChangingScene());
        InteractionBlocker.Reset(); MLLoading.Reset();   // as the title scene's start does (the tests log in without it)
        panels.ShowPanel(0, true);
        Wait(() => ui.turretEquipItems[0].myData != null && !InteractionBlocker.active);

        Assert.DoesNotContain(util.GetNoEquipedDatasOfWeaponPartType(1, 0), p => p.user_tank_parts_id == cannon);   // the change screen's list
        ui.ItemClick(ui.turretDataItems);
        panels.PanelChangeByIndex(1);
        Wait(() => !InteractionBlocker.active);
        var removed = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<UnityEngine.GameObject>("Data/NGUI/Prefabs/03_formation/LO-03-equipChangeList"), root.transform).GetComponent<EquipChangeGeneralItemData>();
        removed.SetDataEmpty(null);
        ui.m_ExData = removed;
        panels.PanelChangeByIndex(0);
        Wait(() => ui.turretDataItems.myData == null && !InteractionBlocker.active);
        Assert.Contains(util.GetNoEquipedDatasOfWeaponPartType(1, 0), p => p.user_tank_parts_id == cannon);
        UnityEngine.Object.Destroy(root);
        setUp.AssemblerDestroy();
        util.DeleteEquipChath();
    }

    // Gives a widget's unset label, sprite, button and object fields plain children to draw on.
    static T Widgets<T>(T c) where T : UnityEngine.Component
    {
        foreach (var f in typeof(T).GetFields().Where(f => f.GetValue(c) == null))
        {
            var go = new UnityEngine.GameObject(f.Name);
            go.transform.parent = c.transform;
            if (f.FieldType == typeof(UnityEngine.GameObject)) f.SetValue(c, go);
            else if (new[] { typeof(UILabel), typeof(UISprite), typeof(UIButton) }.Contains(f.FieldType)) f.SetValue(c, go.AddComponent(f.FieldType));
        }
        return c;
    }
}
