// Test helper: what Battle2Scene holds under its root, handed in as the scene would hold it. Battle2Coordinator with its
// debug GUI, the stage, camera, team, enemy and UI managers with their set-up children, the loaders and the round's play
// (round control, scenario player, sequence, unit actions, camera play). The UI manager holds Battle2UI (its NGUI root with
// the modal and target managers and the result's prefabs, the weapon panel, the auto hint), the 2D effect controls, the
// canvas with its text pool and 2D effect camera; the camera manager holds the battle camera and its win/lose and
// vibration children with their animation clips; the loaders hold the shaders the stage and the monsters are given. What
// their code loads comes from the project.
using System;
using UnityEngine;

static class Battle2SceneTree
{
    static GameObject Child(GameObject parent, string name, params Type[] types)
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        foreach (var t in types)
            go.AddComponent(t);
        return go;
    }

    static T Child<T>(GameObject parent, string name) where T : Component
    {
        return Child(parent, name, typeof(T)).GetComponent<T>();
    }

    static void Clips(Animation animation, params string[] names)
    {
        foreach (var n in names)
            animation.AddClip(new AnimationClip { name = n, length = 0.3f }, n);
    }

    // Builds the tree under the scene's root, inactive until all of it is there, then enabled.
    public static GameObject Build(GameObject scene)
    {
        var coord = new GameObject("Battle2Coordinator");
        coord.SetActive(false);
        coord.transform.parent = scene.transform;
        coord.AddComponent<Battle2DbgGUI>();
        coord.AddComponent<Battle2Coordinator>();

        Child(Child(coord, "Stage", typeof(Battle2StageManager)), "StageSetup", typeof(Battle2StageSetup));
        var cam = Child(coord, "Camera", typeof(Battle2CameraManager), typeof(Battle2CameraTranparentObs));
        Child(Child(cam, "CameraRoot"), "BattleCamera", typeof(Camera));
        var winlose = Child(cam, "WinLose", typeof(Animation), typeof(Battle2CameraWinLose));
        Clips(winlose.GetComponent<Animation>(), "BATTLERESULT_WIN", "BATTLERESULT_LOSE");
        var vibration = Child(cam, "Vibration", typeof(Animation), typeof(Battle2CameraVibration));
        Clips(vibration.GetComponent<Animation>(), "vib_normal", "vib_critical");
        var vib = vibration.GetComponent<Battle2CameraVibration>();
        vib.m_normal = vibration.GetComponent<Animation>().GetClip("vib_normal");
        vib.m_critical = vibration.GetComponent<Animation>().GetClip("vib_critical");
        Child(Child(coord, "Team", typeof(Battle2TeamManager)), "TeamSetup", typeof(Battle2TeamSetup));
        Child(Child(coord, "Enemy", typeof(Battle2EnemyManager)), "EnemySetup", typeof(Battle2EnemyArrange), typeof(Battle2EnemySetup));

        var ui = Child(coord, "UI", typeof(Battle2UIManager));
        var battleUI = Child<Battle2UI>(ui, "Battle2UI");
        var ngRoot = Child<UIBattleNGUIRoot>(ui, "NGUIRoot");
        var modals = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/Common/NGUI/UIModalRoot"));
        modals.transform.parent = ngRoot.transform;
        ngRoot.m_manager = modals.GetComponentInChildren<UIModalManager>(true);
        ngRoot.m_target_manager = Child<UIBattleTargetManager>(ngRoot.gameObject, "TargetManager");
        battleUI.m_ng_root = ngRoot;
        battleUI.m_weapon = Child<BattleUIWeapon>(battleUI.gameObject, "Weapon");
        battleUI.m_weapon.m_modalManager = ngRoot.m_manager;
        battleUI.m_sp_auto_hint = Child<UISprite>(battleUI.gameObject, "AutoHint");
        // The result's prefabs (kept aside, inactive): the status clip's holder with its collider for the OK tap, and the
        // item modal with its scrolled grid, labels and the item tile.
        var prefabs = Child(scene, "Prefabs");
        prefabs.SetActive(false);
        var status = Child(prefabs, "ResultStatus", typeof(BoxCollider2D), typeof(BattleUIResultStatus)).GetComponent<BattleUIResultStatus>();
        status.m_mcb = Child<UIMovieClipBehaviour>(status.gameObject, "Clip");
        ngRoot.m_swf_result_status = status;
        var items = Child(prefabs, "ResultItem", typeof(UIModal), typeof(BattleModalResultItem)).GetComponent<BattleModalResultItem>();
        items.m_scrollview = Child<UIScrollView>(items.gameObject, "Scroll");
        Child<UIGrid>(items.m_scrollview.gameObject, "Grid");
        items.m_tx_gold = Child<UILabel>(items.gameObject, "Gold");
        items.m_tx_exp = Child<UILabel>(items.gameObject, "Exp");
        items.m_tx_rental = Child<UILabel>(items.gameObject, "Rental");
        var tile = Child<MLUIBattleToolListItem>(prefabs, "Item");
        tile.m_sp_icon = Child<UISprite>(tile.gameObject, "Icon");
        tile.m_sp_rarity = Child<UISprite>(tile.gameObject, "Rarity");
        tile.m_tx_name = Child<UILabel>(tile.gameObject, "Name");
        tile.m_tx_num = Child<UILabel>(tile.gameObject, "Num");
        tile.m_sp_new = Child<UISprite>(tile.gameObject, "New");
        tile.m_sp_dog = Child<UISprite>(tile.gameObject, "Dig");
        tile.m_btn = Child(tile.gameObject, "Button", typeof(UIButton), typeof(UIToggle)).GetComponent<UIButton>();
        tile.m_btn.GetComponent<UIToggle>().activeSprite = Child<UISprite>(tile.m_btn.gameObject, "Check");
        items.m_tool_prefab = tile.gameObject;
        ngRoot.m_mo_result_item = items;
        foreach (var t in new[] { typeof(Battle2TargetControl), typeof(Battle2EffectEnemyGage), typeof(Battle2EffectBossGage), typeof(Battle2DamageControl),
            typeof(Battle2MissControl), typeof(Battle2CriticalControl), typeof(Battle2EffectScnMask), typeof(Battle2UITextPlay), typeof(Battle2UIOverlay3DEffect) })
            Child(ui, t.Name, t);
        var plane = Child(Child(ui, "FadeBehindUI", typeof(Battle2EffectFadeJustBehindUI)), "Plane", typeof(MeshRenderer), typeof(Animation), typeof(Battle2EffectFadeJustBehindUIobj));
        Clips(plane.GetComponent<Animation>(), "damage_flash", "damagemax_flash");
        var canvas = Child(ui, "Canvas", typeof(Battle2CanvasManager));
        for (int i = 0; i < 8; i++)
            Child(canvas, "Text" + i, typeof(UnityEngine.UI.Text));
        Child(canvas, "Effect2DCamera", typeof(Camera), typeof(Battle2Effect2dCamera));

        var loaders = Child(coord, "Loaders", typeof(Battle2LoadInstantStage), typeof(Battle2ABLoadMonsters), typeof(Battle2InstantMonsters), typeof(Battle2ABLoadGadgets));
        var stage = loaders.GetComponent<Battle2LoadInstantStage>();
        stage.m_viewSkyShader = stage.m_viewFarBgShader = stage.m_cloudShader = stage.m_floorShader = stage.m_wallShader = stage.m_treeShader = Shader.Find("Unlit/Texture");
        loaders.GetComponent<Battle2InstantMonsters>().m_shader = Shader.Find("Custom/Model");
        Child(coord, "Play", typeof(Battle2AIRoundControl), typeof(Battle2AIScenarioPlayer), typeof(Battle2SequencePlay), typeof(Battle2UnitAction), typeof(Battle2CameraPlay2));
        coord.SetActive(true);
        return coord;
    }
}
