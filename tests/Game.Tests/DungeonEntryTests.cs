// Dungeon select & entry: MapModalManager's rank list (dungeon/get_dungeon and the dungeon's emblem), hunteroffice/get_quest
// as DungeonLevelList sends it, then DungeonInit (as DungeonPreScene runs it) builds the room graph for the chosen rank from its
// master record.
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class DungeonEntryTests
{
    readonly GameSession game;
    public DungeonEntryTests(GameSession game) { this.game = game; Assert.True(game.RunUntil(() => MLDelayFunc.IsReady() && !MLSceneManager.isChangingScene())); FacilityLogin.Ensure(game); }

    static T Child<T>(Component parent, string name) where T : Component
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    // The rank list modal as its prefab carries it: name, emblem texture, a grid of rank rows.
    static DungeonLevelList LevelList()
    {
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        var list = Child<DungeonLevelList>(prefabs.transform, "LevelList");
        list.gameObject.AddComponent<UIModal>();
        list.dungeonName = Child<UILabel>(list, "Name");
        list.texture = Child<UITexture>(list, "Emblem");
        list.scroll = Child<UIScrollView>(list, "Scroll");
        list.container = Child<UIGrid>(list.scroll, "Grid");
        var row = list.elementPrefab = Child<DungeonLevelListElement>(prefabs.transform, "Rank");
        row.rank = Child<UILabel>(row, "Rank"); row.level = Child<UILabel>(row, "Level");
        row.noEntryMark = Child<UISprite>(row, "NoEntry"); row.lockMark = Child<UISprite>(row, "Lock"); row.newMark = Child<UISprite>(row, "New");
        row.questButton = Child<UIButton>(row, "Quest"); row.backgroundButton = Child<UIButton>(row, "Bg");
        return list;
    }

    [Fact]
    public void ChosenRankBuildsItsRoomGraph()
    {
        // MapModalManager sends dungeon/get_dungeon, loads the dungeon's emblem (the art's blank placeholder) and opens
        // the rank list with it.
        var root = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Common/NGUI/UIModalRoot"));
        var map = root.AddComponent<MapModalManager>();
        map.manager = root.GetComponentInChildren<UIModalManager>();
        map.general = root.GetComponentInChildren<UIModalGeneralPurpose>();
        map.dungeonLevelList = LevelList();
        var dungeon = Global.param.master.mst_dungeon_list.Values.First();
        map.OpenLevelSelectModal(dungeon, null);
        DungeonLevelList opened = null;
        FacilityLogin.Wait(game, () => (opened = root.GetComponentInChildren<DungeonLevelList>()) != null);
        Assert.NotNull(opened.texture.mainTexture);
        Assert.Equal(dungeon.name, opened.dungeonName.text);
        var rank = opened.container.GetComponentsInChildren<DungeonLevelListElement>().Select(e => e.user_detail).First(d => d != null);
        Object.Destroy(root);

        // DungeonLevelList's quests for the chosen rank: it reads the master of each user quest answered, from the same answer.
        var quests = new NReq_hunteroffice_get_quest();
        quests.start(dungeon.dungeon_id, null);
        FacilityLogin.Wait(game, quests.isDone);
        Assert.False(ErrorCheck.ResponceErrorCheck(quests.getResponseData().header));
        Assert.NotEmpty(quests.getResponseData().user_quest);
        Assert.All(quests.getResponseData().user_quest, u => Assert.Contains(quests.getResponseData().quest, q => q.quest_id == u.quest_id));

        // MapSetup4 hands the chosen rank over on leaving the map; DungeonPreScene then runs DungeonInit.
        DungeonInfo.m_dungeon_detail_id = rank.dungeon_detail_id;
        DungeonInfo.m_returnFrom = DungeonInfo.RETRURNFROM.MAP;
        var pre = new GameObject("DungeonPre");
        pre.AddComponent<DungeonInit>().Init();
        Object.Destroy(pre);

        var mst = Global.param.master.GetMstDungeonDetailData(rank.dungeon_detail_id);
        var ai = DungeonInfo.m_ai;
        Assert.NotNull(ai);
        var rooms = Enumerable.Range(0, mst.room_num).Select(ai.GetProf).ToArray();
        Assert.Null(ai.GetProf(mst.room_num));
        Assert.All(rooms, r => Assert.Equal(mst.room_id, r.dungeonType.ToString()));
        // Each room is one of the pattern's variants (pattern "1,2,3" = suffixes a, b, c).
        var variants = mst.room_pattern.Split(',').Select(n => (char)('a' + int.Parse(n) - 1)).ToArray();
        Assert.All(rooms, r => Assert.Contains(r.roomSuffix, variants));
        Assert.Equal(0, ai.GetCurRoomIndex());
        Assert.Equal(-1, ai.GetCurEnterExit().connectRoomIndex);
        Assert.Equal(mst.treasure_num, rooms.Sum(r => r.treasures?.Count ?? 0));
        Assert.Equal(mst.deposit_num, rooms.Sum(r => r.deposits?.Count ?? 0));
        Assert.Equal(mst.machine_id_list, rooms.SelectMany(r => r.machines ?? new System.Collections.Generic.List<DungeoonRoomProfile.TDMData>()).Single().id);
    }
}
