/*
 * Adds start and stop control: Update scrolls only while m_bMove is set. Start sets m_bMove from
 * m_MyBehavior unless StartMove was already called. ChangeText replaces m_Label's text and
 * re-reads the width only while stopped, and starts moving by default.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class UIScrollTextExtends : UIScrollText
{
    public enum MyBehavior
    {
        WaitOder,        // オーダーが来るまで移動しない
        AutoStart,         // 自動で移動を開始する
    }

    public MyBehavior m_MyBehavior;
    private bool m_bMove;
    private bool m_bInitialize;
    public UILabel m_Label;

    override protected void Start()
    {
        this._initialize();
        // Marks labelStartPosition as valid; Reset does nothing before this point.
        m_bInitialize = true;

        // 移動中開始したらそれ以上関数は通らない。
        if (m_bMove)
        {
            return;
        }

        if (m_MyBehavior == MyBehavior.AutoStart)
        {
            m_bMove = true;
        }
        else
        {
            m_bMove = false;
        }
        
    }

    override protected void Update()
    {
        if (m_bMove)
        {
           base.Update();
        }
    }

    public void StartMove()
    {
        m_bMove = true;
    }

    public void StopMove()
    {
        m_bMove = false;
    }

    public void Reset()
    {
        // Startで初期化されていない場合は移動しない
        if (m_bInitialize)
        {
            //テキスト初期位置取得
            this.gameObject.transform.localPosition = this.labelStartPosition;
        }

    }

    public void ResetAndStop()
    {
        this.Reset();
        this.StopMove();
    }

    // テキストの変更関数
    public void ChangeText(string i_Text, bool i_AutoStart = true)
    {
        // 移動中は何もしない。
        if (m_bMove)
        {
            return;
        }

        // m_Label is a separate field from the required UILabel; when it is unset nothing changes.
        if (null == m_Label)
        {
            return;
        }

        m_Label.text = i_Text;
        // 文字列が替わった場合は幅も入れ替える
        this.RefleshWidth();

        if (i_AutoStart)
        {
            this.StartMove();
        }

    }
}
