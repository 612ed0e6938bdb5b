/*
 * Shows paged dialog text with a typewriter effect on an NGUI window and reports when the player
 * has read it. Create instantiates a layout prefab, picks a layout type and looks up the label,
 * icon and background by name. SetMessage and SetTalk load pages; each click first finishes
 * typing, then shows the next page, and after the last page raises is_click_window for the script
 * to consume. The typewriter's finish callback enables the icon, which IsWait reports.
 */
using UnityEngine;

/// <summary>
/// NGUI仕様ウィンドウ制御コード
/// </summary>
public class NguiAdvWindow : MonoBehaviour
{
    public enum Type
    {
        Small_Voice = 0,
        Large_NoneVoice = 1,
        Old = 2,
    }
    public Type m_Type = Type.Old;
    bool m_show = true;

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
    private NguiAdvWindowObject m_windowObj;
    string[] m_TextArray;
    int m_Index;
    TypewriterEffect m_writer;
    UILabel m_tx_name;
    UISprite m_sp_icon;
    UISprite m_sp_bg;

    /// <summary>
    /// While true, Awake only caches NguiAdvWindowObject and setup is left to Init; when false in
    /// the prefab, Awake wires the parts of the layout chosen by m_Type.
    /// </summary>
    public bool m_bStandAlone = true;

    private void Awake()
    {
        if (null == m_windowObj)
        {
            m_windowObj = gameObject.GetComponent<NguiAdvWindowObject>();
        }
        if (!m_bStandAlone)
        {
            m_windowObj.SetActive(m_Type);
            m_writer = m_windowObj.GetWriter(m_Type);
            m_sp_bg = m_windowObj.GetSpBg(m_Type);
            m_sp_icon = m_windowObj.GetSpIcon(m_Type);
            m_tx_name = m_windowObj.GetTxName(m_Type);
            m_sp_icon.enabled = false;
            NGUIEventDelegate.Add(m_writer.onFinished, new NGUIEventDelegate.Callback(onFinish));
            // The collider, sized and placed like the background, lets NGUI deliver clicks on the
            // window to OnClick.
            BoxCollider2D collider = gameObject.AddComponent<BoxCollider2D>();
            collider.size = m_sp_bg.localSize;
            collider.center = m_sp_bg.transform.localPosition;
            ClearMessage();
        }
    }
    public static NguiAdvWindow Create(GameObject parent, int depth = 0, Type i_Type = Type.Old)
    {
		var obj = Resources.Load<GameObject>("Data/NGUI/Prefabs/90_Test/WindowTest_layout");
		var instance = NGUITools.AddChild(parent, obj);
		// The prefab's own component is removed and a new one added; the new one has m_bStandAlone
		// true, so its Awake skips setup.
		GameObject.Destroy(instance.GetComponent<NguiAdvWindow>());
		var window = instance.AddComponent<NguiAdvWindow> ();
        // SetType must come before Init: it activates the chosen layout, and Init's lookups only
        // see active children.
        window.SetType(i_Type);
        window.Init();
        window.Depth(depth);

        return window;
    }
    public void Init()
    {
        // Parts are looked up by name among this window's own active children only.
        var writerObj = _findChild("tx_message_orh_m2_#653410(012)");
        m_writer = writerObj.GetComponent<TypewriterEffect>();
        NGUIEventDelegate.Add(m_writer.onFinished, new NGUIEventDelegate.Callback(onFinish));
        m_tx_name = _findChild("tx_charaName_#653410(013)").GetComponent<UILabel>();
        var voice = _findChild("btn_02_btnVoice_btnVoiceOn3(011)").gameObject;
        m_sp_icon = voice.transform.FindChild("spr_normal").GetComponent<UISprite>();
        m_sp_icon.enabled = false;
        var icon_bg = _findChild("spr_02_ballon(010)").gameObject;
        m_sp_bg = icon_bg.GetComponent<UISprite>();
        BoxCollider2D collider = gameObject.AddComponent<BoxCollider2D>();
        collider.size = m_sp_bg.localSize;
        collider.center = icon_bg.transform.localPosition;
        ClearMessage();
    }
    /// <summary>
    /// Returns the first match in hierarchy order, or null; Init uses the result without a check.
    /// </summary>
    private GameObject _findChild(string i_Name)
    {
        foreach (var t in GetComponentsInChildren<Transform>())
        {
            if (t.name == i_Name)
                return t.gameObject;
        }
        return null;
    }
    public void SetType(Type i_Type)
    {
        m_Type = i_Type;
        m_windowObj.SetActive(m_Type);
    }
    //  テキスト表示完了時に呼ばれるメソッド
    private void onFinish()
    {
        m_sp_icon.enabled = true;
    }

    /// <summary>
    /// Click order: finish typing if it is running; else if every page is shown, raise the click
    /// flag; else show the next page.
    /// </summary>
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
        return m_sp_icon.enabled;
    }

    /// <summary>
    /// Leaves one empty page at index 0 without showing it, so the label keeps its text until the
    /// next page is shown.
    /// </summary>
    public void ClearMessage()
    {
        _updateName = string.Empty;
        _setTextArray(string.Empty);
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
        // Background goes at depth, and text and icon one above it: depth 2 gives background 2 and
        // the others 3.
        UILabel lbl_message = m_writer.gameObject.GetComponent<UILabel>();
        lbl_message.depth = depth + 1;
        m_tx_name.depth = depth + 1;
        m_sp_icon.depth = depth + 1;
        m_sp_bg.depth = depth + 0;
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
            // A new page clears any pending click and hides the icon until the typewriter finishes
            // again.
            m_is_click_window = false;
            m_sp_icon.enabled = false;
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
        // With two pages: SetTalk shows page 0 and sets index 1; a click after typing shows page 1
        // and sets index 2; the next click after typing finds index 2 >= 2 and raises the click
        // flag.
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
}
