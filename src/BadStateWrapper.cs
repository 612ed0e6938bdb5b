/*
 * Shows a pop-up listing up to four bad statuses for a target. Open attaches the pop-up to the
 * target, picks a layout frame by status count, fills one mark per status, grows the info panel
 * in, and starts a two-second timer that fades the pop-up out. An optional status-mark clip is
 * hidden while the pop-up is up and shown again when the timer ends.
 */
using pumpkin.swf;
using pumpkin.display;
using System.Linq;

/// <summary>
/// バッドステータスのWrapper
/// </summary>
public class BadStateWrapper : IMovieClipWrap
{
    public MovieClip instance { get; private set; }

    MovieClip m_mc_stateInfo;

    public void Init(MovieClip parent)
    {
        instance = new MovieClip("Data/Swf/05_dungeon/s_mc_badState.swf", "s_mc_badState");
        instance.visible = false;
        instance.mouseEnabled = false;
        instance.mouseChildrenEnabled = false;

        m_mc_stateInfo = instance.getChildByPath<MovieClip>("m_mc_stateInfo");
    }

    // 開く
    public void Open(MovieClip target, int[] targetHaveState, MovieClip m_mc_badStateMark = null)
    {
        // Returns before attaching when every entry is 0 or the array is empty, so nothing is
        // shown for a target with no status.
        if (targetHaveState.Where(e => e != 0).Count() == 0)
        {
            return;
        }
        target.addChild(instance);

        if (targetHaveState.Length == 0)
            return;

        // The layout only has four mark slots, so any extra entries are dropped.
        if (targetHaveState.Length >= 4)
        {
            targetHaveState = targetHaveState.Take(4).ToArray();
        }

        // The layout frame is named by the status count, e.g. three statuses give "03".
        m_mc_stateInfo.gotoAndStop("0" + targetHaveState.Length);

        m_mc_stateInfo.alpha = 0;
        m_mc_stateInfo.scaleX = m_mc_stateInfo.scaleY = 0;
        m_mc_stateInfo.addTween(
            "alpha", 1,
            "scaleX", 1,
            "scaleY", 1,
            "time", 0.3f,
            "transition", "easeOutCubic");

        instance.visible = true;
        instance.alpha = 1;
        instance.removeTweens();
        // A tween with only a time acts as a timer. Removing earlier tweens first restarts the two
        // seconds on each Open.
        instance.addTween("time", 2.0f).OnComplete(() =>
        {
            Close();
            if (m_mc_badStateMark != null)
                m_mc_badStateMark.visible = true;
        });

        if (m_mc_badStateMark != null)
            m_mc_badStateMark.visible = false;

        int Count = targetHaveState.Length;
        var uiButton = new ButtonUIWrap[Count];
        for (int i = 0; i < Count; i++)
        {
            var obj = m_mc_stateInfo.getChildByPath<MovieClip>("m_mc_stateBalloon/m_mc_stateMark" + (i + 1));
            int num = targetHaveState[i];
            string n = "0" + (i + 1);
            uiButton[i] = new ButtonUIWrap();
            uiButton[i].Init(obj, i_radio: false);

            // Each mark's frame comes from its status number padded to two digits, e.g. status 7
            // gives "bs07".
            uiButton[i].instance.gotoAndStop("bs" + string.Format("{0:D2}", num));
            // Clicking a mark keeps the pop-up open by restarting the two-second close timer.
            uiButton[i].OnClickEvent(() =>
                {
                    instance.visible = true;
                    instance.alpha = 1;
                    instance.removeTweens();
                    instance.addTween("time", 2.0f).OnComplete(() =>
                    {
                        Close();
                        if (m_mc_badStateMark != null)
                            m_mc_badStateMark.visible = true;
                    });
                });
        }

        uiButton[0].action(null, null); ;
    }

    // 閉じる
    void Close()
    {
        // Fades to transparent over 0.3 seconds and only then hides, so a pop-up that is reopened
        // must set visible and alpha again.
        instance.addTween(
            "alpha", 0,
            "time", 0.3f,
            "transition", "easeOutCubic").OnComplete(() =>
            {
                instance.visible = false;
            });
    }
}
