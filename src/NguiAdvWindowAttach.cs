/*
 * Inspector-wired variant of the dialog window: the writer, labels, sprites and optional voice
 * button are assigned as fields, and Initialize runs from Awake. Paging and clicks work as in
 * NguiAdvWindow, but the wait state is kept in m_wait beside the icon, so IsWait works when no
 * icon is assigned. When both a voice button and its animation are present, the button gets a
 * toggle whose changes start the animation.
 */
using UnityEngine;
using System.Collections.Generic;


public class NguiAdvWindowAttach : MonoBehaviour
{
    string[] m_TextArray;
    int m_Index;
    public TypewriterEffect m_writer;
    public UILabel m_tx_message;
    public UILabel m_tx_name;
    public UISprite m_sp_icon;
    public UISprite m_sp_bg;
    public UIButton m_btn_voice;
    public UISpriteAnimation m_anim_voice;
    public List<NGUIEventDelegate> m_OnVoiceClick;

    bool m_is_click_window = false;
    public bool is_click_window
    {
        get
        {
            return m_is_click_window;
        }
        set
        {
            m_is_click_window = value;
        }
    }

    /// <summary>
    /// Frames per second given to the voice animation in Initialize.
    /// </summary>
    public int m_AnimFrameRate = 5;

    void Awake()
    {
        Initialize();
    }
    void Update()
    {
    }

    bool m_show = true;
    bool m_wait = false;
    public void Initialize()
    {
        if (null == m_writer)
        {
            // A writer is added to the message label only if none was assigned in the inspector.
            m_writer = NGUITools.AddMissingComponent<TypewriterEffect>(m_tx_message.gameObject);
        }
        m_writer.bDelayInTyping = true;
        m_writer.delayOnPeriod = 1f;
        m_writer.delayOnPeriodHalf = 0.5f;
        NGUIEventDelegate.Add(m_writer.onFinished, new NGUIEventDelegate.Callback(onFinish));
        _setSpIconEnable(false);
        // AddMissingComponent reuses a collider already on the object; it is sized to the
        // background so clicks on the window reach OnClick.
        BoxCollider2D collider = NGUITools.AddMissingComponent<BoxCollider2D>(this.gameObject);
        collider.size = m_sp_bg.localSize;
        collider.center = m_sp_bg.transform.localPosition;

        if (null != m_btn_voice)
        {
            if (null != m_anim_voice)
            {
                // The toggle shows the animation sprite as its active state, and each change runs
                // _onToggleChange.
                UIToggle toggle = NGUITools.AddMissingComponent<UIToggle>(m_btn_voice.gameObject);
                toggle.activeSprite = m_anim_voice.GetComponent<UIWidget>();
                NGUIEventDelegate.Add(toggle.onChange, new NGUIEventDelegate.Callback(_onToggleChange));
                m_anim_voice.framesPerSecond = m_AnimFrameRate;
            }
            if (null != m_OnVoiceClick)
            {
                // Replaces the button's click handlers with the list set in the inspector.
                m_btn_voice.GetComponent<UIButton>().onClick = m_OnVoiceClick;
            }
        }
        _setSpAnimEnable(false);

        ClearMessage();
    }

    //  テキスト表示完了時に呼ばれるメソッド
    private void onFinish()
    {
        _setSpIconEnable(true);
    }

    void OnClick()
    {
        if (m_writer.isActive)
        {
            m_writer.Finish();
        }
        else if (_isTalkEnd())
        {
            m_is_click_window = true;
        }
        else
        {
            _updateTalk();
        }
    }
    void OnDestroy()
    {
    }

    /// <summary>
    /// 表示設定
    /// </summary>

    public void Show(bool f)
    {
        gameObject.SetActive(f);
    }

    /// <summary>
    /// 移動中設定
    /// </summary>
    public bool IsMove()
    {
        return false;
    }

    /// <summary>
    /// 入力待ち設定
    /// </summary>
    public bool IsWait()
    {
        return m_wait;
    }

    public void ClearMessage()
    {
        _updateName = string.Empty;
        // Unlike NguiAdvWindow, a single-space page is shown at once, which resets the label;
        // index then equals length, so the window counts as at its end once typing stops.
        _setTextArray(" ");
        _updateTalk();
    }


    public void SetMessage(string msg)
    {
        _updateName = string.Empty;
        _setTextArray(msg);
        _updateTalk();
        Show(true);
    }

    public void SetMessage(string[] msgs)
    {
        _updateName = string.Empty;
        _setTextArray(msgs);
        _updateTalk();
        Show(true);
    }

    public void SetTalk(string name, string msg)
    {
        _updateName = name;
        _setTextArray(msg);
        _updateTalk();
        Show(true);
    }
    public void SetTalk(string name, string[] msgs)
    {
        _updateName = name;
        _setTextArray(msgs);
        _updateTalk();
        Show(true);
    }
    /// <summary>
    /// 深度設定
    /// </summary>
    public void Depth(int depth)
    {
        UILabel lbl_message = m_writer.gameObject.GetComponent<UILabel>();
        lbl_message.depth = depth + 1;
        m_tx_name.depth = depth + 1;
        // The icon is optional here, so its depth is set only when assigned.
        if (null != m_sp_icon)
            m_sp_icon.depth = depth + 1;
        m_sp_bg.depth = depth + 0;
    }
    public int GetOffset()
    {
        return m_writer.currentOffset;
    }

    /// <summary>
    /// Either list left out is set to null on the writer.
    /// </summary>
    public void SetDelayData(List<int> i_Half = null, List<int> i_Full = null)
    {
        m_writer.halfDelayOffsetList = i_Half;
        m_writer.fullDelayOffSetList = i_Full;
    }

    string _updateName
    {
        set
        {
            if (value != m_tx_name.text)
                m_tx_name.text = value;
        }
    }

    string _updateMessage
    {
        set
        {
            m_is_click_window = false;
            _setSpIconEnable(false);
            m_writer.ResetToWriter(value);
        }
    }
    void _incrementIndex()
    {
        if (m_Index < m_TextArray.Length)
            m_Index++;
    }
    bool _isTalkEnd()
    {
        if (!m_writer.isActive && m_Index >= m_TextArray.Length)
            return true;
        return false;
    }
    void _updateTalk()
    {
        _updateMessage = m_TextArray[m_Index];
        _incrementIndex();
    }


    void _setTextArray(string i_Msg)
    {
        _setTextArray(new[] { i_Msg });
    }
    void _setTextArray(string[] i_Msgs)
    {
        m_Index = 0;
        m_TextArray = i_Msgs;
    }

    void _setSpIconEnable(bool i_bEnable)
    {
        if (null != m_sp_icon)
            m_sp_icon.enabled = i_bEnable;
        // m_wait follows the requested state even when there is no icon.
        m_wait = i_bEnable;
    }
    void _setSpAnimEnable(bool i_bEnable)
    {
        if (null != m_anim_voice)
            m_anim_voice.enabled = i_bEnable;
    }

    void _onToggleChange()
    {
        // Every toggle change, on or off, enables the animation; only Initialize disables it.
        m_anim_voice.enabled = true;
    }
}
