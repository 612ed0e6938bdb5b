// Dungeon get on/off (DungeonGetOnOff): the modal opened through UIModalManager as CommonModalManager opens it, its slots
// filled by Args from the local party, the riders moved by the slots' own drop logic and written back by OK.
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class DungeonGetOnOffTests
{
    readonly GameSession game;
    public DungeonGetOnOffTests(GameSession game) { this.game = game; Assert.True(game.RunUntil(MLDelayFunc.IsReady)); FacilityLogin.Ensure(game); }

    static T Child<T>(Component parent, string name) where T : Component
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    // The modal's object tree: four tank and four crew slots, each holding a drop slot; a character icon starts in
    // the crew slot of its own number.
    static DungeonGetOnOff BuildModal()
    {
        var modal = new GameObject("DungeonGetOnOff").AddComponent<DungeonGetOnOff>();
        modal.buttonGetOffAll = Child<UIButton>(modal, "GetOffAll");
        modal.charaInfo = Child<BattlePartsTargetChara>(modal, "CharaInfo");
        var tanks = new DungeonGetOnOffTankElement[4];
        var crews = new DungeonGetOnOffCrewElement[4];
        var charas = new DungeonGetOnOffCharaElement[4];
        for (int i = 0; i < 4; i++)
        {
            var t = tanks[i] = Child<DungeonGetOnOffTankElement>(modal, "Tank" + i);
            t.tankTexture = Child<UITexture>(t, "Tex");
            t.dummyIcon = Child<UISprite>(t, "Dummy");
            t.noRideMark = Child<UISprite>(t, "NoRide");
            t.wreckMark = Child<UISprite>(t, "Wreck");
            t.dragFitParent = Child<UIDragFitParent>(t, "Slot");
            var c = crews[i] = Child<DungeonGetOnOffCrewElement>(modal, "Crew" + i);
            c.dragFitParent = Child<UIDragFitParent>(c, "Slot");
            var ch = charas[i] = Child<DungeonGetOnOffCharaElement>(c.dragFitParent, "Chara" + i);
            ch.dragFitObject = ch.gameObject.AddComponent<UIDragFitObject>();
            ch.dragFitObject.dragObject.target = ch.transform;
            ch.charaTexture = Child<UITexture>(ch, "Tex");
            ch.dummyIcon = Child<UISprite>(ch, "Dummy");
        }
        modal.tank01 = tanks[0]; modal.tank02 = tanks[1]; modal.tank03 = tanks[2]; modal.tank04 = tanks[3];
        modal.crew01 = crews[0]; modal.crew02 = crews[1]; modal.crew03 = crews[2]; modal.crew04 = crews[3];
        modal.chara01 = charas[0]; modal.chara02 = charas[1]; modal.chara03 = charas[2]; modal.chara04 = charas[3];
        return modal;
    }

    // A drop as NGUI delivers it: the icon pressed, the slot reports the drag over it, the icon released.
    static void Drop(DungeonGetOnOffCharaElement chara, UIDragFitParent slot)
    {
        chara.gameObject.SendMessage("OnPress", true);
        slot.OnDragOver(chara.gameObject);
        chara.gameObject.SendMessage("OnPress", false);
    }

    bool Open(out DungeonGetOnOff modal, System.Action<DungeonGetOnOff> act)
    {
        bool? result = null;
        var manager = FacilityLogin.ModalManager().GetComponent<UIModalManager>();
        modal = manager.Open<DungeonGetOnOff>(BuildModal()).Args();
        modal.Callback(b => result = b);
        act(modal);
        game.RunUntil(() => result != null, 100);
        Assert.NotNull(result);
        return result.Value;
    }

    [Fact]
    public void GettingOffKeepsTheTankAndBoardingAgainRidesIt()
    {
        MLLocalCharaData.Reset();
        MLLocalCharaData.CHARADATA leader = MLLocalCharaData.m_leader;
        long tankId = leader.user_tank_id;
        Assert.True(leader.bRideTank && tankId != 0);

        // Args seats the riding leader in his tank's slot; "get off all" moves him back to his crew slot.
        DungeonGetOnOff modal;
        Assert.True(Open(out modal, m =>
        {
            Assert.Same(m.tank01, m.chara01.parent);
            Assert.Equal(tankId, m.tank01.param.user_tank_id);
            Assert.True(m.buttonGetOffAll.isEnabled);
            Assert.False(m.chara02.gameObject.activeSelf);
            m.OnClickGetOff();
            Assert.Same(m.crew01, m.chara01.parent);
            Assert.False(m.buttonGetOffAll.isEnabled);
            m.OnClickOK();
        }));
        Assert.False(leader.bRideTank);
        Assert.Equal(tankId, leader.user_tank_id);   // the party's tank goes back to the member without one

        // Dropped on the tank's slot he boards again; a wrecked tank's slot refuses the drop.
        Assert.True(Open(out modal, m =>
        {
            Assert.Same(m.crew01, m.chara01.parent);
            Drop(m.chara01, m.tank01.dragFitParent);
            Assert.Same(m.tank01, m.chara01.parent);
            m.OnClickOK();
        }));
        Assert.True(leader.bRideTank);
        Assert.Equal(tankId, leader.user_tank_id);

        var tank = Global.param.user.GetUserTankData(tankId, false);
        int state = tank.state;
        leader.bRideTank = false;
        var stateOf = typeof(NR_parts_user_tank).GetProperty("m_state", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        try
        {
            stateOf.SetValue(tank, 0);   // wrecked
            Assert.False(Open(out modal, m =>
            {
                Assert.True(m.tank01.noRideMark.enabled && m.tank01.wreckMark.enabled);
                Drop(m.chara01, m.tank01.dragFitParent);
                Assert.Same(m.crew01, m.chara01.parent);
                m.OnClickCancel();
            }));
        }
        finally
        {
            stateOf.SetValue(tank, state);
            leader.bRideTank = true;
        }
    }
}
