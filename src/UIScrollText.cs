/*
 * Scrolls a label leftwards by speed times deltaTime each frame. Once it has moved past a
 * threshold, it calls LoopCallBack and snaps back to its start position. The parent must carry a
 * UIPanel. Its view size, the label width and the start position are read once in _initialize; the
 * width is read again through RefleshWidth after the text changes.
 */
using System;

using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class UIScrollText : MonoBehaviour
{
    public float speed = 0.25f;
    protected UIPanel scrollView;
    protected Vector2 scrollSize;
    protected Vector3 labelStartPosition;
    protected int textLength;
    private Action m_LoopCallBack;

    public Action LoopCallBack
    {
        set { m_LoopCallBack = value; }
    }

    virtual protected void Start()
    {
        this._initialize();
    }

    virtual protected void Update()
    {
        this._updateText();
    }

    protected void _initialize()
    {
        //親オブジェクトからスクロールビューのサイズ取得
        this.scrollView = this.gameObject.transform.parent.GetComponent<UIPanel>();
        this.scrollSize = this.scrollView.GetViewSize();

        //テキスト初期位置取得
        this.labelStartPosition = this.gameObject.transform.localPosition;

        //テキスト横幅取得
        this.textLength = this.gameObject.GetComponent<UIWidget>().width;
    }

    protected void _updateText()
    {
        //テキストを徐々に左に移動させる
        this.gameObject.transform.Translate(-this.speed * Time.deltaTime, 0, 0);

        //テキストがスクロールビューの左端すべて隠れる手前まで移動したら、元の位置に戻す
        if (this.gameObject.transform.localPosition.x < -(this.textLength + this.scrollSize.x))
        {
            // The callback runs before the label is moved back.
            if (m_LoopCallBack != null)
                m_LoopCallBack();

            this.gameObject.transform.localPosition = this.labelStartPosition;
        }
    }

    public void RefleshWidth()
    {
        this.textLength = this.gameObject.GetComponent<UIWidget>().width;
    }
}
