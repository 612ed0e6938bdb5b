// Test helper for the facility tests: the title screen's own start steps (master data, then base/login through
// ServerParam.RequestLogin) as the server stand-in's stored user, and a wait for a request the way the panels wait for it.
using System;
using UnityEngine;
using Xunit;

static class FacilityLogin
{
    // The stand-in's stored user (past the tutorial, with the items, quests and lines the facility tests use).
    public const string StoredDevice = "stored-user-device";
    public const long StoredPlayer = 100000001;

    // The app's file as a previous run (or a take-over) on this device leaves it: the stored user's device id and player id.
    public static void UseStoredUser()
    {
        LocalFileManager.SaveBF<ServerParam.AppParam>(ServerParam.APP_PARAMFOLDER, ServerParam.APP_PARAMFILE,
            new ServerParam.AppParam { m_DevicedId = StoredDevice, m_PlayerId = StoredPlayer });
    }

    public static void Ensure(GameSession s)
    {
        if (Global.param.user != null && Global.param.user.user != null && Global.param.user.user.player_id == StoredPlayer && Global.param.user.user_param != null
            && Global.param.master.GetMstOperatorData("oprid_00001", false) != null)
            return;
        bool mst = false, done = false;
        Global.param.Init();
        RequestMasterData.StartRequest(() => mst = true);
        Wait(s, () => mst);
        UseStoredUser();
        Global.param.RequestLogin(Global.param.GetPlayerId() == -1 ? 1 : 0, r => { done = true; });
        Wait(s, () => done);
    }

    // Runs frames until the answer is in (at most 15 s: the answer comes over HTTP, frames alone don't make it come).
    public static void Wait(GameSession s, Func<bool> isDone)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (!s.RunUntil(isDone, 10) && clock.ElapsedMilliseconds < 15000)
            System.Threading.Thread.Sleep(2);
        Assert.True(isDone(), "no answer");
    }

    // The "Modal Manager" object the modals and request components look up by name.
    public static GameObject ModalManager()
    {
        var go = GameObject.Find("Modal Manager");
        if (go == null)
            go = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Common/NGUI/UIModalRoot"))).transform.Find("Modal Manager").gameObject;
        return go;
    }
}
