// Menu misc.: CreditUi's staff roll built from mst_staff_roll as the server sent it, the profile's title list, and MenuTopUi's
// "back to title" confirm leading to TitleScene through MLSceneManager.
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class MenuMiscTests
{
    readonly GameSession game;
    public MenuMiscTests(GameSession game) { this.game = game; Assert.True(game.RunUntil(MLDelayFunc.IsReady)); FacilityLogin.Ensure(game); }

    static GameObject Row(string name, bool withClass)
    {
        var go = new GameObject(name);
        var item = go.AddComponent<StaffDataItem>();
        if (withClass) item.classLabel = new GameObject("Class").AddComponent<UILabel>();
        item.nameLabel = new GameObject("Name").AddComponent<UILabel>();
        item.classLabel?.transform.SetParent(go.transform);
        item.nameLabel.transform.SetParent(go.transform);
        return go;
    }

    // The panel shown (StartPanel → _beforeShowPanel → Init): one heading per run of equal post1, then a row per
    // record in staff_roll_id order; "...and YOU" names the player.
    [Fact]
    public void CreditsListTheStaffRollUnderTheirHeadings()
    {
        var credit = new GameObject("CreditUi").AddComponent<CreditUi>();
        credit.class1Prefab = Row("Class1", true);
        credit.class2Prefab = Row("Class2", true);
        credit.staffPrefab = Row("Staff", false);
        credit.scroll = new GameObject("Scroll").AddComponent<UIScrollView>();
        credit.memberViewArea = new GameObject("Members").transform;
        credit.memberViewArea.gameObject.AddComponent<UIGrid>();
        credit.StartPanel();
        Assert.True(game.RunUntil(() => credit.memberViewArea.childCount > 0, 10));

        var roll = Global.param.master.mst_staff_roll_list.Values.OrderBy(r => r.staff_roll_id).ToList();
        var expected = roll.Where((r, i) => i == 0 || r.post1 != roll[i - 1].post1).Select(r => r.post1).ToList();
        var rows = Enumerable.Range(0, credit.memberViewArea.childCount).Select(i => credit.memberViewArea.GetChild(i).GetComponent<StaffDataItem>()).ToList();
        var headings = rows.Where(r => r.classLabel != null).Select(r => r.classLabel.text).ToList();
        var names = rows.Where(r => r.classLabel == null).Select(r => r.nameLabel.text).ToList();
        Assert.Equal(expected, headings);
        Assert.Equal(roll.Select(r => r.name == "...and YOU" ? "...and " + Global.param.user.user.name : r.name), names);
        Assert.Contains("...and " + Global.param.user.user.name, names);
        Assert.Equal(roll.Count + expected.Count, rows.Count);
    }

    // Titles: the profile's title modal (UIUserTitleModal, title/get_title) lists the titles the user owns under their
    // names, new ones marked; the one chosen is set with title/set_title (as ProfileUi.OpenTitleChange).
    [Fact]
    public void AnOwnedTitleIsListedByNameAndSet()
    {
        var modal = new GameObject("Title").AddComponent<UIUserTitleModal>();
        var icon = new GameObject("TitleIcon").AddComponent<TitleDataItem>();   // the list's item prefab
        icon.nameLabel = new GameObject("Name").AddComponent<UILabel>();
        icon.nameLabel.transform.SetParent(icon.transform);
        icon.newMark = new GameObject("New");
        icon.newMark.transform.SetParent(icon.transform);
        modal.titleIconBase = icon.gameObject;
        modal.noTitleMsgObj = new GameObject("None");
        modal.noTitleMsgObj.SetActive(false);
        modal.pageLabel = new GameObject("Page").AddComponent<UILabel>();
        modal.nextPageButton = new GameObject("Next").AddComponent<UIButton>();
        modal.pravPageButton = new GameObject("Prev").AddComponent<UIButton>();
        modal.scroll = new GameObject("Scroll").AddComponent<UIScrollView>();
        modal.titleViewArea = new GameObject("Titles").AddComponent<UIGrid>().transform;
        modal.titleComment = new GameObject("Comment").AddComponent<UILabel>();
        modal.Args(Global.param.user.user_detail.title_id);
        Assert.True(game.RunUntil(() => modal.titleViewArea.childCount > 0 || modal.noTitleMsgObj.activeSelf, 600));
        var item = modal.titleViewArea.GetComponentInChildren<TitleDataItem>();
        Assert.NotNull(item);
        Assert.Equal(Global.param.master.mst_title_condition_list.Values.First(c => c.title_id == item.myData.title_id).name, item.nameLabel.text);

        NReq_title_set_title.ResponseData set = null;
        new NReq_title_set_title().start(item.myData.title_id, r => set = r);
        FacilityLogin.Wait(game, () => set != null);
        Global.param.user.SetUserDetail(set.user_detail);
        Assert.Equal(item.myData.title_id, Global.param.user.user_detail.title_id);
        Object.Destroy(modal.gameObject);
        Object.Destroy(icon.gameObject);
    }

    // Runs frames until the scene changes already under way are over (the start's own, or an earlier test's).
    void Settle()
    {
        string last = null;
        int same = 0;
        game.RunUntil(() =>
        {
            same = Application.loadedLevelName == last && !MLSceneManager.isChangingScene() ? same + 1 : 0;
            last = Application.loadedLevelName;
            return same >= 30 && last != "BootScene";
        });
    }

    // Menu top "back to title" in MenuScene: the confirm's OK waits for the party loader, then MLSceneManager
    // changes to TitleScene.
    [Fact]
    public void BackToTitleConfirmedChangesToTheTitleScene()
    {
        Settle();
        MLSceneManager.ChangeScene("MenuScene");
        Settle();
        Assert.Equal("MenuScene", Application.loadedLevelName);

        var root = Object.Instantiate(Resources.Load("Prefabs/Common/NGUI/UIModalRoot")) as GameObject;
        var menu = new GameObject("MenuTopUi").AddComponent<MenuTopUi>();
        menu.generalModal = root.GetComponentInChildren<UIModalGeneralPurpose>();
        menu.Title();
        var confirm = Object.FindObjectsOfType<UIModalPassingDataForGeneralConfirm>().Single(c => c.gameObject.activeInHierarchy);
        Assert.Equal(TextGet.GetText(StringTableKeys.KEY.menu_return_title), confirm.label.text);

        int built = game.Scenes.Count;
        confirm.CloseOK();
        Assert.True(game.RunUntil(() => game.Scenes.Count > built, 600));
        Assert.Equal("TitleScene", game.Scenes[built]);
    }

    // A second change asked for while the menu's change still loads (5 frames on) is ignored, and one asked for at
    // once (a double tap, before the level loads) gives the same level: the menu is entered once, and the scene
    // change's input blocker and loading screen end with it.
    [Theory]
    [InlineData(5, "TitleScene")]
    [InlineData(0, "MenuScene")]
    public void ASecondSceneChangeAskedForBeforeTheMenuLoadsLeavesOneLevelAndEndsTheBlocker(int frames, string second)
    {
        Settle();
        InteractionBlocker.Reset(); MLLoading.Reset();
        int built = game.Scenes.Count;
        MLSceneManager.ChangeScene("MenuScene");
        game.RunUntil(() => false, frames);
        MLSceneManager.ChangeScene(second);
        Settle();
        Assert.Equal(new[] { "MenuScene" }, game.Scenes.Skip(built));
        Assert.False(InteractionBlocker.active);
        Assert.False(MLLoading.active);
    }
}
