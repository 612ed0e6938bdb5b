/*
 * Manages the talk balloon built from a SWF MovieClip. Create adds the balloon to the root layer,
 * wraps its text field and next-marker in a TextFieldChar, and hooks a click listener. The
 * listener sets is_click_window, which AdvScript polls and clears. The message methods write the
 * name field directly and pass the body to TextFieldChar. Destroy removes the clip, unloads its
 * SWF and disposes the TextFieldChar.
 */
using UnityEngine;
using pumpkin.display;
using pumpkin.text;

public class AdvWindow
{
    //------------------------------------------------------------
    // メンバ
    //------------------------------------------------------------
    private MovieClip m_talk_window;
    private TextFieldChar m_tf_char;
    private bool m_is_click_window;

    //------------------------------------------------------------
    // プロパティ
    //------------------------------------------------------------
    public bool is_click_window
    {
        set { m_is_click_window = value; }
        get { return m_is_click_window; }
    }

    public void Create()
    {
        // コントロールバーを表示
        m_talk_window = new MovieClip("Data/Swf/11_bar/s_mc_balloon.swf", "s_mc_balloon");
        UniSwf.layer.root.addChild(m_talk_window);
        UniSwf.AdjustmentTextField(m_talk_window);
        m_talk_window.gotoAndStop(1);

        // ウィンドウ部分のテキストを初期化
        TextField tf_window = m_talk_window.getChildByPath<TextField>("m_mc_balloon/m_tx_balloon");
        tf_window.text = "";
        m_tf_char = new TextFieldChar(tf_window, m_talk_window.getChildByPath<MovieClip>("m_mc_balloon/m_mc_talkNext"), "");

        // ウィンドウクリックでスキップ
        pumpkin.events.EventDispatcher.EventCallback removeEvent = null;
        // removeEvent is declared as null first so the lambda can refer to itself; when
        // REMOVED_FROM_STAGE is dispatched, it detaches both listeners.
        removeEvent = (pumpkin.events.CEvent e)=>
        {
            m_talk_window.removeEventListener(pumpkin.events.MouseEvent.CLICK, onClick);
            m_talk_window.removeEventListener(pumpkin.events.CEvent.REMOVED_FROM_STAGE, removeEvent);
        };
        m_talk_window.addEventListener(pumpkin.events.MouseEvent.CLICK, onClick);
        m_talk_window.addEventListener(pumpkin.events.CEvent.REMOVED_FROM_STAGE, removeEvent);

        // Must follow the creation of m_tf_char, because clearing the message goes through it.
        ClearMessage();
    }

    private void onClick(pumpkin.events.CEvent e)
    {
        m_is_click_window = true;
    }

    public void Destroy()
    {
        if (m_talk_window != null)
        {
            UniSwf.layer.root.removeChild(m_talk_window);
            pumpkin.swf.MovieClipPlayer.unloadSwf(m_talk_window.swfUri.swf);
            m_talk_window = null;
        }
        if (m_tf_char != null)
        {
            m_tf_char.Destroy();
            m_tf_char = null;
        }
    }

    public void Open()
    {
        m_talk_window.visible = true;
    }

    public void Close()
    {
        m_talk_window.visible = false;
    }

    /// <summary>
    /// Always false, so callers waiting on window movement stop waiting at once.
    /// </summary>
    public bool IsMove()
    {
        return false;
    }

    public bool IsWait()
    {
        // WINDOW_TALK needs this to be true before a click can end its wait.
        return m_tf_char.IsWait();
    }

    public void ClearMessage()
    {
        _updateName = "";
        _updateMessage = "";
    }

    public void SetMessage(string msg)
    {
        _updateName = "";
        _updateMessage = msg;
    }

    public void SetTalk(string name, string msg)
    {
        _updateName = name;
        _updateMessage = msg;
    }

    //------------------------------------------------------------
    // プロパティ
    //------------------------------------------------------------
    private string _updateName
    {
        set
        {
            TextField tf = m_talk_window.getChildByPath<TextField>("m_mc_balloon/m_tx_charName");
            // Assigns only when the name differs, leaving the field untouched across repeated
            // lines by the same speaker.
            if (value != tf.text)
            {
                tf.text = value;
            }
        }
    }

   

    private string _updateMessage
    {
        set
        {
            // The body text goes through TextFieldChar, whose IsWait state is what WINDOW_TALK
            // checks.
            m_tf_char.SetText(value, false);
        }
    }
}
