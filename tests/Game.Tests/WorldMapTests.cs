// World map: the area list built from map/get_map as Panel_WorldMap hands it to AreaBtnList, and a tap on an area.
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class WorldMapTests
{
    readonly GameSession game;
    public WorldMapTests(GameSession game) { this.game = game; Assert.True(game.RunUntil(MLDelayFunc.IsReady)); FacilityLogin.Ensure(game); }

    [Fact]
    public void AreaListComesFromGetMapAndATapOpensTheMap()
    {
        // The list lives in the scene, so the start's own scene changes end first.
        Assert.True(game.RunUntil(() => !MLSceneManager.isChangingScene()));
        NReq_map_get_map.ResponseData got = null;
        new NReq_map_get_map().start(res => got = res);
        FacilityLogin.Wait(game, () => got != null);
        Assert.False(ErrorCheck.ResponceErrorCheck(got.header, true));

        // The list under the panel: a scroll view holding the grid, and the row the grid repeats.
        var view = new GameObject("AreaScroll").AddComponent<UIScrollView>();
        var grid = new GameObject("AreaGrid");
        grid.transform.parent = view.transform;
        grid.AddComponent<UIGrid>();
        var list = grid.AddComponent<AreaBtnList>();
        list.m_ScrollView = view;
        var row = new GameObject("AreaBtn");
        var parts = row.AddComponent<MLUIAreaBtnParts>();
        parts.m_TexArea = Child(row, "Tex").AddComponent<AssetBundleUITexture>();
        parts.m_TexArea.gameObject.AddComponent<UITexture>();
        parts.m_BtnArea = Child(row, "Btn").AddComponent<UIButton>();
        parts.m_BtnArea.gameObject.AddComponent<BoxCollider2D>();
        parts.m_New = Child(row, "New").AddComponent<UISprite>();
        list.m_Prefab = row;
        var fade = Child(new GameObject("Fade"), "Tween");
        fade.AddComponent<UIWidget>();
        var tween = fade.AddComponent<TweenAlpha>();
        tween.duration = 0.1f;
        tween.enabled = false;
        var fadeObject = fade.AddComponent<SimpleFadeObject>();
        fadeObject.m_TweenAlpha = tween;

        list.Initialize(got, () => { }, fadeObject);

        // One button per area the user has; the "new" badge shows on areas not looked at yet.
        Assert.Equal(got.user_map.Length, list.m_Materials.Count);
        for (int i = 0; i < got.user_map.Length; i++)
            Assert.Equal(got.user_map[i].is_check == 0 ? 1f : 0f, list.m_Materials[i].GetComponent<MLUIAreaBtnParts>().m_New.alpha);

        int town = System.Array.FindIndex(got.user_map, m => m.map_id == "MP_0000");
        Assert.True(town >= 0);
        MLResumeControl.m_recordScenes.Clear();
        int scenes = game.Scenes.Count;
        list.m_Materials[town].GetComponent<MLUIAreaBtnParts>().m_BtnArea.SendMessage("OnClick");
        // After the fade the game changes to MapScene through MLSceneManager, which records the scene it goes to.
        FacilityLogin.Wait(game, () => MLResumeControl.m_latestRecordScene == MLResumeControl.RECORDSCENE.MAP);
        Assert.True(game.RunUntil(() => game.Scenes.LastIndexOf("MapScene") >= scenes));
        Assert.Equal("MP_0000", Global.commParam.m_SelectedUserMap.map_id);
        Assert.Equal(Battle2.STARTMODE.NORMAL, DungeonInfo.m_MapStartMode);
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }
}
