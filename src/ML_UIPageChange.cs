/*
 * Page indicator with previous and next buttons. It keeps a zero-based page m_now below m_max and
 * shows it one-based as "n / max". It enables the buttons based on the page count and the loop
 * setting. Clicks go through onClick, which wraps or clamps the index and, on a real change,
 * refreshes the label and runs the onChange delegates. Setting now or max also refreshes, and
 * updateText pulls m_now down when it is past the last page.
 */
using UnityEngine;

public class ML_UIPageChange : MonoBehaviour
{
    [SerializeField]
    private int m_now;
    [SerializeField]
    private int m_max = 1;
    
    public UIButton m_bt_prev;
    public UIButton m_bt_next;
    public UILabel m_tx;
    //---------------

    public bool m_loop = true;

    [HideInInspector]
    public System.Collections.Generic.List<NGUIEventDelegate> onChange = new System.Collections.Generic.List<NGUIEventDelegate>();

    /// <summary>
    /// The setter accepts any value; only the upper bound is enforced, by updateText.
    /// </summary>
    public int now
    {
        get
        {
            return m_now;
        }

        set
        {
            m_now = value;

            updateText();
        }
    }
    public int max
    {
        get
        {
            return m_max;
        }

        set
        {
            m_max = value;

            updateText();
        }
    }
    private void Start()
    {
        // Forces looping on at start, whatever the inspector value was.
        m_loop = true;

        updateText();
    }

    /// <summary>
    /// Adds a handler only when none is valid yet, so enabling again does not register it twice.
    /// </summary>
    private void OnEnable()
    {
        //ボタン登録
        if( !NGUIEventDelegate.IsValid( m_bt_prev.onClick ) )
            NGUIEventDelegate.Add( m_bt_prev.onClick , onPrev );

        if( !NGUIEventDelegate.IsValid( m_bt_next.onClick ) )
            NGUIEventDelegate.Add( m_bt_next.onClick , onNext );
    }
    private void OnDisable()
    {
        if( NGUIEventDelegate.IsValid( m_bt_prev.onClick ) )
            NGUIEventDelegate.Remove( m_bt_prev.onClick , onPrev );

        if( NGUIEventDelegate.IsValid( m_bt_next.onClick ) )
            NGUIEventDelegate.Remove( m_bt_next.onClick , onNext );
    }

    protected void updateText()
    {
        // Example: m_now 5 with m_max 3 becomes 2, shown as "3 / 3".
        if( m_now > ( m_max - 1 ) )
        {
            m_now = m_max - 1;
        }

        // Example: m_now 2, m_max 5 shows "3 / 5". A single page disables both buttons; looping
        // enables both, since wrapping reaches every page.
        m_tx.text = string.Format( "{0} / {1}" , ( m_now + 1 ) , m_max );

        //ケース列挙

        //１の場合
        if( m_max == 1 )
        {
            // 両方Enalbe OFF
            m_bt_prev.isEnabled = false;
            m_bt_next.isEnabled = false;
        } else

            //ループフラグONの場合
            if( m_loop )
            {
                // 両方Enalbe ON
                m_bt_prev.isEnabled = true;
                m_bt_next.isEnabled = true;
            } else
            {
                // Without looping, prev is off on the first page and next is off on the last.
                m_bt_prev.isEnabled = ( m_now != 0 );
                m_bt_next.isEnabled = ( m_now < ( m_max - 1 ) );
            }
    }

    public void onPrev()
    {
        onClick( -1 );
    }
    public void onNext()
    {
        onClick( 1 );
    }

    private void onClick( int add )
    {
        var old = m_now;

        m_now += add;
        // Example with m_max 4: prev from page 0 gives 3 when looping, else 0. Next from page 3
        // gives 0 when looping, else 3.
        if( m_now < 0 )
        {
            m_now = m_loop ? m_max - 1 : 0;
        }
        if( m_now >= m_max )
        {
            m_now = m_loop ? 0 : m_max - 1;
        }

        // When clamping at an end leaves m_now unchanged, no refresh and no onChange run.
        if( old != m_now )
        {
            updateText();

            //change呼び出し
            if( NGUIEventDelegate.IsValid( onChange ) )
                NGUIEventDelegate.Execute( onChange );
        }
    }
}
