// The general-purpose modal (Prefabs/Common/NGUI/UIModalRoot and the alert/confirm views it binds): a request
// component's success alert and the network-error alert open with their text, and their OK buttons run the callbacks.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class ModalTests
{
    readonly GameSession s;
    /// <summary>
    /// Each test starts from a logged-in session, so the requests below act as the stored user.
    /// </summary>
    public ModalTests(GameSession s) { this.s = s; FacilityLogin.Ensure(s); }

    /// <summary>
    /// Answer blocks until the request reports done and only then runs the response reader, so the
    /// reader never sees an unfinished request.
    /// </summary>
    static T Answer<T>(GameSession s, NRequestBase req, Func<T> res) { FacilityLogin.Wait(s, req.isDone); return res(); }

    [Fact]
    public void AComradeRequestShowsItsDoneAlertAndOkRunsTheCallback()
    {
        // Someone we are not linked to; if every user is, take back our own pending request first (as ComradeNegoList).
        var mine = new NReq_friend_get_my_friend_requests();
        mine.start();
        // The ids we have already sent requests to, taken from friend_user_id.
        var asked = Answer(s, mine, () => mine.getResponseData().user_friend).Select(f => f.friend_user_id).ToList();
        var friends = new NReq_friend_get_friend();
        friends.start();
        // Linked holds current friends, and the next lines add users who have sent requests to us,
        // taken from user_id.
        var linked = Answer(s, friends, () => friends.getResponseData().user_summary).Select(u => u.user_id).ToList();
        var tous = new NReq_friend_get_friend_requests();
        tous.start();
        linked.AddRange(Answer(s, tous, () => tous.getResponseData().user_friend).Select(f => f.user_id));
        var search = new NReq_salon_search_helper();
        search.start(0, 0, 0, 0, 0, 0, 0, 20);
        // FirstOrDefault gives 0 when every searched user is already linked or asked, and 0 is the
        // case the next block handles.
        long target = Answer(s, search, () => search.getResponseData().user_summary).Select(u => u.user_id)
            .FirstOrDefault(id => !linked.Contains(id) && !asked.Contains(id));
        if (target == 0)
        {
            // Cancelling our own first pending request frees that user as a target; First throws
            // if we have no pending requests either.
            target = asked.First();
            var cancel = new NReq_friend_cancel_friend_request();
            cancel.start(target);
            Answer(s, cancel, () => 0);
        }

        var root = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/Common/NGUI/UIModalRoot"));   // the scene's "UI Root"
        // Root and the request's object are kept across scene loads so the frame waits below can't
        // destroy them.
        UnityEngine.Object.DontDestroyOnLoad(root);
        var go = new GameObject("SendFriend");
        UnityEngine.Object.DontDestroyOnLoad(go);
        var send = go.AddComponent<MLReqCompSendFriend>();   // as ModalSearchResult
        send.m_ModalManger = root.GetComponentInChildren<UIModalManager>();
        // Lets one frame pass so the instantiated modal root's components are running before the
        // request opens an alert.
        s.RunUntil(() => false, 1);
        bool done = false;
        send.Request(Global.param.user_id, target, c => done = true);
        FacilityLogin.Wait(s, () => send.m_bIsDone);
        Assert.False(send.m_bError);

        var alert = root.GetComponentInChildren<UIModalPassingDataForGeneralAlert>();
        Assert.Equal(TextGet.GetText(StringTableKeys.KEY.comrade_search_modal_request_done), alert.label.text);
        // The callback must not have run yet, which shows it is tied to the OK button and not to
        // the response.
        Assert.False(done);
        UICamera.SimulateClick(alert.transform.Find("OK").gameObject);
        Assert.True(done);
        s.RunUntil(() => false, 1);
        // After one more frame the closed alert must be gone from the root.
        Assert.Null(root.GetComponentInChildren<UIModalPassingDataForGeneralAlert>());
        Assert.Contains(Global.param.user.user_friend_list.Values, f => f.friend_user_id == target && f.status == 2);
        UnityEngine.Object.Destroy(go);
        UnityEngine.Object.Destroy(root);
    }

    [Fact]
    public void AFailedConnectionShowsTheErrorAlertAndOkSendsTheRequestAgain()
    {
        // The real server address is saved so the finally block can restore it even if the wait
        // throws.
        string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
        NReq_friend_get_friend.ResponseData got = null;
        UIModalPassingDataForGeneralAlert alert;
        try
        {
            // Alerts already open are recorded so shown picks only the one this failure opens.
            var before = UnityEngine.Object.FindObjectsOfType<UIModalPassingDataForGeneralAlert>();
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:1/");   // nothing listens there
            new NReq_friend_get_friend().start(r => got = r);
            Func<UIModalPassingDataForGeneralAlert> shown = () => UnityEngine.Object.FindObjectsOfType<UIModalPassingDataForGeneralAlert>().Except(before).FirstOrDefault();
            FacilityLogin.Wait(s, () => shown() != null);
            alert = shown();
        }
        finally { Environment.SetEnvironmentVariable("GAME_SERVER_URL", url); }
        Assert.StartsWith("エラー-2002\n", alert.label.text);
        // A failed connection never reaches the caller's callback.
        Assert.Null(got);

        // The address was restored in the finally block, so the resent request goes to the real
        // server and got is filled.
        UICamera.SimulateClick(alert.transform.Find("OK").gameObject);
        FacilityLogin.Wait(s, () => got != null);
        Assert.Equal("ok", got.header.status);
        Assert.True(alert == null);   // OK closed it and ErrorCheck destroyed its root
    }

    [Fact]
    public void TheWebViewModalOpensWithoutUrlData()
    {
        var root = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/Common/NGUI/UIModalRoot"));
        var web = root.GetComponentInChildren<UIModalManager>().Open<UIModalPassingDataForWebView>(UIStaticRoot.GetUIStaticObjectPool().m_ModalWebView);
        var view = new GameObject("WebView").AddComponent<WebViewManager>();
        // Args returns the same view it is called on.
        Assert.Same(web, web.Args(view));
        web.OnBackClick();
        // One frame lets the back click's close take effect before the objects are destroyed.
        s.RunUntil(() => false, 1);
        UnityEngine.Object.Destroy(view.gameObject);
        UnityEngine.Object.Destroy(root);
    }
}
