/*
 * Wraps the dungeon main UI clip. After the base setup, it looks up the radar, radar toggle button
 * and player state panel under the footer. Each of these is optional and stays null if its child
 * is missing. The state panel gets a bad-status pop-up and two callbacks into the footer
 * connector. That connector is built last from all these parts, together with the command and
 * pause toggles.
 */
using pumpkin.events;
using pumpkin.swf;
using pumpkin.display;
using UnityEngine;

    /// <summary>
    /// ダンジョンMainMovieClipのWrapper
    /// </summary>
public class DungeonMainMovieClip : MainUIMovieClip
{
    public Message m_mc_Message;

    public RaderWrapper rader { get { return m_mc_rader; } }
    protected RaderWrapper m_mc_rader;

    protected ToggleButtonUIWrap m_mc_raderButton;

    public PlayerPanelContainer statePanel { get { return m_mc_statePanel; } }
    protected PlayerPanelContainer m_mc_statePanel;

    public void Init(MovieClip mc)
    {
        // Must come first, because the footer lookups below read mc_footer right after it.
        base.Init(mc, MainUIMovieClip.Type.Dungeon);

        MovieClip m_mc_raderMC = mc_footer.getChildByPath<MovieClip>("m_mc_rader");
        MovieClip m_bt_raderButtonMC = mc_footer.getChildByPath<MovieClip>("m_bt_raderButton");
        if (m_mc_raderMC != null)
        {
            m_mc_rader = new RaderWrapper();
            m_mc_rader.Init(m_mc_raderMC);
        }
        if (m_bt_raderButtonMC != null)
        {
            m_mc_raderButton = new ToggleButtonUIWrap();
            m_mc_raderButton.Init(m_bt_raderButtonMC, false);
        }

        MovieClip m_mc_statePanelMC = mc_footer.getChildByPath<MovieClip>("m_mc_statePanel");
        if (m_mc_statePanelMC != null)
        {
            BadStateWrapper m_mc_badStateWrapper = new BadStateWrapper();
            m_mc_badStateWrapper.Init(this.instance);
            m_mc_statePanel = new PlayerPanelContainer();
            // The lambdas read footerManager only when they are invoked, so they work even though
            // it is assigned further down, as long as they are not called during Init.
            m_mc_statePanel.Init(m_mc_statePanelMC, m_mc_badStateWrapper, () => { footerManager.ClosePlayerPanel(); }, () => { footerManager.OpenPlayerPanel(); });
        }

        m_mc_Message = new Message();
        m_mc_Message.Init(mc_footer.getChildByPath<MovieClip>("m_mc_Message"));
        m_mc_Message.instance.mouseEnabled = false;
        m_mc_Message.instance.mouseChildrenEnabled = false;

        footerManager = new FooterPartsVisibleConnector();
        // Null is passed for any footer part that was not found.
        footerManager.Init(
            m_mc_statePanel,
            m_mc_dungeon_command.toggleInstance,
            m_mc_rader,
            m_mc_raderButton,
            m_bt_pause_toggle,
            m_bt_commandOpen_toggle,
            m_bt_commandClose_toggle
        );
    }

    /// <summary>
    /// Shows a short footer notice that plays an open animation and then a close animation.
    /// </summary>
    public class Message : IMovieClipWrap
    {
        public MovieClip instance { get; private set; }
        BitmapTextField m_tx_UnchangeableText;

        public void Init(MovieClip instance)
        {
            this.instance = instance;
            m_tx_UnchangeableText = instance.getChildByPath<BitmapTextField>("m_tx_UnchangeableText");
            // Parks the clip on its last frame as the resting state until Send plays it.
            instance.gotoAndStop(instance.totalFrames);
        }

        /// <summary>
        /// 通知を送る
        /// </summary>
        /// <param name="message"></param>
        public void Send(string message)
        {
            m_tx_UnchangeableText.text = message;
            instance.visible = true;
            instance.gotoAndPlay("open");
            // Plays "close" three seconds after opening.
            instance.addTween("time", 3).OnComplete(() =>
            {
                instance.gotoAndPlay("close");
            });
        }
    }

}
